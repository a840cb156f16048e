/*
 * Tests how BattleSeqTrophy awards trophies. Each test boots the menu, loads the Battle scene with
 * its controller switched off, and sets config fields for a battle record before running the
 * trophy sequence. InBattle prepares the scene and a fresh record. Award snapshots the trophy
 * flags, steps the sequence until its object deactivates, and returns the flags that turned on.
 * Tests call Award repeatedly on one run, so earlier awards stay set and each assertion expects
 * only the newly earned trophy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrophyTests
{
	// the trophies BattleSeqTrophy awards, as after a battle, for the record set up before; each window is
	// looked at (show) and closed with decide
	static List<MenuTrophyTbl.TYPE> Award( GameRun run, List<string> shown = null ) {
		// The cloned snapshot is compared against below, so only trophies set during this call are
		// returned.
		bool[] before = ( bool[] )GameRun.config.playerSetting.trophyList.Clone();
		BattleSeqTrophy seq = Object.FindObjectsOfType<BattleSeqTrophy>( true ).Single();
		seq.gameObject.SetActive( true );
		// Each pass waits 30, records the screen if asked, and presses Return to close the window.
		// The cap of 20 ends the loop if the object never deactivates, and the assert below then
		// fails.
		for ( int i = 0; i < 20 && seq.gameObject.activeSelf; i++ ) {
			run.Run( "wait 30" );
			shown?.Add( run.Show() );
			run.Run( "key Return" );
		}
		Assert.True( seq.isFinish );
		List<MenuTrophyTbl.TYPE> got = new List<MenuTrophyTbl.TYPE>();
		for ( int i = 0; i < before.Length; i++ ) {
			if ( GameRun.config.playerSetting.trophyList[ i ] && !before[ i ] ) got.Add( ( MenuTrophyTbl.TYPE )i );
		}
		return got;
	}
	static GameRun InBattle( CmnConfig.BATTLE_MODE mode ) {
		GameRun run = new GameRun().BootMenu();
		Engine.LoadScene( "Battle" );
		GameObject.Find( "BattleController" ).SetActive( false );	// the sequence alone, as after a battle
		GameRun.config.battleMode = mode;
		// A new record per run, with isTournamentPerfect false, so only a test that sets it sees a
		// perfect clear.
		GameRun.config.battleRecord = new CmnConfig.BattleRecord { isTournamentPerfect = false };
		return run;
	}

	[Fact]
	public void PlayerLevel_AwardsItsTrophyOnceAndShowsIt() {
		using ( GameRun run = InBattle( CmnConfig.BATTLE_MODE.PRACTICE ) ) {
			GameRun.config.playerSetting.exp = 100;
			List<string> shown = new List<string>();
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.PlayerLv2 }, Award( run, shown ) );
			Assert.Contains( "SeqTrophy/Title : sprite TrophyTitlePlayerLv2", shown[ 0 ] );
			Assert.Empty( Award( run ) );		// not awarded twice
		}
	}

	[Fact]
	public void TournamentClear_AwardsTheTrophyOfItsDifficultyAndCharacter() {
		using ( GameRun run = InBattle( CmnConfig.BATTLE_MODE.TOURNAMENT ) ) {
			GameRun.config.battleRecord.tournamentBattleNum = CmnConfig.TOURNAMENT_BATTLE_MAX;
			GameRun.config.battleRecord.isWin = true;
			GameRun.config.gameSetting.difficulty = CmnConfig.DIFFICULTY.HARD;
			GameRun.config.actorTypeMyself = ActorSpec.TYPE.REVIVE;
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.HardCharlotte }, Award( run ) );
			GameRun.config.battleRecord.isTournamentPerfect = true;
			// HardCharlotte is already set from the first call, so only PerfectHard is new.
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.PerfectHard }, Award( run ) );
		}
	}

	[Fact]
	public void ShieldAndTimeRecords_AwardTheirTrophies() {
		using ( GameRun run = InBattle( CmnConfig.BATTLE_MODE.PRACTICE ) ) {
			GameRun.config.battleRecord.shieldMin = 0.08f;
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.Shield10 }, Award( run ) );
			GameRun.config.battleRecord.timeMin = 7f;
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.TimeLimit10 }, Award( run ) );
			GameRun.config.battleRecord.timeMax = CmnConfig.BATTLE_TIME_MAX - 20f;
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.TimeMin30 }, Award( run ) );
		}
	}

	[Fact]
	public void NetworkWins_AwardTheirTrophies() {
		using ( GameRun run = InBattle( CmnConfig.BATTLE_MODE.NETWORK ) ) {
			GameRun.config.battleRecord.isWin = true;
			GameRun.config.actorTypeMyself = ActorSpec.TYPE.BYAKUSHIKI;
			GameRun.config.actorTypeEnemy = ActorSpec.TYPE.AKATSUBAKI;
			GameRun.config.playerLvEnemy = 1;
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.NetLogin, MenuTrophyTbl.TYPE.NetIchika }, Award( run ) );
			GameRun.config.playerSetting.nbWinNet = 5;
			// NetLogin and NetIchika were set by the first call, leaving NetWin5 as the only new
			// trophy.
			Assert.Equal( new[] { MenuTrophyTbl.TYPE.NetWin5 }, Award( run ) );
		}
	}
}
