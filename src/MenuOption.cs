//------------------------------------------------
//
// MenuOption.cs
// オプション画面
//
//------------------------------------------------
using UnityEngine;
using System.Collections.Generic;

public class MenuOption : MenuBase
{
	public GameObject	m_cursorPrefab;			//プレハブ
	public GameObject	m_returnPrefab;			//戻るプレハブ
	public Transform	m_trListRoot;			//カーソルルート

	/// <summary>
	/// One row per setting of the current mode, with the return row always last.
	/// </summary>
	List<MenuOptCursor> m_cursorList;			//項目
	int					m_cursor;				//カーソル
	STEP				m_step;					//ステップ
	STEP				m_stepHis;				//ステップ履歴
	float				m_stepTime;				//前回からの経過時間
	/// <summary>
	/// Seconds to wait in CLOSE before END, long enough for every staggered close; with four
	/// settings and the return row it is 0.1 + 0.03 * 5 = 0.25.
	/// </summary>
	float				m_endTime;				//終了時間
	MenuOptTbl.MODE 	m_mode;					//モード

	float CURSOR_DELAY = 0.03f;		//カーソルの開始ディレイ
	float END_TIME = 0.1f;			//終了時間

	//-------------------------------
	//モードのプロパティ
	//-------------------------------
	public MenuOptTbl.MODE mode
	{
		// Chooses which MenuOptTbl table the rows and config fields come from; it must be set
		// before the first Update after enabling, when SetOpen reads it.
		get { return m_mode; }
		set { m_mode = value; }
	}

	//-------------------------------
	//オワタか
	//-------------------------------
	public bool isEnd
	{
		// True once CLOSE has waited m_endTime.
		get { return  m_step == STEP.END; }
	}

	//-------------------------------
	//有効化された時に呼ばれる
	//-------------------------------
	void OnEnable()
	{
		//開始
		m_step = STEP.OPEN;
	}
	
	//-------------------------------
	//初期化
	//-------------------------------
	void Awake()
	{
		Transform tr;
		// Template rows left under the list root are removed, so only rows built in SetOpen
		// remain.
		tr = m_trListRoot.Find( "MenuOptCursor" );
		if( tr!=null )
		{
			Destroy(tr.gameObject);
		}

		tr = m_trListRoot.Find( "MenuOptReturn" );
		if( tr!=null )
		{
			Destroy(tr.gameObject);
		}

		SetReverse( true );
	}
	
