/*
 * Builds a vertical loop of seven sub-menu cursors from a prefab and scrolls it with joystick up
 * and down. Each cursor has a location from -3 to 3 around the centre. GetType turns location plus
 * m_subMenuCursor into a sprite index, wrapped into the current table entry's item count, so the
 * list loops without end. SetOpen creates the cursors once in Start, and UpdateSubMenu then moves
 * the selection and re-targets every cursor.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuLoopDebug : MenuBase {

	public Transform	m_trSubRoot;
	
	private int			m_mainMenuCursor;
	public int			m_subMenuCursor;
	
	// Prefabから生成したUI(カーソル含む).
	public GameObject	m_subCursorPrefab;
	
	// サブメニューカーソル.
	private List<MenuSubCursor>	m_subCursorList;
	
	// サブメニューカーソル数.
	readonly int	SUB_CURSOR_MAX    = 7;			// 必ず奇数.
	/// <summary>
	/// Must equal (SUB_CURSOR_MAX - 1) / 2, so that locations run symmetrically from -3 to 3.
	/// </summary>
	readonly int	SUB_CURSOR_CENTER = 3;			// ちょうど真ん中のインデックス.
	readonly float  SUB_CURSOR_DELAY  = 0.03f;		// サブメニューが出るディレイ時間.
	
	void Awake () {
		m_subCursorList = new List<MenuSubCursor>();
	}
	
	void OnEnable () {
		m_subMenuCursor = 0;
	}

	// Use this for initialization.
	void Start () {
		SetOpen();
	}
	
	// Update is called once per frame.
	void Update () {
		UpdateSubMenu();
	}
	
	//--------------------------------------------------------
	//	Open/Close.
	//--------------------------------------------------------
	// Open.
	private void SetOpen(){
	
		// サブメニューのリストアップ.
		// メインメニューが選択されたら.
		m_subMenuCursor = 0;
		for( int i=0; i<SUB_CURSOR_MAX; i++ ){
			// 表示の場所.
			int loc  = i - SUB_CURSOR_CENTER;
			// With m_subMenuCursor at 0, location loc shows item loc wrapped into range, so the
			// top cursor shows the item three places before the first.
			int type = GetType(loc);

			// サブメニューのUI.
			AddSubCursor( MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprNames[type], loc, (i==SUB_CURSOR_CENTER) );
		}
		
		Log.Info("Open.");
	}
	
	private void UpdateSubMenu() {
		int		speed = 0;
		int		max   = MenuSubTbl.subMenuTbl[m_mainMenuCursor].max;
	
		updateJoystickKey();

		// ↑キー.
		if( getPressJoystickKeyUp() ){
			m_subMenuCursor--;
			speed = -1;
		}
		
		// サブメニューが上端に来たら一番下へ.
		if( m_subMenuCursor < 0 ){
			// Up from the first item wraps to the last; down from the last wraps to the first.
			m_subMenuCursor = max - 1;
		}

		// ↓キー.
		if( getPressJoystickKeyDown() ){
			m_subMenuCursor++;
			speed = 1;
		}
		
		// サブメニューが下端に来たら一番上へ.
		if( m_subMenuCursor >= max ){
			m_subMenuCursor = 0;
		}
		
		// 矢印キー入力でアニメーション.
		if( speed != 0 ){
			// Each cursor gets the sprite for location loc - speed and both locations, so the
			// strip can animate one step in the pressed direction.
			for( int i=0; i<m_subCursorList.Count; i++ ){
				int loc  = i - SUB_CURSOR_CENTER;
				int type = GetType( loc - speed );
				m_subCursorList[i].SetMove( MenuSubTbl.subMenuTbl[m_mainMenuCursor].sprNames[type], loc, loc-speed, (i==SUB_CURSOR_CENTER) );
			}
		}
		
		// キャンセル.
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) ){
		}
		// 決定.
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) ){
		}
	}
	
	//--------------------------------------------------------
	//	サブメニュー.
	//--------------------------------------------------------
	// Cusor追加.
	private void AddSubCursor( string _name, int _locY, bool _isActice ){
		// Prefabから生成はMenuSubCursor.cs参照.
		GameObject obj = (GameObject)Instantiate( m_subCursorPrefab );
		MenuSubCursor subCursor = obj.transform.GetSafeComponent<MenuSubCursor>();
		subCursor.transform.parent = m_trSubRoot;
		
		// 生成時点ではOpen.
		subCursor.SetOpen( _name, _locY, _isActice, m_subCursorList.Count*SUB_CURSOR_DELAY );
		m_subCursorList.Add( subCursor );
	}

	// loc値からリスト配置のロケーション値を出す.
	private int GetType( int _loc ){
		// 要素数分かならずスライドする.
		int max = MenuSubTbl.subMenuTbl[m_mainMenuCursor].max;
		// With max 5 and cursor 0, loc -3 gives -3, which wraps to 2, and loc 3 stays 3. Both
		// loops assume max is at least 1.
		int type = _loc + m_subMenuCursor;
		while(type < 0) type += max;
		for( ; type >= max; type-=max){}
		return type;
	}
}
