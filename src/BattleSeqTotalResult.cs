/*
 * Shows the final win or lose window. OnEnable only sets OPEN; the first Update that sees the
 * change calls OpenWindow. OpenWindow activates one of the two objects, plays both sounds for that
 * outcome and stores the matching frame and text Animation pair. Update then waits for the frame
 * open animation and holds until END_TIME passes or the decide button is pressed. It then plays
 * the close animations, and once the frame stops and CLOSE_TIME has passed, it deactivates itself
 * with isFinish true. result must be set before enabling.
 */
using UnityEngine;

public class BattleSeqTotalResult : CmnBase
{
	private enum STEP
	{
		NO = 0,
		OPEN,
		WAIT,
		CLOSE,

		END,

		MAX
	}

	public enum RESULT
	{
		NO = 0,
		WIN,
		LOSE,

		MAX
	}

	public GameObject m_goWin;
	public GameObject m_goLose;
	public Animation m_winFrameAnim;
	public Animation m_winStrAnim;
	public Animation m_loseFrameAnim;
	public Animation m_loseStrAnim;
	public string m_openFrameAnimName;
	public string m_closeFrameAnimName;
	public string m_openStrAnimName;
	public string m_closeStrAnimName;

	private RESULT m_result;
	/// <summary>
	/// Chosen by OpenWindow; later steps and CloseWindow use these, so OpenWindow must have run
	/// first.
	/// </summary>
	private Animation m_frameAnim;
	private Animation m_strAnim;
	private STEP m_step;
	private STEP m_stepHis;
	private float m_stepTime;

	private readonly float END_TIME = 5f;
	private readonly float CLOSE_TIME = 0.5f;

	public RESULT result { get { return m_result; } set { m_result = value; } }

	public bool isFinish { get { return m_step == STEP.END; } }

	void OnEnable()
	{
		m_step = STEP.OPEN;
	}

	void Update()
	{
		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			// History and timer are updated before the entry actions, so each step's timer starts
			// at its own entry.
			m_stepTime = 0f;
			switch( m_step )
			{
			case STEP.OPEN:
				OpenWindow();
				break;

			case STEP.WAIT:
				break;
			case STEP.CLOSE:
				break;
			case STEP.END:
				break;
			}
		}

		switch( m_step )
		{
		case STEP.OPEN:
			if( !m_frameAnim.isPlaying ) m_step = STEP.WAIT;
			break;
		case STEP.WAIT:
			if( m_stepTime > END_TIME || CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
			{
				m_step = STEP.CLOSE;
				CloseWindow();
			}
			break;
		case STEP.CLOSE:
			// Both conditions are needed: a close animation that ends after 0.3 seconds still
			// waits until m_stepTime exceeds 0.5.
			if( !m_frameAnim.isPlaying && m_stepTime > CLOSE_TIME )
			{
				m_step = STEP.END;
				gameObject.SetActive( false );
			}
			break;
		case STEP.END:
			break;
		}
		m_stepTime += GetDeltaTime();
	}

	private void OpenWindow()
	{
		// NO is caught only by this Assert; any other non-WIN value, LOSE included, takes the lose
		// branch below.
		Assert( m_result != RESULT.NO, "Result is not setting." );
		if( m_result == RESULT.WIN )
		{
			m_goWin.SetActive( true );
			m_goLose.SetActive( false );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_total_win", 0f );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_win_jingle", 0f );
			m_frameAnim = m_winFrameAnim;
			m_strAnim = m_winStrAnim;
		}
		else
		{
			m_goWin.SetActive( false );
			m_goLose.SetActive( true );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_total_lose", 0f );
			SoundManager.GetInstance().PlaySe( "se_battle_sequence_lose_jingle", 0f );
			m_frameAnim = m_loseFrameAnim;
			m_strAnim = m_loseStrAnim;
		}
		m_frameAnim.Play( m_openFrameAnimName );
		m_strAnim.Play( m_openStrAnimName );
	}

	private void CloseWindow()
	{
		m_frameAnim.Play( m_closeFrameAnimName );
		m_strAnim.Play( m_closeStrAnimName );
	}
}
