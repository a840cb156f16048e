/*
 * Plays the round-start sequence: a step machine in Update waits BEGIN_TIME seconds, then starts
 * the frame, round, ready and begin animations with two sound effects, and finishes once the begin
 * animation stops. SetBegin restarts it, the roundNum setter picks the round digit sprites, and
 * callers poll isFinish.
 */
using UnityEngine;

public class BattleSeqBegin : CmnBase
{
	public Animation		m_anim;
	public Animation		m_roundAnim;
	public Animation		m_readyAnim;
	public Animation		m_beginAnim;
	public UISprite			m_sprRoundNum;
	public UISprite			m_sprRoundNumEn;
	private readonly float	BEGIN_TIME	= 2.0f;		//!< 演出時間 sec
	private readonly string	FONT_NAME	= "BattleBeginFont";
	private int				m_roundNum	= 0;
    enum STEP
    {
        NO				= 0,          //!< 初期状態
        WAIT,
        MAIN,
        END,
        MAX             // 有効ステップ数
    }
	private STEP			m_step		= STEP.NO;
	private STEP			m_stepHis	= STEP.NO;
	private float			m_stepTime	= 0.0f;

	public int roundNum
	{
		get { return m_roundNum; }
		set
		{
			// The modulo keeps the index in 0–8 and the sprite suffix in 1–9, e.g. 10 becomes 1
			// and shows sprite "BattleBeginFont2".
			m_roundNum				= value % 9;
			m_sprRoundNum.spriteName= FONT_NAME + ( m_roundNum + 1);
			m_sprRoundNumEn.spriteName= FONT_NAME + ( m_roundNum + 1);
		}
	}
	public bool	isFinish { get { return (m_step == STEP.END ); } }
	//==== [1] Unity関数 ===========================================================================

	void Start()
	{
	}

	void Update()
	{
		// Entry actions run once on the first Update after a step change; resetting m_stepTime
		// here makes each step time from its own start.
		if (m_step != m_stepHis)
		{
			switch (m_step)
			{
            case STEP.NO:               break;
            case STEP.WAIT:             break;
            case STEP.MAIN:
				m_anim.gameObject.SetActive(true);
				m_anim.Play();
                m_roundAnim.Play();
                m_readyAnim.Play();
                m_beginAnim.Play();
                SoundManager.GetInstance().PlaySe("se_battle_sequence_game_count", 0f);
                SoundManager.GetInstance().PlaySe("se_battle_sequence_start", 1.4f);
                break;
            case STEP.END:              break;
            }
			m_stepHis	= m_step;
			m_stepTime	= 0.0f;
		}
		switch (m_step)
        {
		case STEP.NO:
			m_step		= STEP.WAIT;
			break;
		case STEP.WAIT:
			if (m_stepTime > BEGIN_TIME)
			{
				m_step	= STEP.MAIN;
            }
			break;
		case STEP.MAIN:
            if (!m_beginAnim.isPlaying)
            {
				m_step	= STEP.END;
            }
			break;
		case STEP.END:
			break;
		}
		m_stepTime  += GetDeltaTime();
	}
	public void SetBegin()
	{
		// m_stepHis is left as is, so after a finished run NO differs from END and the entry block
		// fires again.
		m_step = STEP.NO;
		m_anim.Stop();
        m_roundAnim.Stop();
        m_readyAnim.Stop();
        m_beginAnim.Stop();
    }
}
