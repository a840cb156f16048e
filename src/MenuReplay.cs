/*
 * Runs the replay selection menu as a step machine driven from Update. Enabling the object
 * restarts it at NO, and it passes through LOAD, OPEN and SELECT one frame each. Entering LOAD
 * loads the replay headers, and OPEN builds one MenuReplayCursor row per header. SELECT moves the
 * highlight, toggles the return button and scrolls the list. A decide press starts CLOSE, which
 * reaches END after the close time; choosing a replay first stores its file name in CmnConfig.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuReplay : MenuBase {

	public GameObject		m_cursorPrefab;
	public Transform		m_trListRoot;
	public UISprite			m_return;
	public GameObject		m_goArrowUp;
	public GameObject		m_goArrowDown;

	List< BattleReplay.Head > m_headList;
	List< MenuReplayCursor >  m_cursorList;
	/// <summary>
	/// Selected row index; SetOpen does not reset it, so a reopened menu starts on the previously
	/// selected row.
	/// </summary>
	int						m_cursor		= 0;
	bool					m_isReturn;
	/// <summary>
	/// Time left before the horizontal stick may toggle the return button again; it counts down
	/// only in SELECT.
	/// </summary>
	float					m_btnTime;
	float					m_movePos;

	enum STEP {
		NO		= 0,
		LOAD,
		OPEN,
		SELECT,
		CLOSE,
		END,
		MAX,
	};
	STEP					m_step			= STEP.NO;
	STEP					m_stepHis		= STEP.NO;
	float					m_stepTime;
	float					m_endTime;

	readonly string ON_RETURN			= "MenuReplayReturnOn";
	readonly string OFF_RETURN			= "MenuReplayReturnOff";

	readonly float CURSOR_DELAY			= 0.03f;
	readonly float END_TIME				= 0.1f;
	readonly float MOVE_RATE			= 0.2f;

	readonly float BTN_TIME				= 0.3f;

	public bool isEnd {
		get { return( m_step == STEP.END ); }
	}
	
	public int cursor {
		get { return( m_cursor ); }
	}

	public bool isReturn {
		get { return( m_isReturn ); }
	}

	void OnEnable() {
		m_step = STEP.NO;
	}

	void Awake() {
		Transform tr = m_trListRoot.Find( "MenuReplayCursor" );
		if ( tr != null ) {
			GameObject.Destroy( tr.gameObject );
		}
		SetReverse( true );
	}

	/// <summary>
	/// Entry actions run in the frame after a step is assigned, because this change check comes
	/// before the switch: NO sets LOAD, the next frame loads headers and sets OPEN, and the frame
	/// after that builds the rows.
	/// </summary>
	void Update() {
		if ( m_stepHis != m_step ) {
			m_stepHis  = m_step;
			m_stepTime = 0.0f;
			switch ( m_step ) {
			case STEP.LOAD:
				BattleReplay.LoadHeadList();
				break;
			case STEP.OPEN:
				SetOpen();
				break;
			case STEP.SELECT:
				break;
			case STEP.CLOSE:
				SetClose();
				break;
			}
		}

		switch ( m_step ) {
		case STEP.NO:
			m_step = STEP.LOAD;
			break;
		case STEP.LOAD:
			m_step = STEP.OPEN;
			break;
		case STEP.OPEN:
			m_step = STEP.SELECT;
			break;
		case STEP.SELECT:
			UpdateSelect();
			break;
		case STEP.CLOSE:
			if ( m_stepTime > m_endTime ) {
				m_step = STEP.END;
			}
			break;
		case STEP.END:
			break;
		}

		m_stepTime += GetDeltaTime();
	}

	void SetOpen() {
		m_isReturn		= false;
		m_return.spriteName = OFF_RETURN;
		m_headList = BattleReplay.headList;

		m_cursorList = new List< MenuReplayCursor >();
		for ( int i = 0; i < m_headList.Count; ++i ) {
			GameObject go = GameObject.Instantiate( m_cursorPrefab ) as GameObject;
			MenuReplayCursor cursor = go.transform.GetSafeComponent<MenuReplayCursor>();
			cursor.transform.parent = m_trListRoot;
			cursor.SetOpen(
				m_headList[i].playerName,
				m_headList[i].date,
				(CmnConfig.BATTLE_MODE) m_headList[i].mode,
				(ActorSpec.TYPE) m_headList[i].playerTypeList[0],
				(ActorSpec.TYPE) m_headList[i].playerTypeList[1],
				i,
				i==m_cursor,
				i * CURSOR_DELAY );
			m_cursorList.Add( cursor );
		}

		// With no replays, the return button is forced on and both scroll arrows are hidden.
		if ( m_cursorList.Count == 0 ) {
			m_isReturn = true;
			m_goArrowUp.SetActive( false );
			m_goArrowDown.SetActive( false );
		}

		m_endTime = END_TIME;
	}

	void SetClose() {
		for ( int i = 0; i < m_cursorList.Count; ++i ) {
			m_cursorList[i].SetClose( CURSOR_DELAY );
		}
	}

    void UpdateSelect() {
		int nextCursor  = m_cursor;
		int nextisReturn = m_isReturn ? 1 : 0;

		// ケルソル移動.
		if ( !m_isReturn && m_cursorList.Count > 0 ) {
			UpdateMenu( ref nextCursor, m_cursorList.Count );
		}

		// 戻るフラグ切り替え.
		if ( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) ) {
			nextisReturn = nextisReturn == 1 ? 0 : 1;
		}
		if ( m_cursorList.Count == 0 ) {
			nextisReturn = 1;
		}
		// A stick push past 0.8 toggles the return button at most once per BTN_TIME (0.3 s) while
		// held.
		if ( Mathf.Abs( Input.GetAxis("Horizontal") ) > 0.8f && m_btnTime <= 0.0f && m_cursorList.Count > 0 ) {
			nextisReturn = nextisReturn == 1 ? 0 : 1;
			m_btnTime = BTN_TIME;
		}

		// 表示反映.
		if ( m_cursorList.Count > 0 ) {
			if ( nextCursor != m_cursor ) {
				m_cursorList[nextCursor].SetFrame( true );
				m_cursorList[m_cursor].SetFrame( false );
				SoundManager.GetInstance().PlaySe( "se_menu_select_02", 0.0f );
			}
			if ( nextisReturn != (int)( m_isReturn ? 1 : 0 ) ) {
				if ( nextisReturn == 1 ) {
					m_cursorList[nextCursor].SetFrame( false );
					m_return.spriteName = ON_RETURN;
				} else {
					m_cursorList[nextCursor].SetFrame( true );
					m_return.spriteName = OFF_RETURN;
				}
			}
		} else {
			m_return.spriteName = ON_RETURN;
		}

		// 内容反映.
		m_cursor  = nextCursor;
		m_isReturn = nextisReturn == 1 ? true : false;

		// 操作チェック.
		if ( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) ) {
			m_step = STEP.CLOSE;
			if ( m_isReturn ) {
				SoundManager.GetInstance().PlaySe( "se_menu_cansel_03", 0.0f );
			} else {
				SoundManager.GetInstance().PlaySe( "se_menu_enter_03", 0.0f );
				// Only choosing a replay writes its file name and the replay flag to CmnConfig;
				// choosing return writes nothing.
				CmnConfig.GetInstance().replayFileName = m_headList[m_cursor].fileName;
				CmnConfig.GetInstance().isReplay = true;
			}
		}

		// 表示スクロール.
		SetMove();

		// 経過.
		if ( m_btnTime > 0.0f ) {
			m_btnTime -= GetDeltaTime();
		}
    }

	void SetMove() {
		if ( m_cursorList.Count <= 4 ) {
			m_trListRoot.transform.localPosition = Vector3.zero;
			return;
		}

		// The list scrolls only above four rows. The top visible row is m_cursor - 2, clamped to 0
		// … Count - 4: with 10 rows and m_cursor 9, 7 clamps to 6, giving a target of 6 * 126 =
		// 756.
		int cursor = m_cursor-2;
		if ( cursor < 0 ) {
			cursor = 0;
		}
		if ( cursor >= m_cursorList.Count-4 ) {
			cursor = m_cursorList.Count-4;
		}

		float nextPos = cursor * -MenuReplayCursor.CURSOR_SPAN;
		float movePos = nextPos - m_movePos;
		// Moves a fifth of the remaining distance each frame, so the scroll eases toward the
		// target.
		m_movePos += movePos * MOVE_RATE;
		m_trListRoot.transform.localPosition = new Vector3( 0.0f, m_movePos, 0.0f );
	}
}
