using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
	// the Battle scene opened with no battle mode: the debug menu; down moves to the next item
	static GameRun DebugMenuPick( GameRun run, int item ) {
		run.BootMenu( "Battle" );
		run.Run( "wait 5" );
		Assert.Contains( "DebugMenu/Cursor0 : sprite BattleDebugMenuCursor", run.Show() );
		for ( int i = 0; i < item; i++ ) run.Run( "key DownArrow", "wait 15" );
		return run.Run( "key Return", "wait 5" );
	}

	[Theory]
	[InlineData( 0, CmnConfig.BATTLE_MODE.PRACTICE, "Load scene (additive) : CharaSelect" )]
	[InlineData( 2, CmnConfig.BATTLE_MODE.PRACTICE, "Load scene (additive) : CharaSelect" )]
	[InlineData( 3, CmnConfig.BATTLE_MODE.NETWORK, "Load scene (additive) : Lobby" )]
	public void DebugMenu_ItemsLeadWhereTheBattleSendsThem( int item, CmnConfig.BATTLE_MODE mode, string load ) {
		using ( GameRun run = DebugMenuPick( new GameRun(), item ) ) {
			Assert.Equal( mode, GameRun.config.battleMode );
			Assert.Contains( load, run.log.ToString() );
			Assert.Equal( item == 2, Object.FindObjectsOfType<BattleDebugMenu>( true ).Single().isDemo );
		}
	}

	[Fact]
	public void DebugMenu_MockRivalHasNoInput_CameraKeysAndExitQuits() {
		using ( GameRun run = FightTests.MockBattle( new GameRun() ) ) {
			Assert.Equal( ActorInput.TYPE.DEBUG, FightTests.rival.inputType );
			Assert.Equal( ActorInput.TYPE.USER, FightTests.player.inputType );
			run.Run( "key 2" );			// a debug build's camera keys
			Assert.Equal( BattleCamera.MODE.RESULT, Object.FindObjectsOfType<BattleController>( false ).Single().m_camera.m_mode );
		}
		using ( GameRun run = DebugMenuPick( new GameRun(), 5 ) ) {
			Assert.True( Engine.isQuit );
		}
	}

	[Fact]
	public void DebugMenu_ReplayPlaysTheFileItNames() {
		using ( GameRun run = new GameRun() ) {
			ReplayTests.WinTwoRounds( run, true );
			string saved = Directory.GetFiles( ES2.folder, "*.rep" ).Single();
			File.Move( saved, Path.Combine( ES2.folder, "IsReplay006_20141026_1437.dat" ) );

			DebugMenuPick( run, 4 ).Run( "wait 600" );
			Assert.Equal( CmnConfig.BATTLE_MODE.REPLAY, GameRun.config.battleMode );
			Assert.Contains( "Load Replay :IsReplay006_20141026_1437.dat", run.log.ToString() );
			Assert.Contains( "Battle step : battle", run.log.ToString().Split( "Load Replay :" ).Last() );
		}
	}

	// play's debug scene, opened as tests/Harness opens it
	static GameRun DebugScene() {
		return new GameRun().BootMenu( "DebugTest" ).Run( "wait 1" );
	}

	[Fact]
	public void LaunchDebug_FiresTheChosenBulletOnAKey() {
		using ( GameRun run = DebugScene() ) {
			Assert.Empty( Object.FindObjectsOfType<BulletController>( false ) );
			run.Run( "key Z", "wait 1" );
			Assert.Equal( BulletSpec.TYPE.BT_MISSILE, Object.FindObjectsOfType<BulletController>( false ).Single().GetSpec().type );
		}
	}

	[Fact]
	public void PauseTest_TogglesThePauseOnAKey() {
		using ( GameRun run = DebugScene() ) {
			run.Run( "key P" );
			Assert.True( GameRun.config.isPause );
			run.Run( "key P" );
			Assert.False( GameRun.config.isPause );
		}
	}

	[Fact]
	public void SoundDebug_KeysReachTheSoundManager() {
		using ( GameRun run = DebugScene() ) {
			SoundManager sm = SoundManager.GetInstance();
			run.Run( "key C" );
			Assert.True( sm.isPlayingBgm );
			run.Run( "key P" );
			Assert.False( sm.isPlayingBgm );
			run.Run( "key O" );
			Assert.True( sm.isPlayingBgm );
			run.Run( "key L", "key K" );
			Assert.Contains( "Sound PreLoad SYS", run.log.ToString() );
			Assert.Contains( "Sound Remove SYS", run.log.ToString() );
			run.Run( "key B" );
			Assert.Contains( sm.GetComponents<AudioSource>(), a => a.clip != null && a.clip.name == "CeciliaAttack001" );
		}
	}

	[Fact]
	public void WwwDebug_ButtonRequestsTheChatServer() {
		using ( GameRun run = DebugScene() ) {
			Assert.Contains( "OnGUI : <Send>", run.Show() );
			run.Run( "click Send", "wait 3" );
			Assert.Contains( "Request Chat Server", run.log.ToString() );
			Assert.Contains( "log: [", run.log.ToString() );
		}
	}

	[Fact]
	public void PhotonDebug_JoinsARoomAndShoutsThroughTheRelay() {
		using ( GameRun run = DebugScene() ) {
			for ( int i = 0; i < 20 && !GUI.drawn.Contains( "<Shout!>" ); i++ ) { System.Threading.Thread.Sleep( 50 ); run.Run( "wait 1" ); }
			Assert.Contains( "Joined", GUI.drawn );
			Assert.Single( Object.FindObjectsOfType<PhotonActorDebug>( false ), a => a.isControllable );
			run.Run( "click Shout!", "wait 1" );
			Assert.Contains( "Shout! PhotonDebugPrefab(Clone)", run.log.ToString() );
		}
	}

	[Fact]
	public void LegacyNetworkDebug_HostsAndMovesItsPlayer() {
		using ( GameRun run = DebugScene() ) {
			run.Run( "click host", "wait 1" );
			NetworkPlayerDebug player = Object.FindObjectsOfType<NetworkPlayerDebug>( false ).Single();
			run.Run( "hold RightArrow 10", "key Space", "wait 1" );
			Assert.True( player.transform.localPosition.x > 0f );
			Assert.Equal( 97, player.m_hp );
		}
	}

	[Fact]
	public void CollisionAndTriggerDebug_LogTheirContacts() {
		using ( GameRun run = DebugScene() ) {
			run.Run( "wait 20" );
			Assert.Contains( "hit hero trigger enter.", run.log.ToString() );
			Assert.Contains( "Enter", run.log.ToString().Split( '\n' ) );
			run.Run( "wait 20" );		// fallen through the floor
			Assert.Contains( "Exit", run.log.ToString().Split( '\n' ) );
		}
	}

	[Fact]
	public void StageControllerDebug_LoadsTheTestStage() {
		using ( GameRun run = DebugScene() ) {
			run.Run( "wait 2" );
			Assert.NotNull( GameObject.Find( "arena" ) );
		}
	}

	[Fact]
	public void MenuLoopDebug_TheMiddleCursorIsTheActiveOneAfterAMove() {
		using ( GameRun run = DebugScene() ) {
			run.Run( "wait 30", "key DownArrow", "wait 30" );
			Transform root = GameObject.Find( "MenuLoopDebug" ).transform.Find( "SubRoot" );
			Assert.Equal( 7, root.childCount );
			Assert.Equal( new[] { 3 }, Enumerable.Range( 0, 7 ).Where( i => root.GetChild( i ).GetComponent<MenuSubCursor>().m_goEff.activeSelf ).ToArray() );
		}
	}
}
