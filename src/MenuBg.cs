/*
 * Manages the menu background panel. Awake picks a random character art and logo, SetBegin and
 * SetEnd open and close the root, and changes to the info and title sprites are forwarded to two
 * MenuInfo children. isEnd becomes true only after SetEnd has run and the root's close animation
 * has stopped playing.
 */
using UnityEngine;
using System.Collections.Generic;	/** List	*/

/*===================================================================*/
/*!
	@brief	メニュー共通クラス
*/
/*===================================================================*/
public class MenuBg : CmnBase
{
	public GameObject	m_goRoot;
	public MenuChara	m_chara;
	public UITexture	m_iconTex;
	public MenuInfo		m_menuInfo;
	public MenuInfo		m_menuTitle;

	public bool isBegin { get { return m_goRoot.activeSelf; } }
	/// <summary>
	/// Requires an Animation component on m_goRoot.
	/// </summary>
	public bool isEnd { get { return m_isEnd && ! m_goRoot.GetComponent< Animation >().isPlaying; } }

	private bool			m_isEnd		= false;

	/*===================================================================*/

	private void Awake() {
		// The integer overload of Random.Range excludes its maximum, so the index covers every
		// table entry.
		int chara = Random.Range( 0, MenuCharaTbl.Tbl.Length );
		m_chara.SetTex( MenuCharaTbl.Tbl[ chara ].tex );
		m_iconTex.mainTexture = Resources.Load<Texture>( "Textures/Menu/" + MenuCharaTbl.Tbl[ chara ].logo );
	}

	private void OnDisable() {
		// Deactivating the root on disable makes isBegin read false again, so a later SetBegin
		// reopens the panel.
		m_goRoot.SetActive( false );
	}

	public void SetBegin() {
		if ( m_goRoot.activeSelf == true ) {
			return;
		}
		m_goRoot.SetActive( true );
		m_chara.SetShow();
	}

	public void SetEnd() {
		// m_isEnd is set only here, so the close animation plays at most once per instance.
		if ( m_isEnd == true ) {
			return;
		}

		m_isEnd = true;
		m_goRoot.GetComponent< Animation >().Play( "MenuBgClose" );
		m_chara.SetHide();
	}

	public void SetInfo( string _sprName ) {
		m_menuInfo.Set( _sprName );
	}

	public void ShowInfo() {
		m_menuInfo.Show();
	}

	public void HideInfo() {
		m_menuInfo.Hide();
	}

	public void SetTitle( string _sprName ) {
		m_menuTitle.Set( _sprName );
	}
}
