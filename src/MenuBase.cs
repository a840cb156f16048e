/*
 * Provides shared menu behaviour for derived menu components: a real-time timer since enable,
 * readiness tracking for a list of asset callbacks, joystick cursor movement with hold-to-repeat,
 * and helpers that swap in fresh NGUI tween components. OnEnableBase and UpdateBase are ordinary
 * protected methods rather than Unity messages, so a derived class has to call them itself.
 * UpdateMenu reads one input axis and moves a cursor index that the caller owns, wrapping at both
 * ends. The up and down repeat timestamps are shared between updateJoystickKey and the two press
 * checks, so updateJoystickKey has to run first in each frame.
 */
using UnityEngine;
using System.Collections.Generic;	/** List	*/

/*===================================================================*/
/*!
	@brief	メニュー共通クラス
*/
/*===================================================================*/
public class MenuBase : CmnBase
{
	/// <summary>
	/// Seconds between automatic repeated presses while the stick is held; it can be changed
	/// through repeatTimeSetting.
	/// </summary>
	private float m_repeatTimeSetting = 0.2f;
	/// <summary>
	/// Dead zone for the raw axis: the value has to go above +0.7 or below -0.7 to count as a
	/// press.
	/// </summary>
	private float m_arrowMargin = 0.7f;
	/// <summary>
	/// Unity input axis name. After SetHorizontal, the positive direction of the horizontal axis is
	/// still treated as "up".
	/// </summary>
	private string m_axis = "Vertical";

	public void SetHorizontal()	{ m_axis = "Horizontal"; }
	/// <summary>
	/// In reversed mode an up press decrements the cursor and a down press increments it.
	/// </summary>
	public void SetReverse( bool _isRev )	{ m_isRev = _isRev; }

	public bool isReady { get { return m_isReady; } }
	/// <summary>
	/// Stays true while a request list is pending, and turns false once UpdateBase finds every
	/// callback ready.
	/// </summary>
	public bool isRequest { get { return m_cbList != null; } }
	/// <summary>
	/// Real seconds since the last OnEnableBase. It comes from realtimeSinceStartup, so
	/// Time.timeScale does not affect it.
	/// </summary>
	public float time { get { return m_time; } }
	public float repeatTimeSetting { set { m_repeatTimeSetting = value; } }

	private bool				m_isReady	= false;
	private List<AssetCallBackBase>	m_cbList	= null;
	private float				m_time		= 0f;
	private float				m_beginTime = 0f;
	/// <summary>
	/// Time of the last accepted press in each direction. Zero means the stick is not held, which
	/// arms the immediate first press.
	/// </summary>
	private float				m_upRepeatTime		= 0f;
	private float				m_downRepeatTime	= 0f;
	private bool				m_isRev				= false;

	/// <summary>
	/// Clearing both timestamps here keeps a stick that was held before enabling from
	/// auto-repeating straight away.
	/// </summary>
	protected void OnEnableBase() {
		m_beginTime	= Time.realtimeSinceStartup;
		m_isReady	= false;
		m_cbList	= null;
		m_upRepeatTime		= 0f;
		m_downRepeatTime	= 0f;
	}

	protected void UpdateBase() {
		m_time = Time.realtimeSinceStartup - m_beginTime;

		// The list is checked again every frame until it passes. For example, if two of three
		// callbacks are ready, m_isReady falls back to false and the list is kept.
		if ( m_isReady == false && m_cbList != null ) {
			m_isReady = true;
			for( int i = 0; i < m_cbList.Count; i++ ) {
				if ( m_cbList[i].isReady == false ) {
					m_isReady = false;
				}
			}

			if ( m_isReady == true ) {
				// Dropping the list makes isRequest false and stops any further checks.
				m_cbList = null;
			}
		}
	}

	/// <summary>
	/// Keeps _cursor in the range 0.._menuMax-1. For example, with _menuMax 4 and cursor 3 (not
	/// reversed), an up press gives 4, which wraps to 0. A down press at 0 gives -1, which wraps to
	/// 3.
	/// </summary>
	protected void UpdateMenu( ref int _cursor, int _menuMax ) {
		updateJoystickKey();
		if ( m_isRev == false ) {
			if ( getPressJoystickKeyUp() ) {
				_cursor++;
			}
			if ( _cursor >= _menuMax ) {
				_cursor = 0;
			}
			if ( getPressJoystickKeyDown() ) {
				_cursor--;
			}
			if ( _cursor < 0 ) {
				_cursor = _menuMax - 1;
			}
		} else {
			if ( getPressJoystickKeyUp() ) {
				_cursor--;
			}
			if ( _cursor < 0 ) {
				_cursor = _menuMax - 1;
			}
			if ( getPressJoystickKeyDown() ) {
				_cursor++;
			}
			if ( _cursor >= _menuMax ) {
				_cursor = 0;
			}
		}
	}

