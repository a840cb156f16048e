using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// Arena › Practice from the main menu, to character select
	public static GameRun Practice( GameRun run ) {
		return run.Run( "wait 90", "key Return", "wait 20", "key DownArrow", "wait 15", "key Return", "wait 150" );
	}
	static ActorController[] Actors() {
		return GameObject.FindGameObjectsWithTag( "Player" ).Select( p => p.GetComponent<ActorController>() ).OrderBy( a => a.userId ).ToArray();
	}

	[Fact]
	public void Practice_ReachesTheBattleWithTheChosenPair() {
		using ( GameRun run = Practice( new GameRun().BootMenu() ) ) {
			CharaSelController cs = GameObject.Find( "CharaSelMain" ).GetComponent<CharaSelController>();
			run.Run( "key RightArrow", "wait 10", "key Return", "wait 30", "key LeftArrow", "wait 10" );
			Assert.False( cs.m_goRivalDecide.activeSelf );		// the rival-decided mark waits for the rival
			run.Run( "key Return", "wait 5" );
			Assert.True( cs.m_goRivalDecide.activeSelf );
			run.Run( "wait 395" );

			Assert.Contains( "Battle step : battle", run.log.ToString() );
			Assert.Equal( ActorSpec.TYPE.M_LADY, GameRun.config.actorTypeMyself );
			Assert.Equal( ActorSpec.TYPE.BLUE_TEARS, GameRun.config.actorTypeEnemy );
			ActorController[] actors = Actors();
			Assert.Equal( new[] { ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.BLUE_TEARS }, actors.Select( a => a.actorType ) );
			Assert.Null( GameObject.Find( "CharaSelMain" ) );
			Assert.NotNull( GameObject.Find( "arena" ) );
			Assert.Equal( 0, Engine.errorCount );
		}
	}

	[Fact]
	public void CharaSelectCancel_ReturnsToTheMenu() {
		using ( GameRun run = Practice( new GameRun().BootMenu() ) ) {
			run.Run( "key Escape", "wait 5" );
			Assert.True( CmnWindow.GetInstance().isOpen );
			run.Run( "key LeftArrow", "wait 5", "key Return", "wait 200" );
			Assert.Equal( "Menu", Engine.sceneName );
			Assert.NotNull( GameObject.Find( "MenuMainMenu" ) );
		}
	}

	[Fact]
	public void Specs_LoadEveryRowOfTheShippedData() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			CmnSpec spec = CmnSpec.GetInstance();
			Assert.Equal( ( int )ActorSpec.TYPE.MAX, spec.GetNbActorSpecs() );
			Assert.Equal( ( int )BulletSpec.TYPE.MAX, spec.GetNbBulletSpecs() );
			Assert.Equal( "Tatenashi", spec.GetActorSpec( ActorSpec.TYPE.M_LADY ).charaName );
			Assert.True( spec.GetBulletSpec( BulletSpec.TYPE.ML_SWORD ).isClosed );
			// each character attacks with the bullets of its own group
			string[] groups = { "", "BS_", "AT_", "BT_", "SL_", "RR_", "SR_", "ML_", "UN_", "GL_" };
			for ( int i = 1; i < groups.Length; i++ ) {
				ActorSpec.Spec a = spec.GetActorSpec( ( ActorSpec.TYPE )i );
				foreach ( BulletSpec.TYPE b in new[] { a.attackL, a.attackC, a.attackR, a.attackTurboL, a.attackTurboC, a.attackTurboR, a.attackClosed, a.attackTurboClosed } ) {
					Assert.StartsWith( groups[ i ], b.ToString() );
				}
			}
			Assert.DoesNotContain( "Error", run.log.ToString() );
		}
	}
}
