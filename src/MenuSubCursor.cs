/*
 * Animates one cursor row in a vertical list with 100-unit spacing. SetOpen names and places it,
 * then scales it from 0 to 1 after a delay. SetMove tweens it linearly between two row slots in
 * 0.1 s. SetClose starts a scale tween that destroys the object when done.
 */
using UnityEngine;

public class MenuSubCursor : MenuBase {

	public UISprite m_baseName;
	public UISprite m_effName;
	public GameObject m_goEff;

	float m_beginDelay;

	readonly float CURSOR_SPAN = -100.0f;
	readonly float MOVE_TIME   = 0.1f;
	readonly float OPEN_TIME   = 0.1f;

	TweenPosition m_anim;
	TweenScale m_scaleAnim;

	public float beginDelay {
		set { m_beginDelay = value; }
	}

	public void SetOpen( string _name, int _locY, bool _isAct, float _delay ) {
		// 名前反映.
		m_baseName.spriteName = _name;
		m_effName.spriteName  = _name;

		// 座標指定.
		float locY = _locY * CURSOR_SPAN;
		// Row index times -100, so row 3 sits at -300.
		this.transform.localPosition = new Vector3( 0.0f, locY, 0.0f );

		// アニメ設定.
		SetTweenScale( this.gameObject, ref m_scaleAnim, 0.0f, 1.0f, OPEN_TIME, UITweener.Method.EaseInOut );
		m_scaleAnim.delay = _delay;

		// 表示.
		this.gameObject.SetActive(true);

		// エフェクト表示切り替え.
		m_goEff.SetActive( _isAct );
	}

	/// <summary>
	/// Slots use the same spacing as SetOpen: moving from row 1 to row 2 tweens y from -100 to
	/// -200.
	/// </summary>
	public void SetMove( string _name, int _fromLoc, int _toLoc, bool _isAct ) {
		// エフェクト表示切り替え.
		m_goEff.SetActive( _isAct );

		// 名前反映.
		m_baseName.spriteName = _name;
		m_effName.spriteName  = _name;

		// 座標指定.
		float fromLocY = _fromLoc * CURSOR_SPAN;
		float toLocY   = _toLoc * CURSOR_SPAN;

		// アニメ設定.
		SetTweenPosition( this.gameObject, ref m_anim, new Vector3( 0.0f, fromLocY, 0.0f ), new Vector3( 0.0f, toLocY, 0.0f ), MOVE_TIME, UITweener.Method.Linear );

		// エフェクト表示切り替え.
		m_goEff.SetActive( _isAct );
	}

	public void SetClose( float _delay ) {
		// アニメ設定.
		SetTweenScale( this.gameObject, ref m_scaleAnim, 0.0f, OPEN_TIME, UITweener.Method.EaseInOut );
		m_scaleAnim.delay = _delay;

		// アニメ終了時に死亡.
		EventDelegate.Set( m_scaleAnim.onFinished, OnFinishAnim );
	}

	public void OnFinishAnim() {
		GameObject.Destroy( this.gameObject );
	}
}
