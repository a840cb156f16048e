// Stand-in for the Unity engine's legacy networking (Network, NetworkView, BitStream): a plain in-process
// host/client, used only by the debug scripts. No packets leave the process.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -1 }

	public struct NetworkPlayer { public int id; }

	public struct NetworkMessageInfo { public NetworkPlayer sender; }

	public class NetworkView : Behaviour
	{
		public bool isMine = true;
	}

	public class BitStream
	{
		readonly Queue<int> m_values;
		public BitStream( bool isWriting, Queue<int> values ) { this.isWriting = isWriting; m_values = values; }
		public bool isWriting { get; private set; }
		public void Serialize( ref int value ) {
			if ( isWriting ) m_values.Enqueue( value );
			else value = m_values.Count > 0 ? m_values.Dequeue() : 0;
		}
	}

	public static class Network
	{
		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }
		static readonly List<Object> s_instantiated = new List<Object>();

		static void Broadcast( string message ) {
			foreach ( GameObject go in Engine.Objects() ) Engine.SendMessage( go, message );
		}
		public static NetworkConnectionError InitializeServer( int connections, int listenPort, bool useNat ) {
			// connections, listenPort and useNat are ignored and no socket opens, so this never
			// fails as Unity's can.
			isServer = true;
			Broadcast( "OnServerInitialized" );
			return NetworkConnectionError.NoError;
		}
		public static NetworkConnectionError Connect( string IP, int remotePort ) {
			// a client of this process reaches only a server of this process
			if ( !isServer ) return NetworkConnectionError.CreateSocketOrThreadFailure;
			isClient = true;
			Broadcast( "OnConnectedToServer" );
			return NetworkConnectionError.NoError;
		}
		public static Object Instantiate( Object prefab, Vector3 position, Quaternion rotation, int group ) {
			Object o = Object.Instantiate( prefab, position, rotation );
			s_instantiated.Add( o );
			return o;
		}
		public static void DestroyPlayerObjects( NetworkPlayer playerID ) {
			// playerID is ignored: every network-instantiated object is destroyed, not only that
			// player's.
			foreach ( Object o in s_instantiated ) Object.Destroy( o );
			s_instantiated.Clear();
		}
	}
}
