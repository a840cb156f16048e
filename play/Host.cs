// The start: plays Unity's part. It registers the scenes and prefabs, loads the first scene, runs frames and
// reads typed commands: wait N, key NAME, hold NAME N, type TEXT, click TEXT, show, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Stands in for Unity's startup and frame loop, driven by text commands.
/// </summary>
public static class Host
{
	/// <summary>
	/// The four stage scene names share one builder, so every stage gets the same arena.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene( "Menu", MenuScene.Load );
		Engine.RegisterScene( "Battle", BattleScene.Load );
		Engine.RegisterScene( "CharaSelect", BattleScene.CharaSelect );
		Engine.RegisterScene( "Versus", BattleScene.Versus );
		Engine.RegisterScene( "Warning", BattleScene.Warning );
		Engine.RegisterScene( "stageA_sun_pbr", BattleScene.Stage );
		Engine.RegisterScene( "stageB_red_pbr", BattleScene.Stage );
		Engine.RegisterScene( "stageC_night_pbr", BattleScene.Stage );
		Engine.RegisterScene( "stageTest", BattleScene.Stage );
		Engine.RegisterScene( "Switch", BattleScene.Switch );
		Engine.RegisterScene( "Ending", BattleScene.Ending );
		Engine.RegisterScene( "Lobby", LobbyScene.Load );
		Engine.RegisterPrefab( "LobbyMessageLog", LobbyScene.MessageLog );
		Engine.RegisterPrefab( "LobbyPlayerFrame", LobbyScene.PlayerFrame );
		Prefabs.Register();
		Engine.RegisterPrefab( "Prefabs/Debug/PhotonDebugPrefab", Prefabs.PhotonDebug );
		Engine.RegisterScene( "DebugTest", DebugScene.Load );
		Engine.RegisterPrefab( "Prefabs/Debug/NetworkDebugPrefab", Prefabs.NetworkDebug );
		Engine.RegisterPrefab( "MenuSubCursor", MenuScene.SubCursor );
		Engine.RegisterPrefab( "MenuOptCursor", MenuScene.OptCursor );
		Engine.RegisterPrefab( "MenuOptReturn", MenuScene.OptReturn );
		Engine.RegisterPrefab( "MenuTrophyCursor", MenuScene.TrophyCursor );
		Engine.RegisterPrefab( "MenuReplayCursor", MenuScene.ReplayCursor );
	}

	/// <summary>a fresh engine with the first scene loaded, as Unity starts the game</summary>
	public static void Boot() {
		// Reset comes first so the registrations land in the fresh engine. Register must precede
		// LoadScene because the Menu builder asks for its cursor prefabs.
		Engine.Reset();
		Register();
		Engine.LoadScene( "Menu" );
	}

	public static void Frames( int n ) {
		// Stops early once the engine quits. A zero or negative n runs no frame.
		for ( int i = 0; i < n && !Engine.isQuit; i++ ) Engine.Frame();
	}

	/// <summary>runs one typed command; false when play should end</summary>
	public static bool Execute( string line ) {
		// Splits into at most two parts, the command and the rest, so "type hello world" keeps
		// "hello world" whole as arg.
		string[] words = line.Trim().Split( ' ', 2, StringSplitOptions.RemoveEmptyEntries );
		// Blank and "#" lines run nothing but still report whether the engine has quit.
		if ( words.Length == 0 || words[ 0 ].StartsWith( "#" ) ) return !Engine.isQuit;
		string arg = words.Length > 1 ? words[ 1 ] : "";
		switch ( words[ 0 ] ) {
		case "wait":
			// A missing or non-numeric count throws FormatException, which Run logs as a bad
			// command.
			Frames( int.Parse( arg ) );
			break;
		case "key":
			Input.Press( Input.Parse( arg ) );
			Frames( 1 );
			break;
		case "hold": {
				string[] a = arg.Split( ' ' );
				// With no count, int.Parse of "" throws FormatException, caught by Run.
				int n = int.Parse( a.Length > 1 ? a[ 1 ] : "" );
				Input.Press( Input.Parse( a[ 0 ] ), n );
				// Runs as many frames as the key is held.
				Frames( n );
			}
			break;
		case "type":		// key by key, as typed on a keyboard
			foreach ( char c in arg ) {
				Input.Type( c );
				Frames( 1 );
			}
			break;
		case "click":		// the OnGUI button with this text, in the next frame
			// A drawn OnGUI button with this text is expected to clear pressed, so a value still
			// set after the frame means nothing took it. It is reset afterwards so it cannot carry
			// into a later frame.
			GUI.pressed = arg;
			Frames( 1 );
			if ( GUI.pressed != null ) Engine.log.WriteLine( "no OnGUI button: " + arg );
			GUI.pressed = null;
			break;
		case "show":
			Engine.log.Write( Show() );
			break;
		case "quit":
			// Ends play without running a frame.
			return false;
		default:
			Engine.log.WriteLine( "unknown command: " + line.Trim() + " (wait N, key NAME, hold NAME N, type TEXT, click TEXT, show, quit)" );
			break;
		}
		return !Engine.isQuit;
	}

	/// <summary>
	/// Reads until end of input or until a command ends play. Only ArgumentException and
	/// FormatException are logged; any other exception leaves Run.
	/// </summary>
	public static void Run( TextReader input ) {
		string line;
		while ( ( line = input.ReadLine() ) != null ) {
			try {
				if ( !Execute( line ) ) break;
			} catch ( ArgumentException ex ) {
				Engine.log.WriteLine( "bad command: " + ex.Message );
			} catch ( FormatException ex ) {
				Engine.log.WriteLine( "bad command: " + ex.Message );
			}
		}
	}

	/// <summary>what the screen would show: every active object that draws and is not scaled to nothing, with its label text or
	/// sprite name, then what OnGUI drew in the last frame (labels, &lt;buttons&gt;, [text fields])</summary>
	public static string Show() {
		StringBuilder sb = new StringBuilder( "--- " + Engine.sceneName + " frame " + Engine.frameCount + "\n" );
		foreach ( GameObject go in Engine.Objects() ) {
			Vector3 scale = go.transform.lossyScale;
			// Z scale is not checked, so an object flattened only in z still shows.
			if ( !go.activeInHierarchy || Mathf.Abs( scale.x ) < 0.001f || Mathf.Abs( scale.y ) < 0.001f ) continue;
			foreach ( UIInput input in go.GetComponents<UIInput>() ) {
				sb.Append( Path( go.transform ) ).Append( " : input \"" ).Append( input.text ).Append( input.isSelected ? "\" (selected)\n" : "\"\n" );
			}
			foreach ( UIWidget w in go.GetComponents<UIWidget>() ) {
				string what = w is UILabel l ? "label \"" + l.text + "\"" : w is UISprite s ? "sprite " + s.spriteName
					: w is UITexture t ? "texture " + ( t.mainTexture != null ? t.mainTexture.name : "" ) : w.GetType().Name;
				// Alpha is printed only below 0.995, to two decimals: 0.5 prints "(alpha 0.50)".
				if ( w.alpha < 0.995f ) what += " (alpha " + w.alpha.ToString( "0.00" ) + ")";
				sb.Append( Path( go.transform ) ).Append( " : " ).Append( what ).Append( '\n' );
			}
		}
		foreach ( string drawn in GUI.drawn ) sb.Append( "OnGUI : " ).Append( drawn ).Append( '\n' );
		return sb.ToString();
	}

	/// <summary>
	/// Full path from the root, e.g. "UIRoot/Frontend/Timer".
	/// </summary>
	static string Path( Transform t ) { return t.parent == null ? t.name : Path( t.parent ) + "/" + t.name; }
}

public static class Program
{
	public static int Main( string[] args ) {
		Host.Boot();
		Host.Run( Console.In );
		// Flushes buffered log output before exit. The exit code is always 0.
		Engine.log.Flush();
		return 0;
	}
}
