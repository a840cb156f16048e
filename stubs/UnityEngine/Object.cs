// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Field )]
	public class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool m_destroyed;
		[NonSerialized] string m_name = "";
		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal static bool IsNull( Object o ) { return ReferenceEquals( o, null ) || o.m_destroyed; }
		public static bool operator ==( Object x, Object y ) {
			bool nx = IsNull( x ), ny = IsNull( y );
			if ( nx || ny ) return nx && ny;
			return ReferenceEquals( x, y );
		}
		public static bool operator !=( Object x, Object y ) { return !( x == y ); }
		public static implicit operator bool( Object exists ) { return !IsNull( exists ); }
		public override bool Equals( object o ) { return o is Object obj ? this == obj : ( o == null && IsNull( this ) ); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( this ); }
		/// <summary>
		/// Gives only the name here. Unity adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>( T original ) where T : Object { return ( T )Engine.Clone( original, null, null ); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T : Object {
			return ( T )Engine.Clone( original, position, rotation );
		}
		public static T[] FindObjectsOfType<T>( bool includeInactive ) where T : Object {
			List<T> list = new List<T>();
			foreach ( GameObject go in Engine.Objects() ) {
				if ( !includeInactive && !go.activeInHierarchy ) continue;
				// Only components are gathered, so FindObjectsOfType<GameObject> gives an empty
				// array here. Unity returns the GameObjects themselves.
				foreach ( Component c in go.m_components ) { if ( c is T t && !c.m_destroyed ) list.Add( t ); }
			}
			return list.ToArray();
		}
		public static void Destroy( Object obj ) { if ( !IsNull( obj ) ) Engine.QueueDestroy( obj ); }
		public static void DontDestroyOnLoad( Object target ) {
			GameObject go = target as GameObject ?? ( target as Component )?.gameObject;
			// Marks the root of the hierarchy. Unity acts only on a root object and warns when
			// given a child.
			if ( go != null ) go.transform.root.gameObject.m_dontDestroy = true;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_components = new List<Component>();
		[NonSerialized] internal bool m_activeSelf = true;
		[NonSerialized] internal bool m_dontDestroy;
		[NonSerialized] internal bool m_isAsset;
		[NonSerialized] internal int m_order;
		[NonSerialized] Transform m_transform;
		/// <summary>
		/// Any string is accepted here. Unity throws when a tag is set that is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this( "New Game Object" ) { }
		public GameObject( string name ) {
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add( m_transform );
			Engine.Register( this );
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy {
			get {
				for ( Transform t = m_transform; t != null; t = t.parent ) {
					if ( !t.m_gameObject.m_activeSelf ) return false;
				}
				return !m_destroyed;
			}
		}

		public void SetActive( bool value ) {
			if ( m_activeSelf == value ) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if ( was != activeInHierarchy ) Engine.OnActiveChanged( this, !was );
		}

		public T AddComponent<T>() where T : Component { return ( T )AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type ) {
			Component c = ( Component )Activator.CreateInstance( type, true );
			c.m_gameObject = this;
			m_components.Add( c );
			Engine.OnComponentAdded( c );
			return c;
		}

		public T GetComponent<T>() {
			foreach ( Component c in m_components ) {
				if ( c is T t && !c.m_destroyed ) return t;
			}
			return default( T );
		}
		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach ( Component c in m_components ) { if ( c is T t && !c.m_destroyed ) list.Add( t ); }
			return list.ToArray();
		}
		public bool CompareTag( string tag ) { return this.tag == tag; }
		public static GameObject Find( string name ) {
			foreach ( GameObject go in Engine.Objects() ) {
				// Matches the whole name only. Unity also takes a path with slashes to reach a
				// child.
				if ( go.name == name && go.activeInHierarchy ) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag( string tag ) {
			List<GameObject> list = new List<GameObject>();
			foreach ( GameObject go in Engine.Objects() ) {
				if ( go.tag == tag && go.activeInHierarchy ) list.Add( go );
			}
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public bool CompareTag( string tag ) { return m_gameObject.tag == tag; }

		/// <summary>copies the serialized fields on Instantiate, pointing references inside the clone at the clone</summary>
		internal virtual void CopyFrom( Component src, Dictionary<object, object> map ) {
			for ( Type t = GetType(); t != null && t != typeof( Component ); t = t.BaseType ) {
				foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if ( Engine.IsSerialized( f ) ) f.SetValue( this, Engine.Remap( f.GetValue( src ), map ) );
				}
			}
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_enabled = true;
		public bool enabled {
			get { return m_enabled; }
			set {
				if ( m_enabled == value ) return;
				m_enabled = value;
				if ( this is MonoBehaviour mb ) Engine.OnEnabledChanged( mb );
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_awoken, m_started, m_onEnabled;
		public Coroutine StartCoroutine( IEnumerator routine ) { return Engine.StartCoroutine( this, routine ); }
		public static void print( object message ) { Debug.Log( message ); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform m_parent;
		[NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
		[NonSerialized] Vector3 m_localPosition;
		[NonSerialized] Quaternion m_localRotation = Quaternion.identity;
		[NonSerialized] Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler( value ); } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild( int index ) { return m_children[ index ]; }

		public Transform parent {
			get { return m_parent; }
			set { SetParent( value, true ); }
		}
		public void SetParent( Transform p, bool worldPositionStays = true ) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = m_gameObject.activeInHierarchy;
			if ( m_parent != null ) m_parent.m_children.Remove( this );
			m_parent = p;
			if ( p != null ) p.m_children.Add( this );
			if ( worldPositionStays ) {
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				m_localScale = new Vector3( Div( scale.x, ps.x ), Div( scale.y, ps.y ), Div( scale.z, ps.z ) );
			}
			if ( was != m_gameObject.activeInHierarchy ) Engine.OnActiveChanged( m_gameObject, !was );
		}
		static float Div( float a, float b ) { return Math.Abs( b ) < 1e-8f ? a : a / b; }

		public Transform root { get { Transform t = this; while ( t.m_parent != null ) t = t.m_parent; return t; } }
		public Vector3 lossyScale {
			get { return m_parent == null ? m_localScale : Vector3.Scale( m_parent.lossyScale, m_localScale ); }
		}
		public Quaternion rotation {
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse( m_parent.rotation ) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler( value ); } }
		public Vector3 position {
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint( m_localPosition ); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint( value ); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint( Vector3 p ) { return position + rotation * Vector3.Scale( lossyScale, p ); }
		public Vector3 InverseTransformPoint( Vector3 p ) {
			Vector3 v = Quaternion.Inverse( rotation ) * ( p - position );
			Vector3 s = lossyScale;
			return new Vector3( Div( v.x, s.x ), Div( v.y, s.y ), Div( v.z, s.z ) );
		}
		public Vector3 TransformDirection( Vector3 direction ) { return rotation * direction; }

		public void Translate( Vector3 translation ) { m_localPosition = m_localPosition + m_localRotation * translation; }
		public void Translate( float x, float y, float z ) { Translate( new Vector3( x, y, z ) ); }
		public void Rotate( Vector3 eulers ) { m_localRotation = m_localRotation * Quaternion.Euler( eulers ); }
		public void Rotate( float xAngle, float yAngle, float zAngle ) { Rotate( new Vector3( xAngle, yAngle, zAngle ) ); }
		public void LookAt( Vector3 worldPosition ) {
			Vector3 dir = worldPosition - position;
			if ( dir.sqrMagnitude > 1e-10f ) rotation = Quaternion.LookRotation( dir );
		}
		public void LookAt( Transform target ) { LookAt( target.position ); }

		public Transform Find( string n ) {
			Transform t = this;
			foreach ( string part in n.Split( '/' ) ) {
				Transform next = null;
				foreach ( Transform c in t.m_children ) {
					if ( c.name == part && !c.m_gameObject.m_destroyed ) { next = c; break; }
				}
				if ( next == null ) return null;
				t = next;
			}
			return t;
		}
	}
}
