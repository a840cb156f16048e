/*
 * Runs the title screen as a per-frame step machine. INIT starts the background fade-in, and BEGIN
 * waits 1.2 seconds. It then opens serial entry unless m_serial already reports it has finished,
 * and otherwise goes straight to TITLE. TITLE shows the press-key and version objects until any
 * key is pressed, which starts fade-out tweens, plays a sound and sets END, which isEnd exposes to
 * the caller. When the background fade-out finishes, onFinishEndAnim destroys the tweens and
 * deactivates the object. Entry actions run once per step change, found by comparing m_step with
 * m_stepHis.
 */
using UnityEngine;

/// <summary>
/// シリアル入力処理
/// </summary>
public class MenuTitle : MenuBase
{
	//-------------------------------------------------------------------------
	// ■定数(private)
	//-------------------------------------------------------------------------
	private enum STEP
	{
		NO,
		INIT,  // 初期化
		BEGIN,	// 登場
		SERIAL,	// シリアル入力
		TITLE,	// タイトル
		END,	// 退場
		MAX,
	}

	//-------------------------------------------------------------------------
	// ■メンバ変数(private)
	//-------------------------------------------------------------------------
	GameObject m_goBg;
	GameObject m_goPressKey;
	GameObject m_goVersion;	// Ver表記オブジェクト
	public MenuInputSerial m_serial;	// シリアルコードの入力
	public UILabel m_lblVersion;

	UITexture m_bgTex;
	TweenAlpha m_bgAnim;
	TweenAlpha m_pressKeyAlpha;
	TweenScale m_pressKeyScale;
	TweenAlpha m_versionAlpha;
	STEP m_step;
	STEP m_stepHis;
	float m_stepTime;

	//-------------------------------------------------------------------------
	// ■プロパティ
	//-------------------------------------------------------------------------
	public bool isEnd { get { return m_step == STEP.END; } }

	//-------------------------------------------------------------------------
	// ■コールバック
	//-------------------------------------------------------------------------
	//-------------------------
	// MonoBehaviourの基本
	//-------------------------
	void OnEnable()
	{
		// Resetting to INIT makes each re-enable replay the whole sequence. The null check skips
		// hiding the children while m_goBg has not yet been looked up.
		OnEnableBase();
		m_step = STEP.INIT;
		if (m_goBg != null)
		{
			m_goBg.SetActive(false);
			m_goPressKey.SetActive(false);
			m_goVersion.SetActive(false);
		}
		m_lblVersion.text = "Ver " + CmnConfig.VERSION;
	}
	void Awake()
	{
		m_goBg = transform.SafeFind("Bg").gameObject;
		m_goPressKey = transform.SafeFind("PressKey").gameObject;
		m_goVersion = transform.SafeFind("Version").gameObject;
		m_bgTex = transform.SafeFind("Bg").GetSafeComponent<UITexture>();
		m_pressKeyAlpha = m_goPressKey.GetSafeComponent<TweenAlpha>();
		// Serial input stays hidden until the SERIAL step's entry action turns it on.
		m_serial.gameObject.SetActive(false);
	}
	void Start()
	{
		// Repeats the OnEnable reset.
		OnEnable();
	}
	void Update()
	{
		UpdateBase();

		// ステップ切り替え
		if (m_step != m_stepHis)
		{
			switch (m_step)
			{
				case STEP.INIT:
					// なにもしない
					break;
				case STEP.SERIAL:   // シリアル入力
					m_serial.gameObject.SetActive(true);
					break;
				case STEP.TITLE:	// トップページ
					m_goPressKey.SetActive(true);	// プレスキーと
					m_goVersion.SetActive(true);	// Ver表記を表示
					break;
			}

			m_stepHis = m_step;
			m_stepTime = 0f;
		}

		// ステップ処理
		switch (m_step)
		{
			case STEP.INIT:
				SetBegin();
				m_step = STEP.BEGIN;
				break;
			case STEP.BEGIN:	// 登場

				// The 1.2-second wait outlasts the 1-second background fade started in SetBegin.
				if (m_stepTime > 1.2f)
				{
					// If serial entry was already completed, the serial step is skipped.
					if (m_serial.isEnd)
					{
						m_step = STEP.TITLE;
					}
					else
					{
						m_step = STEP.SERIAL;
					}
				}
				break;
			case STEP.SERIAL:
				if (m_serial.isEnd)
				{
					m_step = STEP.TITLE;
				}
				break;
			case STEP.TITLE:	// タイトル
				if (Input.anyKeyDown)
				{
					// The press-key label grows from scale 1 to 2 while fading out over 0.3
					// seconds. The version label gets a duration of 0, so it vanishes at once.
					SetTweenScale(m_goPressKey, ref m_pressKeyScale, 1f, 2f, 0.3f, UITweener.Method.EaseIn);
					SetTweenAlpha(m_goPressKey, ref m_pressKeyAlpha, 1f, 0f, 0.3f, UITweener.Method.EaseIn);					
					SetTweenAlpha(m_goVersion, ref m_versionAlpha, 1f, 0f, 0f, UITweener.Method.EaseIn);					
					SetEnd();
					m_step = STEP.END;

					SoundManager.GetInstance().PlaySe("se_serial_enter_01");	// セリアル入力時の効果音
				}
				break;
		}

		// Time is added after step handling, so a step entered this frame starts its next frame at
		// one delta rather than zero.
		m_stepTime += GetDeltaTime();
	}
	//-------------------------
	// UIの初期化
	//-------------------------
	// 登場
	void SetBegin()
	{
		m_goBg.SetActive(true);
		SetTweenAlpha(m_goBg, ref m_bgAnim, 0f, 1f, 1f, UITweener.Method.EaseIn);
	}
	// 退場
	void SetEnd()
	{
		SetTweenAlpha(m_goBg, ref m_bgAnim, 1f, 0f, 1f, UITweener.Method.EaseIn);
		// Tying cleanup to the background's 1-second fade-out means the object deactivates only
		// once the screen has faded. NGUI's EventDelegate.Set replaces any earlier onFinished
		// callbacks.
		EventDelegate.Set(m_bgAnim.onFinished, onFinishEndAnim);
	}
	// アニメーションが終わった
	public void onFinishEndAnim()
	{
		SafeDestroy(ref m_bgAnim);
		SafeDestroy(ref m_pressKeyScale);
		SafeDestroy(ref m_pressKeyAlpha);
		SafeDestroy(ref m_versionAlpha);

		gameObject.SetActive(false);
	}

}
