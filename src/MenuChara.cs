/*
 * Slides the character art in from a fixed off-screen offset while fading it in, and slides it
 * back while fading it out. The resting position captured in Awake is the target for showing, so
 * Awake has to run before SetShow.
 */
using UnityEngine;

/*===================================================================*/
/*!
	@brief メニュー キャラ背景クラス
*/
/*===================================================================*/
public class MenuChara : MenuBase
{
	public UITexture	m_tex;

	/*===================================================================*/

	private readonly Vector3 HIDE_POS	= new Vector3( 740f, 0, 0f );
	/// <summary>
	/// Duration in seconds of both the fade and the slide.
	/// </summary>
	private readonly float ANIM_TIME	= 0.3f;

	private Vector3			m_showPos;
	private bool			m_isShow	= false;

	private TweenAlpha		m_alphaAnim	= null;
	private TweenPosition	m_posAnim	= null;


	/*===================================================================*/

	private void Awake() {
		m_showPos = transform.localPosition;
	}

	public void SetTex( string _texName ) {
		m_tex.mainTexture = Resources.Load<Texture>( "Textures/Menu/" + _texName );
		// The art starts inactive, and SetShow is what activates it.
		gameObject.SetActive( false );
	}

	public void SetShow() {
		gameObject.SetActive( true );
		SetTweenAlpha( gameObject, ref m_alphaAnim, 0f, 1f, ANIM_TIME, UITweener.Method.EaseOut );
		SetTweenPosition( gameObject, ref m_posAnim, HIDE_POS, m_showPos, ANIM_TIME, UITweener.Method.EaseOut );
		m_isShow = true;
	}

	public void SetHide() {
		// Hiding is skipped unless the art is currently shown. After the fade out, the object
		// stays active with alpha at 0.
		if ( m_isShow == false ) {
			return;
		}
		SetTweenAlpha( gameObject, ref m_alphaAnim, 1f, 0f, ANIM_TIME, UITweener.Method.EaseOut );
		// Uses the overload that starts from the current position, so a hide during the show slide
		// starts from wherever the art has reached.
		SetTweenPosition( gameObject, ref m_posAnim, HIDE_POS, ANIM_TIME, UITweener.Method.EaseOut );
		m_isShow = false;
	}
}
