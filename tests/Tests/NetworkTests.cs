using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static TestServers.Player;

public class NetworkTests
{
	const string ACTOR = "Prefabs/Actors/ActorBasePrefab";
	/// <summary>
	/// Bob's actor view. Taro's own actor comes as view 1001.
	/// </summary>
	const int BOB_VIEW = 2001;

	// Taro opens a room in the lobby; Bob, a second player on the relay, joins it, brings his actor and his info
	static void Challenged( GameRun run, TestServers.Player bob ) {
		LobbyTests.EnterLobby( run );
		// Drained, so the next list received holds Taro's room.
		bob.Receive( "roomList" );
		run.Run( "key UpArrow", "wait 20", "key Return", "wait 10" );		// Permission: open a room
		// The room's relay name is found through Taro's name property.
		string room = ( string )bob.Receive( "roomList" )[ "rooms" ].AsArray().Single( r => ( string )r[ "props" ][ "name" ][ "s" ] == "Taro" )[ "name" ];
		bob.Send( new JsonObject { [ "op" ] = "join", [ "room" ] = room } );
		bob.Receive( "joinedRoom" );
		Settle( run );
		// Once Bob joins, Taro's side instantiates its actor as view 1001.
		Assert.Equal( 1001, ( int )bob.Receive( "instantiate" )[ "viewId" ] );
		bob.Send( new JsonObject { [ "op" ] = "instantiate", [ "prefab" ] = ACTOR, [ "viewId" ] = BOB_VIEW } );
		Settle( run );
		// The arguments are the view, the name and the level.
		bob.Rpc( BOB_VIEW, "SetPlayerInfo", I( BOB_VIEW ), S( "Bob" ), I( 7 ) );
		Settle( run );
	}
	// what the relay carries arrives between frames: a pause in real time, then a frame
	static void Settle( GameRun run ) {
		System.Threading.Thread.Sleep( 100 );
		run.Run( "wait 3" );
	}
	static void RealTimeFrame( GameRun run ) {
		System.Threading.Thread.Sleep( 2 );
		run.Run( "wait 1" );
	}

	[Fact]
	public void Rpcs_FillTheRivalsInfo_AndInputsCrossBothWays() {
		using ( GameRun run = new GameRun() )
		using ( TestServers.Player bob = new TestServers.Player() ) {
			Challenged( run, bob );
			Assert.Equal( "Bob", GameRun.config.playerNameEnemy );
			Assert.Equal( 7, GameRun.config.playerLvEnemy );
			// The window shows this text without its space.
			Assert.Equal( "Bob さん(Lv7)から対戦を挑まれました。".Replace( " ", "" ), CmnWindow.GetInstance().m_text.text );

			bob.Rpc( BOB_VIEW, "SetInput", I( BOB_VIEW ), I( 0 ), F( 0 ), F( 0 ), F( 0 ), F( 1 ) );	// before his actor is ready: not applied
			run.Run( "key Return", "wait 150" );			// accept: character select
			CharaSelController cs = GameObject.Find( "CharaSelMain" ).GetComponent<CharaSelController>();
			Assert.False( cs.m_goRivalDecide.activeSelf );
			bob.Rpc( BOB_VIEW, "SetCharaSelInfo", I( BOB_VIEW ), I( ( int )ActorSpec.TYPE.BLUE_TEARS ), I( 1 ) );
			Settle( run );
			Assert.True( cs.m_goRivalDecide.activeSelf );	// his decision shows here
			run.Run( "key Return", "wait 200" );			// Ichika
			Assert.Equal( ActorSpec.TYPE.BLUE_TEARS, GameRun.config.actorTypeEnemy );
			Assert.True( GameRun.config.isActorDecideEnemy );
			bob.Rpc( BOB_VIEW, "SetBattleStep", I( BOB_VIEW ), I( 7 ) );	// BattleController.STEP.WAIT_ENEMY
			Settle( run );
			run.Run( "wait 400" );
			Assert.Equal( 7, GameRun.config.enemyBattleStep );
			Assert.Contains( "Battle step : battle", run.log.ToString() );

			// Bob's input drives his actor here through InputByNetwork: he fires
			bool fired = false;
			for ( int i = 0; i < 30; i++ ) {
				// The last float is the shield rate, checked below.
				bob.Rpc( BOB_VIEW, "SetInput", I( BOB_VIEW ), I( ( int )ActorInput.KEY_STATE.ATK_LEFT ), F( 0 ), F( 0 ), F( 0 ), F( 0.75f ) );
				RealTimeFrame( run );
				fired |= Object.FindObjectsOfType<BulletController>( false ).Any( b => b.userId == BOB_VIEW );
			}
			Assert.True( fired );
			Assert.Equal( 0.75f, GameObject.FindGameObjectsWithTag( "Player" ).Select( p => p.GetComponent<ActorController>() ).Single( a => a.userId == BOB_VIEW ).shieldRate, 3 );	// his shield, as his side counts it
			// On failure, the first three exception lines are shown.
			Assert.True( Engine.errorCount == 0, string.Join( "\n", run.log.ToString().Split( (char)10 ).Where( l => l.Contains( "Exception" ) ).Take( 3 ) ) );
			// and Taro's input reaches Bob
			run.Run( "wait 180" );
			// Holding S for 20 frames is expected to send an input with ATK_LEFT set.
			Input.Press( KeyCode.S, 20 );
			for ( int i = 0; i < 20; i++ ) RealTimeFrame( run );
			JsonObject input;
			// Other RPCs and inputs without the attack bit are skipped. The second argument is the
			// key state.
			do { input = bob.Receive( "rpc" ); }
			while ( ( string )input[ "method" ] != "SetInput" || ( ( int )input[ "args" ][ 1 ][ "i" ] & ( int )ActorInput.KEY_STATE.ATK_LEFT ) == 0 );
			Assert.Equal( 1001, ( int )input[ "viewId" ] );
			// his jump too: the height goes with the input, as his actor on Bob's side follows it
			run.Run( "wait 60", "key Z" );
			for ( int i = 0; i < 20; i++ ) RealTimeFrame( run );
			do { input = bob.Receive( "rpc" ); }
			while ( ( string )input[ "method" ] != "SetInput" || ( ( int )input[ "args" ][ 1 ][ "i" ] & ( int )ActorInput.KEY_STATE.IS_HIGH ) == 0 );
		}
	}

	[Fact]
	public void DroppedRival_GivesRivalDisconnectAndBackToTheLobby() {
		using ( GameRun run = new GameRun() ) {
			TestServers.Player bob = new TestServers.Player();
			Challenged( run, bob );
			// Accepts the challenge.
			run.Run( "key Return", "wait 60" );
			bob.Dispose();
			Settle( run );
			Assert.Equal( "対戦相手がネットワークを切断しました。", CmnWindow.GetInstance().m_text.text );
			run.Run( "key Return", "wait 300" );
			Assert.NotNull( GameObject.Find( "LobbyMain" ) );
		}
	}
}
