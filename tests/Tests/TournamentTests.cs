/*
 * Plays the tournament and the demo by reading the log. Count gives how often a text appears in
 * the log. WaitLog runs frames one at a time until that count reaches a target; on a timeout its
 * failure message carries the last 40 log lines, leaving out AddObj lines. WinBattle waits for
 * each new round to start and knocks the rival out. DecideUntilLoad presses Return until a new
 * scene load is logged. The tournament test loses once, retries, and then wins every battle. Along
 * the way it records the rival order and where the Warning scene is loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentTests
{
	/// <summary>
	/// Splitting on the text gives one more part than there are occurrences. For example, "a" in
	/// "xaya" gives 3 parts, so the count is 2.
	/// </summary>
	static int Count( GameRun run, string text ) { return run.log.ToString().Split( text ).Length - 1; }

	// runs frames until the log holds the text the given number of times
	static void WaitLog( GameRun run, string text, int count, int maxFrames = 20000 ) {
		for ( int i = 0; i < maxFrames && Count( run, text ) < count; i++ ) run.Run( "wait 1" );
		string log = string.Join( "\n", run.log.ToString().Split( '\n' ).Where( l => !l.StartsWith( "AddObj" ) ).TakeLast( 40 ) );
		Assert.True( Count( run, text ) >= count, "no '" + text + "' x" + count + "\n" + log );
	}

	// each round of the battle won by a knock-out, then decide through results, experience and trophies
	static void WinBattle( GameRun run ) {
		for ( int round = 0; round < 2; round++ ) {
			// The target is one more than the current count, so each round waits for its own start
			// and not an earlier one.
			WaitLog( run, "Battle step : battle", Count( run, "Battle step : battle" ) + 1 );
			FightTests.rival.shieldRate = 0.05f;
			FightTests.Slash( run, FightTests.player, FightTests.rival );
		}
		DecideUntilLoad( run );
	}
	static void DecideUntilLoad( GameRun run ) {
		int loads = Count( run, "Load scene : " );
		// Up to 60 Returns, 30 frames apart, until a new "Load scene : " line appears.
		for ( int i = 0; i < 60 && Count( run, "Load scene : " ) == loads; i++ ) run.Run( "key Return", "wait 30" );
		run.Run( "wait 2" );
	}

	[Fact]
	public void Tournament_RivalsInTableOrder_RetryAfterALoss_WarningBeforeTheFinal_EndingThenMenu() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			// Picks Arena, then its first sub-entry, then decides the character on the select
			// screen.
			run.Run( "wait 90", "key Return", "wait 30", "key Return", "wait 150", "key Return", "wait 60" );	// Tournament, Ichika
			List<ActorSpec.TYPE> rivals = new List<ActorSpec.TYPE>();

			// a loss: the player's shield is nearly empty, the rival ends it by a hit or at time-up
			for ( int round = 0; round < 2; round++ ) {
				WaitLog( run, "Battle step : battle", round + 1 );
				// The player's shield is nearly empty, so the rival ends the round.
				FightTests.player.shieldRate = 0.01f;
				WaitLog( run, "Battle step : round result", round + 1 );
			}
			ActorSpec.TYPE lostTo = GameRun.config.actorTypeEnemy;
			// Decides through the result screens, up to 40 times, until the continue screen shows.
			for ( int i = 0; i < 40 && Object.FindObjectsOfType<BattleSeqContinue>( false ).Length == 0; i++ ) run.Run( "key Return", "wait 30" );
			Assert.NotEmpty( Object.FindObjectsOfType<BattleSeqContinue>( false ) );
			run.Run( "wait 30", "key Return" );		// Retry
			DecideUntilLoad( run );

			// Each battle is counted from its wait enemy step, and the rival's type is recorded
			// then.
			for ( int battle = 0; battle < CmnConfig.TOURNAMENT_BATTLE_MAX; battle++ ) {
				WaitLog( run, "Battle step : wait enemy", Count( run, "Battle step : wait enemy" ) + 1 );
				rivals.Add( GameRun.config.actorTypeEnemy );
				// The Warning scene may load only before the last battle.
				if ( battle == CmnConfig.TOURNAMENT_BATTLE_MAX - 1 ) Assert.Contains( "Load scene (additive) : Warning", run.log.ToString() );
				else Assert.DoesNotContain( "Load scene (additive) : Warning", run.log.ToString() );
				WinBattle( run );
			}
			// The retry restarts at the first rival, so the full table order follows.
			Assert.Equal( BattleTournamentTbl.rivalIchikaTbl[ 0 ], lostTo );
			Assert.Equal( BattleTournamentTbl.rivalIchikaTbl, rivals );
			// Trophy flags 0 to 60 are turned into trophy types.
			Assert.Contains( MenuTrophyTbl.TYPE.NormIchika, Enumerable.Range( 0, 61 ).Where( i => GameRun.config.playerSetting.trophyList[ i ] ).Cast<MenuTrophyTbl.TYPE>() );

			WaitLog( run, "Load scene : Ending", 1 );
			for ( int i = 0; i < 40 && Engine.sceneName != "Menu"; i++ ) run.Run( "wait 60", "key Return" );
			Assert.Equal( "Menu", Engine.sceneName );
		}
	}

	[Fact]
	public void Demo_PicksTwoAiActorsAndGoesOnToTheNextBattle() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			// UpArrow reaches Stand, and DownArrow moves to its second sub-entry.
			run.Run( "wait 90", "key UpArrow", "wait 15", "key Return", "wait 30", "key DownArrow", "wait 15", "key Return" );
			WaitLog( run, "Battle step : battle", 1 );
			ActorController[] actors = GameObject.FindGameObjectsWithTag( "Player" ).Select( p => p.GetComponent<ActorController>() ).ToArray();
			Assert.Equal( 2, actors.Length );
			Assert.All( actors, a => Assert.NotNull( a.GetComponent<InputByAi>() ) );
			Assert.All( actors, a => Assert.Null( a.GetComponent<InputByUser>() ) );
			// Returns every 100 frames, up to 400 times, until the Switch scene loads.
			for ( int i = 0; i < 400 && Count( run, "Load scene : Switch" ) == 0; i++ ) run.Run( "wait 100", "key Return" );
			WaitLog( run, "Load scene : Switch", 1 );
			// The next battle may take up to 40000 frames to reach its battle step.
			WaitLog( run, "Battle step : battle", Count( run, "Battle step : battle" ) + 1, 40000 );
			Assert.Equal( CmnConfig.BATTLE_MODE.DEMO, GameRun.config.battleMode );
		}
	}
}
