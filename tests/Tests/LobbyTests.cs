/*
 * Drives the lobby through the host's command loop and checks four things: screen labels, window
 * text, the log, and what a second client on the relay receives. EnterLobby boots at the main
 * menu, optionally sets and saves the player name, walks to the lobby entry and then runs
 * real-time frames so that server and relay replies can arrive. Tests that need a rival use
 * TestServers.Player, which exchanges JSON lines over TCP; OpenRoom has it create a room. Tests
 * that change the relay address or the server version put it back in finally blocks, because the
 * servers and environment settings live for the whole process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// Lobby on the main menu, for a player whose name is set (or not)
	public static GameRun EnterLobby( GameRun run, string name = "Taro" ) {
		// Touching TestServers runs its static constructor once per process, which puts the server
		// addresses into the environment before BootMenu reads them; Start itself is empty, so
		// later calls do nothing.
		TestServers.Start();
		run.BootMenu();
		// With a null name the saved setting is left as it is, which is how
		// NameEntry_ConfirmedNameIsSaved reaches the name entry with an empty input.
		if ( name != null ) { GameRun.config.playerSetting.name = name; GameRun.config.Save(); }
		// Two UpArrow steps from entry 0 land on entry 2, the lobby, following the order listed in
		// MenuTests. RealTime(300) runs 300 frames with a 1 ms sleep before each one.
		return run.Run( "wait 90", "key UpArrow", "wait 15", "key UpArrow", "wait 15", "key Return" ).RealTime( 300 );
	}
	// Bob, a second player on the relay, opens a room of the given size with his name, comment and level 7
	static void OpenRoom( TestServers.Player bob, int max, string comment ) {
		// Each prop value is wrapped in a typed object, {"s": ...} or {"i": ...}, in the same
		// shape the Player.S and Player.I helpers build. max is the room's capacity.
		bob.Send( new JsonObject { [ "op" ] = "create", [ "max" ] = max, [ "props" ] = new JsonObject {
			[ "name" ] = new JsonObject { [ "s" ] = "Bob" }, [ "comment" ] = new JsonObject { [ "s" ] = comment }, [ "lv" ] = new JsonObject { [ "i" ] = 7 } } } );
		// Receive skips messages with other ops and blocks until joinedRoom arrives, or until the
		// socket's 5 s timeout. So the room exists before the game runs any further frames.
		bob.Receive( "joinedRoom" );
	}

	[Fact]
	public void NameEntry_ConfirmedNameIsSaved() {
		// A null name makes the lobby open name entry first.
		using ( GameRun run = EnterLobby( new GameRun(), null ) ) {
			Assert.Contains( "NameEntry/Input : input \"\" (selected)", run.Show() );
			run.Run( "type Hanako", "key Return", "wait 10" );
			Assert.Equal( "「Hanako」でよろしいですか？", CmnWindow.GetInstance().m_text.text );
			run.Run( "key LeftArrow", "wait 5", "key Return" ).RealTime( 120 );
			Assert.Contains( "LobbyMain/PlayerName : label \"Hanako\"", run.Show() );
			// The name is read back after a fresh boot, so the assertion shows it was saved and
			// not just held in memory.
			run.BootMenu();
			Assert.Equal( "Hanako", GameRun.config.playerSetting.name );
		}
	}

	[Fact]
	public void ChatLine_IsListedByTheNextUpdate() {
		using ( GameRun run = EnterLobby( new GameRun() ) ) {
			// Return opens the chat input. The expected line carries the prefix that the listing
			// puts in front of the chat text.
			run.Run( "key Return", "wait 5", "type hello lobby", "key Return" ).RealTime( 60 );
			Assert.Contains( "Message : label \"[000000]hello lobby\"", run.Show() );
		}
	}

	[Fact]
	public void RoomOfAnotherPlayer_IsListedWithNameCommentAndLevel() {
		using ( GameRun run = EnterLobby( new GameRun() ) )
		using ( TestServers.Player bob = new TestServers.Player() ) {
			OpenRoom( bob, 2, "come on" );
			// 150 real-time frames give the lobby time to refresh its room list from the relay.
			run.RealTime( 150 );
			string screen = run.Show();
			// The name label joins Bob's name with the lv prop that OpenRoom sent.
			Assert.Contains( "LobbyPlayerFrame(Clone)/Name : label \"[000000]Bob (Lv7)\"", screen );
			Assert.Contains( "LobbyPlayerFrame(Clone)/Comment : label \"[ffffff]come on\"", screen );
		}
	}

	[Fact]
	public void RoomCreated_IsListedForAnotherPlayer() {
		using ( GameRun run = EnterLobby( new GameRun() ) )
		using ( TestServers.Player bob = new TestServers.Player() ) {
			// This first roomList is read and thrown away, so the next Receive returns a list sent
			// after Taro opens his room.
			bob.Receive( "roomList" );
			run.Run( "key UpArrow", "wait 20", "key Return" ).RealTime( 30 );		// Permission: open a room
			JsonObject list = bob.Receive( "roomList" );
			// Single throws if Taro's room is missing or listed twice.
			JsonNode room = list[ "rooms" ].AsArray().Single( r => ( string )r[ "props" ][ "name" ][ "s" ] == "Taro" );
			// Taro's room carries level 1 in its lv prop.
			Assert.Equal( 1, ( int )room[ "props" ][ "lv" ][ "i" ] );
		}
	}

	[Fact]
	public void RelayDown_ShowsTheMatchingErrorAndReturnsToTheMenu() {
		using ( GameRun run = new GameRun() ) {
			TestServers.Start();
			// Nothing listens on port 1, so the connection to the relay fails. The finally block
			// rebuilds the same address that the TestServers static constructor set, because later
			// tests read it.
			Environment.SetEnvironmentVariable( "PHOTON_SERVER", "127.0.0.1:1" );
			try {
				// 1800 frames leave time for the connection attempt to fail and the error window
				// to open.
				EnterLobby( run ).Run( "wait 1800" );
				Assert.Equal( "マッチングサーバーに接続することができません。", CmnWindow.GetInstance().m_text.text );
				run.Run( "key Return", "wait 200" );
				Assert.Equal( "Menu", Engine.sceneName );
			} finally {
				Environment.SetEnvironmentVariable( "PHOTON_SERVER", "127.0.0.1:" + TestServers.relay.port );
			}
		}
	}

	[Fact]
	public void NewerVersionOnTheServer_ShowsTheVersionUpWindow() {
		using ( GameRun run = new GameRun() ) {
			// The version page now reports 2.0.0. The finally block restores 1.0.0, the text that
			// ServerReply_AnHttpErrorOrATextThatIsNotJson expects from the same page.
			StandInServers.version = "2.0.0";
			try {
				EnterLobby( run );
				Assert.StartsWith( "新しいバージョンがリリースされています", CmnWindow.GetInstance().m_text.text );
				run.Run( "key Return", "wait 200" );
				Assert.Equal( "Menu", Engine.sceneName );
			} finally {
				StandInServers.version = "1.0.0";
			}
		}
	}

	[Fact]
	public void RaceEntry_ReachesTheServerAndCallsBack() {
		using ( GameRun run = EnterLobby( new GameRun() ) ) {
			bool called = false;
			// Single also asserts that exactly one active LobbyController exists; it only serves
			// to run the RaceEntry coroutine.
			LobbyController lobby = UnityEngine.Object.FindObjectsOfType<LobbyController>( false ).Single();
			lobby.StartCoroutine( new RaceEntry().Entry( () => called = true ) );
			run.RealTime( 10 );
			Assert.True( called );
			// The game logs the action name on success, and that log line is the evidence the
			// server accepted the entry.
			Assert.Contains( "Request Success:RaceEntry.action", run.log.ToString() );

			called = false;
			ServerBase.m_sessionId = "lost";		// the server no longer knows the session: refused, no call back
			lobby.StartCoroutine( new RaceEntry().Entry( () => called = true ) );
			run.RealTime( 10 );
			Assert.False( called );
			Assert.Contains( "Request Error:not logged in", run.log.ToString() );
		}
	}

	// a request of the game's web services to another address of the server
	class Request : ServerBase
	{
		/// <summary>
		/// Deriving from ServerBase lets the test send a request to any action name through the
		/// game's own send path.
		/// </summary>
		public Request( string _actionName ) { m_actionName = _actionName; }
		/// <summary>
		/// The error callback is set before SendRequest runs so that a failure reaches it. JsonBase
		/// as the reply type means the reply text must parse as JSON.
		/// </summary>
		public IEnumerator Send( Action<int, string> _errorCallback ) {
			m_errorCallback = _errorCallback;
			yield return SendRequest<JsonBase>( new WWWForm() );
		}
	}
	/// <summary>
	/// An empty MonoBehaviour that exists only to run the coroutines.
	/// </summary>
	class RequestHost : MonoBehaviour { }

	[Fact]
	public void ServerReply_AnHttpErrorOrATextThatIsNotJson_ReachesTheErrorCallback() {
		using ( GameRun run = new GameRun() ) {
			// Resetting the engine leaves only the host object below, so no other game code runs
			// alongside the two requests.
			Engine.Reset();
			MonoBehaviour host = new GameObject( "Host" ).AddComponent<RequestHost>();
			List<string> errors = new List<string>();
			host.StartCoroutine( new Request( "Missing.action" ).Send( ( code, msg ) => errors.Add( code + " " + msg ) ) );		// 404
			// SERVER_URL ends in /cf_server/, so the ../ prefix climbs to the version page that
			// VERCHECK_SERVER_URL also points at; that page replies with plain text, not JSON.
			host.StartCoroutine( new Request( "../~lobby/isVcState.html" ).Send( ( code, msg ) => errors.Add( code + " " + msg ) ) );	// 200, the version as text
			run.RealTime( 60 );
			// Both failures arrive with code -1: the 404 carries its status line as the message,
			// and the non-JSON reply carries its raw text.
			Assert.Contains( "-1 HTTP/1.1 404 Not Found", errors );
			Assert.Contains( "-1 1.0.0", errors );
			// No error was logged, so both failures went through the callback instead.
			Assert.Equal( 0, Engine.errorCount );
		}
	}

	[Fact]
	public void PlayerList_UpJustAfterTheLastRoomCloses_KeepsTheLobbyRunning() {
		using ( GameRun run = EnterLobby( new GameRun() ) ) {
			// Not in a using block, because Bob is disposed partway through the test.
			TestServers.Player bob = new TestServers.Player();
			OpenRoom( bob, 2, "" );
			// RightArrow moves the focus to the player list, onto Bob's entry.
			run.RealTime( 150 ).Run( "key RightArrow", "wait 15" );		// the player list, on Bob
			LobbyPlayerList list = UnityEngine.Object.FindObjectsOfType<LobbyPlayerList>( false ).Single();
			Assert.Equal( 1, list.nbRival );
			bob.Dispose();		// his room closes: the list empties
			// Up to 300 real-time frames, stopping as soon as the list reports no rivals.
			for ( int i = 0; i < 300 && list.nbRival > 0; i++ ) run.RealTime( 1 );
			// Moving up from a list that has just emptied must not fail; the zero error count and
			// the visible Permission button check this.
			run.Run( "key UpArrow", "wait 15" );
			Assert.Equal( 0, Engine.errorCount );
			Assert.Contains( "LobbyMain/Permission/BtnAct", run.Show() );
		}
	}

	[Fact]
	public void RandomBattle_WithNoOpenRoom_ShowsTheMatchingFailure() {
		using ( GameRun run = EnterLobby( new GameRun() ) )
		using ( TestServers.Player bob = new TestServers.Player() ) {
			// With max 1, Bob alone fills the room, so no open room is left for a random battle.
			OpenRoom( bob, 1, "" );		// listed, but full
			run.RealTime( 150 );
			run.Run( "key UpArrow", "wait 15", "key RightArrow", "wait 15", "key Return", "wait 10" );	// Random
			// LeftArrow then Return confirms the random battle in the window.
			run.Run( "key LeftArrow", "wait 5", "key Return" ).RealTime( 150 );
			Assert.Equal( "マッチングに失敗しました。", CmnWindow.GetInstance().m_text.text );
		}
	}

	[Fact]
	public void Exit_AfterTheServerLostTheSession_StillLeavesTheLobby() {
		using ( GameRun run = EnterLobby( new GameRun() ) ) {
			// A session id the server does not know makes the logout request fail.
			ServerBase.m_sessionId = "lost";		// the logout is refused
			// UpArrow, then RightArrow twice, reaches the exit entry.
			run.Run( "key UpArrow", "wait 15", "key RightArrow", "wait 15", "key RightArrow", "wait 15", "key Return" ).RealTime( 300 );
			Assert.Contains( "Request Error:not logged in", run.log.ToString() );
			// LobbyMain is gone even though the logout failed.
			Assert.Null( GameObject.Find( "LobbyMain" ) );
		}
	}
}
