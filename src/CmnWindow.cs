//=============================================================================
//
//	コモンウインドウ
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Shared popup used by other screens. Open sets the text and buttons for a mode, Update handles
/// input while open, and Close hides it. Callers poll isOpen and then read isOk for the answer.
/// </summary>
public class CmnWindow : MonoSingleton<CmnWindow> {
	// ========================================
	//	列挙と構造体
	// ========================================
	// ウインドウモード
	public enum MODE {
		/// <summary>
		/// NO means closed, and isOpen tests for it. MESSAGE has no case in Update, so that mode
		/// shows no buttons and closes only when Close is called from outside.
		/// </summary>
		NO,

		MESSAGE,
		CONFIRMATION,
		CANCEL,
		SELECT,

		MAX
	};

	// ウインドウタイプ
	public enum TYPE {
		/// <summary>
		/// Each value indexes STR_LIST and STR_LIST_EN by position, so new entries must be added to
		/// both arrays in the same order. Passing MAX (22) is beyond both arrays.
		/// </summary>
		NO,

		LOBBY_ERROR_CONNECT_LOBBY,
		LOBBY_ERROR_CONNECT_SERVER,
		LOBBY_ERROR_DISCONNECT_SERVER,
		LOBBY_ERROR_CONNECT_MATCHING,
		LOBBY_CONFIRM_NAME,
		LOBBY_BATTLE_RANDOM,
		LOBBY_BATTLE_NORMAL,
		LOBBY_ARRIVE_ENEMY,
		LOBBY_ERROR_CANNOT_FIND_ENEMY,
		LOBBY_ERROR_FAILED_TO_MATCHING,
		NETWORK_WAITING_FOR_ENEMY,
		NETWORK_ERROR_DISCONNECT,
		NETWORK_ERROR_RIVAL_DISCONNECT,
		RETURN_TO_MAINMENU,
		SERIAL_SUCCESS,
		SERIAL_ERROR_CONNECT,
		SERIAL_ERROR_NEED_TO_ACTIVATE,
		SERIAL_ERROR_TO_LOCALMODE,
		SERIAL_ERROR_INVALID_SERIAL,
		SERIAL_ERROR_RESISTED_OVER,
		VERSION_UP,

		MAX
	};

	// ========================================
	//	定数
	// ========================================
	private const string STR_VALUE_1 = "[value0001]";
	/// <summary>
	/// Placeholders in the message text. GetMessage replaces every occurrence with the caller's
	/// values.
	/// </summary>
	private const string STR_VALUE_2 = "[value0002]";

	// ========================================
	//	メンバ変数
	// ========================================
	public GameObject m_goBtnOk;
	public GameObject m_goBtnOkEff;
	public GameObject m_goBtnCancel;
	public GameObject m_goBtnCancelEff;
	public GameObject m_goBtnCenterOk;
	public GameObject m_goBtnCenterCancel;
	public UILabel m_text;
	/// <summary>
	/// Answer of the window: true for OK, false for cancel. It is still readable after Close.
	/// </summary>
	bool m_isOk;
	MODE m_mode;

	/// <summary>
	/// Real time of the last cursor toggle. It sets the repeat limit in SELECT mode.
	/// </summary>
	float m_selectTime;

