using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
	// a practice battle with the debug menu's still rival (VS MOCK), both Ichika, at the start of the fight
	public static GameRun MockBattle( GameRun run ) {
		run.BootMenu( "Battle" );
		run.Run( "wait 5", "key DownArrow", "wait 5", "key Return", "wait 150", "key Return", "wait 30", "key Return", "wait 420" );
		Assert.Contains( "Battle step : battle", run.log.ToString() );
		return run;
	}
	static ActorController Actor( int userId ) {
		return GameObject.FindGameObjectsWithTag( "Player" ).Select( p => p.GetComponent<ActorController>() ).Single( a => a.userId == userId );
	}
	public static ActorController player { get { return Actor( 1 ); } }
	public static ActorController rival { get { return Actor( 2 ); } }

	// a melee attack (right attack at close range) at a target kept in front of the attacker:
	// the player's through its key, the still rival's through the input it is handed
	internal static void Slash( GameRun run, ActorController attacker, ActorController target ) {
		// Thirty-two frames per attack: the press falls on frame 1, and the rest give the swing
		// time to land.
		for ( int i = 0; i < 32; i++ ) {
			// The target is put back 1.5 units in front of the attacker on every frame, so nothing
			// that moves it takes it out of reach.
			target.transform.position = attacker.transform.position + attacker.transform.forward * 1.5f;
			if ( i == 1 && attacker.userId == 1 ) Input.Press( KeyCode.X );
			ActorInput input = new ActorInput { isAttackRight = i == 1 };
			// Only frames 0 to 2 hand over an input. Frames 0 and 2 carry no attack, so the attack
			// is set on frame 1 alone and cleared on the next.
			if ( attacker.userId != 1 && i <= 2 ) attacker.SetInput( ref input );
			run.Run( "wait 1" );
		}
	}
	/// <summary>
	/// Inactive objects are searched too, so the result is found whether or not its window is
	/// showing.
	/// </summary>
	static BattleSeqResult Result() { return Object.FindObjectsOfType<BattleSeqResult>( true ).Single(); }

	[Fact]
	public void Hit_LowersTheRivalsShieldAndAGuardBlocksMostOfIt() {
		using ( GameRun run = MockBattle( new GameRun() ) ) {
			Slash( run, player, rival );
			// The drop is counted from a full shield of 1.
			float hit = 1f - rival.shieldRate;
			Assert.True( hit > 0.05f, "the rival's shield dropped " + hit );

			Input.Press( KeyCode.A, 60 );		// stance without moving: guard
			run.Run( "wait 20" );
			Assert.True( player.isGuard );
			Slash( run, rival, player );
			float guarded = 1f - player.shieldRate;
			// The guard has to let some damage through, and at most a fifth of the unguarded hit.
			Assert.True( guarded > 0f && guarded <= hit * 0.2f, "guarded " + guarded + " against " + hit );
		}
	}

	[Fact]
	public void KnockOut_EndsTheRoundWonAndTwoWinsEndTheMatch() {
		using ( GameRun run = MockBattle( new GameRun() ) ) {
			int exp = GameRun.config.playerSetting.exp;
			// The first test shows a slash takes more than 0.05, so one slash brings this shield
			// to zero.
			rival.shieldRate = 0.05f;
			Slash( run, player, rival );
			Assert.True( rival.isDead );
			run.Run( "wait 5" );
			Assert.Equal( BattleSeqResult.RESULT.WIN, Result().result );
			Assert.False( Result().isTimeUp );
			Assert.Equal( 1, player.winNum );

			run.Run( "wait 600" );		// the windows close, next round (battleRoundMax 3: two wins end it)
			// Splitting on the line gives one part more than it has occurrences, so 3 parts means
			// the second round's battle began.
			Assert.Equal( 2, run.log.ToString().Split( "Battle step : battle" ).Length - 1 );
			rival.shieldRate = 0.05f;
			Slash( run, player, rival );
			run.Run( "wait 600" );
			BattleSeqTotalResult total = Object.FindObjectsOfType<BattleSeqTotalResult>( true ).Single();
			Assert.Equal( BattleSeqTotalResult.RESULT.WIN, total.result );
			Assert.Equal( 2, GameRun.config.battleResultNbWin );

			// experience: the gauge fills and decide closes it; trophies; the next battle's character select
			run.Run( "key Return", "wait 300", "key Return", "wait 60" );
			Assert.Equal( exp + CmnConfig.EXP_WIN, GameRun.config.playerSetting.exp );
			// Up to eight decides, stopping as soon as the character select is up.
			for ( int i = 0; i < 8 && GameObject.Find( "CharaSelMain" ) == null; i++ ) run.Run( "key Return", "wait 60" );
			Assert.NotNull( GameObject.Find( "CharaSelMain" ) );
			run.BootMenu();		// saved
			Assert.Equal( exp + CmnConfig.EXP_WIN, GameRun.config.playerSetting.exp );
			Assert.Equal( 1, GameRun.config.playerSetting.nbWin );
		}
	}

	[Fact]
	public void TimeUp_EndsTheRoundForTheSideWithMoreShield() {
		using ( GameRun run = MockBattle( new GameRun() ) ) {
			// The player is untouched, so at time up the player has more shield than the rival's
			// half.
			rival.shieldRate = 0.5f;
			// The battle time in seconds at 60 frames each, plus 10 frames of margin.
			run.Run( "wait " + ( int )( CmnConfig.BATTLE_TIME_MAX * 60 + 10 ) );
			Assert.True( Result().isTimeUp );
			Assert.Equal( BattleSeqResult.RESULT.WIN, Result().result );
		}
	}

	[Fact]
	public void Pause_ResumeGoesOnAndEndReturnsToTheMenu() {
		using ( GameRun run = MockBattle( new GameRun() ) ) {
			run.Run( "key Escape", "wait 30" );
			Assert.True( GameRun.config.isPause );
			Assert.False( SoundManager.GetInstance().isPlayingBgm );
			run.Run( "key Return", "wait 30" );
			Assert.False( GameRun.config.isPause );
			Assert.True( SoundManager.GetInstance().isPlayingBgm );

			run.Run( "key Escape", "wait 30", "key RightArrow", "wait 10", "key Return", "wait 200" );
			Assert.Equal( "Menu", Engine.sceneName );
		}
	}

	[Fact]
	public void Specs_ReadTheirDecimalsAlikeUnderACommaDecimalLocale() {
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, yet the spec's value must still read as 0.5.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo( "de-DE" );
		try {
			using ( GameRun run = new GameRun() ) {
				Assert.Equal( 0.5f, new BulletSpec().specs[ BulletSpec.TYPE.BT_RAPID ].homingRate );
			}
		} finally {
			// Restored even on failure, since every test shares the process culture.
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}
}
