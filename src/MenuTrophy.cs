/*
 * Shows the trophy list. On opening it creates one cursor per enabled trophy under m_trListRoot,
 * counts the unlocked ones and shows the total and unlocked counts as digit sprites. While
 * selecting, vertical input moves a target scroll position that the displayed position eases
 * toward, clamped to limits derived from the cursor count. A looping scroll sound plays while the
 * gap between the two positions is large. Decide or cancel closes the list: the cursors scale out,
 * and after END_TIME the step becomes END, which isEnd exposes to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// トロフィー一覧処理
/// </summary>
public class MenuTrophy : CmnBase
{
	//-------------------------------------------------------------------------
	// ■定数(private)
	//-------------------------------------------------------------------------
	private readonly float MOVE_SP = 30f;				// 移動スピード
	private readonly float AIM_RATE = 0.2f;				// 移動減速レート
	private readonly float CURSOR_DELAY = 0.03f;		// カーソルの出現遅延
	private readonly float END_TIME = 0.1f;				// 終了待ち時間
	/// <summary>
	/// With CURSOR_OFS 230, the upper limit becomes 230 - 20 = 210. FIX_CURSOR_DOWN_OFS is
	/// subtracted from the span-based lower limit.
	/// </summary>
	private readonly float FIX_CURSOR_UP_OFS = -20f;	// カーソルの上下限界を調整するオフセット値（上はプラス、下はマイナス）
	private readonly float FIX_CURSOR_DOWN_OFS = 330f;
	// 情報スプライトの名前
	private readonly string SPR_NUM_HEAD = "TrophyFontNum_";
	private readonly string SCROLL_SE_KEY = "TrophyScroll";	// スクロールSE再生の識別キー

	private enum STEP
	{
		NO,
		OPEN,	// 登場
		SELECT,	// カーソル選択
		CLOSE,	// 退場
		END,	// 終了
		MAX,
	}

	//-------------------------------------------------------------------------
	// ■メンバ変数(private)
	//-------------------------------------------------------------------------
	// プレハブにアタッチするスクリプト
	public GameObject m_cursorPrefab;
	public Transform m_trListRoot;
	public UISprite m_arrowUp;
	public UISprite m_arrowDown;
	public UISprite m_infoNum1;
	public UISprite m_infoNum10;
	public UISprite m_infoMax1;
	public UISprite m_infoMax10;

	List<MenuTrophyCursor> m_cursorList;	// カーソルリスト
	STEP m_step;							// 現在のステップ
	STEP m_stepHis;							// 前回のステップ
	float m_stepTime;						// ステップの経過時間
	float m_endTime;						// 終了待ち時間
	float m_aimPos;							// 目標座標
	float m_dispPos;						// 表示座標
	float m_moveMin;						// 上移動制限
	float m_moveMax;						// 下移動制限
	int m_trophyNum;						// 開放済トロフィー数
	bool m_enableMoveSe;					// スクロールSE再生中かどうか

	//-------------------------------------------------------------------------
	// ■プロパティ
	//-------------------------------------------------------------------------
	public bool isEnd { get { return m_step == STEP.END; } }

	//-------------------------------------------------------------------------
	// ■コールバック
	//-------------------------
	// MonoBehaviourの基本
	//-------------------------
	// モード開始
	void OnEnable()
	{
		// On first enable m_stepHis is NO, and after a previous run it is END, so in both cases
		// the OPEN entry action, SetOpen, runs again.
		m_step = STEP.OPEN;		// 登場からスタート
	}
	void Awake()
	{
		// エディタ用に配置している雛形カーソルを削除
		Transform trCursor = m_trListRoot.Find("MenuTrophyCursor");
		if (trCursor != null)
		{
			// Removes the template cursor placed in the editor so it does not appear alongside the
			// instantiated ones.
			Destroy(trCursor.gameObject);
		}
	}
	// 毎フレーム更新
	void Update()
	{
		// ステップ切り替え
		if (m_stepHis != m_step)
		{
			m_stepHis = m_step;
			m_stepTime = 0f;

			switch (m_step)
			{
				case STEP.OPEN:	// 登場
					SetOpen();
					break;
				case STEP.SELECT:	// カーソル選択
					break;
				case STEP.CLOSE:	// 退場
					SetClose();
					break;
			}
		}

		switch (m_step)
		{
			case STEP.NO:
				// NO is sent back to OPEN so the list still opens.
				m_step = STEP.OPEN;		// 処理的にあり得ないが最初のステップに戻る
				break;
			case STEP.OPEN:	// 登場
				m_step = STEP.SELECT;	// カーソル選択へ
				break;
			case STEP.SELECT:	// カーソル選択
				Move();
				// 決定またはキャンセルが入力された場合
				if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE)
					|| CmnInput.GetButtonDown(CmnInput.BUTTON.CANCEL))
				{
					// Decide and cancel both play the cancel sound and close the list.
					SoundManager.GetInstance().PlaySe("se_menu_cansel_03");   // メニューでカーソルキャンセル時の効果音
					m_step = STEP.CLOSE;
				}
				break;
			case STEP.CLOSE:	// 退場
				// m_endTime is set to END_TIME (0.1 s) in SetOpen.
				if (m_stepTime > m_endTime)
				{
					m_step = STEP.END;
				}
				break;
			case STEP.END:
				break;

		}
		m_stepTime += GetDeltaTime();
	}
	//-------------------------
	// 内容の初期化
	//-------------------------
	// 登場
	void SetOpen()
	{
		CmnConfig.PlayerSetting playerSetting = CmnConfig.GetInstance().playerSetting;
		// トロフィーのカウント、カーソルの生成
		// トロフィーの状態(取得済/未取得)はプレイヤー設定情報を参照する
		m_trophyNum = 0;
		m_cursorList = new List<MenuTrophyCursor>();// リスト初期化
		// Index i walks the trophy tables and playerSetting.trophyList, which must each hold at
		// least 61 entries.
		for (int i = 0; i < 61; i++)
		{
			// 有効なトロフィーに対してのみ処理をする
			if (MenuTrophyTbl.enableTypeTbl[i] == false) { continue; }

			// The count of cursors created so far gives the row index and delay, so skipped
			// trophies leave no gaps. For example, the third created cursor sits at 2 × -110 =
			// -220 and appears after 0.06 s.
			int cursorCnt = m_cursorList.Count;
			// カーソルのインスタンス生成
			GameObject trObj = (GameObject)Instantiate(m_cursorPrefab);
			MenuTrophyCursor trCursor = trObj.transform.GetSafeComponent<MenuTrophyCursor>();
			// リストビューの子に
			trCursor.transform.parent = m_trListRoot;
			// English uses the En sprite tables; every other language uses the default ones.
			if (CmnConfig.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
			{
				// グローバル版の場合は ENスプライトを参照する
				trCursor.SetOpen(MenuTrophyTbl.titleEnTbl[i], MenuTrophyTbl.infoEnTbl[i],
					cursorCnt, playerSetting.trophyList[i], cursorCnt * CURSOR_DELAY);
			}
			else
			{
				trCursor.SetOpen(MenuTrophyTbl.titleTbl[i], MenuTrophyTbl.infoTbl[i],
					cursorCnt, playerSetting.trophyList[i], cursorCnt * CURSOR_DELAY);
			}
			m_cursorList.Add(trCursor);
			// 開放済だった場合
			if (playerSetting.trophyList[i])
			{
				m_trophyNum++;
			}
		}
		// カーソルリスト表示座標の上下限界値を計算
		m_moveMin = MenuTrophyCursor.CURSOR_OFS + FIX_CURSOR_UP_OFS;	// カーソル位置が固定になる調整値
		// 表示するカーソルの数に応じて算出
		m_moveMax = -MenuTrophyCursor.CURSOR_SPAN * m_cursorList.Count - FIX_CURSOR_DOWN_OFS;

		m_endTime = END_TIME;	// 終了待ち時間格納
		// Starting at 0, below the 210 limit, the display is clamped up to the limit on the first
		// Move.
		m_dispPos = 0f;			// 各種座標にゼロを入れて初期化
		m_aimPos = 0f;
		SetInfo();		// 取得済み情報を表示
	}
	// 退場
	void SetClose()
	{
		// スクロール中の場合は止めておく
		if (m_enableMoveSe)
		{
			// Stops the looping scroll sound so it does not keep playing after the list closes.
			SoundManager.GetInstance().Stop(SCROLL_SE_KEY);
			m_enableMoveSe = false;
		}

		// カーソルを動かす
		for (int i = 0; i < m_cursorList.Count; i++)
		{
			// Every cursor gets the same 0.03 s delay, so they all close together, unlike the
			// staggered opening.
			m_cursorList[i].SetClose(CURSOR_DELAY);
		}
	}
	//-------------------------
	// UIの更新
	//-------------------------
	// スクロール移動
	void Move()
	{
		// Up input lowers the target by up to 30 per frame. The speed does not scale with frame
		// time.
		m_aimPos -= Input.GetAxis("Vertical") * MOVE_SP;
		// 上下限界
		if (m_aimPos >= m_moveMax)
		{
			m_aimPos = m_moveMax;
			m_arrowDown.alpha = 0f;
		}
		else
		{
			m_arrowDown.alpha = 1f;
		}
		if (m_aimPos <= m_moveMin)
		{
			m_aimPos = m_moveMin;
			m_arrowUp.alpha = 0f;
		}
		else
		{
			m_arrowUp.alpha = 1f;
		}

		// Closes 20% of the remaining gap each frame; for example, a gap of 100 moves the display
		// by 20.
		m_dispPos += (m_aimPos - m_dispPos) * AIM_RATE;
		if (m_dispPos > m_moveMax) { m_dispPos = m_moveMax; }
		if (m_dispPos < m_moveMin) { m_dispPos = m_moveMin; }
		m_trListRoot.localPosition = new Vector3(0f, m_dispPos, 0f);

		// スクロールしている場合のみ移動効果音を再生する
		if (Mathf.Abs(m_aimPos - m_dispPos) > 12f)
		{
			if (m_enableMoveSe == false)
			{
				SoundManager.GetInstance().Play(SCROLL_SE_KEY, SoundTbl.VOL_SE,
					"Sound/Se/se_menu_trophy_scroll_lp");	// トロフィー画面のスクロールSE
				m_enableMoveSe = true;
			}
		}
		else
		{
			// 再生していた場合は停止する
			if (m_enableMoveSe)
			{
				SoundManager.GetInstance().Stop(SCROLL_SE_KEY);
				m_enableMoveSe = false;
			}
		}
	}
	// 取得済み情報を表示
	void SetInfo()
	{
		// トロフィー数とトロフィー取得数を表示
		int totalNum = m_cursorList.Count;
		// Only two digits are shown. For 47 the tens sprite is "TrophyFontNum_4" and the ones
		// sprite is "TrophyFontNum_7", and below 10 the tens sprite is hidden.
		if (totalNum < 10)
		{
			m_infoMax10.gameObject.SetActive(false);
			m_infoMax1.spriteName = SPR_NUM_HEAD + (totalNum % 10);	// 1の位
		}
		else
		{
			m_infoMax10.spriteName = SPR_NUM_HEAD + (totalNum / 10);	// 10の位
			m_infoMax1.spriteName = SPR_NUM_HEAD + (totalNum % 10);	// 1の位
		}
		if (m_trophyNum < 10)
		{
			m_infoNum10.gameObject.SetActive(false);
			m_infoNum1.spriteName = SPR_NUM_HEAD + (m_trophyNum % 10);	// 1の位
		}
		else
		{
			m_infoNum10.gameObject.SetActive(true);
			m_infoNum10.spriteName = SPR_NUM_HEAD + (m_trophyNum / 10);	// 10の位
			m_infoNum1.spriteName = SPR_NUM_HEAD + (m_trophyNum % 10);	// 1の位
		}
	}
}
