// Stand-in for the Unity engine: vector, quaternion, colour and random math (real math, Unity's conventions).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2( 0f, 0f ); } }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0f ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public override string ToString() { return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static Vector3 one { get { return new Vector3( 1f, 1f, 1f ); } }
		public static Vector3 up { get { return new Vector3( 0f, 1f, 0f ); } }
		public static Vector3 forward { get { return new Vector3( 0f, 0f, 1f ); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return ( float )Math.Sqrt( sqrMagnitude ); } }
		public Vector3 normalized {
			get { float m = magnitude; return m > 1e-5f ? new Vector3( x / m, y / m, z / m ) : zero; }
		}
		public void Normalize() { this = normalized; }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) {
			return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x );
		}
		public static float Angle( Vector3 from, Vector3 to ) {
			float d = ( float )Math.Sqrt( from.sqrMagnitude * to.sqrMagnitude );
			if ( d < 1e-15f ) return 0f;
			return ( float )( Math.Acos( Mathf.Clamp( Dot( from, to ) / d, -1f, 1f ) ) * Mathf.Rad2Deg );
		}
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static Vector3 Reflect( Vector3 inDirection, Vector3 inNormal ) {
			return inDirection + inNormal * ( -2f * Dot( inNormal, inDirection ) );
		}
		/// <summary>
		/// t is not clamped here, unlike Unity's Vector3.Lerp, which clamps t to 0..1.
		/// </summary>
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * t; }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public override string ToString() {
			return "(" + x.ToString( "F1" ) + ", " + y.ToString( "F1" ) + ", " + z.ToString( "F1" ) + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0f, 0f, 0f, 1f ); } }

		public static Quaternion AngleAxis( float angle, Vector3 axis ) {
			axis = axis.normalized;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = ( float )Math.Sin( h );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, ( float )Math.Cos( h ) );
		}
		// Unity applies z, then x, then y
		public static Quaternion Euler( float x, float y, float z ) {
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, new Vector3( 1f, 0f, 0f ) ) * AngleAxis( z, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles {
			get {
				// rotation matrix elements of this quaternion
				float m12 = 2f * ( y * z - w * x );
				float sx = Mathf.Clamp( -m12, -1f, 1f );
				float ex = ( float )Math.Asin( sx );
				float ey, ez;
				if ( Math.Abs( sx ) < 0.9999f ) {
					ey = ( float )Math.Atan2( 2f * ( x * z + w * y ), 1f - 2f * ( x * x + y * y ) );
					ez = ( float )Math.Atan2( 2f * ( x * y + w * z ), 1f - 2f * ( x * x + z * z ) );
				} else {
					ey = ( float )Math.Atan2( -2f * ( x * z - w * y ), 1f - 2f * ( y * y + z * z ) );
					ez = 0f;
				}
				return new Vector3( Mathf.Repeat( ex * Mathf.Rad2Deg, 360f ), Mathf.Repeat( ey * Mathf.Rad2Deg, 360f ), Mathf.Repeat( ez * Mathf.Rad2Deg, 360f ) );
			}
			set { this = Euler( value ); }
		}

		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		public static Quaternion LookRotation( Vector3 forward ) { return LookRotation( forward, Vector3.up ); }
		public static Quaternion LookRotation( Vector3 forward, Vector3 up ) {
			forward = forward.normalized;
			// A zero forward returns identity silently here, whereas Unity also logs that the look
			// rotation viewing vector is zero.
			if ( forward.sqrMagnitude < 1e-10f ) return identity;
			Vector3 right = Vector3.Cross( up, forward );
			if ( right.sqrMagnitude < 1e-10f ) right = new Vector3( 1f, 0f, 0f );
			right = right.normalized;
			Vector3 u = Vector3.Cross( forward, right );
			// columns right, u, forward
			float m00 = right.x, m01 = u.x, m02 = forward.x;
			float m10 = right.y, m11 = u.y, m12 = forward.y;
			float m20 = right.z, m21 = u.z, m22 = forward.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if ( tr > 0f ) {
				float s = ( float )Math.Sqrt( tr + 1f ) * 2f;
				q = new Quaternion( ( m21 - m12 ) / s, ( m02 - m20 ) / s, ( m10 - m01 ) / s, 0.25f * s );
			} else if ( m00 > m11 && m00 > m22 ) {
				float s = ( float )Math.Sqrt( 1f + m00 - m11 - m22 ) * 2f;
				q = new Quaternion( 0.25f * s, ( m01 + m10 ) / s, ( m02 + m20 ) / s, ( m21 - m12 ) / s );
			} else if ( m11 > m22 ) {
				float s = ( float )Math.Sqrt( 1f + m11 - m00 - m22 ) * 2f;
				q = new Quaternion( ( m01 + m10 ) / s, 0.25f * s, ( m12 + m21 ) / s, ( m02 - m20 ) / s );
			} else {
				float s = ( float )Math.Sqrt( 1f + m22 - m00 - m11 ) * 2f;
				q = new Quaternion( ( m02 + m20 ) / s, ( m12 + m21 ) / s, 0.25f * s, ( m10 - m01 ) / s );
			}
			return q;
		}

		public static Quaternion FromToRotation( Vector3 fromDirection, Vector3 toDirection ) {
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			float d = Vector3.Dot( a, b );
			if ( d < -0.999999f ) {
				Vector3 axis = Vector3.Cross( new Vector3( 1f, 0f, 0f ), a );
				if ( axis.sqrMagnitude < 1e-6f ) axis = Vector3.Cross( Vector3.up, a );
				return AngleAxis( 180f, axis );
			}
			Vector3 c = Vector3.Cross( a, b );
			Quaternion q = new Quaternion( c.x, c.y, c.z, 1f + d );
			float m = ( float )Math.Sqrt( q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w );
			return new Quaternion( q.x / m, q.y / m, q.z / m, q.w / m );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b ) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}
		public static Vector3 operator *( Quaternion q, Vector3 v ) {
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2f;
			return v + t * q.w + Vector3.Cross( u, t );
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b ) : this( r, g, b, 1f ) { }
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color( 1f, 1f, 1f, 1f ); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = ( float )Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : ( v > max ? max : v ); }
		public static float Clamp01( float v ) { return Clamp( v, 0f, 1f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float Sin( float f ) { return ( float )Math.Sin( f ); }
		public static float Cos( float f ) { return ( float )Math.Cos( f ); }
		public static float Sqrt( float f ) { return ( float )Math.Sqrt( f ); }
		public static float Repeat( float t, float length ) {
			return Clamp( t - ( float )Math.Floor( t / length ) * length, 0f, length );
		}
		public static int CeilToInt( float f ) { return ( int )Math.Ceiling( f ); }
		public static int FloorToInt( float f ) { return ( int )Math.Floor( f ); }
		public static int RoundToInt( float f ) { return ( int )Math.Round( f, MidpointRounding.ToEven ); }
		// critically damped spring, as Unity documents it
		public static float SmoothDamp( float current, float target, ref float currentVelocity, float smoothTime ) {
			smoothTime = Max( 0.0001f, smoothTime );
			float deltaTime = Time.deltaTime;
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / ( 1f + x + 0.48f * x * x + 0.235f * x * x * x );
			float change = current - target;
			float temp = ( currentVelocity + omega * change ) * deltaTime;
			currentVelocity = ( currentVelocity - omega * temp ) * exp;
			float output = target + ( change + temp ) * exp;
			if ( ( target - current > 0f ) == ( output > target ) ) {
				output = target;
				currentVelocity = ( output - target ) / deltaTime;
			}
			return output;
		}
	}

	public static class Random
	{
		// seeded so that runs repeat exactly
		static System.Random s_random = new System.Random( 1 );
		/// <summary>
		/// The generator starts seeded with 1, so runs repeat, whereas Unity seeds it differently
		/// on each start.
		/// </summary>
		public static void InitState( int seed ) { s_random = new System.Random( seed ); }
		public static float value { get { return ( float )s_random.NextDouble(); } }
		/// <summary>
		/// NextDouble is below 1, so max is never returned, whereas Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range( float min, float max ) { return min + ( float )s_random.NextDouble() * ( max - min ); }
		public static int Range( int min, int max ) { return max <= min ? min : s_random.Next( min, max ); }
	}
}
