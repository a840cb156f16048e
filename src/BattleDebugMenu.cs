//=============================================================================
//
//	バトル用デバッグメニュー
//
//=============================================================================

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug menu that picks a battle mode. Each frame it moves the cursor, redraws the highlight when
/// the cursor changes, and on DECIDE stores the chosen mode in the CmnConfig singleton and hides
/// itself. Callers read isDecide, isMock and isDemo afterwards.
/// </summary>
public class BattleDebugMenu : MenuBase {
	// ========================================
	//	列挙と構造体
	// ========================================
	public enum MENU{
		/// <summary>
		/// Menu items are numbered by their order here, and the cursor value is cast straight to
		/// this enum. MAX (6) is the item count, so m_goCursorList must follow the same order.
		/// </summary>
		VS_CPU,
		VS_MOCK,
		VS_DEMO,
		VS_NET,
		REPLAY,

		EXIT,

		MAX
	};

	// ========================================
	//	メンバ変数
	// ========================================
	public List<GameObject> m_goCursorList;
	public UILabel m_charaLabel;
	int m_cursor;
	bool m_isDecide;
	bool m_isMock;
	bool m_isDemo;
	/// <summary>
	/// Starts at -1, which no real cursor value can equal, so the highlight is drawn on the first
	/// Update.
	/// </summary>
	int m_cursorHis = -1;

	// ========================================
	//	プロパティ
	// ========================================
	public int cursor{
		get{ return m_cursor; }
	}
	public bool isDecide{
		get{ return m_isDecide; }
	}
	public bool isMock{
		get{ return m_isMock; }
	}
	public bool isDemo{
		get{ return m_isDemo; }
	}

	// ========================================
	//	メンバ関数
	// ========================================
	void Awake(){
		SetReverse( true );
	}

	void OnEnable(){
		OnEnableBase();
		// Cleared on each re-enable so that a menu hidden after a decision can accept a new one.
		m_isDecide = false;
	}

	void Update(){
		// The cursor is passed by reference with the item count 6, so the base class can move it
		// within the item range.
		UpdateMenu( ref m_cursor, (int)MENU.MAX );

		if( m_cursor != m_cursorHis ){
			SetCursor();
			m_cursorHis = m_cursor;
		}

		// The flag allows only one decision. Deactivating the object stops Update until it is
		// enabled again, and OnEnable then clears the flag.
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE )&& !m_isDecide ){
			SetBattleMode();
			this.gameObject.SetActive( false );
			m_isDecide = true;
		}
	}

	void SetCursor(){
		// Turns on only the marker whose index equals the cursor. For example, cursor 2 shows
		// entry 2 and hides entries 0, 1 and 3 to 5. The list needs at least 6 entries.
		for( int i=0; i<(int)MENU.MAX; i++ ){
			m_goCursorList[ i ].SetActive( (i == m_cursor) );
		}
	}

	void SetBattleMode(){
		// The three practice items differ only in the mock and demo flags. VS_NET and REPLAY
		// switch the config mode instead, and EXIT quits without touching the flags.
		switch( (MENU)m_cursor ){
			case MENU.VS_CPU:
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
				m_isMock = false;
				m_isDemo = false;
				break;
			case MENU.VS_MOCK:
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
				m_isMock = true;
				m_isDemo = false;
				break;
			case MENU.VS_DEMO:
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
				m_isMock = false;
				m_isDemo = true;
				break;
			case MENU.VS_NET:
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.NETWORK;
				m_isMock = false;
				m_isDemo = false;
				break;
			case MENU.REPLAY:
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.REPLAY;
				CmnConfig.GetInstance().replayFileName = "IsReplay006_20141026_1437.dat";
				m_isMock = false;
				m_isDemo = false;
				break;
			case MENU.EXIT:
				Application.Quit();
				break;
		}
	}
}
