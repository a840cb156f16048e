// The Menu scene and the common window, built as Unity would load them.
using UnityEngine;
using static Build;

public static class MenuScene
{
	/// <summary>the modal window: active at load, it hides itself in Start</summary>
	public static CmnWindow Window( Transform parent ) {
		// OK and Cancel carry the language switcher and a shared effect sprite as a child. The
		// centered OK and Cancel reuse the same sprite names without either.
		CmnWindow w = Add<CmnWindow>( "CmnWindow", parent );
		Transform t = w.transform;
		Sprite( "Frame", t, "CmnWindowFrame" );
		w.m_goBtnOk = Sprite( "BtnOk", t, "CmnWindowBtnOk" ).gameObject;
		w.m_goBtnOk.AddComponent<CmnSwitchLanguage>();
		w.m_goBtnOkEff = Sprite( "BtnOkEff", w.m_goBtnOk.transform, "CmnWindowBtnEff" ).gameObject;
		w.m_goBtnCancel = Sprite( "BtnCancel", t, "CmnWindowBtnCancel" ).gameObject;
		w.m_goBtnCancel.AddComponent<CmnSwitchLanguage>();
		w.m_goBtnCancelEff = Sprite( "BtnCancelEff", w.m_goBtnCancel.transform, "CmnWindowBtnEff" ).gameObject;
		w.m_goBtnCenterOk = Sprite( "BtnCenterOk", t, "CmnWindowBtnOk" ).gameObject;
		w.m_goBtnCenterCancel = Sprite( "BtnCenterCancel", t, "CmnWindowBtnCancel" ).gameObject;
		w.m_text = Label( "Text", t );
		return w;
	}

