/*
 * Shows one row of the replay list. SetOpen fills the name, date, mode and both character sprites,
 * places the row, and scales it up from zero after a delay. SetFrame switches the highlight, and
 * SetClose starts a scale tween that destroys the object when it finishes.
 */
using UnityEngine;

public class MenuReplayCursor : MenuBase {

	/// <summary>
	/// Indexed by the int value of ActorSpec.TYPE, so entry order must follow the values noted
	/// beside each entry; index 0 maps to the sprite name No.
	/// </summary>
	public static readonly string[] SPR_CHARA_TBL = {
		"No",									//INVALID			= 0,
		"MenuReplayStrCharaIchika",				//ICHIKA,
		"MenuReplayStrCharaHouki",				//HOUKI,
		"MenuReplayStrCharaCecilia",			//CECILIA,
		"MenuReplayStrCharaLingyin",			//LINGYIN,
		"MenuReplayStrCharaCharlotte",			//CHARLOTTE,
		"MenuReplayStrCharaLaura",				//LAURA,
		"MenuReplayStrCharaTatenashi",			//TATENASHI,
		"MenuReplayStrCharaKanzashi",			//KANZAHI,
		"MenuReplayStrCharaGolem",				//GOLEM,
	};

	/// <summary>
	/// Same order as SPR_CHARA_TBL; used instead when the language setting is EN.
	/// </summary>
	public static readonly string[] SPR_CHARA_EN_TBL = {
		"No",									//INVALID			= 0,
		"MenuReplayStrCharaIchikaEn",			//ICHIKA,
		"MenuReplayStrCharaHoukiEn",			//HOUKI,
		"MenuReplayStrCharaCeciliaEn",			//CECILIA,
		"MenuReplayStrCharaLingyinEn",			//LINGYIN,
		"MenuReplayStrCharaCharlotteEn",		//CHARLOTTE,
		"MenuReplayStrCharaLauraEn",			//LAURA,
		"MenuReplayStrCharaTatenashiEn",		//TATENASHI,
		"MenuReplayStrCharaKanzashiEn",			//KANZAHI,
		"MenuReplayStrCharaGolemEn",			//GOLEM,
	};

	/// <summary>
	/// Indexed by (int)CmnConfig.BATTLE_MODE; index 0 and the last two modes all map to No.
	/// </summary>
	public static readonly string[] SPR_MODE_TBL = {
		"No",									//NULL = 0,
		"MenuReplayStrModePractice",			//CBM_MODE_PRACTICE,
		"MenuReplayStrModeTournament",			//CBM_MODE_TOURNAMENT,
		"MenuReplayStrModeNetwork",				//CBM_MODE_NETWORK,
		"No",									//CBM_MODE_NETWORK_W,
		"No",									//CBM_MODE_NETWORK_C,
	};

	public GameObject	m_goCover;
	public UISprite		m_frame;
	public UISprite		m_mode;
	public UISprite		m_charaPlayer;
	public UISprite		m_charaEnemy;
	public UILabel		m_namePlayer;
	public UILabel		m_date;

	static readonly string ON_FRAME		= "MenuReplayCursorOn";
	static readonly string OFF_FRAME	= "MenuReplayCursorOff";

	public static readonly float CURSOR_OFS = 230.0f;
	public static readonly float CURSOR_SPAN = -126.0f;

	TweenScale m_scaleAnim;

	float				m_delay;
	readonly float		OPEN_TIME		= 0.1f;

	public void SetOpen( string _namePlayer, string _date, CmnConfig.BATTLE_MODE _mode, ActorSpec.TYPE _charaPlayer, ActorSpec.TYPE _charaEnemy, int _locY, bool _isAct, float _delay ) {
		// 現在の選択状態.
		SetFrame( _isAct );

		m_namePlayer.text = _namePlayer;
		m_date.text = _date;
		m_mode.spriteName = SPR_MODE_TBL[(int)_mode];
		if ( CmnConfig.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN ) {
			m_charaPlayer.spriteName = SPR_CHARA_EN_TBL[(int)_charaPlayer];
			m_charaEnemy.spriteName  = SPR_CHARA_EN_TBL[(int)_charaEnemy];
		} else {
			m_charaPlayer.spriteName = SPR_CHARA_TBL[(int)_charaPlayer];
			m_charaEnemy.spriteName  = SPR_CHARA_TBL[(int)_charaEnemy];
		}

		// 座標指定.
		float locY = CURSOR_OFS + _locY * CURSOR_SPAN;
		// Rows stack downward from 230 in steps of 126: row 0 sits at 230, row 2 at -22.
		this.transform.localPosition = new Vector3( 0.0f, locY, 0.0f );

		// アニメ設定.
		SetTweenScale( this.gameObject, ref m_scaleAnim, 0.0f, 1.0f, OPEN_TIME, UITweener.Method.EaseInOut );
		m_scaleAnim.delay = _delay;

		// 表示.
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Reuses m_scaleAnim; EventDelegate.Set replaces its earlier finish handlers, so the object is
	/// destroyed once this tween, started after _delay, ends.
	/// </summary>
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

	/// <summary>
	/// An unselected row shows the cover and the off frame; a selected row hides the cover and
	/// shows the on frame.
	/// </summary>
	public void SetFrame( bool _isAct ) {
		if ( !_isAct ) {
			m_goCover.SetActive(true);
			m_frame.spriteName = OFF_FRAME;
		} else {
			m_goCover.SetActive(false);
			m_frame.spriteName = ON_FRAME;
		}
	}
}
