// Stand-in for the Unity engine: the legacy Animation component (clips with a length, set where the scene or
// prefab is built) and simple-shape physics (sphere and box colliders, ray casts).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
		/// <summary>the clip animates its object's active state off at its end</summary>
		internal bool deactivateAtEnd;
	}

	public class Animation : Behaviour, IEnumerable
	{
		[NonSerialized] List<AnimationState> m_states = new List<AnimationState>();
		public string clip;
		public bool playAutomatically = true;

		/// <summary>host side: a clip of the given length in seconds</summary>
		public Animation AddClip( string name, float length ) {
			m_states.Add( new AnimationState { name = name, length = length } );
			if ( clip == null ) clip = name;
			return this;
		}

		/// <summary>host side: the clip hides its object when it ends, as a clip keyed on the active state does</summary>
		public Animation DeactivateAtEnd( string name ) {
			this[ name ].deactivateAtEnd = true;
			return this;
		}

		public AnimationState this[ string name ] { get { return m_states.Find( s => s.name == name ); } }
		public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }
		public bool isPlaying { get { return enabled && m_states.Exists( s => s.enabled ); } }
		public bool IsPlaying( string name ) { AnimationState s = this[ name ]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play( clip ); }
		public bool Play( string animation ) {
			AnimationState st = this[ animation ];
			if ( st == null ) {
				Debug.Log( "The animation state " + animation + " could not be played because it couldn't be found!" );
				return false;
			}
			foreach ( AnimationState s in m_states ) { if ( s != st ) { s.enabled = false; s.time = 0f; } }
			if ( !st.enabled ) st.time = 0f;
			st.enabled = true;
			return true;
		}
		/// <summary>
		/// The fade length is ignored: the clip starts at once and the others stop, while Unity
		/// blends their weights over fadeLength seconds.
		/// </summary>
		public void CrossFade( string animation, float fadeLength ) { Play( animation ); }
		public void Stop() { foreach ( AnimationState s in m_states ) { s.enabled = false; s.time = 0f; } }

		internal void OnActivate() { if ( playAutomatically && clip != null ) Play( clip ); }

		internal void Tick( float dt ) {
			if ( !enabled ) return;
			foreach ( AnimationState s in m_states ) {
				if ( !s.enabled ) continue;
				s.time += dt * s.speed;
				if ( s.time >= s.length && ( s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once ) ) {
					s.enabled = false;
					s.time = 0f;
					if ( s.deactivateAtEnd ) gameObject.SetActive( false );
				}
			}
		}

		internal override void CopyFrom( Component src, Dictionary<object, object> map ) {
			base.CopyFrom( src, map );
			foreach ( AnimationState s in ( ( Animation )src ).m_states ) {
				m_states.Add( new AnimationState { name = s.name, length = s.length, speed = s.speed, wrapMode = s.wrapMode, deactivateAtEnd = s.deactivateAtEnd } );
			}
		}

		internal static void TickAll() {
			foreach ( GameObject go in Engine.Objects() ) {
				if ( !go.activeInHierarchy ) continue;
				foreach ( Animation a in go.GetComponents<Animation>() ) a.Tick( Time.deltaTime );
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		/// <summary>world-space closest point test used by the ray casts</summary>
		internal virtual bool Raycast( Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit ) { hit = default( RaycastHit ); return false; }
		/// <summary>world-space axis-aligned bounds: centre and half extents</summary>
		internal virtual void Bounds( out Vector3 center, out Vector3 extents ) { center = transform.position; extents = Vector3.zero; }
		internal virtual float Radius { get { return -1f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override float Radius {
			get { Vector3 s = transform.lossyScale; return radius * Math.Max( Math.Abs( s.x ), Math.Max( Math.Abs( s.y ), Math.Abs( s.z ) ) ); }
		}
		internal override void Bounds( out Vector3 c, out Vector3 extents ) {
			c = transform.TransformPoint( center );
			float r = Radius;
			extents = new Vector3( r, r, r );
		}
		internal override bool Raycast( Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit ) {
			hit = default( RaycastHit );
			Vector3 c = transform.TransformPoint( center );
			float r = radius * Math.Max( Math.Abs( transform.lossyScale.x ), Math.Max( Math.Abs( transform.lossyScale.y ), Math.Abs( transform.lossyScale.z ) ) );
			Vector3 oc = origin - c;
			float b = Vector3.Dot( oc, dir );
			float disc = b * b - ( oc.sqrMagnitude - r * r );
			if ( disc < 0f ) return false;
			// With the origin inside the sphere, t clamps to 0 and the hit lies at the origin,
			// while Unity's ray casts skip a collider that holds the origin.
			float t = -b - ( float )Math.Sqrt( disc );
			if ( t < 0f ) t = 0f;
			if ( t > maxDistance ) return false;
			Vector3 p = origin + dir * t;
			hit = new RaycastHit { collider = this, point = p, normal = ( p - c ).normalized, distance = t };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Bounds( out Vector3 c, out Vector3 extents ) {
			c = transform.TransformPoint( center );
			Vector3 s = Vector3.Scale( transform.lossyScale, size ) * 0.5f;
			extents = new Vector3( Math.Abs( s.x ), Math.Abs( s.y ), Math.Abs( s.z ) );
		}
		internal override bool Raycast( Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit ) {
			hit = default( RaycastHit );
			// The box is axis-aligned in world space and ignores the transform's rotation, unlike
			// Unity's BoxCollider; with the origin inside, the hit comes at distance 0 with a zero
			// normal where Unity reports none.
			Vector3 c = transform.TransformPoint( center ), s = Vector3.Scale( transform.lossyScale, size ) * 0.5f;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, e = { s.x, s.y, s.z };
			float tmin = 0f, tmax = maxDistance;
			int axis = -1;
			for ( int i = 0; i < 3; i++ ) {
				if ( Math.Abs( d[ i ] ) < 1e-8f ) { if ( Math.Abs( o[ i ] ) > e[ i ] ) return false; continue; }
				float t1 = ( -e[ i ] - o[ i ] ) / d[ i ], t2 = ( e[ i ] - o[ i ] ) / d[ i ];
				if ( t1 > t2 ) { float tmp = t1; t1 = t2; t2 = tmp; }
				if ( t1 > tmin ) { tmin = t1; axis = i; }
				if ( t2 < tmax ) tmax = t2;
				if ( tmin > tmax ) return false;
			}
			Vector3 n = Vector3.zero;
			if ( axis == 0 ) n = new Vector3( -Math.Sign( d[ 0 ] ), 0f, 0f );
			if ( axis == 1 ) n = new Vector3( 0f, -Math.Sign( d[ 1 ] ), 0f );
			if ( axis == 2 ) n = new Vector3( 0f, 0f, -Math.Sign( d[ 2 ] ) );
			hit = new RaycastHit { collider = this, point = origin + dir * tmin, normal = n, distance = tmin };
			return true;
		}
	}

	/// <summary>
	/// Only these flags are kept; Step never moves a body, by gravity or otherwise, unlike Unity's
	/// Rigidbody.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 normal { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public static class Physics
	{
		static Dictionary<long, Collider[]> s_contacts = new Dictionary<long, Collider[]>();
		static long Key( Collider a, Collider b ) { return ( ( long )a.GetHashCode() << 32 ) ^ ( uint )b.GetHashCode(); }

		static bool Overlap( Collider a, Collider b ) {
			a.Bounds( out Vector3 ca, out Vector3 ea );
			b.Bounds( out Vector3 cb, out Vector3 eb );
			if ( a.Radius >= 0f && b.Radius >= 0f ) return ( ca - cb ).magnitude <= a.Radius + b.Radius;
			if ( a.Radius >= 0f || b.Radius >= 0f ) {
				// sphere against box: the box's closest point to the sphere's centre
				Vector3 sc = a.Radius >= 0f ? ca : cb, bc = a.Radius >= 0f ? cb : ca, be = a.Radius >= 0f ? eb : ea;
				float r = Math.Max( a.Radius, b.Radius );
				Vector3 p = new Vector3( Mathf.Clamp( sc.x, bc.x - be.x, bc.x + be.x ), Mathf.Clamp( sc.y, bc.y - be.y, bc.y + be.y ), Mathf.Clamp( sc.z, bc.z - be.z, bc.z + be.z ) );
				return ( p - sc ).magnitude <= r;
			}
			return Math.Abs( ca.x - cb.x ) <= ea.x + eb.x && Math.Abs( ca.y - cb.y ) <= ea.y + eb.y && Math.Abs( ca.z - cb.z ) <= ea.z + eb.z;
		}

		static bool HasRigidbody( Collider c ) {
			for ( Transform t = c.transform; t != null; t = t.parent ) { if ( t.GetComponent<Rigidbody>() != null ) return true; }
			return false;
		}

		/// <summary>one physics step: between overlapping colliders of which one side has a rigidbody, trigger messages
		/// where one is a trigger, collision messages where neither is</summary>
		internal static void Step() {
			List<Collider> all = new List<Collider>();
			foreach ( GameObject go in Engine.Objects() ) {
				if ( !go.activeInHierarchy ) continue;
				foreach ( Collider c in go.GetComponents<Collider>() ) { if ( c.enabled ) all.Add( c ); }
			}
			Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();
			for ( int i = 0; i < all.Count; i++ ) {
				for ( int j = i + 1; j < all.Count; j++ ) {
					Collider a = all[ i ], b = all[ j ];
					if ( a.gameObject == b.gameObject ) continue;
					if ( !HasRigidbody( a ) && !HasRigidbody( b ) ) continue;
					if ( !Overlap( a, b ) ) continue;
					long key = Key( a, b );
					contacts[ key ] = new[] { a, b };
					bool isTrigger = a.isTrigger || b.isTrigger;
					bool stay = s_contacts.ContainsKey( key );
					// Collisions get Enter and Exit but no OnCollisionStay, and isKinematic is
					// never read, so kinematic pairs still collide; Unity sends OnCollisionStay
					// each step and needs a non-kinematic rigidbody for collision messages.
					if ( isTrigger ) Send( a, b, stay ? "OnTriggerStay" : "OnTriggerEnter", null );
					else if ( !stay ) Send( a, b, "OnCollisionEnter", true );
				}
			}
			foreach ( KeyValuePair<long, Collider[]> kv in s_contacts ) {
				if ( contacts.ContainsKey( kv.Key ) ) continue;
				Collider a = kv.Value[ 0 ], b = kv.Value[ 1 ];
				if ( a.isTrigger || b.isTrigger ) Send( a, b, "OnTriggerExit", null );
				else Send( a, b, "OnCollisionExit", true );
			}
			s_contacts = contacts;
		}

		static void Send( Collider a, Collider b, string message, bool? collision ) {
			if ( !a.m_destroyed && a.gameObject.activeInHierarchy && !b.m_destroyed ) Engine.SendMessage( a.gameObject, message, collision.HasValue ? ( object )new Collision { collider = b } : b );
			if ( !b.m_destroyed && b.gameObject.activeInHierarchy && !a.m_destroyed ) Engine.SendMessage( b.gameObject, message, collision.HasValue ? ( object )new Collision { collider = a } : a );
		}

		public static RaycastHit[] RaycastAll( Vector3 origin, Vector3 direction, float maxDistance ) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			foreach ( GameObject go in Engine.Objects() ) {
				if ( !go.activeInHierarchy ) continue;
				foreach ( Collider c in go.GetComponents<Collider>() ) {
					if ( c.enabled && c.Raycast( origin, dir, maxDistance, out RaycastHit hit ) ) hits.Add( hit );
				}
			}
			return hits.ToArray();
		}
	}
}