	// テキスト
	private readonly string[] STR_LIST = new string[]{
		"",

		// eLOBBY_ERROR_CONNECT_LOBBY			ロビーに参加するのに失敗しました。
		"ロビーサーバーに接続できませんでした。\n" + STR_VALUE_1,

		// eLOBBY_ERROR_CONNECT_SERVER
		"サーバーに接続できません。",

		// eLOBBY_ERROR_DISCONNECT_SERVER		サーバーから切断/
		"サーバーとの接続が切断されました。",

		// eLOBBY_ERROR_CONNECT_MATCHING		マッチングサーバーに改善できませんでした。
		"マッチングサーバーに接続することができません。",

		// eLOBBY_CONFIRM_NAME
		"「" + STR_VALUE_1 + "」でよろしいですか？",

		// eLOBBY_BATTLE_RANDOM					ランダムで対戦を申し込みますか?
		"ランダムで対戦を申し込みますか？",

		// eLOBBY_BATTLE_NORMAL					XXXさんにバテルを申し込みますか?
		STR_VALUE_1 + "さんに、対戦を申し込みますか？",

		// eLOBBY_ARRIVE_ENEMY
		STR_VALUE_1 + "さん(" + "Lv" + STR_VALUE_2 + ")" + "から対戦を挑まれました。",

		// eLOBBY_ERROR_CANNOT_FIND_ENEMY		対戦相手が見つからなかった
		"対戦相手が見つかりません。",

		// eLOBBY_ERROR_FAILED_TO_MATCHING		マッチングに失敗した!
		"マッチングに失敗しました。",


		// eNETWORK_WAITING_FOR_ENEMY			対戦相手の到着を待っています
		"対戦相手を待っています・・・",

		// eNETWORK_ERROR_DISCONNECT			ネットワークがきれました
		"ネットワークが切断されました。",

		// eNETWORK_ERROR_RIVAL_DISCONNECT		相手とネットワークがきれました
		"対戦相手がネットワークを切断しました。",


		// eRETURN_TO_MAINMENU					メインメニューに戻ります.よろしいですか？
		"メインメニューに戻ります。よろしいですか？",

		// eSERIAL_SUCCESS						認証成功
		"認証に成功しました。",

		// eSERIAL_ERROR_CONNECT				認証サーバー接続に失敗した!
		"認証サーバーに接続できません。",

		// eSERIAL_ERROR_NEED_TO_ACTIVATE
		"ローカルモード起動回数限界を超えました。\nシリアルを確認してください。",

		// eSERIAL_ERROR_TO_LOCALMODE			ローカルモードで起動します
		"認証サーバーに接続できませんでした。\nローカルモードで起動します。",

		// eSERIAL_ERROR_INVALID_SERIAL			シリアルコードが間違っています。
		"シリアルが違います。\nシリアルを確認して下さい。",

		// eSERIAL_ERROR_RESISTED_OVER			シリアルコードは他のPCで使用さています。
		"該当のシリアルは他のPCで使用されています。\nユーザーサポートまでお問い合わせ下さい。",

		// eVERSION_UP							バージョンアップ
		"新しいバージョンがリリースされています\nサポートページからバージョンアップしてください\n\nhttp://www.game-support.example/"
	};
	/// <summary>
	/// English texts, in the same order as STR_LIST, and with the same 22 entries.
	/// </summary>
	private readonly string[] STR_LIST_EN = new string[]{
		"",

		// eLOBBY_ERROR_CONNECT_LOBBY			ロビーに参加するのに失敗しました。
		"Failed to connect to lobby server.\n" + STR_VALUE_1,

		// eLOBBY_ERROR_CONNECT_SERVER
		"Failed to connect to server.",

		// eLOBBY_ERROR_DISCONNECT_SERVER		サーバーから切断/
		"Connection to server timed out.",

		// eLOBBY_ERROR_CONNECT_MATCHING		マッチングサーバーに改善できませんでした。
		"Failed to connect to matching server.",

		// eLOBBY_CONFIRM_NAME
		"Registering you as ”" + STR_VALUE_1 + "”.\n" + "Is this correct?",

		// eLOBBY_BATTLE_RANDOM					ランダムで対戦を申し込みますか?
		"Begin matchmaking for a random battle?",

		// eLOBBY_BATTLE_NORMAL					XXXさんにバテルを申し込みますか?
		"Do you want to battle " + STR_VALUE_1 + "?",

		// eLOBBY_ARRIVE_ENEMY
		"You have a battle request from " + STR_VALUE_1 + " (Lvl " + STR_VALUE_2 + ").",

		// eLOBBY_ERROR_CANNOT_FIND_ENEMY		対戦相手が見つからなかった
		"Failed to find any opponents.",

		// eLOBBY_ERROR_FAILED_TO_MATCHING		マッチングに失敗した!
		"Matchmaking failed.",


		// eNETWORK_WAITING_FOR_ENEMY			対戦相手の到着を待っています
		"Waiting for an opponent...",

		// eNETWORK_ERROR_DISCONNECT			ネットワークがきれました
		"Network timed out.",

		// eNETWORK_ERROR_RIVAL_DISCONNECT		相手とネットワークがきれました
		"Opponent disconnected from battle.",


		// eRETURN_TO_MAINMENU					メインメニューに戻ります.よろしいですか？
		"Would you like to return to the main menu?",

		// eSERIAL_SUCCESS						認証成功
		"Success",	// ※翻訳なし

		// eSERIAL_ERROR_CONNECT				認証サーバー接続に失敗した!
		"認証サーバーに接続できません。",

		// eSERIAL_ERROR_NEED_TO_ACTIVATE
		"Error",	// ※翻訳なし

		// eSERIAL_ERROR_TO_LOCALMODE			ローカルモードで起動します
		"認証サーバーに接続できませんでした。\nローカルモードで起動します。",

		// eSERIAL_ERROR_INVALID_SERIAL			シリアルコードが間違っています。
		"Invalid your serial.",

		// eSERIAL_ERROR_RESISTED_OVER			シリアルコードは他のPCで使用さています。
		"This serial is used on other PCs.",

		// eVERSION_UP							バージョンアップ
		"A new version is available.\nPlease update to the latest version via the support page.\n\nhttp://www.game-support.example/"
	};

	// 定数
	private readonly float SELECT_TIME = 0.2f;

	// ========================================
	//	プロパティ
	// ========================================
	public bool isOpen{
		get{ return (m_mode != MODE.NO); }
	}
	public bool isOk{
		get{ return m_isOk; }
	}

	// ========================================
	//	メンバ関数
	// ========================================
	void Awake(){

	}

	void OnEnable(){
		// Open activates the object before setting up buttons, so a window opened from hidden
		// starts with m_isOk false. In SELECT mode the Cancel button is therefore highlighted
		// first.
		m_isOk = false;
	}

