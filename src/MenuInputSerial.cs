/*
 * Runs the serial-code activation screen as a step machine driven from Update. It loads a saved
 * 16-character code, lets the player type one if the saved code is shorter, and posts it to an
 * authentication server. Depending on the result it saves the code, counts a failure toward local
 * mode, or sends the player back to typing. Each step has entry actions that run once when m_step
 * differs from m_stepHis, followed by per-frame logic in the second switch. The RequestServer
 * coroutine and the timeout check both move m_step, and the shared CmnWindow dialog gates leaving
 * SUCCESS, ERROR and INVALID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuInputSerial : CmnBase {
	
	// STEP.
	private enum STEP {
		NO,
		INIT,
		INPUT,
		WAIT_RES,
		SUCCESS,
		ERROR,
		INVALID,
		END,
		MAX
	}
	
	// 文字入力表示パーツ.
	public GameObject	m_goFrame;
	/// <summary>
	/// One label per group of SERIAL_CODE_SPLIT characters; SetLabel writes entries 0 to 3, so the
	/// list needs at least SERIAL_CODE_MAX / SERIAL_CODE_SPLIT entries.
	/// </summary>
	public List<UILabel>  m_labelList;
	public GameObject	m_goBtn;
	public GameObject	m_goConnect;
	
	readonly int		SERIAL_CODE_SPLIT = 4;		// 文字入力区切り数.
	readonly int		SERIAL_CODE_MAX   = 16;		// 文字入力最大数.
	/// <summary>
	/// Half-period of the cursor blink in real seconds: m_isBring flips every 0.5 s, so the cursor
	/// shows for 0.5 s and hides for 0.5 s.
	/// </summary>
	readonly float		BRING_SPAN = 0.5f;
	
	/// <summary>
	/// The typed or loaded code; UpdateInput never lets it grow past SERIAL_CODE_MAX characters,
	/// and RequestServer requires exactly that many.
	/// </summary>
	private string			m_serial;
	
	// キーボード入力の文字.
	private class KEY_DATA {
		public string key;
		public string value;
		
		public KEY_DATA( string _key, string _value ){
			key = _key;
			value = _value;
		}
	}
	
	/// <summary>
	/// Pairs of Unity key name and the character that key appends, filled once in Awake.
	/// </summary>
	private List<KEY_DATA>		m_keyList;
	/// <summary>
	/// Deadline for the next blink toggle, compared with Time.realtimeSinceStartup, which is not
	/// affected by the time scale.
	/// </summary>
	private float				m_bringTime;
	private bool				m_isBring;

	public string serial {
		get { return m_serial; }
	}
	
	// STEP.
	private STEP m_step;
	/// <summary>
	/// Starts as NO, the enum default, so it differs from the initial INIT and the INIT entry
	/// action runs on the first Update.
	/// </summary>
	private STEP m_stepHis;
	private float m_stepTime;
	
	/// <summary>
	/// True only once END is reached and the frame is either hidden (a saved full-length code never
	/// opens it) or has finished its close animation.
	/// </summary>
	public bool isEnd {
		get { return (m_step == STEP.END) && 
					 (!m_goFrame.activeSelf || !m_goFrame.GetComponent<Animation>().isPlaying); 
		}
	}
	
	// シリアル認証.
	readonly string	SERIAL_SERVER_URL = System.Environment.GetEnvironmentVariable( "SERIAL_SERVER_URL" ) ?? "https://serial-auth.example/api/is/auth.php";
	readonly float	TIME_OUT = 30f;
	/// <summary>
	/// Reset to zero when RequestServer starts and advanced each frame in WAIT_RES until it exceeds
	/// TIME_OUT.
	/// </summary>
	private float	m_requestTime;	// リクエスト経過時間.

	void Awake() {
		// キーボード文字列リストの生成.
		m_keyList = new List<KEY_DATA>();
		// Letter keys a to z map to capitals A to Z, so a typed code is stored in upper case.
		GenerateKey( 'a', 'A', 26 );
		GenerateKey( '0', '0', 10 );
		// Bracketed names such as "[0]" are Unity's keypad keys; they append the same digits as
		// the top-row keys.
		GenerateKey( '0', '0', 10, "[", "]" );

		// 初期化.
		m_serial = string.Empty;
		m_step   = STEP.INIT;

		// All parts start hidden: INPUT shows the frame, SetLabel toggles the button and WAIT_RES
		// shows the connecting display.
		m_goFrame.SetActive( false );
		m_goBtn.SetActive( false );
		m_goConnect.SetActive( false );
	}
	
	void Update() {
	
		// Stepが変更された.
		if( m_step != m_stepHis ){
			// Entry actions run on the first Update after m_step changes, before that step's
			// per-frame logic in the same frame.
			switch( m_step ){
			case STEP.INIT:
				// 文字をセーブファイルから読み込む.
				m_serial = MonoSingleton<CmnConfig>.GetInstance().playerSetting.serial;
				break;
			case STEP.INPUT:
				// フレーム表示.
				m_goFrame.SetActive( true );
				m_goFrame.GetComponent<Animation>().Play( "MenuFrameScaleYOpen" );
				break;
			case STEP.WAIT_RES:
				// 認証画面表示
				m_goBtn.SetActive( false );
				m_goConnect.SetActive( true );

				// Started only here, so each entry into WAIT_RES sends one request.
				StartCoroutine( RequestServer() );
				break;
			case STEP.SUCCESS:
				// 文字をセーブデータに保存.
				MonoSingleton<CmnConfig>.GetInstance().playerSetting.serial = m_serial;
				break;
			// Each failure to reach the server raises this counter; a later accepted code resets
			// it to zero in RequestServer.
			case STEP.ERROR:
				// LocalMode.
				MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode++;
				Log.Info("LocalMode :"+MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode);
				break;
			// Every route off this screen ends here: the frame closes if it was opened, and the
			// config is written, including any serial or counter changed above.
			case STEP.END:
				// フレームの縮小.
				if( m_goFrame.activeSelf ){
					m_goFrame.GetComponent<Animation>().Play( "MenuFrameScaleYClose" );
				}
				// 保存.
				MonoSingleton<CmnConfig>.GetInstance().Save();
				break;
			}
			// Because the history is taken here, a step set later in this frame, or by the
			// coroutine, gets its entry action on the next frame.
			m_stepHis  = m_step;
			m_stepTime = 0f;
		}
	
		// Step.
		switch( m_step ){
		// A saved code of full length skips typing and is sent straight to the server with the
		// frame still hidden; anything shorter, including an empty save, opens the input frame.
		case STEP.INIT:
			// 入力画面に移動.
			if( m_serial.Length == SERIAL_CODE_MAX ){
				m_step = STEP.WAIT_RES;
			}else{
				m_step = STEP.INPUT;
			}
			break;
		case STEP.INPUT:
			// 文字入力.
			UpdateInput();
			break;
		case STEP.WAIT_RES:
			// リクエスト.
			m_requestTime += CmnBase.GetDeltaTime();
			// Leaves WAIT_RES once more than 30 seconds of GetDeltaTime have added up without the
			// coroutine having changed the step.
			if( m_requestTime > TIME_OUT ){
				// 接続不可能.
				m_goConnect.SetActive( false );
				MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_ERROR_CONNECT );
				m_step = STEP.ERROR;
			}
			break;
		case STEP.SUCCESS:
			// Waits for the player to dismiss the success dialog opened by RequestServer.
			if( !MonoSingleton<CmnWindow>.GetInstance().isOpen ){
				m_step = STEP.END;
			}
			break;
		case STEP.ERROR:
			// The limit counts as passed only when the counter is strictly greater; for example,
			// with a limit of 3, the fourth failure since the last success forces the code to be
			// entered again.
			if( !MonoSingleton<CmnWindow>.GetInstance().isOpen ){
				// リミットを超えた.
				if( MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode > CmnConfig.LOCAL_MODE_MAX ){
					MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_ERROR_NEED_TO_ACTIVATE );
					m_step = STEP.INVALID;
				// リミット内.
				}else{
					m_step = STEP.END;
				}
			}
			break;
		case STEP.INVALID:
			// After the dialog closes, the code is cleared and typing starts over; the INPUT entry
			// action replays the frame's open animation.
			if( !MonoSingleton<CmnWindow>.GetInstance().isOpen ){
				m_step = STEP.INPUT;
				m_serial = string.Empty;
			}
			break;
		case STEP.END:
			break;
		}
		m_stepTime += CmnBase.GetDeltaTime();
	}
	
	// 文字入力.
	private void UpdateInput(){
		// キー入力が有効.
		for( int i=0; i<m_keyList.Count; i++ ){
			// Several keys pressed in one frame each append a character, but the length is
			// rechecked for every key, so the code never exceeds SERIAL_CODE_MAX.
			if( Input.GetKeyDown(m_keyList[i].key) && m_serial.Length < SERIAL_CODE_MAX ){
				m_serial += m_keyList[i].value;
				
				// SE再生.
				SoundManager.GetInstance().PlaySe( "se_serial_input_01", 0f );
			}
		}
		// Delete.
		if( Input.GetKeyDown("backspace") || Input.GetKeyDown("delete") ){
			// Drops the last character; on an empty code the key is ignored and no sound plays.
			if( m_serial.Length > 0 ){
				m_serial = m_serial.Substring(0, m_serial.Length-1);
				
				// SE再生.
				SoundManager.GetInstance().PlaySe( "se_serial_cansel_01", 0f );
			}
		}

		// Enter.
		if( m_serial.Length == SERIAL_CODE_MAX && CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE) ){
			// Submission is accepted only for a complete code; the WAIT_RES entry action sends it
			// on the next frame.
			m_step = STEP.WAIT_RES;
			// SE再生.
			SoundManager.GetInstance().PlaySe( "se_serial_enter_02", 0f );
		}

		// ラベル反映.
		SetLabel();
		
		// カーソルの点滅.
		if( m_bringTime < Time.realtimeSinceStartup ){
			// When the deadline passes, it schedules the next flip BRING_SPAN later and toggles
			// the cursor.
			m_bringTime = Time.realtimeSinceStartup + BRING_SPAN;			
			m_isBring = !m_isBring;
		}
	}
	
	// キー生成.
	private void GenerateKey( char _key, char _value, int _num, string _keyHead="", string _keyFoot="" ) {
		// Builds _num entries by adding i to both character codes; for example, _key 'a', _value
		// 'A' and i 2 give key "c" and value "C". _keyHead and _keyFoot wrap only the key name,
		// never the appended value.
		for( int i=0; i<_num; i++ ){
			// キー.
			int keyVal = (int)_key;
			keyVal += i;

			// キー(カッコ付)
			string keyKakko = _keyHead + ((char)keyVal).ToString() + _keyFoot;

			// 文字.
			int valueVal = (int)_value;
			valueVal += i;
			string value = ((char)valueVal).ToString();
			
			// 追加.
			m_keyList.Add( new KEY_DATA(keyKakko,value) );
		}
	}
	
	// Labelの設定 .
	private void SetLabel() {
	
		// ラベルは4文字区切り.
		int split = SERIAL_CODE_MAX / SERIAL_CODE_SPLIT;
		// Label i shows characters 4i to 4i+3. For a 6-character code, label 0 gets four
		// characters, label 1 gets the last two plus "|" while m_isBring is set, and labels 2 and
		// 3 are empty. At length 8, label 2 gets zero characters and so shows only the cursor; at
		// 16, every group is full and no cursor is drawn.
		for( int i=0; i<split; i++ ){
			// 文字がある.
			if( m_serial.Length >= SERIAL_CODE_SPLIT*i ){
				int start = SERIAL_CODE_SPLIT * i;
				int num = SERIAL_CODE_SPLIT;
				if( SERIAL_CODE_SPLIT > m_serial.Length - SERIAL_CODE_SPLIT * i ){
					num = m_serial.Length - SERIAL_CODE_SPLIT * i;
				}
				// 文字.
				m_labelList[i].text = m_serial.Substring( start, num );
				// 点滅カーソル.
				if( (num < SERIAL_CODE_SPLIT) && (m_isBring) ){
					m_labelList[i].text += "|";
				}
			// 文字がない.
			}else{
				m_labelList[i].text = string.Empty;
			}
		}
		
		// 確定ボタン表示.
		if( m_serial.Length == SERIAL_CODE_MAX ){
			// The confirm button is visible exactly while the code is full, matching the Enter
			// condition in UpdateInput.
			if( !m_goBtn.activeSelf ) m_goBtn.SetActive( true );
		}else{
			if( m_goBtn.activeSelf ) m_goBtn.SetActive( false );
		}
	}
	
	//----------------------------------------------------
	//	シリアルサーバーに認証リクエスト.
	//----------------------------------------------------
	private IEnumerator RequestServer(){
		Log.Info("Request Serial Server");
		// Guards the four Substring calls below, each of which needs a full group of four
		// characters.
		Assert( m_serial.Length == SERIAL_CODE_MAX, "Serial is not complete. Length: " + m_serial.Length );
		m_requestTime = 0f;

		// パラメータの生成.
		WWWForm form = new WWWForm();
		// The device identifier is sent alongside the code in field pkun.
		form.AddField( "pkun", SystemInfo.deviceUniqueIdentifier );
		Log.Info("pkun :" + SystemInfo.deviceUniqueIdentifier);

		int splitNum = SERIAL_CODE_MAX / SERIAL_CODE_SPLIT;
		for( int i=0; i<splitNum; i++ ){
			// Sends the code as fields pksl1 to pksl4 of four characters each, in order; the log
			// masks their contents.
			form.AddField( "pksl"+(i+1), m_serial.Substring( SERIAL_CODE_SPLIT*i, SERIAL_CODE_SPLIT ) );
			Log.Info( "pksl" + (i+1) + ": ****" );
		}
		
		// 送信.
		var www = UnityEngine.Networking.UnityWebRequest.Post( SERIAL_SERVER_URL, form );
		yield return www.SendWebRequest();
		
		// 接続不可能.
		m_goConnect.SetActive( false );
		// The connecting display is hidden for every outcome; transport or HTTP errors count as
		// failing to connect and go to ERROR and the local-mode counter, not to INVALID.
		if (www.isNetworkError || www.isHttpError) {
			// エラー.
			Log.Error( "Access Invalid :" + www.error );
			MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_ERROR_TO_LOCALMODE );
			m_step = STEP.ERROR;
		}
		else {
			// 認証成功.
			if( GetIsEnable( www.downloadHandler.text ) ){
				// 正常なシリアルの為、LocalModeをリセット.
				MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode = 0;
				
				// 認証完了. 起動し.
				if( m_goFrame.activeSelf ){
					// The success dialog appears only when the frame was shown, that is, when the
					// player typed the code.
					MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_SUCCESS );
					m_step = STEP.SUCCESS;
				// 設定から来た場合.
				}else{
					m_step = STEP.END;
				}
				
			// 認証失敗.
			}else{
				// The server answered but did not accept the code: the player returns to input
				// through INVALID, and the local-mode counter is left unchanged.
				Log.Info( "Serial Error: " + www.downloadHandler.text );
				
				// 登録限界.
				if( GetIsResistedOver( www.downloadHandler.text ) ){
					MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_ERROR_RESISTED_OVER );
				}else{
					MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.SERIAL_ERROR_INVALID_SERIAL );
				}
				// SE再生.
				SoundManager.GetInstance().PlaySe( "se_serial_error_01", 0f );
				m_step = STEP.INVALID;
			}
		}
	}
	
	//------------------------------------------------
	//	レスポンス解析.
	//------------------------------------------------
	// 成功か.
	private bool GetIsEnable( string _val ){
		// Plain substring tests on the reply body: any text containing either word counts as
		// accepted, and all other text, including an empty body, counts as rejected.
		if( _val.Contains("SUCCESS") ) return true;
		if( _val.Contains("REGISTERED") ) return true;
		return false;
	}
	
	// 登録限界か.
	private bool GetIsResistedOver( string _val ){
		// Only used after GetIsEnable has failed, to choose between the two rejection dialogs.
		if( _val.Contains("OVERLIMIT") ) return true;
		return false;
	}
}
