/*
 * Drives the serial entry screen against different servers. EnterSerial points SERIAL_SERVER_URL
 * at either the test server or a closed port, then boots from the logo, types a serial and
 * decides. A refused serial clears the entry and saves nothing. An unreachable server starts local
 * mode and saves the count. Once the saved count is at LOCAL_MODE_MAX, an unreachable server leads
 * back to the entry screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SerialTests
{
	/// <summary>
	/// Nothing listens on port 1, so the serial request fails to connect.
	/// </summary>
	const string CLOSED_PORT_URL = "http://127.0.0.1:1/api/is/auth.php";

	// from the logo to the serial screen, a serial typed and decided
	static void EnterSerial( GameRun run, string serverUrl ) {
		// Set before Boot so that the boot reads this address.
		Environment.SetEnvironmentVariable( "SERIAL_SERVER_URL", serverUrl );
		run.Boot().Run( "wait 90", "key Return", "wait 150", "type abcd1234efgh5678", "key Return", "wait 5" );
	}
	/// <summary>
	/// Including inactive objects lets the window text be read whichever state the window is in.
	/// Single asserts there is exactly one window.
	/// </summary>
	static string WindowText() { return UnityEngine.Object.FindObjectsOfType<CmnWindow>( true ).Single().m_text.text; }

	[Fact]
	public void RefusedSerial_ShowsInvalidSerialAndReturnsToTheEntry() {
		using ( GameRun run = new GameRun() ) {
			EnterSerial( run, TestServers.url + "/api/is/auth.php" );
			Assert.True( CmnWindow.GetInstance().isOpen );
			Assert.Contains( "シリアルが違います", WindowText() );

			run.Run( "key Return", "wait 5" );
			string screen = run.Show();
			Assert.Contains( "MenuInputSerial/Frame/Label0", screen );
			Assert.DoesNotContain( "ABCD", screen );
			Assert.DoesNotContain( "PressKey", screen );
			// Neither the serial nor the local-mode count changed.
			Assert.Equal( "", GameRun.config.playerSetting.serial );
			Assert.Equal( 0, GameRun.config.playerSetting.nbLocalMode );
		}
	}

	[Fact]
	public void UnreachableServer_StartsInLocalModeAndSavesTheCount() {
		using ( GameRun run = new GameRun() ) {
			EnterSerial( run, CLOSED_PORT_URL );
			Assert.Contains( "ローカルモードで起動します", WindowText() );

			run.Run( "key Return", "wait 30" );
			Assert.Contains( "MenuTitle/PressKey", run.Show() );
			run.Run( "key Return", "wait 90" );
			Assert.Contains( "MenuMainMenu/MainRoot", run.Show() );
			Assert.True( GameRun.config.isBoot );

			// A new boot reloads the config from the save folder, so the count read below is the
			// saved one.
			run.Boot();
			Assert.Equal( 1, GameRun.config.playerSetting.nbLocalMode );
		}
	}

	[Fact]
	public void PastTheLocalModeLimit_NeedsActivationAndReturnsToTheEntry() {
		using ( GameRun run = new GameRun().BootMenu() ) {
			// The count is already at the limit, so the next unreachable start goes past it.
			GameRun.config.playerSetting.nbLocalMode = CmnConfig.LOCAL_MODE_MAX;
			GameRun.config.Save();

			EnterSerial( run, CLOSED_PORT_URL );
			// One more decide moves past the first window to the limit text.
			run.Run( "key Return", "wait 5" );
			Assert.Contains( "ローカルモード起動回数限界を超えました", WindowText() );

			run.Run( "key Return", "wait 5" );
			Assert.False( CmnWindow.GetInstance().isOpen );
			string screen = run.Show();
			Assert.Contains( "MenuInputSerial/Frame/Label0", screen );
			Assert.DoesNotContain( "PressKey", screen );
		}
	}
}