	public static void Load() {
		MenuController mc = Add<MenuController>( "MenuController" );
		// Every panel below starts inactive under this UIRoot, as does the DRM failure sprite; the
		// common window goes under it last.
		Transform ui = Go( "UIRoot" ).transform;

		// logo
		mc.m_logo = Add<MenuLogo>( "MenuLogo", ui, false );
		Sprite( "Bg", mc.m_logo.transform, "MenuLogoBg" );
		Sprite( "Logo", mc.m_logo.transform, "MenuLogo" );

		// title and serial entry
		mc.m_title = Add<MenuTitle>( "MenuTitle", ui, false );
		Transform title = mc.m_title.transform;
		Add<UITexture>( "Bg", title );
		GameObject pressKey = Sprite( "PressKey", title, "MenuTitlePressKey" ).gameObject;
		// The press-key fade starts with its tween disabled.
		pressKey.AddComponent<TweenAlpha>().enabled = false;
		pressKey.AddComponent<CmnSwitchLanguage>();
		GameObject version = Go( "Version", title );
		mc.m_title.m_lblVersion = Label( "VersionLabel", version.transform );
		MenuInputSerial serial = Add<MenuInputSerial>( "MenuInputSerial", title );
		mc.m_title.m_serial = serial;
		serial.m_goFrame = Sprite( "Frame", serial.transform, "MenuSerialFrame" ).gameObject;
		Clips( serial.m_goFrame, false, "MenuFrameScaleYOpen", 0.2f, "MenuFrameScaleYClose", 0.2f );
		serial.m_labelList = new System.Collections.Generic.List<UILabel>();
		// The four labels sit under the frame, so they hide and scale with it; the frame's clips
		// last 0.2 seconds each.
		for ( int i = 0; i < 4; i++ ) serial.m_labelList.Add( Label( "Label" + i, serial.m_goFrame.transform ) );
		serial.m_goBtn = Sprite( "Btn", serial.transform, "MenuSerialBtnDecide" ).gameObject;
		serial.m_goBtn.AddComponent<CmnSwitchLanguage>();
		serial.m_goConnect = Sprite( "Connect", serial.transform, "MenuSerialConnect" ).gameObject;

		// background, character and info texts
		mc.m_menuBg = Add<MenuBg>( "MenuBg", ui, false );
		Transform bg = mc.m_menuBg.transform;
		// The background root starts inactive and has only a close clip of 0.3 seconds, not played
		// automatically.
		mc.m_menuBg.m_goRoot = Go( "Root", bg, false );
		Clips( mc.m_menuBg.m_goRoot, false, "MenuBgClose", 0.3f );
		Transform root = mc.m_menuBg.m_goRoot.transform;
		mc.m_menuBg.m_chara = Add<MenuChara>( "MenuChara", root );
		// The character texture is on the MenuChara object itself.
		mc.m_menuBg.m_chara.m_tex = mc.m_menuBg.m_chara.gameObject.AddComponent<UITexture>();
		mc.m_menuBg.m_iconTex = Add<UITexture>( "IconTex", root );
		mc.m_menuBg.m_menuInfo = Info( "MenuInfo", root );
		mc.m_menuBg.m_menuTitle = Info( "MenuTitleInfo", root );

		// main menu
		mc.m_mainMenu = Add<MenuMainMenu>( "MenuMainMenu", ui, false );
		MenuMainMenu main = mc.m_mainMenu;
		main.m_menuBg = mc.m_menuBg;
		main.m_trMainRoot = Go( "MainRoot", main.transform ).transform;
		// Six entries are made in this order, each under its own root with a disabled
		// TweenRotation. Every cursor carries the same object name, MenuMainCursor, plus three
		// active-effect sprites numbered 1 to 3.
		foreach ( string name in new[] { "Arena", "Stand", "Lobby", "Trophy", "Option", "Exit" } ) {
			Transform rot = Add<TweenRotation>( name + "Root", main.m_trMainRoot ).transform;
			rot.GetComponent<TweenRotation>().enabled = false;
			Transform cursor = Add<MenuMainCursor>( "MenuMainCursor", rot ).transform;
			Sprite( "Text", cursor, "MenuMainCursorText" + name );
			Transform eff = Go( "MenuMainEffActive", cursor ).transform;
			for ( int i = 1; i <= 3; i++ ) Sprite( "EffActive" + i, eff, "MenuMainEffActive" + i );
			Sprite( "MenuMainSubEff", cursor, "MenuMainSubEff" );
		}
		main.m_trSubRoot = Go( "SubRoot", main.transform ).transform;
		main.m_goArrow = Go( "Arrow", main.transform );
		Sprite( "ArrowUp", main.m_goArrow.transform, "MenuArrowUp" ).gameObject.AddComponent<MenuArrowUp>();
		Sprite( "ArrowDown", main.m_goArrow.transform, "MenuArrowDown" ).gameObject.AddComponent<MenuArrowDown>();
		// "MenuSubCursor" is the root name SubCursor gives its object.
		main.m_subCursorPrefab = Engine.GetPrefab( "MenuSubCursor" );

		// option, trophy and replay panels
		mc.m_menuOption = Add<MenuOption>( "MenuOption", ui, false );
		mc.m_menuOption.m_trListRoot = Go( "ListRoot", mc.m_menuOption.transform ).transform;
		mc.m_menuOption.m_cursorPrefab = Engine.GetPrefab( "MenuOptCursor" );
		mc.m_menuOption.m_returnPrefab = Engine.GetPrefab( "MenuOptReturn" );

		mc.m_menuTrophy = Add<MenuTrophy>( "MenuTrophy", ui, false );
		Transform trophy = mc.m_menuTrophy.transform;
		mc.m_menuTrophy.m_trListRoot = Go( "ListRoot", trophy ).transform;
		mc.m_menuTrophy.m_cursorPrefab = Engine.GetPrefab( "MenuTrophyCursor" );
		mc.m_menuTrophy.m_arrowUp = Sprite( "ArrowUp", trophy, "MenuArrowUp" );
		mc.m_menuTrophy.m_arrowDown = Sprite( "ArrowDown", trophy, "MenuArrowDown" );
		mc.m_menuTrophy.m_infoNum1 = Sprite( "InfoNum1", trophy, "TrophyFontNum_0" );
		mc.m_menuTrophy.m_infoNum10 = Sprite( "InfoNum10", trophy, "TrophyFontNum_0" );
		mc.m_menuTrophy.m_infoMax1 = Sprite( "InfoMax1", trophy, "TrophyFontNum_0" );
		mc.m_menuTrophy.m_infoMax10 = Sprite( "InfoMax10", trophy, "TrophyFontNum_0" );

		mc.m_menuReplay = Add<MenuReplay>( "MenuReplay", ui, false );
		Transform replay = mc.m_menuReplay.transform;
		mc.m_menuReplay.m_trListRoot = Go( "ListRoot", replay ).transform;
		mc.m_menuReplay.m_cursorPrefab = Engine.GetPrefab( "MenuReplayCursor" );
		mc.m_menuReplay.m_return = Sprite( "Return", replay, "MenuReplayReturnOff" );
		mc.m_menuReplay.m_goArrowUp = Sprite( "ArrowUp", replay, "MenuArrowUp" ).gameObject;
		mc.m_menuReplay.m_goArrowUp.AddComponent<MenuArrowUp>();
		mc.m_menuReplay.m_goArrowDown = Sprite( "ArrowDown", replay, "MenuArrowDown" ).gameObject;
		mc.m_menuReplay.m_goArrowDown.AddComponent<MenuArrowDown>();

		// The field is private, so it is set by reflection. The sprite starts inactive.
		Set( mc, "m_goDrmFailure", Sprite( "DrmFailure", ui, "MenuDrmFailure", false ).gameObject );

		Window( ui );
	}