	void Start(){
		// Hides the window at its first Start if it is active at that point.
		if( this.gameObject.activeSelf ){
			this.gameObject.SetActive( false );
		}
	}

	// 更新
	private void Update () {
		// モードに応じて
		switch( m_mode ){
			case MODE.SELECT:
				// カーソルを動かす
				if( Mathf.Abs( Input.GetAxis( "Horizontal" )) > 0.5f && m_selectTime + SELECT_TIME < Time.realtimeSinceStartup ){
					m_isOk = !m_isOk;
					m_goBtnOkEff.SetActive( m_isOk );
					m_goBtnCancelEff.SetActive( !m_isOk );

					// サウンド
					m_selectTime = Time.realtimeSinceStartup;
					SoundManager.GetInstance().PlaySe( "se_menu_select_02", 0.0f );
				}

				// 決定
				if( CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE) ){
					// DECIDE keeps the current choice in m_isOk, so the caller sees OK or Cancel
					// as highlighted.
					Close();

					// サウンド
					if( m_isOk ){
						SoundManager.GetInstance().PlaySe( "se_menu_enter_01", 0.0f );
					}
					else{
						SoundManager.GetInstance().PlaySe( "se_menu_cansel_02", 0.0f );
					}
				}

				// キャンセル
				if( CmnInput.GetButtonDown(CmnInput.BUTTON.CANCEL) ){
					// CANCEL always reports "not OK", whatever is highlighted.
					m_isOk = false;
					Close();

					// サウンド
					SoundManager.GetInstance().PlaySe( "se_menu_cansel_02", 0.0f );
				}
				break;

			// Both single-button modes close on DECIDE. m_isOk was fixed by Open: true for
			// CONFIRMATION, false for CANCEL.
			case MODE.CONFIRMATION:
			case MODE.CANCEL:
				// 決定 or キャンセル
				if( CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE) ){
					Close();
					
					// サウンド
					SoundManager.GetInstance().PlaySe( "se_menu_enter_01", 0.0f );
				}
				break;
		}
	}

	/// <summary>
	/// Callers pass up to two strings for the placeholders. Both default to empty, so unused
	/// placeholders would disappear from the text.
	/// </summary>
	public void Open( MODE _mode, TYPE _type, string _val1="", string _val2="" ){
		if( !this.gameObject.activeSelf ){
			this.gameObject.SetActive( true );
		}

		string str = GetMessage( _type, _val1, _val2 );
		switch( _mode ){
			// メッセージ
			case MODE.MESSAGE:
				m_goBtnOk.SetActive( false );
				m_goBtnCancel.SetActive( false );
				m_goBtnCenterOk.SetActive( false );
				m_goBtnCenterCancel.SetActive( false );
				break;

			// 承認
			case MODE.CONFIRMATION:
				m_goBtnOk.SetActive( false );
				m_goBtnCancel.SetActive( false );
				m_goBtnCenterOk.SetActive( true );
				m_goBtnCenterCancel.SetActive( false );
				// A confirmation window always reports OK when closed by Update.
				m_isOk = true;
				break;

			// キャンセル
			case MODE.CANCEL:
				m_goBtnOk.SetActive( false );
				m_goBtnCancel.SetActive( false );
				m_goBtnCenterOk.SetActive( false );
				m_goBtnCenterCancel.SetActive( true );
				// A cancel-only window always reports false.
				m_isOk = false;
				break;

			// 承認 or キャンセル
			case MODE.SELECT:
				m_goBtnOk.SetActive( true );
				m_goBtnCancel.SetActive( true );
				m_goBtnCenterOk.SetActive( false );
				m_goBtnCenterCancel.SetActive( false );
				// Highlights follow the current m_isOk, not a fixed default.
				m_goBtnOkEff.SetActive( m_isOk );
				m_goBtnCancelEff.SetActive( !m_isOk );
				break;
		}
		m_text.text = str;
		// Stored last. Update reads it from the next frame and picks its input handling from it.
		m_mode = _mode;

		Log.Info( "Open Common Window. : " + m_mode );
	}

	public void Close(){
		// Calling Close on a closed window does nothing, so it cannot log twice or clear a newer
		// state.
		if( !this.isOpen ){
			return;
		}

		Log.Info( "Close Common Window. : " + m_mode );

		this.gameObject.SetActive( false );
		m_mode = MODE.NO;
	}

	// メッセージを取得する
	private string GetMessage( TYPE _type, string _val1, string _val2 ){
		string str = "";

		// 英語モードだったら
		if( CmnConfig.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN ){
			// EN selects the English table, and every other language uses the Japanese one.
			str = STR_LIST_EN[ (int)_type ];
		}
		// 日本語モードだったら
		else{
			str = STR_LIST[ (int)_type ];
		}

		// For example, LOBBY_ARRIVE_ENEMY in English with "Player1" and "12" becomes "You have a
		// battle request from Player1 (Lvl 12)."
		str = str.Replace( STR_VALUE_1, _val1 );
		str = str.Replace( STR_VALUE_2, _val2 );

		return str;
	}
}
