/*
 * Drives the main menu as a ring of six rotating item cursors, plus a seven-row scrolling submenu
 * for the items that have one. OnEnable calls SetBegin to reset state, and the first Update shows
 * both roots and opens the ring. From then on, Update dispatches each frame on mode (MAIN, SUB or
 * CLOSE) and times how long the current mode has lasted. Choosing an item either opens its
 * submenu, whose rows come from MenuSubTbl and wrap around, or, apart from a lobby check, closes
 * everything. After CLOSE has lasted 0.2 seconds isEnd turns true, and the chosen main and sub
 * indexes stay readable through the properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMainMenu : MenuBase
{
    public Transform	m_trMainRoot;
    public Transform	m_trSubRoot;
    public MenuBg		m_menuBg;
    public GameObject	m_goArrow;


    /// <summary>
    /// Index into MENU of the selected ring item; m_mainMenuCursorHis holds its value from before
    /// this frame's input so a change can be detected.
    /// </summary>
    int					m_mainMenuCursor;
    int					m_mainMenuCursorHis;

    /// <summary>
    /// Index of the selected submenu entry, from 0 to that menu's max minus 1; only SetBegin and
    /// SetOpenSub reset it, so it survives the close.
    /// </summary>
    int					m_subMenuCursor;

    //サブメニューのカーソルはこっちで生成する
    public GameObject m_subCursorPrefab;

    public static readonly float ROT_TIME = 0.3f;

    /// <summary>
    /// Ring angle in degrees for each slot counted from the selected item: slot 0, the selected
    /// one, sits at 0 and the others at 90 to 270 in 45-degree steps.
    /// </summary>
    readonly float[] MAIN_ROT_TBL = { 0,90,135,180,225,270 };

    /// <summary>
    /// Child names under m_trMainRoot, one per MENU item in enum order.
    /// </summary>
    readonly string[] MAIN_CURSOR_TBL =
    {
        "ArenaRoot",        //アリーナ
        "StandRoot",        //スタンド
        "LobbyRoot",        //ロビー
        "TrophyRoot",       //トロフィー
        "OptionRoot",       //オプション
        "ExitRoot",         //ゲーム終了
    };

    /// <summary>
    /// Background info sprite per MENU item, shown by SetMainCursor.
    /// </summary>
    readonly string[] SPR_MAIN_INFO_TBL =
    {
        "MenuInfoTextArena",        //アリーナ
        "MenuInfoTextStand",        //スタンド
        "MenuInfoTextLobby",        //ロビー
        "MenuInfoTextTrophy" ,      //トロフィー
        "MenuInfoTextOption" ,      //オプション
        "MenuInfoTextExit"  ,       //ゲーム終了
    };

	readonly float MAIN_CURSOR_DELAY = 0.03f;

    readonly int SUB_CURSOR_MAX = 7;
    /// <summary>
    /// Offset of the centre row, so the seven rows sit at offsets -3 to 3 with the selected entry
    /// at 0.
    /// </summary>
    readonly int SUB_CURSOR_CENTER = 3;
    readonly float SUB_CURSOR_DELAY = 0.03f;

	bool isBegin;
	bool m_isEnd;

	MODE mode;
    MODE modeHis;
    float modeTime;

	List<mainCursor> mainCursorList;
    List<MenuSubCursor> mSubCursorList;

    public bool isEnd
    {
        get { return m_isEnd; }
    }

    public int mainMenuCursor
    {
        get { return m_mainMenuCursor; }
        // Setting both the cursor and its history keeps them equal, so an index set from outside
        // is not taken as a move.
        set { m_mainMenuCursor = m_mainMenuCursorHis = value; }
    }

    public int subMenuCursor
    {
        get { return m_subMenuCursor; } 
    }

    void OnEnable()
    {
		OnEnableBase();

		SetBegin();
	}
    /// <summary>
    /// Builds one ring entry per MENU item from the child roots named in MAIN_CURSOR_TBL, turns
    /// each to its starting slot angle with ARENA at 0, hides its cursor and staggers its opening
    /// by 0.03 seconds per index.
    /// </summary>
    void Awake()
    {
        mainCursorList = new List<mainCursor>();

        for (int i = 0; i < (int)MENU.MAX; i++)
        {
            mainCursor c = new mainCursor();
            c.rotAnim = m_trMainRoot.SafeFind(MAIN_CURSOR_TBL[i]).GetSafeComponent<TweenRotation>();
            c.cursor = c.rotAnim.transform.SafeFind("MenuMainCursor").GetSafeComponent<MenuMainCursor>();
            c.rotAnim.transform.localEulerAngles = new Vector3(0, 0, MAIN_ROT_TBL[i]);
            c.cursor.gameObject.SetActive(false);
            c.cursor.beginDelay = MAIN_CURSOR_DELAY*i;

            mainCursorList.Add(c);
        }

        mSubCursorList = new List<MenuSubCursor>();

        m_goArrow.SetActive(false);
    }

    void Update()
    {
		UpdateBase();

        // First frame after SetBegin: shows the background and both roots and opens the ring;
        // SetOpenMain sets isBegin, so the mode dispatch below already runs this frame.
        if (!isBegin)
		{
			m_menuBg.SetBegin();

            m_trMainRoot.gameObject.SetActive(true);
            m_trSubRoot.gameObject.SetActive(true);

            SetOpenMain();
        }

		// Once a close has finished, m_isEnd stops all input handling until SetBegin runs again.
		if (!isBegin || m_isEnd) return;

		//モードが変わったらタイマー更新
		if(mode != modeHis)
		{
            // Resetting modeTime on each mode change lets UpdateClose measure time spent in CLOSE
            // alone.
            modeHis = mode;
            modeTime = 0;
		}

		switch (mode)
        {
		case MODE.MAIN:
			UpdateMainMenu();
			break;
        case MODE.SUB:
            UpdateSubMenu();
            break;
		case MODE.CLOSE:
			UpdateClose();
			break;
        }

        modeTime += CmnBase.GetDeltaTime();
    }

	private void SetOpenMain()
	{
		isBegin = true;
		m_isEnd = false;

		// A 0.01-second tween puts the ring at its slot angles almost at once when the menu opens.
		SetMainCursor(m_mainMenuCursor, 0.01f);

		m_goArrow.SetActive(true);
        mode = MODE.MAIN;
		SoundManager.GetInstance().PlaySe("se_menu_cursor_open_01");
    }

	private void CloseMainMenu()
    {
        for (int i = 0; i < (int)MENU.MAX; i++)
        {
            // Only the cursor SetMainCursor flagged active, the one at slot 0, plays its close
            // animation here.
            if (mainCursorList[i].cursor.isActive)
            {
                mainCursorList[i].cursor.SetClose();
            }
        }

        m_goArrow.SetActive(false);
		mode = MODE.CLOSE;
		SoundManager.GetInstance().PlaySe("se_menu_cursor_close_01");
    }

    void UpdateMainMenu()
    {
        // Stores the index before UpdateMenu moves it, so a change this frame turns the ring.
        m_mainMenuCursorHis = m_mainMenuCursor;

        UpdateMenu(ref m_mainMenuCursor, (int)MENU.MAX);

        if (m_mainMenuCursor != m_mainMenuCursorHis)
        {
            SetMainCursor(m_mainMenuCursor, ROT_TIME);
			SoundManager.GetInstance().PlaySe("se_menu_select_01");
        }

        //メニューの項目毎の挙動
        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            switch((MENU)m_mainMenuCursor)
            {
            case MENU.ARENA:
                SetOpenSub();
                break;
            case MENU.STAND:
                SetOpenSub();
                break;
            case MENU.LOBBY:
                // With nbLocalMode above 0 a confirmation window opens and the menu stays in MAIN;
                // the enter sound plays in both cases.
                if (MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode > 0)
                {
                    CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_ERROR_CONNECT);
                }
                else
                {
                    CloseMainMenu();
                }
                SoundManager.GetInstance().PlaySe("se_menu_enter_02");
                break;
            case MENU.TROPHY:
                CloseMainMenu();
                SoundManager.GetInstance().PlaySe("se_menu_enter_02");
                break;
            case MENU.OPTION:
                SetOpenSub();
                break;
            case MENU.EXIT:
                CloseMainMenu();
                SoundManager.GetInstance().PlaySe("se_menu_enter_02");
                break;
            default:
                break;
            }
        }
    }

    //カーソルセット
    void SetMainCursor(int _actCursor, float _time)
    {
        for (int i = 0; i < (int)MENU.MAX; i++)
        {
            // Slot of item i relative to the selected item, wrapped into 0 to 5: with item 2
            // selected, item 0 gets -2 + 6 = 4, which is 225 degrees.
            int csLoca = i - _actCursor;
            if (csLoca < 0) csLoca += (int)MENU.MAX;

			//角度の算出
            float diff = MAIN_ROT_TBL[csLoca] - mainCursorList[i].rotAnim.transform.localEulerAngles.z;
            while (diff > 180) diff -= 360;
            while (diff < -180) diff += 360;

            // diff was wrapped into -180 to 180 so each tween takes the short way round: from 270
            // to slot 0 the raw -270 becomes 90, a turn from 270 to 360.
            SetTweenRotation(
                mainCursorList[i].rotAnim.gameObject, ref mainCursorList[i].rotAnim,
                mainCursorList[i].rotAnim.transform.localEulerAngles.z,
				mainCursorList[i].rotAnim.transform.localEulerAngles.z + diff,
                _time, UITweener.Method.Linear);

            mainCursorList[i].cursor.gameObject.SetActive(true);
            // Only the slot-0 cursor is flagged active, which CloseMainMenu relies on.
            mainCursorList[i].cursor.isActive = csLoca == 0;
        }

		// The background info text follows the selected item.
		m_menuBg.SetInfo(SPR_MAIN_INFO_TBL[_actCursor]);
	}


    private class mainCursor
    {
        public MenuMainCursor	cursor;
        public TweenRotation	rotAnim;
    };

    public enum MENU
    {
        /// <summary>
        /// ACTIVE shares the value 0 with ARENA; MAX is the item count, 6, used as loop bound and
        /// ring size.
        /// </summary>
        ACTIVE=0,
		ARENA=0,		//アリーナ
		STAND,			//スタンド
		LOBBY,			//ロビー
		TROPHY,			//トロフィー
		OPTION,			//オプション
		EXIT,			//ゲーム終了
		MAX,
    }

    private enum MODE
    {
		NO = 0,
        MAIN,
        SUB,
        CLOSE,
        MAX,
    }

    //サブメニュー

    void SetOpenSub()
    {
        // Every ring cursor but the chosen one closes, and the chosen one switches to its sub
        // mode.
        for ( int i = 0; i < (int)MENU.MAX; i++ )
        {
            if ( i == m_mainMenuCursor ) continue;
            mainCursorList[i].cursor.SetClose();
        }

        mainCursorList[m_mainMenuCursor].cursor.SetSubMode();
        mode = MODE.SUB;

        m_subMenuCursor = 0;
        // Builds seven rows at offsets -3 to 3 around entry 0; each shows the entry GetType wraps
        // to, so with 4 entries the row at -3 shows entry 1, and only offset 0 starts active.
        for ( int i = 0; i < SUB_CURSOR_MAX; i++ )
        {
            int l = i - SUB_CURSOR_CENTER;
            int n = GetType( l );
            AddSubCursor( MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprNames[n], l, l == 0 );
        }

        m_menuBg.SetInfo( MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprInfos[m_subMenuCursor] );

		SoundManager.GetInstance().PlaySe("se_menu_cursor_open_02");
	}

    void UpdateSubMenu()
    {
        int dir = 0;
        // Up and down wrap the index at both ends; if both are pressed in one frame, both steps
        // apply and dir ends as 1.
        int max = MenuSubTbl.subMenuTbl[m_mainMenuCursor].max;
        updateJoystickKey();
        //上
        if ( getPressJoystickKeyUp())
        {
            m_subMenuCursor--;
            dir = -1;

            SoundManager.GetInstance().PlaySe("se_menu_select_02");
        }
        if ( m_subMenuCursor < 0 )
        {
            m_subMenuCursor = max-1;
        }

        //下
        if (getPressJoystickKeyDown()) 
        {
            m_subMenuCursor++;
            dir = 1;

            SoundManager.GetInstance().PlaySe("se_menu_select_02");
        }
        if ( m_subMenuCursor >= max)
        {
            m_subMenuCursor = 0;
        }

        // Each row i moves from offset l to l - dir and relabels with the entry for its new place:
        // stepping down to entry 1, the row at offset 1 moves to 0 and shows entry 1, now the
        // selected one.
        if ( dir != 0 )
        {
            for ( int i = 0; i < mSubCursorList.Count; i++ )
            {
                int l = i - SUB_CURSOR_CENTER;
                int n = GetType( l - dir );
                mSubCursorList[i].SetMove(MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprNames[n], l, l - dir, (l - dir) == 0);
                m_menuBg.SetInfo(MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprInfos[m_subMenuCursor]);
            }
        }

        //キャンセル
        if (CmnInput.GetButtonDown(CmnInput.BUTTON.CANCEL))
        {
            CloseSubMenu();
            SetOpenMain();
			SoundManager.GetInstance().PlaySe("se_menu_cansel_02");
		}

        //決定
        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            //戻るは共通にした
            //戻る項目を押した時の結果 - サブメニューを閉じてメインメニューに戻る
            if (MenuSubTbl.subMenuTbl[m_mainMenuCursor] != null &&
                m_subMenuCursor == MenuSubTbl.subMenuTbl[m_mainMenuCursor].max - 1)
            {
                // The last entry of every submenu acts as back: it closes the rows and reopens the
                // ring, like cancel.
                CloseSubMenu();
                SetOpenMain();
				SoundManager.GetInstance().PlaySe("se_menu_cansel_02");
			}
            else
            {
                // Any other entry closes both menus, so mode becomes CLOSE with the chosen pair
                // left in the cursors.
                CloseSubMenu();
                CloseMainMenu();
				SoundManager.GetInstance().PlaySe("se_menu_enter_02");
			}
        }
    }

    void AddSubCursor(string _name, int _locY, bool _isActice )
    {
        // Rows come from m_subCursorPrefab under m_trSubRoot; each opens 0.03 seconds after the
        // one before, since the delay grows with the list count.
        GameObject go = Instantiate( m_subCursorPrefab );
        MenuSubCursor sc = go.transform.GetSafeComponent<MenuSubCursor>();
        sc.transform.parent = m_trSubRoot;

        sc.SetOpen( _name, _locY, _isActice, mSubCursorList.Count * SUB_CURSOR_DELAY );
        mSubCursorList.Add(sc);

    }

    /// <summary>
    /// Wraps the offset plus the current entry into 0 to max - 1, e.g. offset 2 at entry 3 of 4
    /// gives 5 - 4 = 1; relies on max being positive.
    /// </summary>
    private int GetType( int _loc )
    {
        int max = MenuSubTbl.subMenuTbl[m_mainMenuCursor].max;
        int r = _loc + m_subMenuCursor;
        while ( r < 0 ) r += max;
        while ( r >= max ) r -= max;
        return r;
    }


    void CloseSubMenu()
    {
        for ( int i = 0; i < mSubCursorList.Count; i++ )
        {
            // Rows close one after another by index; the list is cleared at once, so later moves
            // touch only rows built by the next SetOpenSub.
            mSubCursorList[i].SetClose( i * SUB_CURSOR_DELAY );
        }
        mSubCursorList.Clear();

		SoundManager.GetInstance().PlaySe("se_menu_cursor_close_02");
	}

    void UpdateClose()
    {
		// Ends 0.2 seconds after entering CLOSE, as counted by modeTime.
		float limit = 0.2f;
		if(modeTime > limit)
        {
            m_isEnd = true;
		}
    }

	/// <summary>
	/// Resets to a fresh start: the next Update reopens the ring at the kept main index with
	/// submenu entry 0. Awake must have run, since the submenu list is cleared here.
	/// </summary>
	public void SetBegin()
	{
        m_subMenuCursor = 0;

		isBegin = false;
		m_isEnd = false;

		mode = MODE.MAIN;

        mSubCursorList.Clear();
    }
}
