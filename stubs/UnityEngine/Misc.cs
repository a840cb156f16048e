// Stand-in for the Unity engine: Time, Input, Debug, Application, Resources, scenes, Screen, assets and renderers
// (rendering does nothing visible), audio sources that keep their state, GUI with buttons the host can press.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float FRAME = 1f / 60f;
		static int s_frame;
		/// <summary>
		/// Fixed at 1/60 s here. In Unity, deltaTime is the measured length of the last frame, so
		/// timed behaviour here runs the same on every run.
		/// </summary>
		public static float deltaTime { get { return FRAME; } }
		public static float time { get { return s_frame * FRAME; } }
		/// <summary>
		/// Counts simulated frames here, so it always equals time. Unity's realtimeSinceStartup is
		/// wall-clock time.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_frame * FRAME; } }
		public static int frameCount { get { return s_frame; } }
		internal static void Advance() { s_frame++; }
		internal static void Reset() { s_frame = 0; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
	}

	/// <summary>keys and axes set by the host for a frame</summary>
	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static Dictionary<KeyCode, int> s_holdFrames = new Dictionary<KeyCode, int>();
		public static string inputString { get; private set; } = "";

		/// <summary>key by KeyCode name ("Return", "UpArrow", "Z") or Unity key name ("a", "[0]", "backspace")</summary>
		public static KeyCode Parse( string name ) {
			if ( Enum.TryParse( name, false, out KeyCode k ) && !int.TryParse( name, out _ ) ) return k;
			foreach ( KeyCode c in Enum.GetValues( typeof( KeyCode ) ) ) {
				if ( KeyName( c ) == name.ToLowerInvariant() ) return c;
			}
			throw new ArgumentException( "unknown key: " + name );
		}
		/// <summary>Unity's name of a key, as Input.GetKeyDown(string) takes it</summary>
		public static string KeyName( KeyCode k ) {
			if ( k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9 ) return ( ( int )( k - KeyCode.Alpha0 ) ).ToString();
			if ( k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9 ) return "[" + ( int )( k - KeyCode.Keypad0 ) + "]";
			switch ( k ) {
			case KeyCode.UpArrow: return "up";
			case KeyCode.DownArrow: return "down";
			case KeyCode.LeftArrow: return "left";
			case KeyCode.RightArrow: return "right";
			case KeyCode.KeypadEnter: return "enter";
			default: return k.ToString().ToLowerInvariant();
			}
		}
		/// <summary>presses the key now, held for the given number of frames</summary>
		public static void Press( KeyCode key, int frames = 1 ) {
			s_down.Add( key );
			s_held.Add( key );
			s_holdFrames[ key ] = frames;
			if ( key >= KeyCode.A && key <= KeyCode.Z || key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9 ) inputString += KeyName( key );
			if ( key == KeyCode.Return || key == KeyCode.KeypadEnter ) inputString += "\n";
			if ( key == KeyCode.Backspace ) inputString += "\b";
		}
		/// <summary>a character typed this frame: into inputString, and its key pressed where it has one</summary>
		public static void Type( char c ) {
			if ( char.IsLetterOrDigit( c ) && c < 128 ) {
				KeyCode key = Parse( char.ToLowerInvariant( c ).ToString() );
				s_down.Add( key );
				s_held.Add( key );
				s_holdFrames[ key ] = 1;
			}
			inputString += c;
		}
		internal static void EndFrame() {
			s_down.Clear();
			inputString = "";
			foreach ( KeyCode k in new List<KeyCode>( s_holdFrames.Keys ) ) {
				if ( --s_holdFrames[ k ] <= 0 ) { s_holdFrames.Remove( k ); s_held.Remove( k ); }
			}
		}
		internal static void Clear() { s_held.Clear(); s_down.Clear(); s_holdFrames.Clear(); inputString = ""; }

		public static bool anyKey { get { return s_held.Count > 0; } }
		public static bool anyKeyDown { get { return s_down.Count > 0; } }
		public static bool GetKey( KeyCode key ) { return s_held.Contains( key ); }
		public static bool GetKeyDown( KeyCode key ) { return s_down.Contains( key ); }
		public static bool GetKeyDown( string name ) { return GetKeyDown( Parse( name ) ); }
		/// <summary>
		/// Only Fire1 is known here, read from JoystickButton0 or Space, and any other name gives
		/// false. Unity reads buttons from the project's input settings.
		/// </summary>
		public static bool GetButtonDown( string buttonName ) {
			return buttonName == "Fire1" && ( GetKeyDown( KeyCode.JoystickButton0 ) || GetKeyDown( KeyCode.Space ) );
		}
		public static float GetAxisRaw( string axisName ) {
			switch ( axisName ) {
			case "Horizontal": return ( GetKey( KeyCode.RightArrow ) ? 1f : 0f ) - ( GetKey( KeyCode.LeftArrow ) ? 1f : 0f );
			case "Vertical": return ( GetKey( KeyCode.UpArrow ) ? 1f : 0f ) - ( GetKey( KeyCode.DownArrow ) ? 1f : 0f );
			default: return 0f;
			}
		}
		/// <summary>
		/// No smoothing here: it gives the same -1, 0 or 1 as GetAxisRaw. Unity's GetAxis eases
		/// towards the target value.
		/// </summary>
		public static float GetAxis( string axisName ) { return GetAxisRaw( axisName ); }
	}

	public static class Debug
	{
		/// <summary>host API: true only where a scene is started as the editor starts it (tests/Harness with a scene name)</summary>
		public static bool isDebugBuild;
		public static void Log( object message ) { Engine.log.WriteLine( message ); }
		public static void LogWarning( object message ) { Engine.log.WriteLine( "Warning: " + message ); }
		public static void LogError( object message ) { Engine.log.WriteLine( "Error: " + message ); }
		/// <summary>
		/// Draws nothing. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine( Vector3 start, Vector3 end ) { }
	}

	public static class Application
	{
		/// <summary>
		/// Sets a flag the host can read. Unity ignores Quit in the editor and closes the player
		/// otherwise.
		/// </summary>
		public static void Quit() { Debug.Log( "Application.Quit" ); Engine.isQuit = true; }
		public static void LoadLevel( string name ) { Engine.QueueLoad( name, false, null ); }
		public static void LoadLevelAdditive( string name ) { Engine.QueueLoad( name, true, null ); }
		public static string persistentDataPath {
			// Comes from the GAME_SAVE_DIR environment variable, or else a folder under local
			// application data. Unity builds this path per platform from the company and product
			// names.
			get { return Environment.GetEnvironmentVariable( "GAME_SAVE_DIR" ) ?? Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "ArenaGame" ); }
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Gives the machine name here, not a hardware-derived identifier as in Unity.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static void SetResolution( int w, int h, bool full ) { width = w; height = h; fullScreen = full; }
	}

	public static class QualitySettings
	{
		static int s_level = 2;
		public static int GetQualityLevel() { return s_level; }
		public static void SetQualityLevel( int index, bool applyExpensiveChanges ) { s_level = index; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public static class Resources
	{
		static string s_root;
		/// <summary>the Resources/ folder of the project</summary>
		public static string root {
			get {
				if ( s_root != null ) return s_root;
				foreach ( string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() } ) {
					for ( DirectoryInfo d = new DirectoryInfo( start ); d != null; d = d.Parent ) {
						if ( Directory.Exists( Path.Combine( d.FullName, "Resources" ) ) && Directory.Exists( Path.Combine( d.FullName, "src" ) ) ) {
							return s_root = Path.Combine( d.FullName, "Resources" );
						}
					}
				}
				return s_root = "Resources";
			}
			set { s_root = value; }
		}

		public static Object Load( string path ) { return Load( path, typeof( Object ) ); }
		public static T Load<T>( string path ) where T : Object { return Load( path, typeof( T ) ) as T; }
		static Object Load( string path, Type type ) {
			GameObject prefab = Engine.GetPrefab( path );
			if ( prefab != null ) return prefab;
			foreach ( string ext in new[] { ".xml", ".txt", ".json", ".bytes" } ) {
				string file = Path.Combine( root, path + ext );
				if ( File.Exists( file ) ) return new TextAsset { name = Path.GetFileName( path ), text = File.ReadAllText( file ) };
			}
			// missing art: a blank placeholder
			string name = Path.GetFileName( path );
			// Unity's Resources.Load returns null for a missing asset. Here a missing texture or
			// sound gives a blank named placeholder instead, so a null check will not catch it.
			if ( type == typeof( Texture ) || type == typeof( Texture2D ) || type == typeof( Object ) && path.StartsWith( "Textures/" ) ) return new Texture { name = name };
			if ( type == typeof( AudioClip ) || type == typeof( Object ) && path.StartsWith( "Sound/" ) ) return new AudioClip { name = name };
			return null;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		public Texture GetTexture( string name ) { m_textures.TryGetValue( name, out Texture t ); return t; }
		public void SetTexture( string name, Texture value ) { m_textures[ name ] = value; }
		public void SetTextureOffset( string name, Vector2 value ) { m_offsets[ name ] = value; }
		public Vector2 GetTextureOffset( string name ) { m_offsets.TryGetValue( name, out Vector2 v ); return v; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_enabled = true;
		[SerializeField] Material m_material;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial { get { return m_material ?? ( m_material = new Material() ); } set { m_material = value; } }
		public Material[] materials { get { return new[] { sharedMaterial }; } set { m_material = value.Length > 0 ? value[ 0 ] : null; } }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[ 0 ];
		public void SetVertexCount( int count ) { Array.Resize( ref m_positions, count ); }
		public void SetPosition( int index, Vector3 position ) { m_positions[ index ] = position; }
	}

	public class ParticleSystem : Component
	{
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 1f;
	}

	public class ReflectionProbe : Behaviour
	{
		/// <summary>
		/// Renders nothing and always returns 0. Unity starts a render and returns its ID.
		/// </summary>
		public int RenderProbe() { return 0; }
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				foreach ( GameObject go in GameObject.FindGameObjectsWithTag( "MainCamera" ) ) {
					Camera c = go.GetComponent<Camera>();
					if ( c != null ) return c;
				}
				return null;
			}
		}
		public Vector3 WorldToScreenPoint( Vector3 position ) {
			Vector3 v = Quaternion.Inverse( transform.rotation ) * ( position - transform.position );
			float z = Math.Max( v.z, 0.01f );
			// Uses a fixed projection with a 90-degree vertical view and no field-of-view or
			// clipping settings. Unity uses the camera's own projection.
			return new Vector3( Screen.width * 0.5f + v.x / z * Screen.height * 0.5f, Screen.height * 0.5f + v.y / z * Screen.height * 0.5f, v.z );
		}
		public Vector3 ScreenToWorldPoint( Vector3 position ) {
			Vector3 local = new Vector3( ( position.x - Screen.width * 0.5f ) / ( Screen.height * 0.5f ) * position.z, ( position.y - Screen.height * 0.5f ) / ( Screen.height * 0.5f ) * position.z, position.z );
			return transform.position + transform.rotation * local;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		[NonSerialized] float m_time, m_delay;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public void Play() { PlayDelayed( 0f ); }
		public void PlayDelayed( float delay ) { isPlaying = true; isPaused = false; m_time = 0f; m_delay = delay; }
		/// <summary>a source that does not loop stops at the end of its clip (blank clips have no length)</summary>
		internal static void TickAll() {
			foreach ( GameObject go in Engine.Objects() ) {
				foreach ( AudioSource a in go.GetComponents<AudioSource>() ) {
					if ( !a.isPlaying || a.loop ) continue;
					a.m_time += Time.deltaTime;
					if ( a.m_time >= a.m_delay + ( a.clip != null ? a.clip.length : 0f ) ) a.Stop();
				}
			}
		}
		public void Stop() { isPlaying = false; isPaused = false; }
		public void Pause() { if ( isPlaying ) { isPlaying = false; isPaused = true; } }
		public void UnPause() { if ( isPaused ) { isPlaying = true; isPaused = false; } }
	}

	[Serializable]
	public static class JsonUtility
	{
		/// <summary>
		/// System.Text.Json also writes and reads public properties, which Unity's JsonUtility
		/// skips. Private fields marked SerializeField, which Unity includes, are left out here.
		/// </summary>
		static readonly System.Text.Json.JsonSerializerOptions s_options = new System.Text.Json.JsonSerializerOptions {
			IncludeFields = true,
			IgnoreReadOnlyProperties = true,
			NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
		};
		/// <summary>as Unity's: nothing from an empty text, ArgumentException on text that is not JSON</summary>
		public static T FromJson<T>( string json ) {
			if ( string.IsNullOrEmpty( json ) ) return default( T );
			try { return System.Text.Json.JsonSerializer.Deserialize<T>( json, s_options ); }
			catch ( System.Text.Json.JsonException ex ) { throw new ArgumentException( "JSON parse error: " + ex.Message, ex ); }
		}
		public static string ToJson( object obj ) { return System.Text.Json.JsonSerializer.Serialize( obj, obj.GetType(), s_options ); }
	}

	/// <summary>immediate-mode GUI: records what is drawn; the host presses a button by its text</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static string pressed;
		/// <summary>
		/// Nothing is clicked here: a button reports true once, only when the host has set
		/// GUI.pressed to its text.
		/// </summary>
		public static bool Button( Rect position, string text ) { return GUILayout.Button( text ); }
		public static string TextField( Rect position, string text ) { drawn.Add( "[" + text + "]" ); return text; }
	}

	public static class GUILayout
	{
		public static bool Button( string text ) {
			GUI.drawn.Add( "<" + text + ">" );
			if ( GUI.pressed != text ) return false;
			GUI.pressed = null;
			return true;
		}
		public static void Label( string text ) { GUI.drawn.Add( text ); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync( string sceneName, LoadSceneMode mode ) {
			AsyncOperation op = new AsyncOperation();
			Engine.QueueLoad( sceneName, mode == LoadSceneMode.Additive, op );
			return op;
		}
	}
}
