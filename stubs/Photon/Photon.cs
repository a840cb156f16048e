// Stand-in for the Photon PUN client (PhotonNetwork, PhotonView, Room, ...). It talks to the relay of stubs/Servers
// (address from the setting PHOTON_SERVER, "127.0.0.1:5055" by default) and delivers PUN's callbacks as messages to
// the scripts on the main thread, between frames. Not connected, Instantiate and RPC act in this process only, as
// PUN's offline mode does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[ object key ] {
			get { return TryGetValue( key, out object v ) ? v : null; }
			set { base[ key ] = value; }
		}
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PeerState { Uninitialized, PeerCreated, Connecting, Connected, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnecting, Disconnected }

public enum PhotonTargets { All, Others, MasterClient }

public class RoomInfo
{
	public string name { get; internal set; }
	public int playerCount { get; internal set; }
	public ExitGames.Client.Photon.Hashtable customProperties { get; internal set; } = new ExitGames.Client.Photon.Hashtable();
}

public class Room : RoomInfo
{
	public void SetCustomProperties( ExitGames.Client.Photon.Hashtable propertiesToSet ) {
		foreach ( KeyValuePair<object, object> kv in propertiesToSet ) customProperties[ kv.Key ] = kv.Value;
		PhotonNetwork.Send( "setProps", new JsonObject { [ "props" ] = PhotonNetwork.ToJson( propertiesToSet ) } );
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	static int s_nextId = 1;
	public int viewID { get; set; }
	public bool isMine { get; set; } = true;
	void Awake() { if ( viewID == 0 ) viewID = s_nextId++; }

	public void RPC( string methodName, PhotonTargets target, params object[] parameters ) {
		if ( target == PhotonTargets.All ) Engine.SendMessage( gameObject, methodName, parameters );
		JsonArray args = new JsonArray();
		foreach ( object p in parameters ) args.Add( PhotonNetwork.Encode( p ) );
		// Only the view id, method and arguments are sent, not the target, so the relay forwards
		// Others and MasterClient calls to every other player; MasterClient never runs locally,
		// whereas PUN delivers such calls to the master client alone, locally when that is this
		// client.
		PhotonNetwork.Send( "rpc", new JsonObject { [ "viewId" ] = viewID, [ "method" ] = methodName, [ "args" ] = args } );
	}
}

public static class PhotonNetwork
{
	static TcpClient s_tcp;
	static StreamWriter s_writer;
	static readonly ConcurrentQueue<JsonObject> s_inbox = new ConcurrentQueue<JsonObject>();
	static RoomInfo[] s_roomList = new RoomInfo[ 0 ];
	static int s_actorNr, s_viewCount;

	static PhotonNetwork() {
		Engine.FrameStarting += Dispatch;
		Engine.Resetting += Disconnect;
	}

	/// <summary>the relay's address, host:port</summary>
	public static string serverAddress { get { return Environment.GetEnvironmentVariable( "PHOTON_SERVER" ) ?? "127.0.0.1:5055"; } }

	public static PeerState connectionStateDetailed { get; private set; } = PeerState.Disconnected;
	public static bool connected {
		get { return connectionStateDetailed != PeerState.Disconnected && connectionStateDetailed != PeerState.Connecting && connectionStateDetailed != PeerState.PeerCreated; }
	}
	public static Room room { get; private set; }

	internal static void Send( string op, JsonObject msg ) {
		if ( s_writer == null ) return;
		msg[ "op" ] = op;
		try { s_writer.WriteLine( msg.ToJsonString() ); } catch ( IOException ) { } catch ( ObjectDisposedException ) { }
	}

	static void Broadcast( string message ) {
		foreach ( GameObject go in Engine.Objects() ) Engine.SendMessage( go, message );
	}

