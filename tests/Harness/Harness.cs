// Test helper: play's scenes and typed commands, beginning at the main menu as the game is after its title
// (CmnConfig.isBoot set, as MenuController sets it when the title ends; nothing else changed), or, given a scene
// name, at that scene as the editor's Play button starts the scene open in it (Debug.isDebugBuild true).
using System;
using UnityEngine;

public static class Harness
{
	public static void Boot( string scene = null ) {
		Engine.Reset();
		Host.Register();
		if ( scene == null ) {
			CmnConfig.GetInstance().isBoot = true;
			Engine.LoadScene( "Menu" );
		} else {
			Debug.isDebugBuild = true;
			Engine.LoadScene( scene );
		}
	}

	public static int Main( string[] args ) {
		Boot( args.Length > 0 ? args[ 0 ] : null );
		Host.Run( Console.In );
		return 0;
	}
}
