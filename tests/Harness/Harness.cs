// Test helper: play's scenes and typed commands, beginning at the main menu as the game is after its title
// (CmnConfig.isBoot set, as MenuController sets it when the title ends; nothing else changed).
using System;
using UnityEngine;

public static class Harness
{
	public static void Boot() {
		Engine.Reset();
		Host.Register();
		CmnConfig.GetInstance().isBoot = true;
		Engine.LoadScene( "Menu" );
	}

	public static int Main( string[] args ) {
		Boot();
		Host.Run( Console.In );
		return 0;
	}
}
