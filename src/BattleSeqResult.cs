/*
 * Runs the end-of-set result sequence. OnEnable reads isEmpty, isTimeUp and result to pick the
 * first step, so all three must be set before the object is enabled. Update then runs a step
 * machine: it activates the notice object or result window for the current step, plays a sound,
 * and polls until that object is inactive or the window reports isFinish. The notice steps hand
 * over to SetResultStep, which maps the result to a window step. After the window finishes, it
 * waits over half a second and deactivates itself, which callers see through isFinish.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleSeqResult : CmnBase
{
	private enum STEP
	{
		NO = 0,
		TIME_UP,
		EMPTY,
		WIN,
		LOSE,
		DRAW,

		WAIT_END,
		END,

		MAX
	}

	private enum WINDOW
	{
		WIN = 0,
		LOSE,
		DRAW,

		MAX
	}

	public GameObject m_goEmpty;
	public GameObject m_goTimeUp;
	public List<BattleSeqResultWindow>	m_windowList;

	public enum RESULT
	{
		NO = 0,
		WIN,
		LOSE,
		DRAW,

		MAX
	}

	private RESULT m_result = RESULT.WIN;
	public RESULT result
	{
		get { return m_result; }
		set { m_result = value; }
	}

	private STEP m_step;
	/// <summary>
	/// Holds the step whose entry actions last ran; Update compares it with m_step so each step's
	/// activation and sound run once per change.
	/// </summary>
	private STEP m_stepHis;
	private float m_stepTime;

	private bool m_isEmpty;
	public bool isEmpty { set { m_isEmpty = value; } }

	private bool m_isTimeUp;
	public bool isTimeUp { get { return m_isTimeUp; } set { m_isTimeUp = value; } }

	public bool isFinish { get { return m_step == STEP.END; } }

	void OnEnable()
	{
		// The empty notice wins when both flags are set, but m_isTimeUp stays set and still
		// reaches the WIN or LOSE window's sprite choice.
		if( m_isEmpty ) m_step = STEP.EMPTY;
		else if( m_isTimeUp ) m_step = STEP.TIME_UP;
		else SetResultStep();
	}

	void Update()
	{
		if( m_step != m_stepHis )
		{
			switch( m_step )
			{
			case STEP.TIME_UP:
				m_goTimeUp.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_time_up", 0f );
				break;
			case STEP.EMPTY:
				m_goEmpty.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_not_shielded_window_op", 0f );
				break;
			case STEP.WIN:
				// Passing the flag lets the window swap its text sprite; the draw window is never
				// given it.
				m_windowList[(int)WINDOW.WIN].isTimeUp = m_isTimeUp;
				m_windowList[(int)WINDOW.WIN].gameObject.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_1set_result", 0f );
				break;
			case STEP.LOSE:
				m_windowList[(int)WINDOW.LOSE].isTimeUp = m_isTimeUp;
				m_windowList[(int)WINDOW.LOSE].gameObject.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_1set_result", 0f );
				break;
			case STEP.DRAW:
				m_windowList[(int)WINDOW.DRAW].gameObject.SetActive( true );
				SoundManager.GetInstance().PlaySe( "se_battle_sequence_1set_result", 0f );
				break;
			case STEP.END:
				gameObject.SetActive( false );
				break;
			}
			m_stepHis = m_step;
			// Resetting here makes each step's timer start from its own entry, so WAIT_END's 0.5
			// second wait counts only time spent in WAIT_END.
			m_stepTime = 0f;
		}

		switch( m_step )
		{
		case STEP.TIME_UP:
			// This step advances only once m_goTimeUp has been deactivated by something else;
			// nothing in this class deactivates it.
			if( !m_goTimeUp.activeSelf ) SetResultStep();
			break;
		case STEP.EMPTY:
			if( !m_goEmpty.activeSelf ) SetResultStep();
			break;
		case STEP.WIN:
			if( m_windowList[(int)WINDOW.WIN].isFinish ) m_step = STEP.WAIT_END;
			break;
		case STEP.LOSE:
			if( m_windowList[(int)WINDOW.LOSE].isFinish ) m_step = STEP.WAIT_END;
			break;
		case STEP.DRAW:
			if( m_windowList[(int)WINDOW.DRAW].isFinish ) m_step = STEP.WAIT_END;
			break;

		case STEP.WAIT_END:
			// The timer is 0 on the entering frame and grows by the frame delta afterwards, so END
			// is reached on the first frame after more than 0.5 seconds have accumulated.
			if( m_stepTime > 0.5f ) m_step = STEP.END;
			break;
		case STEP.END:
			break;
		}
		// The add comes after the checks, so a step sees m_stepTime of 0 on the frame it is
		// entered.
		m_stepTime += GetDeltaTime();
	}

	private void SetResultStep()
	{
		switch( m_result )
		{
		case RESULT.WIN:
			m_step = STEP.WIN;
			break;
		case RESULT.LOSE:
			m_step = STEP.LOSE;
			break;
		case RESULT.DRAW:
			m_step = STEP.DRAW;
			break;
		// For NO or MAX, m_step is left as it was; when called from TIME_UP or EMPTY with the
		// notice already inactive, this branch repeats and logs on every frame.
		default:
			Log.Error( "Result is not setting." );
			break;
		}
	}
}