	static MenuInfo Info( string name, Transform parent ) {
		MenuInfo info = Add<MenuInfo>( name, parent );
		info.m_showTex = Sprite( "ShowTex", info.transform, "" );
		info.m_hideTex = Sprite( "HideTex", info.transform, "" );
		// Both sprites start fully transparent with no sprite name, so neither shows until a name
		// and alpha are set.
		info.m_showTex.alpha = 0f;
		info.m_hideTex.alpha = 0f;
		return info;
	}

	/// <summary>the sub-entry cursor that MenuMainMenu instantiates</summary>
	public static GameObject SubCursor() {
		MenuSubCursor c = Add<MenuSubCursor>( "MenuSubCursor" );
		c.m_baseName = Sprite( "Base", c.transform, "" );
		c.m_goEff = Go( "Eff", c.transform );
		c.m_effName = Sprite( "EffName", c.m_goEff.transform, "" );
		return c.gameObject;
	}

	/// <summary>an option entry: frame, title, value and the two arrows with their clips</summary>
	public static GameObject OptCursor() {
		MenuOptCursor c = Add<MenuOptCursor>( "MenuOptCursor" );
		c.m_frame = Sprite( "Frame", c.transform, "MenuOptCursorOff" );
		c.m_title = Sprite( "Title", c.transform, "" );
		c.m_item = Sprite( "Item", c.transform, "" );
		c.m_arrowR = Sprite( "ArrowR", c.transform, "MenuOptArrowRightOff" );
		// Both arrow clips last 0.5 seconds and loop once played.
		Clips( c.m_arrowR.gameObject, false, "MenuOptArrowR", 0.5f )[ "MenuOptArrowR" ].wrapMode = WrapMode.Loop;
		c.m_arrowL = Sprite( "ArrowL", c.transform, "MenuOptArrowLeftOff" );
		Clips( c.m_arrowL.gameObject, false, "MenuOptArrowL", 0.5f )[ "MenuOptArrowL" ].wrapMode = WrapMode.Loop;
		return c.gameObject;
	}

	/// <summary>the option page's return entry: a cursor with a frame only</summary>
	public static GameObject OptReturn() {
		// This uses the same component as an option entry but sets only the frame; every other
		// field is left unset.
		MenuOptCursor c = Add<MenuOptCursor>( "MenuOptReturn" );
		c.m_frame = Sprite( "Frame", c.transform, "MenuOptReturnOff" );
		return c.gameObject;
	}

	public static GameObject TrophyCursor() {
		MenuTrophyCursor c = Add<MenuTrophyCursor>( "MenuTrophyCursor" );
		c.m_goIcon = Sprite( "Icon", c.transform, "MenuTrophyIcon" ).gameObject;
		// The cover starts hidden; the title and info sprites start with an empty sprite name.
		c.m_goCover = Sprite( "Cover", c.transform, "MenuTrophyCover", false ).gameObject;
		c.m_title = Sprite( "Title", c.transform, "" );
		c.m_info = Sprite( "Info", c.transform, "" );
		return c.gameObject;
	}

	public static GameObject ReplayCursor() {
		MenuReplayCursor c = Add<MenuReplayCursor>( "MenuReplayCursor" );
		c.m_frame = Sprite( "Frame", c.transform, "" );
		c.m_mode = Sprite( "Mode", c.transform, "" );
		c.m_charaPlayer = Sprite( "CharaPlayer", c.transform, "" );
		c.m_charaEnemy = Sprite( "CharaEnemy", c.transform, "" );
		c.m_namePlayer = Label( "NamePlayer", c.transform );
		c.m_date = Label( "Date", c.transform );
		// Of all the replay cursor's parts, only the cover starts inactive.
		c.m_goCover = Sprite( "Cover", c.transform, "MenuReplayCover", false ).gameObject;
		return c.gameObject;
	}
}