	//-------------------------------
	//更新
	//-------------------------------
	void Update()
	{
		// Step entry actions run once, on the first Update after m_step changes, and m_stepTime
		// restarts there.
		if( m_stepHis != m_step )
		{
			m_stepHis = m_step;
			m_stepTime = 0;

			switch( m_step )
			{
			case STEP.OPEN:		SetOpen();														break;
			case STEP.SELECT:																	break;
			// Only the return row leads to CLOSE, so settings are written back only when leaving
			// that way.
			case STEP.CLOSE:	SetClose();	SetConfigValue();										break;
			}
		}

		switch( m_step )
		{
		case STEP.NO:	m_step = STEP.OPEN;																	break;
		// OPEN lasts one frame: rows are built on entry, then the step moves on, so input is first
		// read on the next frame.
		case STEP.OPEN:	m_step = STEP.SELECT;																break;
		case STEP.SELECT:
			{
				int cursor = m_cursor;
				UpdateMenu( ref m_cursor, m_cursorList.Count );
				if( cursor!=m_cursor )
				{
					// Moving the cursor hands the active look from the old row to the new one.
					m_cursorList[m_cursor].SetActive(true);
					m_cursorList[cursor].SetActive(false);

					SoundManager.GetInstance().PlaySe("se_menu_select_02");
				}

				//戻るを選択したら終了
				if( CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE) && m_cursor == m_cursorList.Count-1 )
				{
					// DECIDE on the last row, the return button, starts closing.
					SoundManager.GetInstance().PlaySe("se_menu_cansel_03");
					m_step = STEP.CLOSE;
				}

				if( m_mode == MenuOptTbl.MODE.SOUND )
				{
					// In SOUND mode the volumes follow the rows every frame, before anything is
					// saved.
					SetSoundValue();
				}

				if( m_mode == MenuOptTbl.MODE.CONTROLLER )
				{
					// In CONTROLLER mode the active row can also take a key press directly.
					m_cursorList[m_cursor].UpdateKeyDirect();
				}


				break;
			}
		case STEP.CLOSE:
			{
				// m_stepTime counts seconds since CLOSE began.
				if( m_stepTime > m_endTime ) m_step = STEP.END;
				break;
			}
		case STEP.END:	break;
		}
		m_stepTime += CmnBase.GetDeltaTime();
	}


	//-------------------------------
	//メニューを開く
	//-------------------------------
	private void SetOpen()
	{
		// Rows come from the table for m_mode: one per title, placed by index and opened 0.03
		// seconds apart.
		MenuOptTbl.Mode mode = MenuOptTbl.data[(int)m_mode];

		//項目生成
		m_cursorList = new List<MenuOptCursor>();
		for( int i = 0; i < mode.titles.Length; i++ )
		{
			GameObject go = Instantiate( m_cursorPrefab );
			MenuOptCursor oc = go.transform.GetSafeComponent<MenuOptCursor>();
			oc.transform.parent = m_trListRoot;

			oc.SetOpen( mode.titles[i].name, mode.titles[i].items, i, (i==m_cursor), i*CURSOR_DELAY );
			m_cursorList.Add( oc );
		}

		//戻るボタン
		GameObject goReturn = Instantiate( m_returnPrefab );
		MenuOptCursor ocReturn = goReturn.transform.GetSafeComponent<MenuOptCursor>();
		ocReturn.transform.parent = m_trListRoot;
		// The return row has no title or items and goes last, so it sits below the settings.
		ocReturn.SetOpen( "", null, m_cursorList.Count, false, m_cursorList.Count * CURSOR_DELAY );
		m_cursorList.Add( ocReturn );

		m_cursor = m_cursorList.Count-1;
		// Selection starts on the return row; the current config is then loaded into the rows and
		// the close wait is set.
		m_cursorList[m_cursor].SetActive(true);

		//--------------------
		//コンフィグセット
		GetConfigValue();

		//--------------------
		//終了時間の確定
		m_endTime = END_TIME + (CURSOR_DELAY * m_cursorList.Count);
	}

	//-------------------------------
	//メニューを閉じる
	//-------------------------------
	private void SetClose()
	{
		for( int i = 0; i < m_cursorList.Count; i++ )
		{
			// Rows close in reverse: the last row, the return button, has delay 0 and row 0 waits
			// (Count - 1) * 0.03 seconds.
			m_cursorList[i].SetClose( (m_cursorList.Count-1-i) * CURSOR_DELAY );
		}
	}

	//-------------------------------
	//コンフィグを情報から取得し、リストにセットする
	//-------------------------------
	private void GetConfigValue()
	{
		// Row indexes per mode follow the title order in MenuOptTbl.data; booleans become 1 or 0
		// and enums their int values. A value matching no item leaves that row on item 0.
		switch( m_mode )
		{
		case MenuOptTbl.MODE.GAME:
			m_cursorList[0].itemValue = (int)CmnConfig.GetInstance().gameSetting.difficulty;
			m_cursorList[1].itemValue = CmnConfig.GetInstance().gameSetting.roundMax;
			m_cursorList[2].itemValue = CmnConfig.GetInstance().gameSetting.isSaveReplay?1:0;
			m_cursorList[3].itemValue = (int)CmnConfig.GetInstance().gameSetting.language;
			break;
		case MenuOptTbl.MODE.CONTROLLER:
			m_cursorList[0].itemValue = CmnConfig.GetInstance().controllerSetting.vertical;
			m_cursorList[1].itemValue = CmnConfig.GetInstance().controllerSetting.sp;

			m_cursorList[2].itemValue = CmnConfig.GetInstance().controllerSetting.atkLeft;
			m_cursorList[3].itemValue = CmnConfig.GetInstance().controllerSetting.atkRight;
			m_cursorList[4].itemValue = CmnConfig.GetInstance().controllerSetting.atkCenter;

			m_cursorList[5].itemValue = CmnConfig.GetInstance().controllerSetting.pause;//ポーズ
			break;
		case MenuOptTbl.MODE.VIDEO:
			m_cursorList[0].itemValue = (int)CmnConfig.GetInstance().videoSetting.resolution;
			m_cursorList[1].itemValue = CmnConfig.GetInstance().videoSetting.isFullScreen?1:0;
			m_cursorList[2].itemValue = CmnConfig.GetInstance().videoSetting.qualityLevel;
			break;
		case MenuOptTbl.MODE.SOUND:
			m_cursorList[0].itemValue = CmnConfig.GetInstance().soundSetting.bgmVolume;
			m_cursorList[1].itemValue = CmnConfig.GetInstance().soundSetting.seVolume;
			m_cursorList[2].itemValue = CmnConfig.GetInstance().soundSetting.voiceVolume;
			break;
		}
	}

	//-------------------------------
	//リスト情報をコンフィグにセットする
	//-------------------------------
	private void SetConfigValue()
	{
		CmnConfig cmnConfig = CmnConfig.GetInstance();

		// Mirrors GetConfigValue: values above 0 become true, ints are cast back to enums, and
		// SetSettings is called once every field is filled.
		switch( m_mode )
		{
		case MenuOptTbl.MODE.GAME:
			cmnConfig.gameSetting.difficulty = (CmnConfig.DIFFICULTY)m_cursorList[0].itemValue;
			cmnConfig.gameSetting.roundMax = m_cursorList[1].itemValue;
			cmnConfig.gameSetting.isSaveReplay = m_cursorList[2].itemValue>0;
			cmnConfig.gameSetting.language = (CmnConfig.LANGUAGE)m_cursorList[3].itemValue;
			break;
		case MenuOptTbl.MODE.CONTROLLER:
			cmnConfig.controllerSetting.vertical = m_cursorList[0].itemValue;
			cmnConfig.controllerSetting.sp = m_cursorList[1].itemValue;

			cmnConfig.controllerSetting.atkRight = m_cursorList[3].itemValue;
			cmnConfig.controllerSetting.atkLeft = m_cursorList[2].itemValue;
			cmnConfig.controllerSetting.atkCenter = m_cursorList[4].itemValue;

			cmnConfig.controllerSetting.pause = m_cursorList[5].itemValue;//ポーズ
			break;
		case MenuOptTbl.MODE.VIDEO:
			cmnConfig.videoSetting.resolution = (CmnConfig.RESOLUTION)m_cursorList[0].itemValue;
			cmnConfig.videoSetting.isFullScreen = m_cursorList[1].itemValue>0;
			cmnConfig.videoSetting.qualityLevel = m_cursorList[2].itemValue;
			break;
		case MenuOptTbl.MODE.SOUND:
			cmnConfig.soundSetting.bgmVolume = m_cursorList[0].itemValue;
			cmnConfig.soundSetting.seVolume = m_cursorList[1].itemValue;
			cmnConfig.soundSetting.voiceVolume = m_cursorList[2].itemValue;
			break;
		}

		cmnConfig.SetSettings();
	}

	//-------------------------------
	//音量をセットする
	//-------------------------------
	private void SetSoundValue()
	{
		SoundManager sm = SoundManager.GetInstance();
		bool isSet = false;

		// Row value over SOUND_VOLUME_MAX gives the volume; the float cast keeps the division from
		// truncating, so a value of 5 with a max of 10 gives 0.5 rather than 0.
		float bgmVol = (float)(m_cursorList[0].itemValue) / CmnConfig.SOUND_VOLUME_MAX;
		// Only changed channels are set, and the sources are refreshed only when one changed,
		// since this runs every frame.
		if( sm.GetVolume(SoundTbl.VOL_BGM)!=bgmVol )
		{
			sm.SetVolume(SoundTbl.VOL_BGM, bgmVol);
			isSet = true;
		}

		float seVol = (float)(m_cursorList[1].itemValue) / CmnConfig.SOUND_VOLUME_MAX;
		if( sm.GetVolume(SoundTbl.VOL_SE)!=seVol )
		{
			sm.SetVolume(SoundTbl.VOL_SE, seVol);
			isSet = true;
		}

		float voiceVol = (float)(m_cursorList[2].itemValue) / CmnConfig.SOUND_VOLUME_MAX;
		if( sm.GetVolume(SoundTbl.VOL_VOICE)!=voiceVol )
		{
			sm.SetVolume(SoundTbl.VOL_VOICE, voiceVol);
			isSet = true;
		}

		//解決策
		//サウンドプレイヤーが見ている情報を直接書き換える
		if( isSet )
		{
			sm.ResetSoundSourceVolumeAll();
		}
	}



	/// <summary>
	/// Steps advance in this order; NO is the default and moves straight to OPEN.
	/// </summary>
	enum STEP
	{
		NO = 0,
		OPEN,
		SELECT,
		CLOSE,
		END,
		MAX
	};
}
