// The Lobby scene, loaded additively in network mode, and its two prefabs.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class LobbyScene
{
	public static void Load() {
		LobbyController lc = Add<LobbyController>( "LobbyMain" );
		Transform t = lc.transform;
		// Both background fields are private and filled by reflection. Both background sprites
		// start active.
		Set( lc, "m_goBgJp", Sprite( "BgJp", t, "BattleLobbyBg" ).gameObject );
		Set( lc, "m_goBgEn", Sprite( "BgEn", t, "BattleLobbyBgEn" ).gameObject );

		lc.m_nameEntry = Add<LobbyNameEntry>( "NameEntry", t );
		// The name entry's input field is on a child object named Input.
		lc.m_nameEntry.m_input = Add<UIInput>( "Input", lc.m_nameEntry.transform );
		Set( lc.m_nameEntry, "m_sprBg", Sprite( "Bg", lc.m_nameEntry.transform, "BattleLobbyNameEntryBg" ) );

		lc.m_message = Add<LobbyMessageList>( "MessageList", t );
		lc.m_message.m_trRoot = Go( "Root", lc.m_message.transform ).transform;
		// The prefab name equals the root name that MessageLog gives its object, as
		// "LobbyPlayerFrame" does for PlayerFrame.
		lc.m_message.m_prefab = Engine.GetPrefab( "LobbyMessageLog" );

		// Built through Btn, the player list is a focusable button with its own hidden marks and
		// also holds the player rows.
		lc.m_player = Btn<LobbyPlayerList>( "PlayerList", t );
		lc.m_player.m_trRoot = Go( "Root", lc.m_player.transform ).transform;
		lc.m_player.m_prefab = Engine.GetPrefab( "LobbyPlayerFrame" );

		// Only the message input is linked to the message list; the comment input gets no list.
		lc.m_inputMessage = Input( "InputMessage", t, LobbyInput.MODE.MESSAGE );
		lc.m_inputMessage.m_messageList = lc.m_message;
		lc.m_comment = Input( "Comment", t, LobbyInput.MODE.COMMENT );

		// This order is the focus order: message input, comment, player list, then Permission,
		// Random and Exit. The last three are reachable only through this list.
		lc.m_cursorList = new List<LobbyBtn> { lc.m_inputMessage, lc.m_comment, lc.m_player,
			Btn<LobbyBtn>( "Permission", t ), Btn<LobbyBtn>( "Random", t ), Btn<LobbyBtn>( "Exit", t ) };

		lc.m_playerName = Label( "PlayerName", t );
		lc.m_playerLv = Label( "PlayerLv", t );
		lc.m_playerRecord = Label( "PlayerRecord", t );
		lc.m_goPlayerListCover = Sprite( "PlayerListCover", t, "BattleLobbyPlayerListCover" ).gameObject;
	}

	// a focusable button: its cursor mark and its on mark, both hidden until set
	static T Btn<T>( string name, Transform parent ) where T : LobbyBtn {
		// The base sprite name comes from the object name. For example, "Permission" gives
		// "BattleLobbyBtnPermission". The cursor mark and the on mark start inactive.
		T btn = Add<T>( name, parent );
		Sprite( "Base", btn.transform, "BattleLobbyBtn" + name );
		btn.m_btnAct = Sprite( "BtnAct", btn.transform, "BattleLobbyBtnAct", false ).gameObject;
		btn.m_btnOn = Sprite( "BtnOn", btn.transform, "BattleLobbyBtnOn", false ).gameObject;
		return btn;
	}

	static LobbyInput Input( string name, Transform parent, LobbyInput.MODE mode ) {
		LobbyInput input = Btn<LobbyInput>( name, parent );
		input.m_mode = mode;
		// The UIInput sits on a child of the button, beside the button's marks.
		input.m_input = Add<UIInput>( "Input", input.transform );
		return input;
	}

	public static GameObject MessageLog() {
		LobbyMessageLog log = Add<LobbyMessageLog>( "LobbyMessageLog" );
		// The three labels start with empty text.
		log.m_name = Label( "Name", log.transform );
		log.m_message = Label( "Message", log.transform );
		log.m_time = Label( "Time", log.transform );
		return log.gameObject;
	}

	public static GameObject PlayerFrame() {
		LobbyPlayer p = Add<LobbyPlayer>( "LobbyPlayerFrame" );
		// The frame effect starts hidden while the frame shows.
		p.m_goFrame = Sprite( "Frame", p.transform, "BattleLobbyPlayerFrame" ).gameObject;
		p.m_goFrameEff = Sprite( "FrameEff", p.transform, "BattleLobbyPlayerFrameEff", false ).gameObject;
		p.m_name = Label( "Name", p.transform );
		p.m_comment = Label( "Comment", p.transform );
		return p.gameObject;
	}
}