	protected void SetRequest( List<AssetCallBackBase> _cbList ) {
		m_cbList = _cbList;
		m_isReady = false;
	}

	/// <summary>
	/// Resets each direction's timestamp once the axis comes back inside the dead zone. This also
	/// means only the held direction can repeat, because the opposite timestamp is zero.
	/// </summary>
	protected void updateJoystickKey() {
		float axis = Input.GetAxisRaw( m_axis ) ;
		if ( axis <= m_arrowMargin ) {
			m_upRepeatTime = 0f;
		}
		if ( axis >= -m_arrowMargin ) {
			m_downRepeatTime = 0f;
		}
	}

	protected bool getPressJoystickKeyUp() {
		float axis = Input.GetAxisRaw( m_axis ) ;
		// Repeat path. After the first press, this returns true again each time more than
		// repeatTimeSetting has passed. For example, a press at 10.0 s repeats on the first frame
		// after 10.2 s, and the timestamp then moves to that frame's time.
		if ( m_upRepeatTime > 0f && Time.realtimeSinceStartup - m_upRepeatTime > m_repeatTimeSetting ) {
			m_upRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		// First press: fires on the frame the axis crosses the margin, but only while no press is
		// active.
		if ( axis > m_arrowMargin && m_upRepeatTime == 0f ) {
			m_upRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		return false;
	}
	protected bool getPressJoystickKeyDown() {
		float axis = Input.GetAxisRaw( m_axis ) ;
		if ( m_downRepeatTime > 0f && Time.realtimeSinceStartup - m_downRepeatTime > m_repeatTimeSetting ) {
			m_downRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		if ( axis < -m_arrowMargin && m_downRepeatTime == 0f ) {
			m_downRepeatTime = Time.realtimeSinceStartup;
			return true;
		}
		return false;
	}

	/*===================================================================*/

	protected void SetTweenAlpha( GameObject _go, ref TweenAlpha _anim, float _from, float _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		// The ref parameter keeps the caller's field pointing at the newly added component, so the
		// next call can hand the old one to SafeDestroy. Style.Once with ResetToBeginning plays
		// the fade once, starting from _from.
		SafeDestroy( ref _anim );
		_anim = _go.AddComponent<TweenAlpha>();
		_anim.from = _from;
		_anim.to = _to;
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}

	/*===================================================================*/

	protected void SetTweenRotation( GameObject _go, ref TweenRotation _anim, float _from, float _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		SafeDestroy( ref _anim );
		_anim = _go.AddComponent<TweenRotation>();
		// Only the Z Euler angle is tweened, and X and Y are held at 0.
		_anim.from = new Vector3( 0f, 0f, _from );
		_anim.to = new Vector3( 0f, 0f, _to );
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}

	/*===================================================================*/

	protected void SetTweenPosition( GameObject _go, ref TweenPosition _anim, Vector3 _from, Vector3 _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		SafeDestroy( ref _anim );
		_anim = _go.AddComponent<TweenPosition>();
		_anim.from = _from;
		_anim.to = _to;
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}

	protected void SetTweenPosition( GameObject _go, ref TweenPosition _anim, Vector3 _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		// Starts from the current local position, so a move that interrupts an earlier tween
		// continues from wherever the object is.
		SetTweenPosition( _go, ref _anim, _go.transform.localPosition, _to, _time, _method );
	}
	/*===================================================================*/

	protected void SetTweenScale( GameObject _go, ref TweenScale _anim, Vector3 _from, Vector3 _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		SafeDestroy( ref _anim );
		_anim = _go.AddComponent<TweenScale>();
		_anim.from = _from;
		_anim.to = _to;
		_anim.duration = _time;
		_anim.style = UITweener.Style.Once;
		_anim.steeperCurves = true;
		_anim.method = _method;
		_anim.ResetToBeginning();
	}

	protected void SetTweenScale( GameObject _go, ref TweenScale _anim, float _from, float _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		// Expands scalar values into a uniform scale on all three axes.
		SetTweenScale( _go, ref _anim, new Vector3( _from, _from, _from ), new Vector3( _to, _to, _to ), _time, _method );
	}

	protected void SetTweenScale( GameObject _go, ref TweenScale _anim, float _to, float _time = 0.5f, UITweener.Method _method = UITweener.Method.EaseIn ) {
		// Only the x component of the current scale is used as the start, so a non-uniform scale
		// becomes uniform when the tween begins.
		SetTweenScale( _go, ref _anim, _go.transform.localScale.x, _to, _time, _method );
	}
}
