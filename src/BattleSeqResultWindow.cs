/*
 * Shows one set-result window. On enable it plays the frame and text open animations and sets a
 * deadline END_TIME seconds ahead. Once the frame animation stops and the deadline passes, it
 * plays the close animations. When the frame animation stops again, it deactivates itself with
 * isFinish true. Only the frame animation gates each step; the text animation is never checked.
 */
using UnityEngine;

public class BattleSeqResultWindow : CmnBase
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

	public Animation m_frameAnim;
	public Animation m_textAnim;
	public UISprite m_sprText;
	public string m_frameOpenAnimName;
	public string m_frameCloseAnimName;
	public string m_textOpenAnimName;
	public string m_textCloseAnimName;
	public string m_compSprName;
	public string m_timeUpSprName;

	private float m_nowTime;
	/// <summary>
	/// m_nowTime starts at real time but advances by Time.deltaTime, so the 3-second hold counts
	/// scaled frame time from enable. For example, enabled at real time 100, the deadline is 103,
	/// and closing starts once the summed deltas exceed 3, open animation included.
	/// </summary>
	private float m_endTime;

	private readonly float END_TIME = 3f;

	private STEP m_step;

	/// <summary>
	/// Write-only: picks the time-up or normal text sprite; it must be set before the window is
	/// shown if the choice matters.
	/// </summary>
	public bool isTimeUp { set {
			if( value ) m_sprText.spriteName = m_timeUpSprName;
			else m_sprText.spriteName = m_compSprName;
		}
	}

	public bool isFinish { get { return m_step == STEP.END; } }

	void OnEnable()
	{
		m_nowTime = Time.realtimeSinceStartup;
		m_endTime = Time.realtimeSinceStartup + END_TIME;

		m_step = STEP.OPEN;
		m_frameAnim.Play( m_frameOpenAnimName );
		m_textAnim.Play( m_textOpenAnimName );
	}

	void Update()
	{
		m_nowTime += Time.deltaTime;
		switch( m_step )
		{
		case STEP.OPEN:
			if( !m_frameAnim.isPlaying ) m_step = STEP.WAIT;
			break;
		case STEP.WAIT:
			if( m_endTime < m_nowTime )
			{
				m_step = STEP.CLOSE;
				m_frameAnim.Play( m_frameCloseAnimName );
				m_textAnim.Play( m_textCloseAnimName );
			}
			break;
		case STEP.CLOSE:
			if( !m_frameAnim.isPlaying )
			{
				m_step = STEP.END;
				gameObject.SetActive( false );
			}
			break;
		}
	}
}
