using UnityEngine;
using Xunit;

public class MenuBaseTests
{
	// a menu of three entries driven by MenuBase.UpdateMenu, as the game's menus are
	class ThreeEntryMenu : MenuBase
	{
		public int cursor;
		/// <summary>
		/// Three entries, so the cursor stays within 0 to 2.
		/// </summary>
		void Update() { UpdateMenu( ref cursor, 3 ); }
	}

	[Fact]
	public void UpdateMenu_WrapsTheCursorAtBothEnds() {
		using ( GameRun run = new GameRun() ) {
			Engine.Reset();
			ThreeEntryMenu menu = new GameObject( "Menu" ).AddComponent<ThreeEntryMenu>();
			// One frame, so the menu is running before any key arrives.
			Engine.Frame();

			run.Run( "key DownArrow" );
			Assert.Equal( 2, menu.cursor );		// below the first entry is the last
			run.Run( "key UpArrow" );
			Assert.Equal( 0, menu.cursor );		// above the last entry is the first
		}
	}

	[Fact]
	public void UpdateMenu_RepeatsWhileHeldAfterItsRepeatTime() {
		using ( GameRun run = new GameRun() ) {
			Engine.Reset();
			ThreeEntryMenu menu = new GameObject( "Menu" ).AddComponent<ThreeEntryMenu>();
			Engine.Frame();

			run.Run( "hold UpArrow 12" );		// 0.2 s: one step only
			Assert.Equal( 1, menu.cursor );
			// 14 frames span the 12 of the repeat time: the press moves 1 to 2 and the repeat
			// wraps 2 to 0.
			run.Run( "hold UpArrow 14" );		// a new press, then one repeat after 0.2 s
			Assert.Equal( 0, menu.cursor );
		}
	}
}
