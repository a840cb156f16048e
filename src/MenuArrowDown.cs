/*
 * Bobs the arrow up and down without end. Each finished tween calls SetNextAnim, which starts the
 * opposite leg, either -210 to -200 in 0.5 seconds or -200 to -210 in 0.2 seconds, and flips
 * m_isDown.
 */
using UnityEngine;

public class MenuArrowDown : MenuBase
{
	private readonly float POS_UP	 = -210.0f;
	private readonly float POS_DOWN  = -200.0f;
	private TweenPosition m_anim;

	private bool m_isDown = true;

	// Use this for initialization
	void OnEnable ()
	{
		SetNextAnim();
	}

	void Start ()
	{
		OnEnable();
	}

	private void SetNextAnim()
	{
		if(m_isDown)
		{
			SetTweenPosition(gameObject, ref m_anim, new Vector3(0.0f, POS_UP, 0.0f), new Vector3(0.0f, POS_DOWN, 0.0f), 0.5f, UITweener.Method.EaseOut);
		}
		else
		{
			SetTweenPosition(gameObject, ref m_anim, new Vector3(0.0f, POS_DOWN, 0.0f), new Vector3(0.0f, POS_UP, 0.0f), 0.2f, UITweener.Method.EaseOut);
		}

		// EventDelegate.Set replaces the existing onFinished handlers, so setting up each leg does
		// not stack callbacks.
		EventDelegate.Set(m_anim.onFinished, SetNextAnim);

		m_isDown = !m_isDown;
	}
}
