/*
 * Walks the main menu with keys and checks where each entry leads, by looking at active menu
 * objects, the battle mode, the loaded scene and the quit flag. Pick waits for the menu, steps up
 * to the chosen main entry and decides. If a sub-entry index is given, it then steps down to that
 * sub-entry and decides again. Every test starts from BootMenu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// main entries: 0 Arena, 1 Stand, 2 Lobby, 3 Trophy, 4 Option, 5 Exit; up moves to the next entry,
	// down to the next sub-entry
	static GameRun Pick( GameRun run, int entry, int sub = -1 ) {
		// 90 frames pass before the first key, as in every walk from BootMenu in these tests.
		run.Run( "wait 90" );
		for ( int i = 0; i < entry; i++ ) run.Run( "key UpArrow", "wait 15" );
		run.Run( "key Return", "wait 30" );
		// A negative sub, the default, stops at the main entry.
		if ( sub >= 0 ) {
			for ( int i = 0; i < sub; i++ ) run.Run( "key DownArrow", "wait 15" );
			run.Run( "key Return", "wait 30" );
		}
		return run;
	}
	/// <summary>
	/// GameObject.Find returns only active objects, so this also tells whether a menu is shown.
	/// </summary>
	static bool Active( string name ) { return GameObject.Find( name ) != null; }

	[Fact]
	public void OptionSubEntry_OpensMenuOptionOnThatPage() {
		// Main entry 4 with sub-entry 2 opens the option page whose title is RESOLUTION.
		using ( GameRun run = Pick( new GameRun().BootMenu(), 4, 2 ) ) {
			Assert.True( Active( "MenuOption" ) );
			Assert.Contains( "Title : sprite MenuOptStrTitleRESOLUTION", run.Show() );

			run.Run( "key Return", "wait 60" );		// the return entry has the cursor
			Assert.False( Active( "MenuOption" ) );
			Assert.True( Active( "MenuMainMenu" ) );
		}
	}

	[Fact]
	public void Trophy_OpensTheTrophyListAndCancelReturns() {
		using ( GameRun run = Pick( new GameRun().BootMenu(), 3 ) ) {
			Assert.True( Active( "MenuTrophy" ) );
			run.Run( "key Escape", "wait 60" );
			Assert.False( Active( "MenuTrophy" ) );
			Assert.True( Active( "MenuMainMenu" ) );
		}
	}

	[Fact]
	public void StandReplay_OpensTheReplayList() {
		// Main entry 1 with sub-entry 0 opens the replay list and sets the replay battle mode.
		using ( GameRun run = Pick( new GameRun().BootMenu(), 1, 0 ) ) {
			Assert.True( Active( "MenuReplay" ) );
			Assert.Equal( CmnConfig.BATTLE_MODE.REPLAY, GameRun.config.battleMode );

			// RightArrow is held for 2 frames, so it is still down when Return is pressed.
			Input.Press( KeyCode.RightArrow, 2 );
			run.Run( "key Return", "wait 60" );		// the stick pushed as decide is pressed, with no replay saved: the return stays chosen
			Assert.Equal( 0, Engine.errorCount );
			Assert.False( Active( "MenuReplay" ) );
			Assert.True( Active( "MenuMainMenu" ) );
		}
	}

	[Fact]
	public void ArenaPractice_SetsTheModeAndLoadsBattle() {
		// Main entry 0 with sub-entry 1 picks practice, and 30 more frames let the Battle scene
		// load.
		using ( GameRun run = Pick( new GameRun().BootMenu(), 0, 1 ) ) {
			run.Run( "wait 30" );
			Assert.Equal( CmnConfig.BATTLE_MODE.PRACTICE, GameRun.config.battleMode );
			Assert.Equal( "Battle", Engine.sceneName );
		}
	}

	[Fact]
	public void Exit_ClosesTheMenuAndQuits() {
		using ( GameRun run = Pick( new GameRun().BootMenu(), 5 ) ) {
			run.Run( "wait 30" );
			Assert.True( Engine.isQuit );
			// After quitting, Host.Execute refuses further commands and returns false.
			Assert.False( Host.Execute( "wait 1" ) );
		}
	}

	[Fact]
	public void Lobby_InLocalModeOpensTheConnectErrorInstead() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			// A local-mode count of 1 makes the lobby entry open the error window instead of the
			// lobby, and the battle mode stays NO.
			GameRun.config.playerSetting.nbLocalMode = 1;
			Pick( run, 2 );
			Assert.True( CmnWindow.GetInstance().isOpen );
			Assert.Contains( "認証", CmnWindow.GetInstance().m_text.text );
			Assert.Equal( CmnConfig.BATTLE_MODE.NO, GameRun.config.battleMode );
			run.Run( "key Return", "wait 10" );
			Assert.False( CmnWindow.GetInstance().isOpen );
			Assert.True( Active( "MenuMainMenu" ) );
		}
	}
}
