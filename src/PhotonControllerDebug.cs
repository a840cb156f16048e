//=============================================================================
//
//	バトルデバッグ
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Runs a Photon test session. It connects with the project settings, joins any room or creates one
/// when that fails, spawns a controllable PhotonActorDebug there, and offers a Shout button that
/// calls ShoutName through RPC.
/// </summary>
public class PhotonControllerDebug : Photon.MonoBehaviour {
	// ========================================
	//	メンバ変数
	// ========================================
	PhotonView m_photonView;

	// ========================================
	//	メンバ関数
	// ========================================
	// 初期化
	void Start () {
		// "0.1" is the game version, and Photon matches only clients that use the same version
		// string.
		PhotonNetwork.ConnectUsingSettings( "0.1" );
	}

	void OnJoinedLobby(){
		Debug.Log( "JoinRandom" );
		PhotonNetwork.JoinRandomRoom();
	}

	void OnPhotonRandomJoinFailed(){
		// A null name lets the server assign a room name.
		PhotonNetwork.CreateRoom( null );
	}

	void OnJoinedRoom(){
		// Photon loads this prefab by its Resources path and spawns it for all clients. Only the
		// copy made here is marked controllable.
		GameObject go = PhotonNetwork.Instantiate( "Prefabs/Debug/PhotonDebugPrefab", Vector3.zero, Quaternion.identity, 0 );
		go.GetSafeComponent<PhotonActorDebug>().isControllable = true;
		// Kept for the RPC button below.
		m_photonView = go.GetComponent<PhotonView>();
	}

	void OnGUI(){
		GUILayout.Label( PhotonNetwork.connectionStateDetailed.ToString() );

		// The Shout button appears only in the Joined state.
		if( PhotonNetwork.connectionStateDetailed == PeerState.Joined ){
			if( GUILayout.Button( "Shout!" )){
				// All includes the sender, so the local copy logs too.
				m_photonView.RPC( "ShoutName", PhotonTargets.All );
			}
		}
	}
}