	public static bool ConnectUsingSettings( string gameVersion ) {
		if ( s_tcp != null ) return false;
		connectionStateDetailed = PeerState.Connecting;
		string[] address = serverAddress.Split( ':' );
		TcpClient tcp = new TcpClient();
		try {
			// The connect blocks the calling thread for up to three seconds, while PUN connects in
			// the background.
			if ( !tcp.ConnectAsync( address[ 0 ], int.Parse( address[ 1 ] ) ).Wait( 3000 ) ) throw new SocketException();
		} catch ( Exception ) {
			Debug.Log( "Photon: can't connect to " + serverAddress );
			connectionStateDetailed = PeerState.Disconnected;
			s_inbox.Enqueue( new JsonObject { [ "op" ] = "failedToConnect" } );
			return true;
		}
		s_tcp = tcp;
		s_writer = new StreamWriter( tcp.GetStream() ) { AutoFlush = true };
		StreamReader reader = new StreamReader( tcp.GetStream() );
		new Thread( () => {
			try {
				string line;
				while ( ( line = reader.ReadLine() ) != null ) s_inbox.Enqueue( JsonNode.Parse( line ).AsObject() );
			} catch ( Exception ) { }
			if ( s_tcp == tcp ) s_inbox.Enqueue( new JsonObject { [ "op" ] = "closed" } );
		} ) { IsBackground = true }.Start();
		// The state goes straight to ConnectedToMaster and no OnConnectedToPhoton or
		// OnConnectedToMaster is broadcast; only the relay's joinedLobby reply brings
		// OnJoinedLobby.
		connectionStateDetailed = PeerState.ConnectedToMaster;
		Send( "connect", new JsonObject { [ "version" ] = gameVersion } );
		return true;
	}

	public static void Disconnect() {
		TcpClient tcp = s_tcp;
		s_tcp = null;
		s_writer = null;
		tcp?.Close();
		connectionStateDetailed = PeerState.Disconnected;
		room = null;
		s_roomList = new RoomInfo[ 0 ];
		s_viewCount = 0;
		while ( s_inbox.TryDequeue( out _ ) ) { }
	}

	public static RoomInfo[] GetRoomList() { return s_roomList; }
	public static bool CreateRoom( string roomName ) { return CreateRoom( roomName, true, true, 4, null, null ); }
	public static bool CreateRoom( string roomName, bool isVisible, bool isOpen, int maxPlayers, ExitGames.Client.Photon.Hashtable customRoomProperties, string[] propsToListInLobby ) {
		if ( !connected ) return false;
		connectionStateDetailed = PeerState.Joining;
		// isVisible, isOpen and propsToListInLobby are not sent, so the room is listed, open, and
		// shows all its properties in the lobby.
		Send( "create", new JsonObject { [ "room" ] = roomName, [ "max" ] = maxPlayers, [ "props" ] = ToJson( customRoomProperties ) } );
		return true;
	}
	public static bool JoinRandomRoom() {
		if ( !connected ) return false;
		connectionStateDetailed = PeerState.Joining;
		Send( "joinRandom", new JsonObject() );
		return true;
	}
	public static bool JoinRoom( string roomName ) {
		if ( !connected ) return false;
		connectionStateDetailed = PeerState.Joining;
		Send( "join", new JsonObject { [ "room" ] = roomName } );
		return true;
	}
	public static bool LeaveRoom() {
		if ( room == null ) return false;
		connectionStateDetailed = PeerState.Leaving;
		room = null;
		Send( "leave", new JsonObject() );
		return true;
	}

	public static GameObject Instantiate( string prefabName, Vector3 position, Quaternion rotation, int group ) {
		GameObject prefab = Resources.Load( prefabName ) as GameObject;
		if ( prefab == null ) return null;
		GameObject go = UnityEngine.Object.Instantiate( prefab, position, rotation );
		PhotonView view = go.GetComponent<PhotonView>();
		if ( view != null && room != null ) {
			view.viewID = s_actorNr * 1000 + ( ++s_viewCount );
			// The position and rotation are not sent, so other players create the object at the
			// prefab's own placement, unlike PUN; the group is ignored.
			Send( "instantiate", new JsonObject { [ "prefab" ] = prefabName, [ "viewId" ] = view.viewID } );
		}
		return go;
	}

	/*===================================================================*/
	// values on the wire

