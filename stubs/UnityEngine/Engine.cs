// Stand-in for the Unity engine: the player loop (messages in Unity's order, coroutines, deferred destroy,
// scene loads after the frame, prefab assets and cloning). The host (play/, tests) drives it with Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		/// <summary>
		/// isDone is public here, which Unity's Coroutine does not expose; the engine sets it when
		/// the routine ends, fails or is stopped.
		/// </summary>
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// Only isDone is offered here; Unity's AsyncOperation also has progress, allowSceneActivation,
	/// priority and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;
		public virtual bool isDone { get { return m_isDone; } }
	}

	public static class Engine
	{
		static List<GameObject> s_objects = new List<GameObject>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<Object> s_destroyQueue = new List<Object>();
		static List<KeyValuePair<string, AsyncOperation>> s_loadQueue = new List<KeyValuePair<string, AsyncOperation>>();
		static string s_loadSingle;
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static int s_loading;
		static bool s_buildingAsset;
		static int s_order;

		/// <summary>where Debug.Log writes</summary>
		public static TextWriter log = Console.Out;
		/// <summary>exceptions thrown by scripts, counted as Unity would log them</summary>
		public static int errorCount;
		public static bool isQuit { get; internal set; }
		public static string sceneName { get; private set; } = "";
		public static int frameCount { get; private set; }

		/*===================================================================*/
		// host side

		public static void Reset() {
			foreach ( GameObject go in s_objects ) {
				go.m_destroyed = true;
				foreach ( Component c in go.m_components ) c.m_destroyed = true;
			}
			s_objects = new List<GameObject>();
			s_coroutines = new List<Coroutine>();
			s_destroyQueue = new List<Object>();
			s_loadQueue = new List<KeyValuePair<string, AsyncOperation>>();
			s_loadSingle = null;
			s_prefabs = new Dictionary<string, GameObject>();
			s_loading = 0;
			s_buildingAsset = false;
			errorCount = 0;
			isQuit = false;
			Debug.isDebugBuild = false;
			sceneName = "";
			frameCount = 0;
			Time.Reset();
			Input.Clear();
			Random.InitState( 1 );
			Resetting?.Invoke();
		}
		/// <summary>called by Reset so that stand-ins drop their static state</summary>
		public static event Action Resetting;

		public static void RegisterScene( string name, Action build ) { s_scenes[ name ] = build; }
		public static void RegisterPrefab( string path, Func<GameObject> build ) { s_prefabBuilders[ path ] = build; }

		/// <summary>loads a scene at once, as Unity loads the first scene</summary>
		public static void LoadScene( string name ) { DoLoad( name, false ); }

		/// <summary>prefab asset registered by path, built once; null when none is registered</summary>
		public static GameObject GetPrefab( string path ) {
			if ( s_prefabs.TryGetValue( path, out GameObject go ) ) return go;
			if ( !s_prefabBuilders.TryGetValue( path, out Func<GameObject> build ) ) return null;
			bool was = s_buildingAsset;
			s_buildingAsset = true;
			try { go = build(); } finally { s_buildingAsset = was; }
			s_prefabs[ path ] = go;
			return go;
		}

		public static void Frame() {
			frameCount++;
			Time.Advance();
			FrameStarting?.Invoke();
			// Start of everything enabled since the last frame
			foreach ( MonoBehaviour mb in Behaviours() ) {
				if ( mb.m_awoken && !mb.m_started && mb.enabled && mb.gameObject.activeInHierarchy && !mb.m_destroyed ) {
					mb.m_started = true;
					Call( mb, "Start" );
				}
			}
			Physics.Step();
			// scripts enabled during the Update pass get their first Update next frame
			foreach ( MonoBehaviour mb in Behaviours().FindAll( b => b.m_started && Alive( b ) ) ) {
				if ( Alive( mb ) ) Call( mb, "Update" );
			}
			StepCoroutines();
			Animation.TickAll();
			AudioSource.TickAll();
			foreach ( MonoBehaviour mb in Behaviours().FindAll( b => b.m_started && Alive( b ) ) ) {
				if ( Alive( mb ) ) Call( mb, "LateUpdate" );
			}
			GUI.drawn.Clear();
			// OnGUI runs once per frame here, whereas Unity calls it at least twice a frame (a
			// Layout and a Repaint event) and again for each input event.
			foreach ( MonoBehaviour mb in Behaviours().FindAll( b => b.m_started && Alive( b ) ) ) {
				if ( Alive( mb ) ) Call( mb, "OnGUI" );
			}
			FlushDestroy();
			FlushLoads();
			Input.EndFrame();
		}
		/// <summary>run at the start of each frame, before any script: messages that arrived between frames</summary>
		public static event Action FrameStarting;

		/*===================================================================*/
		// objects

		internal static void Register( GameObject go ) {
			go.m_order = s_order++;
			if ( s_buildingAsset ) { go.m_isAsset = true; return; }
			s_objects.Add( go );
		}

		public static IEnumerable<GameObject> Objects() {
			foreach ( GameObject go in s_objects.ToArray() ) {
				if ( !go.m_destroyed ) yield return go;
			}
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach ( GameObject go in s_objects.ToArray() ) {
				if ( go.m_destroyed ) continue;
				foreach ( Component c in go.m_components ) {
					if ( c is MonoBehaviour mb ) list.Add( mb );
				}
			}
			return list;
		}

		static bool Alive( MonoBehaviour mb ) { return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
		static bool Live( GameObject go ) { return !go.m_isAsset && s_loading == 0 && !go.m_destroyed; }

		internal static void OnComponentAdded( Component c ) {
			if ( c is MonoBehaviour mb && Live( c.gameObject ) && c.gameObject.activeInHierarchy ) Wake( mb );
		}

		internal static void OnActiveChanged( GameObject go, bool active ) {
			if ( !Live( go ) ) return;
			foreach ( GameObject g in Subtree( go ) ) {
				foreach ( Component c in g.m_components.ToArray() ) {
					if ( !( c is MonoBehaviour mb ) ) { if ( active && c is Animation a ) a.OnActivate(); continue; }
					if ( active ) {
						if ( g.activeInHierarchy ) Wake( mb );
					} else if ( mb.m_onEnabled ) {
						mb.m_onEnabled = false;
						Call( mb, "OnDisable" );
					}
				}
				if ( !active ) StopCoroutines( g );
			}
		}

		internal static void OnEnabledChanged( MonoBehaviour mb ) {
			if ( !Live( mb.gameObject ) || !mb.gameObject.activeInHierarchy ) return;
			if ( mb.enabled ) Wake( mb );
			else if ( mb.m_onEnabled ) { mb.m_onEnabled = false; Call( mb, "OnDisable" ); }
		}

		static void Wake( MonoBehaviour mb ) {
			if ( !mb.m_awoken ) {
				mb.m_awoken = true;
				Call( mb, "Awake" );
			}
			if ( mb.enabled && !mb.m_onEnabled && mb.gameObject.activeInHierarchy && !mb.m_destroyed ) {
				mb.m_onEnabled = true;
				Call( mb, "OnEnable" );
			}
		}

		public static List<GameObject> Subtree( GameObject go ) {
			List<GameObject> list = new List<GameObject>();
			void Walk( Transform t ) {
				list.Add( t.gameObject );
				foreach ( Transform c in t.m_children.ToArray() ) Walk( c );
			}
			Walk( go.transform );
			return list;
		}

		/*===================================================================*/
		// messages

		static MethodInfo FindMethod( Type type, string name, int nbArgs ) {
			string key = type.FullName + ":" + name + ":" + nbArgs;
			if ( s_methods.TryGetValue( key, out MethodInfo mi ) ) return mi;
			for ( Type t = type; t != null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
				foreach ( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if ( m.Name == name && m.GetParameters().Length == nbArgs ) { mi = m; break; }
				}
				if ( mi != null ) break;
			}
			s_methods[ key ] = mi;
			return mi;
		}

		internal static object Call( MonoBehaviour mb, string name, params object[] args ) {
			MethodInfo mi = FindMethod( mb.GetType(), name, args.Length );
			if ( mi == null ) return null;
			try {
				object result = mi.Invoke( mb, args );
				if ( result is IEnumerator e && mi.ReturnType == typeof( IEnumerator ) ) StartCoroutine( mb, e );
				return result;
			} catch ( TargetInvocationException ex ) {
				errorCount++;
				Debug.LogError( "Exception in " + mb.GetType().Name + "." + name + ": " + ex.InnerException );
				return null;
			}
		}


		/// <summary>calls a method by name on every active script of the object, as Unity's messages do</summary>
		public static void SendMessage( GameObject go, string name, params object[] args ) {
			if ( args.Length == 1 && args[ 0 ] == null ) args = new object[ 0 ];
			// A message that no script on the object handles is dropped silently here, whereas
			// Unity's default RequireReceiver option logs an error.
			foreach ( Component c in go.m_components.ToArray() ) {
				if ( c is MonoBehaviour mb && Alive( mb ) ) Call( mb, name, args );
			}
		}

		/*===================================================================*/
		// coroutines

		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine ) {
			Coroutine co = new Coroutine { m_owner = owner };
			co.m_stack.Push( routine );
			Step( co );
			if ( !co.isDone ) s_coroutines.Add( co );
			return co;
		}

		static void StopCoroutines( GameObject go ) {
			foreach ( Coroutine co in s_coroutines ) { if ( co.m_owner.m_gameObject == go ) co.isDone = true; }
		}

		static bool IsWaiting( object wait ) {
			switch ( wait ) {
			case Coroutine c: return !c.isDone;
			case AsyncOperation a: return !a.isDone;
			case CustomYieldInstruction y: return y.keepWaiting;
			default: return false;
			}
		}

		static void Step( Coroutine co ) {
			while ( co.m_stack.Count > 0 && !co.isDone ) {
				if ( co.m_wait != null ) {
					if ( IsWaiting( co.m_wait ) ) return;
					co.m_wait = null;
				}
				IEnumerator top = co.m_stack.Peek();
				bool next;
				try { next = top.MoveNext(); } catch ( Exception ex ) {
					errorCount++;
					Debug.LogError( "Exception in coroutine of " + co.m_owner.GetType().Name + ": " + ex );
					co.isDone = true;
					return;
				}
				if ( !next ) { co.m_stack.Pop(); continue; }
				object cur = top.Current;
				if ( cur is IEnumerator nested ) { co.m_stack.Push( nested ); continue; }
				// Any other yielded value resumes the coroutine on the next frame, whereas Unity
				// holds WaitForEndOfFrame and WaitForFixedUpdate until their own points in the
				// frame.
				if ( cur is Coroutine || cur is AsyncOperation || cur is CustomYieldInstruction ) co.m_wait = cur;
				return;
			}
			co.isDone = true;
		}

		static void StepCoroutines() {
			foreach ( Coroutine co in s_coroutines.ToArray() ) {
				if ( co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy ) co.isDone = true;
				if ( !co.isDone ) Step( co );
			}
			s_coroutines.RemoveAll( c => c.isDone );
		}

		/*===================================================================*/
		// destroy

		internal static void QueueDestroy( Object obj ) { if ( !s_destroyQueue.Contains( obj ) ) s_destroyQueue.Add( obj ); }

		static void FlushDestroy() {
			while ( s_destroyQueue.Count > 0 ) {
				Object[] list = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach ( Object o in list ) DestroyNow( o );
			}
		}

		public static void DestroyNow( Object o ) {
			if ( o.m_destroyed ) return;
			if ( o is GameObject go ) {
				if ( go.activeInHierarchy ) go.SetActive( false );
				foreach ( GameObject g in Subtree( go ) ) {
					foreach ( Component c in g.m_components ) {
						if ( c is MonoBehaviour mb && mb.m_awoken && !g.m_isAsset ) Call( mb, "OnDestroy" );
						c.m_destroyed = true;
					}
					g.m_destroyed = true;
				}
				if ( go.transform.m_parent != null ) go.transform.m_parent.m_children.Remove( go.transform );
				s_objects.RemoveAll( g => g.m_destroyed );
			} else if ( o is Component comp ) {
				if ( comp is MonoBehaviour mb ) {
					if ( mb.m_onEnabled ) { mb.m_onEnabled = false; Call( mb, "OnDisable" ); }
					if ( mb.m_awoken ) Call( mb, "OnDestroy" );
				}
				comp.m_destroyed = true;
				comp.gameObject.m_components.Remove( comp );
			} else {
				o.m_destroyed = true;
			}
		}

		/*===================================================================*/
		// scenes

		internal static void QueueLoad( string name, bool additive, AsyncOperation op ) {
			if ( additive ) s_loadQueue.Add( new KeyValuePair<string, AsyncOperation>( name, op ) );
			else s_loadSingle = name;
		}

		static void FlushLoads() {
			if ( s_loadSingle != null ) {
				string name = s_loadSingle;
				s_loadSingle = null;
				s_loadQueue.Clear();
				DoLoad( name, false );
			}
			foreach ( KeyValuePair<string, AsyncOperation> kv in s_loadQueue.ToArray() ) {
				DoLoad( kv.Key, true );
				if ( kv.Value != null ) kv.Value.m_isDone = true;
			}
			s_loadQueue.Clear();
		}

		static void DoLoad( string name, bool additive ) {
			if ( !s_scenes.TryGetValue( name, out Action build ) ) {
				Debug.LogError( "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings" );
				return;
			}
			Debug.Log( ( additive ? "Load scene (additive) : " : "Load scene : " ) + name );
			if ( !additive ) {
				foreach ( GameObject go in s_objects.ToArray() ) {
					if ( go.transform.m_parent == null && !go.m_dontDestroy && !go.m_destroyed ) DestroyNow( go );
				}
				s_coroutines.RemoveAll( c => c.m_owner.m_destroyed );
				sceneName = name;
			}
			int first = s_objects.Count;
			s_loading++;
			try { build(); } finally { s_loading--; }
			// Awake and OnEnable of the loaded objects, once all are built and wired
			foreach ( GameObject go in s_objects.GetRange( first, s_objects.Count - first ) ) {
				if ( go.transform.m_parent == null ) OnActiveChanged( go, true );
			}
		}

		/*===================================================================*/
		// Instantiate

		internal static Object Clone( Object original, Vector3? position, Quaternion? rotation ) {
			GameObject src = original as GameObject ?? ( original as Component ).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasAsset = s_buildingAsset;
			s_loading++;
			GameObject root;
			try {
				root = CloneTree( src.transform, null, map ).gameObject;
				root.name = src.name + "(Clone)";
				foreach ( KeyValuePair<object, object> kv in map ) {
					if ( kv.Key is Component c && !( c is Transform ) ) ( ( Component )kv.Value ).CopyFrom( c, map );
				}
			} finally { s_loading--; }
			if ( position.HasValue ) root.transform.position = position.Value;
			if ( rotation.HasValue ) root.transform.rotation = rotation.Value;
			if ( !root.m_isAsset && root.activeInHierarchy ) OnActiveChanged( root, true );
			return original is GameObject ? root : ( Object )map[ original ];
		}

		static Transform CloneTree( Transform t, Transform parent, Dictionary<object, object> map ) {
			GameObject s = t.gameObject;
			GameObject d = new GameObject( s.name ) { tag = s.tag, layer = s.layer };
			d.m_activeSelf = s.m_activeSelf;
			map[ s ] = d;
			map[ t ] = d.transform;
			Transform dt = d.transform;
			dt.localPosition = t.localPosition;
			dt.localRotation = t.localRotation;
			dt.localScale = t.localScale;
			if ( parent != null ) { dt.m_parent = parent; parent.m_children.Add( dt ); }
			foreach ( Component c in s.m_components ) {
				if ( c is Transform || c.m_destroyed ) continue;
				Component n = ( Component )Activator.CreateInstance( c.GetType(), true );
				n.m_gameObject = d;
				d.m_components.Add( n );
				map[ c ] = n;
			}
			foreach ( Transform child in t.m_children ) CloneTree( child, dt, map );
			return dt;
		}

		/// <summary>is the field serialized, as Unity copies it on Instantiate</summary>
		internal static bool IsSerialized( FieldInfo f ) {
			if ( f.IsStatic || f.IsInitOnly || f.IsLiteral || ( f.Attributes & FieldAttributes.NotSerialized ) != 0 ) return false;
			return f.IsPublic || f.IsDefined( typeof( SerializeField ), false );
		}

		internal static object Remap( object value, Dictionary<object, object> map ) {
			if ( value == null ) return null;
			if ( map.TryGetValue( value, out object mapped ) ) return mapped;
			if ( value is Array arr ) {
				Array copy = Array.CreateInstance( arr.GetType().GetElementType(), arr.Length );
				for ( int i = 0; i < arr.Length; i++ ) copy.SetValue( Remap( arr.GetValue( i ), map ), i );
				return copy;
			}
			if ( value is IList list && value.GetType().IsGenericType ) {
				IList copy = ( IList )Activator.CreateInstance( value.GetType() );
				foreach ( object o in list ) copy.Add( Remap( o, map ) );
				return copy;
			}
			// Other reference values are shared between the original and the clone, whereas
			// Unity's serialization gives the clone its own copy of each serializable class
			// instance.
			return value;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
