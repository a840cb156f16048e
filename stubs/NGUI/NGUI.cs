// Stand-in for the NGUI UI plug-in: widgets that keep their state (UILabel, UISprite, UITexture, UIInput), tweens
// that run their easing over time with delay and style, and EventDelegate callbacks on finish.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] Color m_color = Color.white;
	[SerializeField] int m_depth;
	public Color color { get { return m_color; } set { m_color = value; } }
	public int depth { get { return m_depth; } set { m_depth = value; } }
	public override float alpha { get { return m_color.a; } set { m_color.a = value; } }
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] float m_fillAmount = 1f;
	public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01( value ); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string m_spriteName = "";
	public string spriteName { get { return m_spriteName; } set { m_spriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture m_texture;
	public Texture mainTexture { get { return m_texture; } set { m_texture = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string m_text = "";
	public string text { get { return m_text; } set { m_text = value ?? ""; } }
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string m_text = "";
	[SerializeField] bool m_isSelected;
	bool m_wasSelected;
	public string text { get { return m_text; } set { m_text = value ?? ""; } }
	public bool isSelected { get { return m_isSelected; } set { m_isSelected = value; } }

	// the keys typed this frame go to the field that had the focus at the start of the frame
	void Update() {
		if ( !m_isSelected || !m_wasSelected ) return;
		// Every typed character other than a backspace is appended, including returns and other
		// control characters; NGUI's UIInput skips control characters, submits on return and
		// applies its validation and character limit.
		foreach ( char c in Input.inputString ) {
			if ( c == '\b' ) { if ( m_text.Length > 0 ) m_text = m_text.Substring( 0, m_text.Length - 1 ); }
			else m_text += c;
		}
	}
	void LateUpdate() { m_wasSelected = m_isSelected; }
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback m_callback;
	public EventDelegate( Callback callback ) { m_callback = callback; }

	public static void Set( List<EventDelegate> list, Callback callback ) {
		list.Clear();
		list.Add( new EventDelegate( callback ) );
	}
	public static void Execute( List<EventDelegate> list ) {
		foreach ( EventDelegate d in list.ToArray() ) d.m_callback?.Invoke();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool steeperCurves;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[NonSerialized] float m_elapsed;

	public void ResetToBeginning() {
		m_elapsed = 0f;
		Sample( 0f );
	}

	void Update() {
		// Elapsed time follows the scaled Time.deltaTime, so a zero time scale freezes the tween;
		// NGUI's tweener ignores the time scale by default.
		m_elapsed += Time.deltaTime;
		if ( m_elapsed < delay ) return;
		float factor = ( m_elapsed - delay ) / Mathf.Max( duration, 1e-5f );
		if ( style == Style.Once && factor >= 1f ) {
			Sample( 1f );
			enabled = false;
			EventDelegate.Execute( onFinished );
			return;
		}
		if ( style == Style.Loop ) factor -= Mathf.FloorToInt( factor );
		if ( style == Style.PingPong ) { factor = Mathf.Repeat( factor, 2f ); if ( factor > 1f ) factor = 2f - factor; }
		Sample( factor );
	}

	void Sample( float factor ) { OnUpdate( Ease( Mathf.Clamp01( factor ) ) ); }

	float Ease( float val ) {
		const float PI2 = Mathf.PI * 2f;
		// BounceIn and BounceOut match no case here and stay linear, whereas NGUI's tweener bends
		// them with its bounce curve.
		switch ( method ) {
		case Method.EaseIn:
			val = 1f - Mathf.Sin( 0.5f * Mathf.PI * ( 1f - val ) );
			if ( steeperCurves ) val *= val;
			break;
		case Method.EaseOut:
			val = Mathf.Sin( 0.5f * Mathf.PI * val );
			if ( steeperCurves ) { val = 1f - val; val = 1f - val * val; }
			break;
		case Method.EaseInOut:
			val = val - Mathf.Sin( val * PI2 ) / PI2;
			if ( steeperCurves ) {
				val = val * 2f - 1f;
				float sign = Math.Sign( val );
				val = 1f - Mathf.Abs( val );
				val = 1f - val * val;
				val = sign * val * 0.5f + 0.5f;
			}
			break;
		}
		return val;
	}

	protected abstract void OnUpdate( float factor );
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float value {
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if ( r != null ) r.alpha = value; }
	}
	protected override void OnUpdate( float factor ) { value = Mathf.Lerp( from, to, factor ); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate( float factor ) { transform.localPosition = from * ( 1f - factor ) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate( float factor ) { transform.localScale = from * ( 1f - factor ) + to * factor; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate( float factor ) { transform.localRotation = Quaternion.Euler( from * ( 1f - factor ) + to * factor ); }
}
