//------------------------------------------------
//
// MenuOptCursor.cs
// オプションのカーソル
//
//------------------------------------------------
using UnityEngine;
using System.Collections.Generic;

public class MenuOptCursor : MenuBase
{
	/// <summary>
	/// Frame sprite swapped on activation; for the return button it is the only sprite swapped.
	/// </summary>
	public UISprite m_frame;//ON,OFF
	public UISprite m_title;//タイトル
	public UISprite m_item;//項目
	public UISprite m_arrowR;//右ボタン
	public UISprite m_arrowL;//左ボタン

	readonly string SPR_CURSOR_ON = "MenuOptCursorOn";							//カーソル
	readonly string SPR_CURSOR_OFF = "MenuOptCursorOff";						//カーソル
	readonly string SPR_ARROW_R_ON = "MenuOptArrowRightOn";					//右矢印
	readonly string SPR_ARROW_R_OFF = "MenuOptArrowRightOff";					//右矢印
	readonly string SPR_ARROW_L_ON = "MenuOptArrowLeftOn";						//左矢印
	readonly string SPR_ARROW_L_OFF = "MenuOptArrowLeftOff";					//左矢印

	readonly string ARROW_R_ANIM = "MenuOptArrowR";			//右矢印のアニメ
	readonly string ARROW_L_ANIM = "MenuOptArrowL";			//左矢印のアニメ
	readonly Color TITLE_COLOR_ON = new Color(1,1,1);			//タイトルの色
	/// <summary>
	/// Inactive rows dim the title to this grey; active rows use white.
	/// </summary>
	readonly Color TITLE_COLOR_OFF = new Color(0.3019608f,0.3019608f,0.3019608f);			//タイトルの色

	readonly string SPR_RETURN_ON = "MenuOptReturnOn";				//戻るボタン
	readonly string SPR_RETURN_OFF = "MenuOptReturnOff";			//戻るボタン

	/// <summary>
	/// Rows stack downward by 72 units per index, so the row at index 2 sits at y = -144.
	/// </summary>
	readonly float CURSOR_SPAN = -72;
	readonly float OPEN_TIME = 0.1f;

	bool					m_isActive;				//アクティブか
	/// <summary>
	/// Copy of the row's choices; stays null for the return button, which makes Update and
	/// UpdateKeyDirect do nothing.
	/// </summary>
	List<MenuOptTbl.Item> 	m_itemList;				//項目のテーブル
	int						m_itemCursor;			//現在の項目
	TweenScale				m_scaleAnim;			//表示拡大アニメ
	float 					m_delay;				//表示ディレイ

	//-------------------------------
	//アクティブか
	//-------------------------------
	public bool active
	{
		set { SetActive( value ); }
	}

	//-------------------------------
	//項目の値
	//-------------------------------
	public int itemValue
	{
		get
		{
			// Returns the chosen item's stored value, not its index.
			return m_itemList[m_itemCursor].value;
		}

		set
		{
			// Linear search for the item with this value; with no match the selection is kept, and
			// with duplicates the last match wins, as the loop does not stop.
			for( int i = 0; i < m_itemList.Count; i++ )
			{
				if( m_itemList[i].value == value )
				{
					m_itemCursor = i;
					SetItem();
				}
			}
		}
	}

	//-------------------------------
	//アクティブにセット
	//-------------------------------
	public void SetActive( bool _isActive )
	{
		// Repeated calls with the same state return early, so the arrow animations are not
		// restarted.
		if( m_isActive==_isActive )return;
		m_isActive = _isActive;

		// A null m_title marks the return button; only its frame sprite changes.
		if( m_title==null )//戻るボタン
		{
			if( m_isActive )//ON
			{
				m_frame.spriteName = SPR_RETURN_ON;
			}
			else
			{
				m_frame.spriteName = SPR_RETURN_OFF;
			}
		}
		else
		{
			if( m_isActive )//ON
			{
				m_frame.spriteName = SPR_CURSOR_ON;
				m_arrowR.spriteName = SPR_ARROW_R_ON;
				m_arrowL.spriteName = SPR_ARROW_L_ON;
				m_title.color = TITLE_COLOR_ON;
				
				//アニメ開始
				m_arrowR.gameObject.GetComponent<Animation>().Play( ARROW_R_ANIM );
				m_arrowL.gameObject.GetComponent<Animation>().Play( ARROW_L_ANIM );
			}
			else//OFF
			{
				m_frame.spriteName = SPR_CURSOR_OFF;
				m_arrowR.spriteName = SPR_ARROW_R_OFF;
				m_arrowL.spriteName = SPR_ARROW_L_OFF;
				m_title.color = TITLE_COLOR_OFF;
				
				//アニメ停止
				m_arrowR.gameObject.GetComponent<Animation>().Stop();
				m_arrowL.gameObject.GetComponent<Animation>().Stop();
			}
		}
	}

