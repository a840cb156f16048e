/*
 * Shows a logo over a background each time the object is enabled, then fades both out. The
 * fade-out starts on a key press after a short minimum time, or on its own after a longer wait.
 * The background's fade-out tween calls onFinishTween, which deactivates the object and sets isEnd
 * for a caller to poll.
 */
using UnityEngine;

public class MenuLogo : MenuBase {

	// ロゴの待ち時間.
	readonly float	MIN_TIME = 0.3f;
	readonly float	END_TIME = 4f;
	
	// オブジェクト.
	private	GameObject	m_goLogo;
	private	GameObject	m_goBg;
	
	// アニメーション.
	private	TweenAlpha	m_logoAnim;
	private	TweenAlpha	m_bgAnim;
	
	// フラグ.
	private bool		m_isDecide;
	private bool		m_isEnd;
	
	public bool isEnd {
		get { return m_isEnd; }
	}
	
	void Awake(){
		m_goLogo = transform.SafeFind( "Logo" ).gameObject;
		m_goBg   = transform.SafeFind( "Bg" ).gameObject;
		m_goLogo.SetActive( false );
		m_goBg.SetActive( false );
	}
	
	// Use this for initialization.
	void OnEnable () {
		OnEnableBase();
	
		m_goLogo.SetActive(true);
		m_goBg.SetActive(true);
		
		// ロゴの現れるアニメーション.
		SetTweenAlpha( m_goLogo, ref m_logoAnim, 0f, 1f, 1f, UITweener.Method.EaseIn );
		// The background starts fully opaque and stays that way; only the logo fades in.
		SetTweenAlpha( m_goBg,   ref m_bgAnim,   1f, 1f, 1f, UITweener.Method.EaseIn );
		
		m_isEnd  = false;
		m_isDecide = false;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		UpdateBase();
			
		// キーいずれかの操作.
		if( (Input.anyKeyDown && time > MIN_TIME) || (time > END_TIME) ){
			if( !m_isDecide ){
				SetEnd();
				m_isDecide = true;
			}
		}
	}
	
	// 終了.
	private void SetEnd(){
		// 終了するアニメーション.
		SetTweenAlpha( m_goLogo, ref m_logoAnim, 1f, 0f, 0.8f, UITweener.Method.EaseIn );
		SetTweenAlpha( m_goBg,   ref m_bgAnim,   1f, 0f, 1f, UITweener.Method.EaseIn );
		// Only the background tween reports completion; at 1 s it outlasts the 0.8 s logo fade, so
		// both fades are done when onFinishTween runs.
		EventDelegate.Set( m_bgAnim.onFinished, onFinishTween );
	}

	// 終了アニメーション終了通知.
	public void onFinishTween(){
		CmnBase.SafeDestroy( ref m_logoAnim );
		CmnBase.SafeDestroy( ref m_bgAnim );
		
		gameObject.SetActive( false );
		m_isEnd = true;
	}
}
