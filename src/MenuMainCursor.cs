/*
 * Animates one main-menu cursor between closed, selected, unselected and sub-menu places along
 * local x, scaling it to match each state. The first write to isActive opens it from x 0 and scale
 * 0 after beginDelay. Later writes tween it between the selected and unselected places over
 * MenuMainMenu.ROT_TIME. SetClose returns it to the closed state, so the next write opens it
 * again. While selected, Update spins three effect transforms, and LateUpdate fixes the cursor's
 * world rotation every frame.
 */
using UnityEngine;

public class MenuMainCursor : MenuBase {

	// 画面圏外位置.
	readonly float	CLOSE_POS =  0;
	// カーソルの位置.
	readonly float	ACTIVE_POS   =  203;
	readonly float	PASSIVE_POS  =  235;
	readonly float	SUB_POS      = -190;
	// 拡大率.
	readonly float	ACTIVE_SCALE  = 1;
	readonly float	PASSIVE_SCALE = 1/2f;
	readonly float	SUB_SCALE     = 0.72f;
	
	// 開く時のアニメーション時間.
	readonly float OPEN_TIME = 0.2f;
	
	// エフェクトの回転スピード.
	readonly float EFF1_ROT_SP = -180f;
	readonly float EFF2_ROT_SP =  200f;
	readonly float EFF3_ROT_SP =  -60f;

	/// <summary>
	/// The selection last written through isActive; it picks the targets in SetOpen and SetMove and
	/// decides whether the effects spin.
	/// </summary>
	private bool			m_isActive; 
	/// <summary>
	/// Set by SetOpen and cleared by SetClose; it chooses between opening and moving when isActive
	/// is written, and it is what the isActive getter returns.
	/// </summary>
	private bool			m_isBegin;
	private	TweenScale		m_scaleAnim;
	private	TweenPosition	m_posAnim;
	
	// 選択状態.
	private	GameObject		m_goEffRoot;	// 選択時エフェクトのルート.
	private Transform		m_trEff1;		// 選択時エフェクト.
	private Transform		m_trEff2;		// 選択時エフェクト.
	private Transform		m_trEff3;		// 選択時エフェクト.
	
	// サブメニュー状態.
	private	GameObject		m_goEffSub;		// サブメニュー表示のエフェクト.
	
	/// <summary>
	/// Delay applied to both tweens by SetOpen and SetClose, so it has to be set before those run.
	/// </summary>
	private	float			m_beginDelay;	// 開始ディレイ.
	
	//-------------------------------------------------
	//	アクセッサ.
	//-------------------------------------------------
	public bool isActive {
		get { return m_isBegin;}
		set { m_isActive = value;
			  if( !m_isBegin ) SetOpen();
			  else			   SetMove(); }
	}
	
	public float beginDelay {
		set { m_beginDelay = value; }
	}

	//-------------------------------------------------
	// Awake.
	//-------------------------------------------------
	void Awake(){
		m_goEffRoot = transform.SafeFind( "MenuMainEffActive" ).gameObject;
		m_goEffRoot.SetActive(false);
		m_trEff1    = m_goEffRoot.transform.SafeFind( "EffActive1" );
		m_trEff2    = m_goEffRoot.transform.SafeFind( "EffActive2" );
		m_trEff3    = m_goEffRoot.transform.SafeFind( "EffActive3" );
		
		m_goEffSub  = transform.SafeFind( "MenuMainSubEff" ).gameObject;
		m_goEffSub.SetActive( false );
	}
	
	void Update(){
		if( m_isActive && m_trEff1 != null ){
			float deltaTime = GetDeltaTime();
			// Speeds are in degrees per second, scaled by the frame delta; for example, EffActive1
			// turns -180 degrees, half a turn, each second.
			m_trEff1.Rotate( 0, 0, EFF1_ROT_SP*deltaTime );
			m_trEff2.Rotate( 0, 0, EFF2_ROT_SP*deltaTime );
			m_trEff3.Rotate( 0, 0, EFF3_ROT_SP*deltaTime );
		}
	}
	
	void LateUpdate(){
		SetRotateFreeze();
	}
	