	internal static JsonObject ToJson( ExitGames.Client.Photon.Hashtable table ) {
		JsonObject json = new JsonObject();
		if ( table != null ) foreach ( KeyValuePair<object, object> kv in table ) json[ kv.Key.ToString() ] = Encode( kv.Value );
		return json;
	}
	internal static JsonNode Encode( object v ) {
		switch ( v ) {
		case int i: return new JsonObject { [ "i" ] = i };
		case uint u: return new JsonObject { [ "u" ] = u };
		case float f: return new JsonObject { [ "f" ] = f };
		case bool b: return new JsonObject { [ "b" ] = b };
		// Other values, such as a Vector3 or an array, travel as ToString text and arrive as
		// strings, where Photon's serializer keeps their types.
		default: return new JsonObject { [ "s" ] = v?.ToString() };
		}
	}
	static object Decode( JsonNode n ) {
		JsonObject o = n.AsObject();
		if ( o.ContainsKey( "i" ) ) return ( int )o[ "i" ];
		if ( o.ContainsKey( "u" ) ) return ( uint )o[ "u" ];
		if ( o.ContainsKey( "f" ) ) return ( float )o[ "f" ];
		if ( o.ContainsKey( "b" ) ) return ( bool )o[ "b" ];
		return ( string )o[ "s" ];
	}
	static ExitGames.Client.Photon.Hashtable Props( JsonNode json ) {
		ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
		if ( json is JsonObject o ) foreach ( var kv in o ) table[ kv.Key ] = Decode( kv.Value );
		return table;
	}

	/*===================================================================*/
	// callbacks, between frames

	static void Dispatch() {
		while ( s_inbox.TryDequeue( out JsonObject msg ) ) {
			switch ( ( string )msg[ "op" ] ) {
			case "joinedLobby":
				connectionStateDetailed = PeerState.JoinedLobby;
				Broadcast( "OnJoinedLobby" );
				break;
			case "roomList": {
					List<RoomInfo> list = new List<RoomInfo>();
					foreach ( JsonNode r in msg[ "rooms" ].AsArray() ) {
						list.Add( new RoomInfo { name = ( string )r[ "name" ], playerCount = ( int )r[ "count" ], customProperties = Props( r[ "props" ] ) } );
					}
					s_roomList = list.ToArray();
					Broadcast( "OnReceivedRoomListUpdate" );
				}
				break;
			case "joinedRoom":
				room = new Room { name = ( string )msg[ "room" ], playerCount = ( int )msg[ "count" ], customProperties = Props( msg[ "props" ] ) };
				s_actorNr = ( int )msg[ "actorNr" ];
				connectionStateDetailed = PeerState.Joined;
				Broadcast( "OnJoinedRoom" );
				break;
			case "joinFailed":
				connectionStateDetailed = PeerState.JoinedLobby;
				Broadcast( "OnPhotonJoinRoomFailed" );
				break;
			case "randomFailed":
				connectionStateDetailed = PeerState.JoinedLobby;
				Broadcast( "OnPhotonRandomJoinFailed" );
				break;
			case "playerJoined":
			case "roomUpdate":
				if ( room != null ) {
					room.playerCount = ( int )msg[ "count" ];
					room.customProperties = Props( msg[ "props" ] );
				}
				if ( ( string )msg[ "op" ] == "playerJoined" ) Broadcast( "OnPhotonPlayerConnected" );
				break;
			case "playerLeft":
				if ( room != null ) room.playerCount = ( int )msg[ "count" ];
				Broadcast( "OnPhotonPlayerDisconnected" );
				break;
			case "leftRoom":
				Broadcast( "OnLeftRoom" );
				break;
			case "instantiate": {
					GameObject prefab = Resources.Load( ( string )msg[ "prefab" ] ) as GameObject;
					if ( prefab == null ) break;
					GameObject go = UnityEngine.Object.Instantiate( prefab );
					PhotonView view = go.GetComponent<PhotonView>();
					view.viewID = ( int )msg[ "viewId" ];
					view.isMine = false;
				}
				break;
			case "rpc": {
					int id = ( int )msg[ "viewId" ];
					List<object> args = new List<object>();
					foreach ( JsonNode a in msg[ "args" ].AsArray() ) args.Add( Decode( a ) );
					foreach ( PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>( true ) ) {
						if ( view.viewID == id ) Engine.SendMessage( view.gameObject, ( string )msg[ "method" ], args.ToArray() );
					}
				}
				break;
			case "failedToConnect":
				Broadcast( "OnFailedToConnectToPhoton" );
				break;
			case "closed":
				if ( s_tcp == null ) break;
				Disconnect();
				// No DisconnectCause is passed and no OnDisconnectedFromPhoton follows, unlike
				// PUN.
				Broadcast( "OnConnectionFail" );
				break;
			}
		}
	}
}
