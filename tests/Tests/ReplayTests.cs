/*
 * Wins a practice battle in two rounds, then checks the saved replay. WinTwoRounds sets the
 * save-replay flag, starts the mocked battle from FightTests, and in each round nearly empties the
 * rival's shield before one slash ends it. The first test finds one .rep file and the replay list
 * header. It then plays the replay back until the replay list returns, recording each result
 * screen once. The second test checks that with saving off the rounds still end but no file is
 * written.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ReplayTests
{
	// a practice battle won in two rounds by knock-out, to its total result, with replay saving on or off
	internal static void WinTwoRounds( GameRun run, bool isSaveReplay ) {
		run.BootMenu();
		// The flag is saved so that the battle reads it from the config.
		GameRun.config.gameSetting.isSaveReplay = isSaveReplay;
		GameRun.config.Save();
		FightTests.MockBattle( run );
		// A shield this low is ended by a single slash.
		FightTests.rival.shieldRate = 0.05f;
		FightTests.Slash( run, FightTests.player, FightTests.rival );
		// 600 frames carry the round through its result into the next one.
		run.Run( "wait 600" );
		FightTests.rival.shieldRate = 0.05f;
		FightTests.Slash( run, FightTests.player, FightTests.rival );
		run.Run( "wait 600" );
	}

	[Fact]
	public void SavedReplay_IsListedWithItsHeaderAndPlaysBackTheRecordedRounds() {
		using ( GameRun run = new GameRun() ) {
			WinTwoRounds( run, true );
			Assert.Single( ES2.GetFiles( "./", "*.rep" ) );

			// UpArrow to Stand, Return, and Return on its first sub-entry reach the replay list.
			run.BootMenu().Run( "wait 90", "key UpArrow", "wait 15", "key Return", "wait 30", "key Return", "wait 90" );
			string list = run.Show();
			Assert.Contains( "MenuReplayCursor(Clone)/CharaPlayer : sprite", list );
			Assert.Contains( "MenuReplayCursor(Clone)/Date : label \"" + System.DateTime.Now.ToString( "yyyy" ), list );

			run.Run( "key Return", "wait 120" );
			Assert.Equal( CmnConfig.BATTLE_MODE.REPLAY, GameRun.config.battleMode );
			List<BattleSeqResult.RESULT> results = new List<BattleSeqResult.RESULT>();
			bool wasShown = false;
			// Stops when the Menu scene shows MenuReplay again, or after 4000 frames.
			for ( int i = 0; i < 4000 && !( Engine.sceneName == "Menu" && GameObject.Find( "MenuReplay" ) != null ); i++ ) {
				run.Run( "wait 1" );
				BattleSeqResult seq = Object.FindObjectsOfType<BattleSeqResult>( false ).FirstOrDefault();
				// wasShown records the result only on the frame its screen appears, so each round
				// counts once.
				if ( seq != null && !wasShown ) results.Add( seq.result );
				wasShown = seq != null;
				// Every 100 frames a Return moves the result screens on.
				if ( i % 100 == 99 ) run.Run( "key Return" );
			}
			Assert.Equal( new[] { BattleSeqResult.RESULT.WIN, BattleSeqResult.RESULT.WIN }, results );
			Assert.NotNull( GameObject.Find( "MenuReplay" ) );		// back to the list
		}
	}

	[Fact]
	public void SavingOff_SavesNothing() {
		using ( GameRun run = new GameRun() ) {
			WinTwoRounds( run, false );
			Assert.Contains( "Battle step : round result", run.log.ToString() );
			Assert.Equal( 2, GameRun.config.battleResultNbWin );
			Assert.Empty( ES2.GetFiles( "./", "*.rep" ) );
		}
	}
}