	//-------------------------------------------------
	//	親の向きに影響されなくする.
	//-------------------------------------------------
	private void SetRotateFreeze(){
		// LookAt toward a point 100 units along world +Z, with the default world up, leaves the
		// cursor at identity world rotation whatever its parent's rotation; LateUpdate applies
		// this after Update code has run.
		Vector3 pos = this.transform.position;
		pos.z += 100;
		this.transform.LookAt( pos );
	}
	
	//-------------------------------------------------
	//	移動用.
	//-------------------------------------------------
	private void SetMove(){
		// 選択状態.
		if( m_isActive ){
			SetTweenPosition( this.gameObject, ref m_posAnim, this.gameObject.transform.localPosition, new Vector3(ACTIVE_POS, 0, 0), MenuMainMenu.ROT_TIME, UITweener.Method.Linear );
			SetTweenScale(    this.gameObject, ref m_scaleAnim, this.gameObject.transform.localScale.x, ACTIVE_SCALE, MenuMainMenu.ROT_TIME, UITweener.Method.Linear );
			m_goEffRoot.SetActive( true );
		// 非選択状態.
		}else{
			SetTweenPosition( this.gameObject, ref m_posAnim, this.gameObject.transform.localPosition, new Vector3(PASSIVE_POS, 0, 0), MenuMainMenu.ROT_TIME, UITweener.Method.Linear );
			SetTweenScale(    this.gameObject, ref m_scaleAnim, this.gameObject.transform.localScale.x, PASSIVE_SCALE, MenuMainMenu.ROT_TIME, UITweener.Method.Linear );
			m_goEffRoot.SetActive( false );
		}
	}
	
	//-------------------------------------------------
	//	Open/Close用.
	//-------------------------------------------------
	private void SetOpen(){
		// 選択状態.
		if( m_isActive ){
			// Opening always starts at x 0 and scale 0, reaching x 203 at full size or x 235 at
			// half size within 0.2 s.
			SetTweenPosition( this.gameObject, ref m_posAnim, new Vector3(CLOSE_POS, 0, 0), new Vector3(ACTIVE_POS, 0, 0), OPEN_TIME, UITweener.Method.Linear );
			SetTweenScale(    this.gameObject, ref m_scaleAnim, 0f, ACTIVE_SCALE, OPEN_TIME, UITweener.Method.Linear );
			m_goEffRoot.SetActive(true);
			m_goEffSub.SetActive( false );
		// 非選択状態.
		}else{
			SetTweenPosition( this.gameObject, ref m_posAnim, new Vector3(CLOSE_POS, 0, 0), new Vector3(PASSIVE_POS, 0, 0), OPEN_TIME, UITweener.Method.Linear );
			SetTweenScale(    this.gameObject, ref m_scaleAnim, 0f, PASSIVE_SCALE, OPEN_TIME, UITweener.Method.Linear );
			m_goEffRoot.SetActive( false );
			m_goEffSub.SetActive( false );
		}
		// Both tweens wait beginDelay, so cursors given increasing delays open one after another.
		m_posAnim.delay   = m_beginDelay;
		m_scaleAnim.delay = m_beginDelay;
		m_isBegin = true;
	}

	public void SetClose() {
		SetTweenPosition( this.gameObject, ref m_posAnim,   new Vector3(CLOSE_POS, 0, 0),  OPEN_TIME, UITweener.Method.Linear );
		SetTweenScale(    this.gameObject, ref m_scaleAnim, 0f, OPEN_TIME, UITweener.Method.Linear );
		m_goEffRoot.SetActive( false );
		m_goEffSub.SetActive( false );
		m_posAnim.delay   = m_beginDelay;
		m_scaleAnim.delay = m_beginDelay;
		
		// Cleared so that the next isActive write calls SetOpen instead of SetMove.
		m_isBegin = false;
	}
	
	// しばらく非表示用 .
	public void SetSubMode() {
		// Moves to x -190 at scale 0.72 and shows the sub-menu effect; m_isBegin stays set, so a
		// later isActive write moves the cursor back with SetMove.
		SetTweenPosition( this.gameObject, ref m_posAnim,   new Vector3(SUB_POS, 0, 0),  OPEN_TIME, UITweener.Method.Linear );
		SetTweenScale(    this.gameObject, ref m_scaleAnim, SUB_SCALE, OPEN_TIME, UITweener.Method.Linear );
		m_goEffRoot.SetActive( false );
		m_goEffSub.SetActive( true );
	}
}
