// Stand-in for the Photon PUN client (PhotonNetwork, PhotonView, Room, ...). Without a relay it stays offline:
// connecting fails with OnConnectionFail, and Instantiate and RPC act in this process only, as PUN's offline mode does.
using System.Collections.Generic;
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
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	static int s_nextId = 1;
	public int viewID { get; set; }
	public bool isMine { get; set; } = true;
	void Awake() { if ( viewID == 0 ) viewID = s_nextId++; }

	public void RPC( string methodName, PhotonTargets target, params object[] parameters ) {
		if ( target == PhotonTargets.Others ) return;
		Engine.SendMessage( gameObject, methodName, parameters );
	}
}

public static class PhotonNetwork
{
	public static PeerState connectionStateDetailed { get; private set; } = PeerState.Disconnected;
	public static bool connected { get { return connectionStateDetailed != PeerState.Disconnected && connectionStateDetailed != PeerState.Connecting; } }
	public static Room room { get; private set; }

	static void Broadcast( string message ) {
		foreach ( GameObject go in Engine.Objects() ) Engine.SendMessage( go, message );
	}
	public static bool ConnectUsingSettings( string gameVersion ) {
		Debug.Log( "Photon: no relay to connect to" );
		Broadcast( "OnConnectionFail" );
		return false;
	}
	public static void Disconnect() { connectionStateDetailed = PeerState.Disconnected; room = null; }
	public static RoomInfo[] GetRoomList() { return new RoomInfo[ 0 ]; }
	public static bool CreateRoom( string roomName ) { return false; }
	public static bool CreateRoom( string roomName, bool isVisible, bool isOpen, int maxPlayers, ExitGames.Client.Photon.Hashtable customRoomProperties, string[] propsToListInLobby ) { return false; }
	public static bool JoinRandomRoom() { return false; }
	public static bool JoinRoom( string roomName ) { return false; }
	public static bool LeaveRoom() { room = null; return false; }
	public static GameObject Instantiate( string prefabName, Vector3 position, Quaternion rotation, int group ) {
		GameObject prefab = Resources.Load( prefabName ) as GameObject;
		return prefab != null ? Object.Instantiate( prefab, position, rotation ) : null;
	}
}
