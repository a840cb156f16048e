// Test helper: a run of the game on the engine stand-in, with its own save folder and log.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// One per test, disposed at its end. The engine, the log and the save variable are process-wide,
/// hence tests run one at a time.
/// </summary>
public class GameRun : IDisposable
{
	public readonly StringWriter log = new StringWriter();
	/// <summary>
	/// A fresh folder under temp per run, so no save carries over between tests.
	/// </summary>
	public readonly string saveDir = Path.Combine( Path.GetTempPath(), "arena-test-" + Guid.NewGuid().ToString( "N" ) );

	public GameRun() {
		TestServers.Start();		// the settings point at the stand-in servers before any game class reads them
		Environment.SetEnvironmentVariable( "GAME_SAVE_DIR", saveDir );
		Engine.log = log;
	}

	/// <summary>starts as play does, at the logo</summary>
	public GameRun Boot() { Host.Boot(); return this; }
	/// <summary>starts at the main menu, behind the serial check, or at the named scene as the editor does</summary>
	public GameRun BootMenu( string scene = null ) { Harness.Boot( scene ); return this; }

	public GameRun Run( params string[] commands ) {
		foreach ( string c in commands ) Host.Execute( c );
		return this;
	}
	public string Show() { return Host.Show(); }
	/// <summary>frames paced in real time, so that what the servers and the relay answer arrives between them</summary>
	public GameRun RealTime( int frames ) {
		for ( int i = 0; i < frames; i++ ) {
			// One millisecond before each frame lets replies arrive between frames.
			System.Threading.Thread.Sleep( 1 );
			Run( "wait 1" );
		}
		return this;
	}
	public static CmnConfig config { get { return CmnConfig.GetInstance(); } }

	public void Dispose() {
		Engine.Reset();
		Engine.log = Console.Out;
		Environment.SetEnvironmentVariable( "GAME_SAVE_DIR", null );
		// The folder is removed only if the game created it.
		if ( Directory.Exists( saveDir ) ) Directory.Delete( saveDir, true );
	}
}
