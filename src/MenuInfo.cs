/*
 * Cross-fades a label sprite. Set moves the current sprite name onto a second sprite and fades it
 * out while the new name fades in on the first, both linearly over 0.3 s. When the language
 * setting is English, "En" is appended to the name unless this instance disables it. Show and Hide
 * start a fade only when the sprite is almost fully hidden or fully shown.
 */
using UnityEngine;
using System.Collections.Generic;	/** List	*/

/*===================================================================*/
/*!
	@brief	メニュー共通クラス
*/
/*===================================================================*/
public class MenuInfo : MenuBase
{
	public UISprite			m_showTex;
	public UISprite			m_hideTex;
	/// <summary>
	/// Set per instance in the inspector, for sprites that have no English variant.
	/// </summary>
	[SerializeField] private bool	m_isEnableEn	= true;

	private TweenAlpha		m_showAnim	= null;
	private TweenAlpha		m_hideAnim	= null;

	/*===================================================================*/


	/*===================================================================*/

	// Use this for initialization
	private void Start () {
	}

	// Update is called once per frame
	private void Update () {

	}


	/*===================================================================*/

	public void Set( string _sprName ) {
		string sprName = _sprName;
		if ( CmnConfig.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN && m_isEnableEn ) {
			sprName = _sprName + "En";
		}
		// The old name goes onto the hide sprite before the show sprite is renamed, so the
		// previous label stays visible while it fades.
		m_hideTex.spriteName = m_showTex.spriteName;
		m_showTex.spriteName = sprName;
		// The fade out starts from the show sprite's current alpha, so calling Set in the middle
		// of a fade does not make the old label jump to full opacity.
		SetTweenAlpha( m_hideTex.gameObject, ref m_hideAnim, m_showTex.color.a, 0f, 0.3f, UITweener.Method.Linear );
		SetTweenAlpha( m_showTex.gameObject, ref m_showAnim, 0f, 1f, 0.3f, UITweener.Method.Linear );
	}

	public void Show() {
		// A sprite in the middle of a fade (for example at alpha 0.5) is left alone, so repeated
		// Show calls do not restart the animation.
		if ( m_showTex.alpha < 0.1f ) {
			SetTweenAlpha( m_showTex.gameObject, ref m_showAnim, 0f, 1f, 0.3f, UITweener.Method.Linear );
		}
	}

	public void Hide() {
		// Above 0.99 means fully shown. Anything lower is already hidden or still fading, so Hide
		// does nothing.
		if ( m_showTex.alpha > 0.99f ) {
			SetTweenAlpha( m_showTex.gameObject, ref m_showAnim, 1f, 0f, 0.3f, UITweener.Method.Linear );
		}
	}
}
