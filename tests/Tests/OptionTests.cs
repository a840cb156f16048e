/*
 * Drives the option menu. OpenPage makes four UpArrow steps from entry 0 to reach Option, decides,
 * steps down to the page and decides again. Each test then checks that a change is applied to the
 * engine's state: BGM volume, screen size, sprite names and window texts, or joystick mapping.
 * Volume and resolution are also checked in the saved config, and the volume test reads it back
 * after a fresh BootMenu. Cursors lists the page's active item cursors from top to bottom, so that
 * index 0 is the topmost item.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionTests
{
	// Option › page (0 GAME, 1 CONTROLLER, 2 VIDEO, 3 SOUND); the page opens with the cursor on its return entry
	static GameRun OpenPage( GameRun run, int page ) {
		run.Run( "wait 90" );
		// Four UpArrow steps from entry 0 reach entry 4, Option.
		for ( int i = 0; i < 4; i++ ) run.Run( "key UpArrow", "wait 15" );
		run.Run( "key Return", "wait 30" );
		for ( int i = 0; i < page; i++ ) run.Run( "key DownArrow", "wait 15" );
		return run.Run( "key Return", "wait 60" );
	}
	static MenuOptCursor[] Cursors() {
		// Unity's local y grows upward, so sorting by negative y puts the highest item first.
		return Object.FindObjectsOfType<MenuOptCursor>( false ).OrderBy( c => -c.transform.localPosition.y ).ToArray();
	}

	[Fact]
	public void ChangedVolume_IsAppliedToThePlayingBgmAndSurvivesANewStart() {
		using ( GameRun run = OpenPage( new GameRun().BootMenu(), 3 ) ) {
			// Single also asserts that exactly one looping source is playing.
			AudioSource bgm = SoundManager.GetInstance().GetComponents<AudioSource>().Single( a => a.isPlaying && a.loop );
			int before = GameRun.config.soundSetting.bgmVolume;
			// From the return entry, DownArrow moves to BGM volume, and each LeftArrow lowers it
			// by one step.
			run.Run( "key DownArrow", "wait 15", "key LeftArrow", "wait 15", "key LeftArrow", "wait 15" );	// BGM volume, two steps down
			// The volume applied is the setting divided by 10. For example, a setting of 8 lowered
			// twice gives 6, so the volume is 0.6.
			Assert.Equal( ( before - 2 ) / 10f, bgm.volume, 3 );
			run.Run( "key UpArrow", "wait 15", "key Return", "wait 60" );		// return entry: leave
			Assert.Null( GameObject.Find( "MenuOption" ) );
			Assert.Equal( before - 2, GameRun.config.soundSetting.bgmVolume );

			// A fresh boot reads the setting back from the save folder.
			run.BootMenu();
			Assert.Equal( before - 2, GameRun.config.soundSetting.bgmVolume );
			Assert.Equal( ( before - 2 ) / 10f, SoundManager.GetInstance().GetVolume( SoundTbl.VOL_BGM ), 3 );
		}
	}

	[Fact]
	public void VideoValues_ApplyThroughScreenAndQuality_AndWrapWithinTheTable() {
		using ( GameRun run = OpenPage( new GameRun().BootMenu(), 2 ) ) {
			// The fifth entry has index 4. Eleven steps right make 4 + 11 = 15, which wraps to
			// index 0 in a table of fifteen.
			run.Run( "key DownArrow", "wait 15" );			// resolution: 1280x720 is the fifth of fifteen
			for ( int i = 0; i < 11; i++ ) run.Run( "key RightArrow", "wait 15" );	// past the last (2560x1600) to the first
			Assert.Equal( "MenuOptStrItem640x480", Cursors()[ 0 ].m_item.spriteName );
			run.Run( "key UpArrow", "wait 15", "key Return", "wait 60" );
			// Leaving the page saves the choice and applies it to Screen.
			Assert.Equal( CmnConfig.RESOLUTION.R640x480, GameRun.config.videoSetting.resolution );
			Assert.Equal( 640, Screen.width );
			Assert.Equal( 480, Screen.height );
		}
	}

	[Fact]
	public void English_SwitchesSpriteNamesAndWindowTexts() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			// The language is saved before booting again from the logo, which reads it.
			GameRun.config.gameSetting.language = CmnConfig.LANGUAGE.EN;
			GameRun.config.Save();
			// 90 frames, Return, then 150 frames reach the serial entry screen.
			run.Boot().Run( "wait 90", "key Return", "wait 150" );
			run.Run( "type abcd1234efgh5678" );
			Assert.Contains( "MenuInputSerial/Btn : sprite MenuSerialBtnDecideEn", run.Show() );

			run.BootMenu().Run( "wait 90" );
			Assert.Contains( "MenuInfo/ShowTex : sprite MenuInfoTextArenaEn", run.Show() );
			// Escape during a practice battle opens the window that asks whether to return to the
			// main menu.
			BattleTests.Practice( run ).Run( "key Escape", "wait 5" );
			Assert.Equal( "Would you like to return to the main menu?", CmnWindow.GetInstance().m_text.text );
			Assert.Contains( "CmnWindow/BtnOk : sprite CmnWindowBtnOkEn", run.Show() );
		}
	}

	[Fact]
	public void ControllerSetting_ChangesTheJoystickButtonCmnInputReads() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			// Setting sp to 9 maps the SP button to joystick button 9, and GetButton reads the
			// mapping straight from the config.
			GameRun.config.controllerSetting.sp = 9;
			Input.Press( KeyCode.JoystickButton9 );
			Assert.True( CmnInput.GetButton( CmnInput.BUTTON.SP ) );
			run.Run( "wait 1" );
			Input.Press( KeyCode.JoystickButton3 );
			// A frame later, a different joystick button does not count as SP.
			Assert.False( CmnInput.GetButton( CmnInput.BUTTON.SP ) );
		}
	}
}
