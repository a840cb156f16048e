using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void Boot_GoesThroughTheLogoAndTitleToTheSerialScreen() {
		using ( GameRun run = new GameRun().Boot() ) {
			run.Run( "wait 90" );
			Assert.Contains( "MenuLogo/Logo : sprite MenuLogo", run.Show() );
			run.Run( "key Return", "wait 150" );
			string screen = run.Show();
			Assert.DoesNotContain( "MenuLogo", screen );
			Assert.Contains( "MenuInputSerial/Frame : sprite MenuSerialFrame", screen );
			Assert.Equal( "Ver " + CmnConfig.VERSION, Object.FindObjectsOfType<UILabel>( true ).First( l => l.name == "VersionLabel" ).text );
		}
	}

	[Fact]
	public void TypedCommand_HoldWithoutItsCount_IsABadCommandAndPlayGoesOn() {
		using ( GameRun run = new GameRun().Boot() ) {
			Host.Run( new System.IO.StringReader( "hold Z\nwait 2\n" ) );
			Assert.Contains( "bad command: ", run.log.ToString() );
			Assert.Equal( 2, Engine.frameCount );
		}
	}

	[Fact]
	public void CmnConfig_SavedSettingsAreReadBackByANewStart() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			GameRun.config.playerSetting.exp = 250;
			GameRun.config.playerSetting.trophyList[ 3 ] = true;
			GameRun.config.gameSetting.language = CmnConfig.LANGUAGE.EN;
			GameRun.config.soundSetting.bgmVolume = 3;
			GameRun.config.Save();
			GameRun.config.playerSetting.exp = 0;

			run.BootMenu();
			Assert.Equal( 250, GameRun.config.playerSetting.exp );
			Assert.Equal( 3, GameRun.config.playerSetting.level );
			Assert.True( GameRun.config.playerSetting.trophyList[ 3 ] );
			Assert.Equal( CmnConfig.LANGUAGE.EN, GameRun.config.gameSetting.language );
			Assert.Equal( 0.3f, SoundManager.GetInstance().GetVolume( SoundTbl.VOL_BGM ), 3 );
		}
	}
}

public class SoundManagerTests
{
	static AudioSource[] Playing() {
		return SoundManager.GetInstance().GetComponents<AudioSource>().Where( a => a.isPlaying ).ToArray();
	}

	[Fact]
	public void Bgm_SwitchesAndPauses() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			SoundManager sm = SoundManager.GetInstance();
			sm.PlayBgm( SoundTbl.BGM.MENU );
			sm.PlayBgm( SoundTbl.BGM.VERSUS );
			run.Run( "wait 1" );
			AudioSource bgm = Playing().Single( a => a.loop );
			Assert.Equal( "VERSUS", bgm.clip.name );

			sm.PauseBgm( true );
			Assert.False( sm.isPlayingBgm );
			sm.PauseBgm( false );
			Assert.True( sm.isPlayingBgm );
			sm.StopBgm();
			Assert.False( sm.isPlayingBgm );
		}
	}

	[Fact]
	public void KeyedLoop_ChangeDoesNotStackAndNormalDoes() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			SoundManager sm = SoundManager.GetInstance();
			AudioSource a = sm.Play( "SeExpGage", SoundTbl.VOL_SE, "Sound/Se/se_battle_result_count_up_lp", 1f, 1f, true, SoundManager.PlayMode.Change, 0f );
			AudioSource b = sm.Play( "SeExpGage", SoundTbl.VOL_SE, "Sound/Se/se_battle_result_count_up_lp", 1f, 1f, true, SoundManager.PlayMode.Change, 0f );
			Assert.Same( a, b );
			AudioSource c = sm.Play( "Bullet", SoundTbl.VOL_SE, "Sound/Se/se_bullet_lp", 1f, 1f, true, SoundManager.PlayMode.Normal, 0f );
			AudioSource d = sm.Play( "Bullet", SoundTbl.VOL_SE, "Sound/Se/se_bullet_lp", 1f, 1f, true, SoundManager.PlayMode.Normal, 0f );
			Assert.NotSame( c, d );

			sm.Stop( "SeExpGage" );
			Assert.False( a.isPlaying );
			Assert.True( c.isPlaying && d.isPlaying );
		}
	}

	[Fact]
	public void Volume_PerCategoryReachesAPlayingSource() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			SoundManager sm = SoundManager.GetInstance();
			sm.PlayBgm( SoundTbl.BGM.MENU );
			AudioSource loop = sm.Play( "Loop", SoundTbl.VOL_SE, "Sound/Se/se_loop", 0.5f, 1f, true, SoundManager.PlayMode.Change, 0f );
			sm.SetVolume( SoundTbl.VOL_SE, 0.4f );
			sm.SetVolume( SoundTbl.VOL_BGM, 0.1f );
			sm.ResetSoundSourceVolumeAll();

			Assert.Equal( 0.2f, loop.volume, 3 );
			Assert.Equal( 0.1f, Playing().Single( a => a.loop && a != loop ).volume, 3 );
		}
	}
}
