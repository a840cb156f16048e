/*
 * Wraps the Photon networking calls for a match of CmnConfig.PLAYER_MAX players and turns Photon
 * callbacks into boolean flags that other code polls. Once connected, Update checks every frame
 * whether the current room has filled; the first time it has, the local actor is spawned through
 * the network and its PhotonView becomes the channel for the Send methods' RPCs. Update then waits
 * until that many objects tagged Player exist, assigns each one user or network input, and sends
 * this player's info before marking the match ready. Callers must call Reset after a join attempt
 * ends before the room check can run again.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class PhotonController : Photon.MonoBehaviour 
{
	/// <summary>
	/// Null until CheckJoinRoom spawns the local actor, so every Send method before that point
	/// returns without sending.
	/// </summary>
	private PhotonView m_photonView;
	private bool	m_isReady = false;
	private bool	m_isOwnDisconnected = false;
	private bool	m_isRivalDisconnected = false;
	private bool	m_isJoinSuccess = false;
	private bool	m_isJoinFailure = false;
	/// <summary>
	/// Set by the room list callback; callers clear it through the property setter after reading
	/// roomList.
	/// </summary>
	private bool	m_isUpdateRoomList = false;
	private RoomInfo[]	m_roomList;

	private bool	m_isChallengerComing = false;

	// Properties -------------------------------------
	public bool isReady					{	get { return m_isReady; } }
	public bool isOwnDisconnected		{	get { return m_isOwnDisconnected; } }
	public bool isRivalDisconnected		{	get { return m_isRivalDisconnected; } }
	public bool isDisconnected			{	get { return m_isOwnDisconnected || m_isRivalDisconnected; } }
	public bool isJoinLobby				{	get { return ( PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby ); } }
	public bool isJoinSuccess			{	get { return m_isJoinSuccess; } }
	public bool isJoinFailure			{	get { return m_isJoinFailure; } }
	public bool isJoinRoom				{	get { return ( PhotonNetwork.connectionStateDetailed == PeerState.Joined ); } }
	public bool isLeaveRoom				{	get { return ( PhotonNetwork.room == null && PhotonNetwork.connectionStateDetailed == PeerState.JoinedLobby ); } }
	public PeerState connectionState	{	get { return PhotonNetwork.connectionStateDetailed; } }
	public bool isUpdateRoomList		{	get { return m_isUpdateRoomList; } set { m_isUpdateRoomList = value; } }
	public RoomInfo[] roomList			{	get { return m_roomList; } }
	public bool isChallengerComing		{	get { return m_isChallengerComing; } }

	public void SetConnect()
	{
		if( PhotonNetwork.connected == false )
		{
			PhotonNetwork.ConnectUsingSettings( CmnConfig.VERSION );
			Log.Info( "Connect to photon network." );
		}
	}

	public void SetDisconnect()
	{
		if( PhotonNetwork.connected == true )
		{
			PhotonNetwork.Disconnect();
		}
	}

	/// <summary>
	/// ルームの参加・失敗状態だけのリセット
	/// </summary>
	public void Reset()
	{
		m_isJoinSuccess		= false;
		m_isJoinFailure		= false;
	}

	public void JoinRoom( string _room )
	{
		Log.Info( "Join Room :" + _room );
		PhotonNetwork.JoinRoom( _room );
	}

	public void JoinRandomRoom()
	{
		Log.Info( "Join Random Room" );
		PhotonNetwork.JoinRandomRoom();
	}
	public void CreateRoom()
	{
		Log.Info( "Create Room" );

		// These keys match the ones built in GetRoomProp, so lobby listings can show the name,
		// comment and level.
		string[] lobby = new string[] { "name", "comment", "lv" };

		PhotonNetwork.CreateRoom( null, true, true, CmnConfig.PLAYER_MAX, GetRoomProp(), lobby );
	}

	public void LeaveRoom()
	{
		Log.Info( "Leave Room" );
		PhotonNetwork.LeaveRoom();
	}

	///<summary>
	///更新
	///</summary>
	void Update () 
	{
		if( PhotonNetwork.connected == false ) return;

		// Passing true marks the room as filled while this client waited in it, unlike the false
		// passed from OnJoinedRoom.
		CheckJoinRoom( true );

		if( m_isReady == false )
		{
			SearchPlayers();
		}
	}

	/// <summary>
	/// プレイヤーの探索
	/// </summary>
	void SearchPlayers()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag( "Player" );
		// Returns each frame until every actor has spawned, so the setup below runs at most once
		// per ready cycle.
		if( players.Length < CmnConfig.PLAYER_MAX ) return;

		//プレイヤー数が超過
		if( players.Length > CmnConfig.PLAYER_MAX )
		{
			// More Player objects than the match allows ends the session rather than guessing
			// which actors belong to it.
			PhotonNetwork.Disconnect();
			return;
		}

		//各プレイヤーに操作タイプを設定
		foreach( GameObject obj in players )
		{
			PhotonView	view	= obj.GetSafeComponent<PhotonView>();
			ActorController	actorController		= obj.GetSafeComponent<ActorController>();
			if( view.isMine )
			{
				actorController.inputType	= ActorInput.TYPE.USER;
			}
			else
			{
				actorController.inputType	= ActorInput.TYPE.NETWORK;
			}

			// The view ID becomes the user ID, so the local actor's ID equals the viewID sent as
			// the first argument of each RPC below.
			actorController.userId		= view.viewID;
			Log.Info( "Find Player: " + actorController.userId );
		}

		SendPlayerInfo( MonoSingleton<CmnConfig>.GetInstance().playerSetting.name, MonoSingleton<CmnConfig>.GetInstance().playerSetting.level );

		m_isReady			= true;
		// Disconnect flags are cleared only here, so one set before the players are found stays
		// set until a match is ready.
		m_isOwnDisconnected		= false;
		m_isRivalDisconnected	= false;
	}

	public void SendPlayerInfo( string _name, int _lv )
	{
		if( m_photonView == null ) return;

		//相手クライアントへ自分の情報を送信
		m_photonView.RPC( "SetPlayerInfo", PhotonTargets.Others, m_photonView.viewID, _name, _lv );
	}

	public void SendCharaSelInfo( ActorSpec.TYPE _type, bool _isDecide )
	{
		if( m_photonView == null ) return;

		int isDecide = 0;
		// The bool is sent as 0 or 1 over the RPC.
		if( _isDecide ) isDecide = 1;
		m_photonView.RPC( "SetCharaSelInfo", PhotonTargets.Others, m_photonView.viewID, (int)_type, isDecide );
	}

	public void SendBattleStep( int _step )
	{
		if( m_photonView == null ) return;

		m_photonView.RPC( "SetBattleStep", PhotonTargets.Others, m_photonView.viewID, _step );
	}

	public void SetRoomProp()
	{
		if( PhotonNetwork.connected == false ) return;
		// Room properties can only be changed while inside a room, so the call is skipped in the
		// lobby or during a join.
		if( PhotonNetwork.connectionStateDetailed != PeerState.Joined ) return;

		Room currentRoom = PhotonNetwork.room;
		if( currentRoom != null )
		{
			Log.Info( "Set PhotonRoom Prop" );
			currentRoom.SetCustomProperties( GetRoomProp() );
		}
	}

	private Hashtable GetRoomProp()
	{
		Hashtable	prop	= new Hashtable()
		{ 
			{ "name", MonoSingleton<CmnConfig>.GetInstance().playerSetting.name },
			{ "comment", MonoSingleton<CmnConfig>.GetInstance().playerSetting.comment },
			{ "lv", MonoSingleton<CmnConfig>.GetInstance().playerSetting.level }
		};

		return prop;
	}

	/// <summary>
	/// ルーム参加時のチェック
	/// </summary>
	private void CheckJoinRoom( bool _isChallengerComming )
	{
		// Once either flag is set the check stops, which keeps the actor from being spawned twice
		// until Reset clears them.
		if( m_isJoinSuccess == true || m_isJoinFailure == true ) return;

		Room currentRoom = PhotonNetwork.room;
		// For example, with PLAYER_MAX 2, a room holding one player is left alone and its second
		// arrival triggers the spawn.
		if( currentRoom != null && currentRoom.playerCount == CmnConfig.PLAYER_MAX )
		{
			m_isJoinSuccess = true;

			//自プレイヤー生成
			string name = "Prefabs/Actors/ActorBasePrefab";
			GameObject obj = PhotonNetwork.Instantiate( name, Vector3.zero, Quaternion.identity, 0 );
			ActorController actorController	= obj.GetSafeComponent<ActorController>();
			m_photonView	= obj.GetComponent<PhotonView>();

			m_isChallengerComing = _isChallengerComming;
		}
	}

	/// <summary>
	/// プレイヤーのロビー参加を検知
	/// </summary>
	void OnJoinedLobby()
	{
	}

	/// <summary>
	/// ロビー内の部屋リストが更新されたことを検知
	/// </summary>
	void OnReceivedRoomListUpdate()
	{
		m_roomList	= PhotonNetwork.GetRoomList();
		// A null list still replaces the previous list but leaves the update flag unchanged.
		if( m_roomList == null ) return;
		Log.Info( "Update room list. num:" + m_roomList.Length );
		m_isUpdateRoomList = true;
	}

	/// <summary>
	/// ルームへの参加を検知
	/// </summary>
	void OnJoinedRoom()
	{
		CheckJoinRoom( false );
	}

	/// <summary>
	/// ルームへ参加失敗
	/// </summary>
	void OnPhotonJoinRoomFailed()
	{
		m_isJoinFailure		= true;
	}

	/// <summary>
	/// ランダム参加失敗 (空いているルームがない)
	/// </summary>
	void OnPhotonRandomJoinFailed()
	{
		m_isJoinFailure		= true;
	}

	/// <summary>
	/// 接続失敗
	/// </summary>
	void OnConnectionFail()
	{
		// Only a connection failure sets this flag; a plain call to SetDisconnect does not set it.
		m_isOwnDisconnected	= true;
	}

	/// <summary>
	/// 他プレイヤーの切断を検知
	/// </summary>
	void OnPhotonPlayerDisconnected()
	{
		m_isRivalDisconnected = true;
	}
}
