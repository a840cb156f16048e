/*
 * Animates an experience gauge from nowExp up to afterExp, with 100 experience per level, the bar
 * showing progress within a level and two digit sprites showing the level. After the opening
 * animation the gauge fills at GAGE_SP per second once a 0.3 s delay has passed, playing a looping
 * sound; each level crossed triggers a level-up animation, sound, voice and a 1 s pause. When the
 * gauge is full and no pause is pending, DECIDE closes it, the object deactivates and isFinish
 * becomes true. Both setters must be called before the object is enabled, since OnEnable reads
 * them.
 */
using UnityEngine;

public class BattleSeqExp : CmnBase
{
	public Animation		m_lvUpAnim;
	public Transform		m_trGage;
	public UISprite			m_num10;
	public UISprite			m_num1;
	private float			m_afterExp		= 350.0f;
	private float			m_nowExp		= 0.0f;
	private readonly float	GAGE_SP			= 100.0f;       //!< 100/sec
	private readonly float	GAGE_START_TIME	= 0.3f;
	private readonly float	LVUP_PAUSE_TIME	= 1.0f;
	private float			m_gageBeginTime	= 0.0f;
	enum STEP
    {
        NO          = 0,          //!< 初期状態
        OPEN,
        GAGE,
		CLOSE,
		END,
        MAX             // 有効ステップ数
    }
	private STEP			m_step			= STEP.NO;
	private AudioSource		m_loopAs			= null;

	private readonly string	SE_EXP_GAGE		= "SeExpGage";

	private void OnEnable()
	{
		// Equal values skip the sequence entirely, deactivating at once with isFinish already
		// true.
		if (m_afterExp == m_nowExp)
		{
			m_step = STEP.END;
			gameObject.SetActive(false);
			return;
		}
		m_step = STEP.OPEN;
		SetGageSize();
		SetLv();
		GetComponent<Animation>().Play("BattleFrameScaleYOpen");
	}
	void Update ()
	{
        switch ( m_step )
        {
        case STEP.OPEN:
            if (!GetComponent<Animation>().isPlaying)
            {
                m_step = STEP.GAGE;
				// Delays are measured in real time, while filling below uses Time.deltaTime.
				m_gageBeginTime = Time.realtimeSinceStartup + GAGE_START_TIME;
            }
            break;
        case STEP.GAGE:
			UpdateGage();
            break;
		case STEP.CLOSE:
			if (!GetComponent<Animation>().isPlaying)
			{
				SoundManager.GetInstance().Stop(SE_EXP_GAGE);
				m_step = STEP.END;
				gameObject.SetActive(false);
			}
			break;
		case STEP.END:               break;
        }
	}
	void UpdateGage()
	{
		//! lv取得
		int lv0 = (int)(m_nowExp) / 100;
		//! exp取得、丸め
		if (m_nowExp < m_afterExp && m_gageBeginTime < Time.realtimeSinceStartup)
		{
			if (m_loopAs == null)
			{
				m_loopAs = SoundManager.GetInstance().Play(SE_EXP_GAGE, SoundTbl.VOL_SE,
					"Sound/Se/se_battle_result_count_up_lp", 1.0f, 1.0f, true, SoundManager.PlayMode.Change, 0.0f);
			}
			// At 60 fps each frame adds about 1.67, so going from 0 to 350 takes 3.5 s plus any
			// level-up pauses.
			m_nowExp += GAGE_SP * Time.deltaTime;
			if (m_nowExp >= m_afterExp)
			{
				m_nowExp = m_afterExp;
				SoundManager.GetInstance().Stop(SE_EXP_GAGE);
				m_loopAs = null;
			}
		}
		//! lv取得
		int lv1 = (int)(m_nowExp) / 100;

		SetGageSize();
		SetLv();
		// Crossing a multiple of 100 this frame, e.g. 99.5 to 101.2 gives levels 0 and 1 and fires
		// the level-up.
		if (lv0 < lv1)
		{
			m_lvUpAnim.gameObject.SetActive(true);
			m_lvUpAnim.Play();
			// Pushing the begin time forward pauses filling for 1 s, since the fill condition
			// above checks it.
			m_gageBeginTime = Time.realtimeSinceStartup + LVUP_PAUSE_TIME;
			SoundManager.GetInstance().PlaySe("se_battle_result_level_up", 0.0f);
            SoundManager.GetInstance().PlayVoice(CmnConfig.GetInstance().actorTypeMyself, SoundTbl.VOICE_TYPE.LVUP, 0);
        }
		// Closing needs the pause over, the gauge at its target, and DECIDE pressed.
		if (m_gageBeginTime < Time.realtimeSinceStartup && m_nowExp >= m_afterExp && CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
		{
			GetComponent<Animation>().Play("BattleFrameScaleYClose");
			SoundManager.GetInstance().PlaySe("se_menu_enter_01", 0.0f);
            m_step = STEP.CLOSE;
		}
    }
	void SetGageSize()
	{
		float nowExp = m_nowExp;

		// Strips whole levels: 250 becomes 50 and scale 0.5, an exact 200 stops at 100 and shows a
		// full bar, and 0 shows an empty bar.
		while (nowExp > 100)
		{
			nowExp -= 100;
		}
		m_trGage.localScale	= new Vector3(nowExp / 100.0f, 1.0f, 1.0f);
	}
	void SetLv()
	{
		// Displayed level is one above the whole hundreds, e.g. 350 gives 4 and 1250 gives 13,
		// shown as tens digit 1 and ones digit 3.
		int lv = (int)(m_nowExp) / 100 + 1;

		if (lv < 10)
		{
			if (m_num10.gameObject.activeSelf)
			{
				m_num10.gameObject.SetActive(false);
			}
			m_num1.spriteName = BattleTbl.fontNumSprHead + lv.ToString();
		}
		else
		{
			if (!m_num10.gameObject.activeSelf)
			{
				m_num10.gameObject.SetActive(true);
			}
			m_num10.spriteName = BattleTbl.fontNumSprHead + (lv/10).ToString();
			m_num1.spriteName = BattleTbl.fontNumSprHead + (lv%10).ToString();
		}
	}

    public float nowExp
    {
        set { m_nowExp = value; }
    }
	public float afterExp
    {
        set { m_afterExp = value; }
    }
	public bool isFinish	{ get { return ( m_step == STEP.END ); } }
}
