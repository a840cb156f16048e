using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;

public class DebugTests
{
	// the Battle scene opened with no battle mode: the debug menu; down moves to the next item
	static GameRun DebugMenuPick( GameRun run, int item ) {
		run.BootMenu();
		Engine.LoadScene( "Battle" );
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
	public void DebugMenu_MockRivalHasNoInputAndExitQuits() {
		using ( GameRun run = FightTests.MockBattle( new GameRun() ) ) {
			Assert.Equal( ActorInput.TYPE.DEBUG, FightTests.rival.inputType );
			Assert.Equal( ActorInput.TYPE.USER, FightTests.player.inputType );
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

	// a test scene: objects with the debug scripts, built as a scene would hold them
	static GameRun TestScene( System.Action build ) {
		GameRun run = new GameRun();
		Engine.Reset();
		Host.Register();
		Engine.RegisterScene( "DebugTest", build );
		Engine.LoadScene( "DebugTest" );
		run.Run( "wait 1" );
		return run;
	}

	[Fact]
	public void LaunchDebug_FiresTheChosenBulletOnAKey() {
		using ( GameRun run = TestScene( () => {
			LaunchDebug l = Add<LaunchDebug>( "Launcher" );
			l.m_bulletPrefab = Engine.GetPrefab( "Prefabs/Bullets/Missile" );
			l.m_type = BulletSpec.TYPE.BT_MISSILE;
		} ) ) {
			Assert.Empty( Object.FindObjectsOfType<BulletController>( false ) );
			run.Run( "key Z", "wait 1" );
			Assert.Equal( BulletSpec.TYPE.BT_MISSILE, Object.FindObjectsOfType<BulletController>( false ).Single().GetSpec().type );
		}
	}

	[Fact]
	public void PauseTest_TogglesThePauseOnAKey() {
		using ( GameRun run = TestScene( () => Add<PauseTest>( "Pause" ) ) ) {
			run.Run( "key P" );
			Assert.True( GameRun.config.isPause );
			run.Run( "key P" );
			Assert.False( GameRun.config.isPause );
		}
	}

	[Fact]
	public void SoundDebug_KeysReachTheSoundManager() {
		using ( GameRun run = TestScene( () => Add<SoundDebug>( "Sound" ) ) ) {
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
		TestServers.Start();
		using ( GameRun run = TestScene( () => Add<WwwDebug>( "Www" ) ) ) {
			Assert.Contains( "<Send>", GUI.drawn );
			GUI.pressed = "Send";
			run.Run( "wait 3" );
			Assert.Contains( "Request Chat Server", run.log.ToString() );
			Assert.Contains( "log: [", run.log.ToString() );
		}
	}

	[Fact]
	public void PhotonDebug_JoinsARoomAndShoutsThroughTheRelay() {
		TestServers.Start();
		using ( GameRun run = TestScene( () => Add<PhotonControllerDebug>( "Photon" ) ) ) {
			for ( int i = 0; i < 20 && !GUI.drawn.Contains( "<Shout!>" ); i++ ) { System.Threading.Thread.Sleep( 50 ); run.Run( "wait 1" ); }
			Assert.Contains( "Joined", GUI.drawn );
			Assert.Single( Object.FindObjectsOfType<PhotonActorDebug>( false ), a => a.isControllable );
			GUI.pressed = "Shout!";
			run.Run( "wait 2" );
			Assert.Contains( "Shout! PhotonDebugPrefab(Clone)", run.log.ToString() );
		}
	}

	[Fact]
	public void LegacyNetworkDebug_HostsAndMovesItsPlayer() {
		using ( GameRun run = TestScene( () => {
			Engine.RegisterPrefab( "DebugPlayer", () => {
				GameObject p = Go( "DebugPlayer" );
				p.AddComponent<NetworkView>();
				p.AddComponent<NetworkPlayerDebug>();
				return p;
			} );
			Add<NetworkControllerDebug>( "Network" ).m_prefab = Engine.GetPrefab( "DebugPlayer" );
		} ) ) {
			GUI.pressed = "host";
			run.Run( "wait 2" );
			NetworkPlayerDebug player = Object.FindObjectsOfType<NetworkPlayerDebug>( false ).Single();
			run.Run( "hold RightArrow 10", "key Space", "wait 1" );
			Assert.True( player.transform.localPosition.x > 0f );
			Assert.Equal( 97, player.m_hp );
		}
	}

	[Fact]
	public void CollisionAndTriggerDebug_LogTheirContacts() {
		using ( GameRun run = TestScene( () => {
			BoxCollider floor = Add<BoxCollider>( "Floor" );
			floor.size = new Vector3( 10f, 1f, 10f );
			GameObject falling = Go( "Falling" );
			falling.transform.position = new Vector3( 0f, 2f, 0f );
			falling.AddComponent<BoxCollider>();
			falling.AddComponent<Rigidbody>();
			falling.AddComponent<FallTest>();
			SphereCollider trigger = Add<SphereCollider>( "Trigger" );
			trigger.isTrigger = true;
			trigger.transform.position = new Vector3( 5f, 0f, 0f );
			trigger.gameObject.AddComponent<Rigidbody>();
			trigger.gameObject.AddComponent<DebugCollider>();
			Add<BoxCollider>( "Hero" ).transform.position = new Vector3( 5.5f, 0f, 0f );
		} ) ) {
			run.Run( "wait 20" );
			Assert.Contains( "hit hero trigger enter.", run.log.ToString() );
			Assert.Contains( "Enter", run.log.ToString().Split( '\n' ) );
			run.Run( "wait 20" );		// fallen through the floor
			Assert.Contains( "Exit", run.log.ToString().Split( '\n' ) );
		}
	}

	[Fact]
	public void StageControllerDebug_LoadsTheTestStage() {
		using ( GameRun run = TestScene( () => Add<StageControllerDebug>( "Stage" ) ) ) {
			run.Run( "wait 2" );
			Assert.NotNull( GameObject.Find( "arena" ) );
		}
	}
}
