// The Battle scene and the scenes it loads: CharaSelect, Versus, Warning, the stages, Switch and
// Ending. Clips are given short lengths so that the flow's waits pass as in the game.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class BattleScene
{
	/// <summary>
	/// Shared length in seconds of every open and close clip built with it: the result windows, the
	/// trophy panel, the total result and the pause, experience and continue frames. Changing it
	/// changes the length of all of them together.
	/// </summary>
	const float FRAME_ANIM = 0.3f;		// open and close clips of the windows

	/// <summary>
	/// The order of steps matters. The battle camera is made before the lock-on marker reads its
	/// Camera. The UI camera is made before Frontend stores its transform and before the lock-on
	/// marker takes it. The HUD, lock-on marker, sequences, debug menu and common window all hang
	/// under one UIRoot.
	/// </summary>
	public static void Load() {
		// The controller, the Photon controller and the replay share one root object, so all three
		// are wired to the same BattleController without any lookup.
		GameObject main = Go( "BattleController" );
		BattleController bc = main.AddComponent<BattleController>();
		bc.m_photonController = main.AddComponent<PhotonController>();
		bc.m_replay = main.AddComponent<BattleReplay>();

		GameObject cam = Go( "BattleCameraPpsv2" );
		// Unity's Camera.main finds a camera by the MainCamera tag, so this object is the one such
		// lookups return.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		bc.m_camera = cam.AddComponent<BattleCamera>();
		// The field is private, so it is filled by reflection. If m_stageRp is renamed, GetField
		// returns null and SetValue throws.
		Set( bc, "m_stageRp", Add<ReflectionProbe>( "StageReflectionProbe" ) );

		bc.m_goCurtain = Sprite( "Curtain", null, "BattleCurtain" ).gameObject;
		// The curtain gets a single 0.5 second fade-in clip that is not played automatically; it
		// only runs when something plays it.
		Clips( bc.m_goCurtain, false, "BattleCurtainFadeIn", 0.5f );

		bc.m_compass = Add<BattleOptCompass>( "Compass" );
		Transform compass = bc.m_compass.transform;
		// The five indicator transforms are all active children of the compass object, so they
		// move with it.
		bc.m_compass.m_trIndA2 = Go( "IndA2", compass ).transform;
		bc.m_compass.m_trIndAe = Go( "IndAe", compass ).transform;
		bc.m_compass.m_trIndB = Go( "IndB", compass ).transform;
		bc.m_compass.m_trIndB2 = Go( "IndB2", compass ).transform;
		bc.m_compass.m_trIndBe = Go( "IndBe", compass ).transform;

		Transform ui = Go( "UIRoot" ).transform;
		Camera uiCamera = Add<Camera>( "UICamera", ui );
		Frontend( bc, ui, uiCamera );

		bc.m_indLockOn = Add<BattleIndLockOn>( "LockOn", ui );
		// GetComponent finds the Camera added to cam above. If that step moves below this line,
		// the lock-on marker gets null.
		bc.m_indLockOn.m_battleCamera = cam.GetComponent<Camera>();
		bc.m_indLockOn.m_nguiCamera = uiCamera;
		bc.m_indLockOn.m_goBase = Sprite( "Base", bc.m_indLockOn.transform, "BattleLockOnBase" ).gameObject;
		// Both clips last 0.2 seconds and neither plays on its own.
		Clips( bc.m_indLockOn.m_goBase, false, "BattleLockOnBaseOpen", 0.2f, "BattleLockOnBaseClose", 0.2f );
		// The ring is a child of the base rather than of the marker, so deactivating the base also
		// hides the ring.
		bc.m_indLockOn.m_trRing = Sprite( "Ring", bc.m_indLockOn.m_goBase.transform, "BattleLockOnRing" ).transform;

		Sequences( bc, ui );

		// The debug menu starts inactive, along with every sequence built in Sequences.
		bc.m_debugMenu = Add<BattleDebugMenu>( "DebugMenu", ui, false );
		bc.m_debugMenu.m_goCursorList = new List<GameObject>();
		string[] items = { "VsCpu", "VsMock", "VsDemo", "VsNet", "Replay", "Exit" };
		// Item i and Cursor i are made in the same pass, so cursor list index i matches the sprite
		// built from items[i]. For example, index 0 pairs "BattleDebugMenuVsCpu" with the first
		// cursor. Only the cursors are kept; the item sprites are reached through the hierarchy
		// alone.
		for ( int i = 0; i < items.Length; i++ ) {
			Sprite( "Item" + i, bc.m_debugMenu.transform, "BattleDebugMenu" + items[ i ] );
			bc.m_debugMenu.m_goCursorList.Add( Sprite( "Cursor" + i, bc.m_debugMenu.transform, "BattleDebugMenuCursor" ).gameObject );
		}
		bc.m_debugMenu.m_charaLabel = Label( "CharaLabel", bc.m_debugMenu.transform );

		// The common window goes under UIRoot last; its returned component is not kept here.
		MenuScene.Window( ui );
	}

	/// <summary>HUD: timer, energy, both shields</summary>
	static void Frontend( BattleController bc, Transform ui, Camera uiCamera ) {
		bc.m_frontend = Add<BattleFrontend>( "Frontend", ui );
		Transform fe = bc.m_frontend.transform;
		bc.m_frontend.m_trCamera = uiCamera.transform;

		bc.m_frontend.m_timer = Add<BattleIndTimer>( "Timer", fe );
		// The timer has two digit sprites, so it shows values of at most two digits.
		bc.m_frontend.m_timer.m_valueList = Digits( bc.m_frontend.m_timer.transform, 2 );

		bc.m_frontend.m_energy = Add<BattleIndEnergy>( "Energy", fe );
		bc.m_frontend.m_energy.m_objList = new List<BattleIndEnergy.Data>();
		// Entries are added in Left, Center, Right order, so m_objList[0] is Left and m_objList[2]
		// is Right. Only the gauge sprite name depends on the side, as in
		// "BattleIndEnergyGageLeft". Each entry shows three value digits.
		foreach ( string side in new[] { "Left", "Center", "Right" } ) {
			Transform t = Go( side, bc.m_frontend.m_energy.transform ).transform;
			BattleIndEnergy.Data data = new BattleIndEnergy.Data();
			data.trGage = Sprite( "Gage", t, "BattleIndEnergyGage" + side ).transform;
			data.goEff = Sprite( "Eff", t, "BattleIndEnergyEff" ).gameObject;
			data.goCaution = Sprite( "Caution", t, "BattleIndEnergyCaution" ).gameObject;
			data.value = Add<BattleIndEnergyValue>( "Value", t );
			data.value.m_valueList = Digits( data.value.transform, 3 );
			bc.m_frontend.m_energy.m_objList.Add( data );
		}

		// Both shields share one layout; only the m_isMyself flag and the object name tell them
		// apart.
		bc.m_frontend.m_myselfShield = Shield( "MyselfShield", fe, true );
		bc.m_frontend.m_enemyShield = Shield( "EnemyShield", fe, false );
	}

	/// <summary>
	/// Builds n sprites named Digit0 to Digit(n-1), all starting on "BattleFontNum0". List index
	/// matches the digit name, and n of 0 gives an empty list.
	/// </summary>
	static List<UISprite> Digits( Transform parent, int n ) {
		List<UISprite> list = new List<UISprite>();
		for ( int i = 0; i < n; i++ ) list.Add( Sprite( "Digit" + i, parent, "BattleFontNum0" ) );
		return list;
	}

	static BattleIndShield Shield( string name, Transform parent, bool isMyself ) {
		BattleIndShield s = Add<BattleIndShield>( name, parent );
		Transform t = s.transform;
		s.m_isMyself = isMyself;
		s.m_frame = Sprite( "Frame", t, "BattleIndShieldFrame" );
		s.m_gage = Sprite( "Gage", t, "BattleIndShieldGage" );
		// The gauge has a normal clip and a crisis clip, each 0.5 seconds, and neither is played
		// automatically.
		Clips( s.m_gage.gameObject, false, "BattleIndShieldGageNorm", 0.5f, "BattleIndShieldGageCrysis", 0.5f );
		s.m_gageDamaged = Sprite( "GageDamaged", t, "BattleIndShieldGageDamaged" );
		s.m_face = Sprite( "Face", t, "BattleFace" );
		s.m_caution = Sprite( "Caution", t, "BattleIndShieldCaution" );
		s.m_gageBase1 = Sprite( "GageBase1", t, "BattleIndShieldGageBase1" );
		s.m_gageBase2 = Sprite( "GageBase2", t, "BattleIndShieldGageBase2" );
		s.m_ring = Sprite( "Ring", t, "BattleIndShieldRing" );
		s.m_name = Sprite( "Name", t, "BattleName" );
		// These four strings are sprite names kept for swapping in the red crisis look; they are
		// only stored here and set on no sprite.
		s.m_sprGageBase1Crysis = "BattleIndShieldGageBase1Red";
		s.m_sprGageBase2Crysis = "BattleIndShieldGageBase2Red";
		s.m_sprRingCrysis = "BattleIndShieldRingRed";
		s.m_sprGageCrysis = "BattleIndShieldGageRed";
		s.m_valueList = Digits( t, 4 );
		s.m_goWinNumList = new List<GameObject>();
		s.m_goWinMaxList = new List<GameObject>();
		// WinMax i and WinNum i are created in the same pass, so the two five-entry lists stay
		// index-aligned.
		for ( int i = 0; i < 5; i++ ) {
			s.m_goWinMaxList.Add( Sprite( "WinMax" + i, t, "BattleIndWinMax" ).gameObject );
			s.m_goWinNumList.Add( Sprite( "WinNum" + i, t, "BattleIndWinNum" ).gameObject );
		}
		return s;
	}

	/// <summary>begin, pause, results, experience, trophy, continue: inactive at load</summary>
	static void Sequences( BattleController bc, Transform ui ) {
		bc.m_seqBegin = Add<BattleSeqBegin>( "SeqBegin", ui, false );
		Transform begin = bc.m_seqBegin.transform;
		// The begin sequence's main clip sits on an empty "Anim" object. The Round, Ready and
		// Fight sprites carry clips of 1.0, 1.0 and 1.5 seconds named like their sprites, except
		// Begin, whose object is "Begin" and whose clip is "BattleBeginFight".
		bc.m_seqBegin.m_anim = Clips( Go( "Anim", begin ), false, "BattleBegin", 1.0f );
		bc.m_seqBegin.m_roundAnim = Clips( Sprite( "Round", begin, "BattleBeginRound" ).gameObject, false, "BattleBeginRound", 1.0f );
		bc.m_seqBegin.m_readyAnim = Clips( Sprite( "Ready", begin, "BattleBeginReady" ).gameObject, false, "BattleBeginReady", 1.0f );
		bc.m_seqBegin.m_beginAnim = Clips( Sprite( "Begin", begin, "BattleBeginFight" ).gameObject, false, "BattleBeginFight", 1.5f );
		bc.m_seqBegin.m_sprRoundNum = Sprite( "RoundNum", begin, "BattleBeginFont1" );
		bc.m_seqBegin.m_sprRoundNumEn = Sprite( "RoundNumEn", begin, "BattleBeginFont1" );

		bc.m_seqPause = Add<BattleSeqPause>( "SeqPause", ui, false );
		FrameClips( bc.m_seqPause.gameObject, "BattlePause" );
		// Pause gets two looping buttons, Resume at index 0 and End at index 1.
		bc.m_seqPause.m_goBtnList = Buttons( bc.m_seqPause.transform, "BattlePause", "Resume", "End" );

		bc.m_seqResult = Add<BattleSeqResult>( "SeqResult", ui, false );
		Transform result = bc.m_seqResult.transform;
		// TimeUp and Empty start inactive but with autoPlay on, so each plays its 1.5 second clip
		// when activated.
		bc.m_seqResult.m_goTimeUp = Sprite( "TimeUp", result, "BattleTimeUp", false ).gameObject;
		Clips( bc.m_seqResult.m_goTimeUp, true, "BattleTimeUp", 1.5f ).DeactivateAtEnd( "BattleTimeUp" );
		bc.m_seqResult.m_goEmpty = Sprite( "Empty", result, "BattleEmpty", false ).gameObject;
		Clips( bc.m_seqResult.m_goEmpty, true, "BattleEmpty", 1.5f ).DeactivateAtEnd( "BattleEmpty" );
		bc.m_seqResult.m_windowList = new List<BattleSeqResultWindow>();
		// Windows are added as Win, Lose, Draw, so m_windowList index 0 is Win and index 2 is
		// Draw. Each starts inactive and keeps two sprite names for its text: the normal one, such
		// as "BattleResultWin", and a time-up one, such as "BattleResultWinTimeUp".
		foreach ( string w in new[] { "Win", "Lose", "Draw" } ) {
			BattleSeqResultWindow rw = Add<BattleSeqResultWindow>( w + "Window", result, false );
			rw.m_frameAnim = Clips( Sprite( "Frame", rw.transform, "BattleResultFrame" ).gameObject, false, "BattleResultFrameOpen", FRAME_ANIM, "BattleResultFrameClose", FRAME_ANIM );
			rw.m_sprText = Sprite( "Text", rw.transform, "BattleResult" + w );
			rw.m_textAnim = Clips( rw.m_sprText.gameObject, false, "BattleResultTextOpen", FRAME_ANIM, "BattleResultTextClose", FRAME_ANIM );
			// These stored names must equal the clip names added just above; if one side is
			// renamed without the other, the stored names no longer match any added clip.
			rw.m_frameOpenAnimName = "BattleResultFrameOpen";
			rw.m_frameCloseAnimName = "BattleResultFrameClose";
			rw.m_textOpenAnimName = "BattleResultTextOpen";
			rw.m_textCloseAnimName = "BattleResultTextClose";
			rw.m_compSprName = "BattleResult" + w;
			rw.m_timeUpSprName = "BattleResult" + w + "TimeUp";
			bc.m_seqResult.m_windowList.Add( rw );
		}

		bc.m_seqTotalResult = Add<BattleSeqTotalResult>( "SeqTotalResult", ui, false );
		BattleSeqTotalResult total = bc.m_seqTotalResult;
		total.m_goWin = Go( "Win", total.transform );
		// TotalClips gives the frame and string of both Win and Lose the same two clip names,
		// which is why all four name fields below are set to "BattleTotalOpen" and
		// "BattleTotalClose".
		total.m_winFrameAnim = TotalClips( Sprite( "WinFrame", total.m_goWin.transform, "BattleTotalFrame" ).gameObject );
		total.m_winStrAnim = TotalClips( Sprite( "WinStr", total.m_goWin.transform, "BattleTotalWin" ).gameObject );
		total.m_goLose = Go( "Lose", total.transform );
		total.m_loseFrameAnim = TotalClips( Sprite( "LoseFrame", total.m_goLose.transform, "BattleTotalFrame" ).gameObject );
		total.m_loseStrAnim = TotalClips( Sprite( "LoseStr", total.m_goLose.transform, "BattleTotalLose" ).gameObject );
		total.m_openFrameAnimName = "BattleTotalOpen";
		total.m_closeFrameAnimName = "BattleTotalClose";
		total.m_openStrAnimName = "BattleTotalOpen";
		total.m_closeStrAnimName = "BattleTotalClose";

		bc.m_seqExp = Add<BattleSeqExp>( "SeqExp", ui, false );
		FrameClips( bc.m_seqExp.gameObject, "BattleExp" );
		// The level-up sprite starts inactive and its 1.0 second clip does not play automatically.
		bc.m_seqExp.m_lvUpAnim = Clips( Sprite( "LvUp", bc.m_seqExp.transform, "BattleExpLvUp", false ).gameObject, false, "BattleExpLvUp", 1.0f );
		bc.m_seqExp.m_trGage = Sprite( "Gage", bc.m_seqExp.transform, "BattleExpGage" ).transform;
		// The tens and ones digits start with an empty sprite name.
		bc.m_seqExp.m_num10 = Sprite( "Num10", bc.m_seqExp.transform, "" );
		bc.m_seqExp.m_num1 = Sprite( "Num1", bc.m_seqExp.transform, "" );

		bc.m_seqTrophy = Add<BattleSeqTrophy>( "SeqTrophy", ui, false );
		BattleSeqTrophy trophy = bc.m_seqTrophy;
		trophy.m_iconAnim = Clips( Sprite( "Icon", trophy.transform, "BattleTrophyIcon" ).gameObject, false, "BattleTrophyIconOpen", FRAME_ANIM, "BattleTrophyIconClose", FRAME_ANIM );
		trophy.m_baseAnim = Clips( Sprite( "Base", trophy.transform, "BattleTrophyBase" ).gameObject, false, "BattleTrophyBaseOpen", FRAME_ANIM, "BattleTrophyBaseClose", FRAME_ANIM );
		// As with the result windows, these names must match the clip names added just above.
		trophy.m_iconOpenAnimName = "BattleTrophyIconOpen";
		trophy.m_iconCloseAnimName = "BattleTrophyIconClose";
		trophy.m_baseOpenAnimName = "BattleTrophyBaseOpen";
		trophy.m_baseCloseAnimName = "BattleTrophyBaseClose";
		trophy.m_title = Sprite( "Title", trophy.transform, "" );
		trophy.m_info = Sprite( "Info", trophy.transform, "" );

		bc.m_seqContinue = Add<BattleSeqContinue>( "SeqContinue", ui, false );
		FrameClips( bc.m_seqContinue.gameObject, "BattleContinue" );
		// Continue gets Retry at index 0 and End at index 1.
		bc.m_seqContinue.m_goBtnList = Buttons( bc.m_seqContinue.transform, "BattleContinue", "Retry", "End" );
	}

	/// <summary>
	/// The frame sprite is added to the sequence object itself, not to a child, and its name is
	/// built from the prefix. For example, "BattlePause" gives "BattlePauseFrame". The object also
	/// gets the scale-Y open and close clips.
	/// </summary>
	static void FrameClips( GameObject go, string sprite ) {
		go.AddComponent<UISprite>().spriteName = sprite + "Frame";
		Clips( go, false, "BattleFrameScaleYOpen", FRAME_ANIM, "BattleFrameScaleYClose", FRAME_ANIM );
	}
	static Animation TotalClips( GameObject go ) { return Clips( go, false, "BattleTotalOpen", FRAME_ANIM, "BattleTotalClose", FRAME_ANIM ); }

	/// <summary>
	/// List order follows the names given. For head "BattlePause" and name "Resume", the object is
	/// "BtnResume", its sprite is "BattlePauseBtnResume", and its 0.5 second clip
	/// "BattlePauseBtnResumeAct" is set to loop through the Animation's by-name state.
	/// </summary>
	static List<GameObject> Buttons( Transform parent, string head, params string[] names ) {
		List<GameObject> list = new List<GameObject>();
		foreach ( string n in names ) {
			GameObject btn = Sprite( "Btn" + n, parent, head + "Btn" + n ).gameObject;
			Clips( btn, false, head + "Btn" + n + "Act", 0.5f )[ head + "Btn" + n + "Act" ].wrapMode = WrapMode.Loop;
			list.Add( btn );
		}
		return list;
	}

	/*===================================================================*/
	// additive scenes

	public static void CharaSelect() {
		// Everything except the controller hangs under Root. The rival decide mark starts hidden.
		CharaSelController cs = Add<CharaSelController>( "CharaSelMain" );
		cs.m_goRoot = Go( "Root", cs.transform );
		Transform root = cs.m_goRoot.transform;
		cs.m_bgTex = Add<UITexture>( "Bg", root );
		cs.m_goRivalFrame = Go( "RivalFrame", root );
		cs.m_rivalFace = Sprite( "RivalFace", cs.m_goRivalFrame.transform, "" );
		cs.m_rivalName = Sprite( "RivalName", cs.m_goRivalFrame.transform, "" );
		cs.m_goRivalDecide = Sprite( "RivalDecide", cs.m_goRivalFrame.transform, "CharaSelRivalDecide", false ).gameObject;
		cs.m_trSelecter = Go( "Selecter", root ).transform;
		cs.m_goPlayerDecide = Sprite( "PlayerDecide", root, "CharaSelPlayerDecide" ).gameObject;
		cs.m_cursorList = new List<CharaSelCursor>();
		cs.m_charaTexList = new List<CharaSelController.Tex>();
		// Nine cursors and nine character textures are made in the same pass, so m_cursorList[i]
		// and m_charaTexList[i] share an index. Each gets open and close clips of 0.2 seconds that
		// do not play automatically.
		for ( int i = 0; i < 9; i++ ) {
			CharaSelCursor c = Add<CharaSelCursor>( "Cursor" + i, root );
			Clips( c.gameObject, false, "CharaSelCursorAct", 0.2f, "CharaSelCursorNotAct", 0.2f );
			c.m_goActive = Sprite( "Active", c.transform, "CharaSelCursorActive" ).gameObject;
			c.m_goActiveRival = Sprite( "ActiveRival", c.transform, "CharaSelCursorActiveRival" ).gameObject;
			c.m_cursor = Sprite( "Cursor", c.transform, "CharaSelCursor" );
			cs.m_cursorList.Add( c );
			CharaSelController.Tex tex = new CharaSelController.Tex();
			tex.tex = Add<UITexture>( "Chara" + i, root );
			Clips( tex.tex.gameObject, false, "CharaSelCharaOpen", 0.2f, "CharaSelCharaClose", 0.2f );
			cs.m_charaTexList.Add( tex );
		}
	}

	/// <summary>
	/// Every clip here has autoPlay on, and the open clip is added first, so each part plays its
	/// open clip: 0.5 seconds, or 0.3 for the background. The close clips are 0.3 seconds.
	/// </summary>
	public static void Versus() {
		VersusController vs = Add<VersusController>( "VersusMain" );
		vs.m_texBg = Add<UITexture>( "Bg", vs.transform );
		Clips( vs.m_texBg.gameObject, true, "VsBgOpen", 0.3f, "VsBgClose", 0.3f );
		vs.m_goRoot = Go( "Root", vs.transform );
		Transform root = vs.m_goRoot.transform;
		vs.m_texMyself = Add<UITexture>( "Myself", root );
		Clips( vs.m_texMyself.gameObject, true, "VsTexMyselfOpen", 0.5f, "VsTexMyselfClose", 0.3f );
		vs.m_texEnemy = Add<UITexture>( "Enemy", root );
		Clips( vs.m_texEnemy.gameObject, true, "VsTexEnemyOpen", 0.5f, "VsTexEnemyClose", 0.3f );
		vs.m_mainAnim = Clips( Sprite( "Main", root, "VsMain" ).gameObject, true, "VsMainOpen", 0.5f, "VsMainClose", 0.3f );
		vs.m_mainVsAnim = Clips( Sprite( "MainVs", root, "VsMainVs" ).gameObject, true, "VsMainVsOpen", 0.5f, "VsMainVsClose", 0.3f );
		vs.m_infoMyselfAnim = Clips( Go( "InfoMyself", root ), true, "VsInfoMyselfOpen", 0.5f, "VsInfoMyselfClose", 0.3f );
		// The name and "Is" sprites sit under the info objects, so they move and animate with the
		// info clip.
		vs.m_infoMyselfName = Sprite( "Name", vs.m_infoMyselfAnim.transform, "" );
		vs.m_infoMyselfIs = Sprite( "Is", vs.m_infoMyselfAnim.transform, "" );
		vs.m_infoEnemyAnim = Clips( Go( "InfoEnemy", root ), true, "VsInfoEnemyOpen", 0.5f, "VsInfoEnemyClose", 0.3f );
		vs.m_infoEnemyName = Sprite( "Name", vs.m_infoEnemyAnim.transform, "" );
		vs.m_infoEnemyIs = Sprite( "Is", vs.m_infoEnemyAnim.transform, "" );
	}

	public static void Warning() {
		WarningController w = Add<WarningController>( "WarningMain" );
		// The Warning main clip opens over 1.0 second. The Vs sprites and their clips reuse the
		// Versus names and lengths.
		w.m_mainAnim = Clips( Sprite( "Main", w.transform, "WarningMain" ).gameObject, true, "WarningOpen", 1.0f, "WarningClose", 0.3f );
		w.m_vsMainVsAnim = Clips( Sprite( "VsMainVs", w.transform, "VsMainVs" ).gameObject, true, "VsMainVsOpen", 0.5f, "VsMainVsClose", 0.3f );
		w.m_vsMainAnim = Clips( Sprite( "VsMain", w.transform, "VsMain" ).gameObject, true, "VsMainOpen", 0.5f, "VsMainClose", 0.3f );
	}

	/// <summary>an arena: a floor tagged Floor, four walls tagged Stage, and in the shielded stage the arena's shield</summary>
	public static void Stage() {
		StageController arena = Add<StageController>( "arena" );
		// The shield object starts inactive.
		arena.m_goShield = Go( "Shield", arena.transform, false );
		BoxCollider floor = Add<BoxCollider>( "Floor", arena.transform );
		floor.tag = "Floor";
		// With height 1 and center at -0.5, the floor's top face lies at y 0 over a 200 by 200
		// square.
		floor.size = new Vector3( 200f, 1f, 200f );
		floor.center = new Vector3( 0f, -0.5f, 0f );
		// Each row is x, z, x size and z size. For example, row 0 puts a wall 1 thick and 200 long
		// at x 100. The four walls close the floor's edges.
		float[][] walls = { new[] { 100f, 0f, 1f, 200f }, new[] { -100f, 0f, 1f, 200f }, new[] { 0f, 100f, 200f, 1f }, new[] { 0f, -100f, 200f, 1f } };
		for ( int i = 0; i < walls.Length; i++ ) {
			BoxCollider wall = Add<BoxCollider>( "Wall" + i, arena.transform );
			wall.tag = "Stage";
			// A y of 25 with a height of 50 makes each wall span y 0 to 50, starting at the
			// floor's top face.
			wall.transform.localPosition = new Vector3( walls[ i ][ 0 ], 25f, walls[ i ][ 1 ] );
			wall.size = new Vector3( walls[ i ][ 2 ], 50f, walls[ i ][ 3 ] );
		}
	}

	public static void Switch() { Add<SwitchController>( "Switch" ); }

	public static void Ending() {
		EndingController e = Add<EndingController>( "Ending" );
		e.m_rollAnimList = new List<Animation>();
		for ( int i = 0; i < 3; i++ ) {
			// The three rolls and the challenge sprite start inactive with autoPlay on. Each plays
			// its 1.0 second in clip when activated; the out clips last 0.5 seconds.
			e.m_rollAnimList.Add( Clips( Sprite( "Roll" + i, e.transform, "EndingRoll" + i, false ).gameObject, true, "EndingRollIn", 1.0f, "EndingRollOut", 0.5f ) );
		}
		e.m_challengeAnim = Clips( Sprite( "Challenge", e.transform, "EndingChallenge", false ).gameObject, true, "EndingChallengeIn", 1.0f, "EndingChallengeOut", 0.5f );
	}
}