	//-------------------------------
	//オープン
	//-------------------------------
	public void SetOpen( string _title, MenuOptTbl.Item[] _items, int _locY, bool _isAct, float _delay )
	{
		// The return button has no title sprite, so the title is skipped.
		if( m_title!=null )
		{
			m_title.spriteName = _title;				//項目のスプライト名セット
		}

		if( _items!=null )
		{
			// Items are copied into a new list and shown at the current m_itemCursor.
			m_itemList = new List<MenuOptTbl.Item>();;					//項目のテーブルセット
			for( int i = 0; i < _items.Length; i++ )
			{
				m_itemList.Add( _items[i] );
			}
			SetItem();
		}

		float y = _locY * CURSOR_SPAN;
		transform.localPosition = new Vector3( 0, y, 0 );

		//開くアニメーション
		SetTweenScale( this.gameObject, ref m_scaleAnim, 0, 1, OPEN_TIME, UITweener.Method.EaseInOut );
		// The row scales from 0 to 1 over 0.1 seconds after the staggered delay the caller passes.
		m_scaleAnim.delay = _delay;


		SetHorizontal();

		gameObject.SetActive( true );
	}

	//-------------------------------
	//閉じる
	//-------------------------------
	public void SetClose( float _delay )
	{
		// Scales the row down after _delay; when the tween finishes, OnFinishAnim destroys the
		// row, so a closed row cannot be reopened.
		SetTweenScale( this.gameObject, ref m_scaleAnim, 0, OPEN_TIME, UITweener.Method.EaseInOut );
		m_scaleAnim.delay = _delay;
		EventDelegate.Set( m_scaleAnim.onFinished, OnFinishAnim );
	}

	//-------------------------------
	//閉じるアニメーション終了
	//-------------------------------
	public void OnFinishAnim()
	{
		Destroy( this.gameObject );
	}

	//-------------------------------
	//項目をセットする
	//-------------------------------
	private void SetItem()
	{
		m_item.spriteName = m_itemList[m_itemCursor].name;
	}

	//-------------------------------
	//更新
	//-------------------------------
	void Update()
	{
		// Only the active row with a list reads left and right input.
		if( m_isActive==false )return;
		if( m_itemList==null )return;

		int itemCursor = m_itemCursor;
		// UpdateMenu, from MenuBase, moves the index within the item count; a change refreshes the
		// sprite and gives feedback.
		UpdateMenu( ref m_itemCursor, m_itemList.Count );

		if( m_itemCursor!=itemCursor )
		{
			SetItem();
			// On the voice-volume row a random voice clip plays on the voice channel so the new
			// level can be heard; other rows play a sound effect.
			if( m_title.spriteName.CompareTo( "MenuOptStrTitleVOICEVOLUME" )==0 )
			{
				int r = UnityEngine.Random.Range( 0, SoundTbl.OPT_TBL.Length );
				SoundManager.GetInstance().Play( "OPT_VOLUME", SoundTbl.VOL_VOICE, SoundTbl.OPT_TBL[r] );
			}
			else
			{
				SoundManager.GetInstance().PlaySe("se_serial_cansel_01");
			}
		}
	}

	//-------------------------------
	//直接キー入力での入力
	//-------------------------------
	public void UpdateKeyDirect()
	{
		if( m_isActive==false )return;
		if( m_itemList==null )return;
		// Rows with one item or none ignore direct keys.
		if( m_itemList.Count<=1 )return;

		for( int i = 0; i < MenuOptTbl.joystickTbl.Length; i++ )
		{
			// The first key in joystickTbl pressed this frame selects the item at the same index.
			if( Input.GetKeyDown( MenuOptTbl.joystickTbl[i] ) )
			{
				m_itemCursor = i;
				SetItem();
				SoundManager.GetInstance().PlaySe("se_serial_cansel_01");
				break;
			}
		}
	}

}
