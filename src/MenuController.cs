/*
 * Drives the title and menu scene as a step machine run once per frame in Update. When the step
 * changes, an entry block runs once to activate the matching child screen, background title or
 * BGM. After that, a per-step block polls the children's isEnd flags and picks the next step. On
 * first boot INIT leads to LOGO and then TITLE; once CmnConfig records a boot, INIT goes straight
 * to MENU, or to REPLAY when a replay return is flagged. From MENU, SetMainMenuNext turns the main
 * and sub cursors into the options, trophy or replay screens, a battle (the Battle scene loads
 * after the background close animation), or quitting. A new m_step takes effect on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;	/** List	*/
using System;                       /** Win32MSI*/
using System.Runtime.InteropServices;/** Win32MSI*/


/*===================================================================*/
/*!
	@brief	タイトルメイン
*/
/*===================================================================*/
public class MenuController : MenuBase
{
	public MenuLogo			m_logo;
	public MenuTitle		m_title;
	public MenuMainMenu		m_mainMenu;
	public MenuBg			m_menuBg;
	public MenuOption		m_menuOption;
	public MenuTrophy		m_menuTrophy;
	public MenuReplay		m_menuReplay;
    [SerializeField]
    private GameObject m_goDrmFailure;
	[DllImport( "msi", EntryPoint = "MsiQueryProductState" )]
	public static extern Int32 MsiQueryProductState(String szProduct);
	static readonly string g_sPorductCode = "{73FCE33F-799A-4C60-8DAB-B7719D826B85}";
	static readonly int INSTALLSTATE_DEFAULT = 5;

	/*===================================================================*/

	private enum STEP {
		INIT,
        CHECK_DRM,		// DRM チェック
		LOGO,
		TITLE,
		MENU,
		BATTLE,
		OPTION,
		TROPHY,
		REPLAY,
		QUIT,
		END,
        DRM_FAILURE,    // DRM で失敗
		MAX,
	};
	private	STEP			m_step		= STEP.INIT;
	/// <summary>
	/// MAX is never a current step, so the first Update always counts as a step change.
	/// </summary>
	private	STEP			m_stepHis	= STEP.MAX;
	/// <summary>
	/// Frame count within the current step. It is 0 on the entry frame and incremented to 1 in that
	/// same Update, so a value of 5 means the fifth frame of the step.
	/// </summary>
	private	int				m_stepCt		= 0;
	/// <summary>
	/// OnEnable stores an absolute time here, but Update overwrites it every frame with the seconds
	/// elapsed since the step started.
	/// </summary>
	private	float			m_stepTimer		= 0f;
	private float			m_stepStartTime = 0f;

	/*===================================================================*/

	private void OnEnable() {
		m_step			= STEP.INIT;
		m_stepCt		= 0;
		m_stepTimer		= Time.realtimeSinceStartup;
		m_stepStartTime	= m_stepTimer;

		m_logo.gameObject.SetActive( false );
		m_title.gameObject.SetActive( false );
		m_mainMenu.gameObject.SetActive( false );
		m_menuOption.gameObject.SetActive( false );
		m_menuTrophy.gameObject.SetActive( false );
		m_menuReplay.gameObject.SetActive( false );
        m_goDrmFailure.SetActive( false );
	}

	private void Start() {
		CmnConfig.GetInstance();
		SoundManager.GetInstance().PreLoad( SoundTbl.TYPE.MENU );
	}

	private void Update() {
		if ( m_step != m_stepHis ) {
			m_stepHis		= m_step;
			m_stepCt		= 0;
			m_stepStartTime = Time.realtimeSinceStartup;

			switch( m_step ) {
			case STEP.INIT:			break;
			case STEP.CHECK_DRM: break;
			case STEP.LOGO:
                Log.Info("UniqueId: " + SystemInfo.deviceUniqueIdentifier);
				PlayTitleCall();
				m_logo.gameObject.SetActive( true );
				break;
			case STEP.TITLE:
                m_title.gameObject.SetActive( true );
				break;
			case STEP.MENU:
				if ( SoundManager.GetInstance().isPlayingBgm == false ) {
					SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MENU );
				}
				m_mainMenu.gameObject.SetActive( true );

				m_mainMenu.SetBegin();
				m_menuBg.gameObject.SetActive( true );
				m_menuBg.SetTitle( "MenuBgTitleMainMenu" );
				break;
			case STEP.OPTION:
				{
					// The sub-menu cursor index is cast directly, so its order has to match
					// MenuOptTbl.MODE.
					m_menuOption.mode = ( MenuOptTbl.MODE ) m_mainMenu.subMenuCursor;
					m_menuOption.gameObject.SetActive( true );
					m_menuBg.SetTitle( "MenuBgTitleOption" );
				}
				break;
			case STEP.TROPHY:
				m_menuBg.HideInfo();
				m_menuTrophy.gameObject.SetActive( true );
				m_menuBg.SetTitle( "MenuBgTitleTrophy" );
				break;
			case STEP.REPLAY:
				// REPLAY can be entered straight from INIT before the background has been opened,
				// so the background is opened here in that case.
				if ( m_menuBg.isBegin == false ) {
					m_menuBg.gameObject.SetActive( true );
					m_menuBg.SetBegin();
				}
				m_menuBg.HideInfo();
				m_menuReplay.gameObject.SetActive( true );
				m_menuBg.SetTitle( "MenuBgTitleReplay" );
				break;
			case STEP.QUIT:
				break;
			case STEP.DRM_FAILURE:
				m_goDrmFailure.SetActive(true);
				break;
			}
		}

		m_stepTimer = Time.realtimeSinceStartup - m_stepStartTime;
		m_stepCt++;

		switch( m_step ) {
		case STEP.INIT:
			// Waits until the sound system is ready and more than one real second has passed in
			// INIT.
			if ( SoundManager.GetInstance().isReady== true && m_stepTimer > 1f ) {
				if ( CmnConfig.GetInstance().isBoot ) {
					if ( CmnConfig.GetInstance().isReplay ) {
						m_step = STEP.REPLAY;
						m_mainMenu.mainMenuCursor = 1;
						// Clearing the flag makes the next visit to this scene go to MENU instead
						// of REPLAY.
						CmnConfig.GetInstance().isReplay = false;
					} else {
						m_step = STEP.MENU;
					}
					SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MENU );
				} else {
					m_step = STEP.LOGO;
				}
			}
			break;
		case STEP.CHECK_DRM:
			break;
		case STEP.LOGO:
			if ( m_logo.isEnd == true ) {
				m_step = STEP.TITLE;
			}
			break;
		case STEP.TITLE:
			// On the fifth frame of TITLE, the main theme starts if no BGM is playing.
			if ( m_stepCt == 5 ) {
				if ( SoundManager.GetInstance().isPlayingBgm == false ) {
					SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MAIN_THEME );
				}
			}
			if ( m_title.isEnd == true ) {
				// Recording the boot makes later visits to this scene skip the logo and title.
				CmnConfig.GetInstance().isBoot = true;
				m_step = STEP.MENU;
				SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.MENU );
			}
			break;
		case STEP.MENU:
			if ( m_mainMenu.isEnd == true ) {
				SetMainMenuNext();
			}
			break;
		case STEP.BATTLE:
			// Holds until the background close animation has finished. Then it resets the battle
			// record and loads the Battle scene. END has no per-step code, so the machine does
			// nothing until the load happens.
			if ( m_menuBg.isEnd == true ) {
				CmnConfig.GetInstance().battleRecord = new CmnConfig.BattleRecord();
				m_step = STEP.END;
				print( "Go Main" );

				Application.LoadLevel("Battle");
				return;
			}
			break;
		case STEP.OPTION:
			if ( m_menuOption.isEnd == true ) {
				m_step = STEP.MENU;
				m_menuOption.gameObject.SetActive( false );
			}
			break;

		case STEP.TROPHY:
			if ( m_menuTrophy.isEnd == true ) {
				m_menuBg.ShowInfo();
				m_step = STEP.MENU;
				m_menuTrophy.gameObject.SetActive( false );
			}
			break;

		case STEP.REPLAY:
			if ( m_menuReplay.isEnd == true ) {
				// isReturn sends the player back to the menu. Otherwise the chosen replay is
				// played through the battle path.
				if ( m_menuReplay.isReturn ) {
					m_menuBg.ShowInfo();
					m_step = STEP.MENU;
				} else {
					m_menuBg.SetEnd();
					CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.REPLAY;
					m_step = STEP.BATTLE;
				}
				m_menuReplay.gameObject.SetActive( false );
			}
			break;

		case STEP.QUIT:
			// Application.Quit runs only after the background close animation ends. It has no
			// effect in the editor.
			if ( m_menuBg.isEnd == true ) {
				m_step = STEP.END;
				print( "Quit" );

				Application.Quit();
                return;
			}
			break;
		}
	}

	private void SetMainMenuNext() {
		// Any cursor combination without a case leaves m_step at MENU, so the check runs again on
		// the next frame while mainMenu.isEnd stays true.
		switch( ( MenuMainMenu.MENU ) m_mainMenu.mainMenuCursor ) {
		case MenuMainMenu.MENU.ACTIVE:
			switch( ( MenuSubTbl.ARENA ) m_mainMenu.subMenuCursor ) {
			case MenuSubTbl.ARENA.TOURNAMENT:
				m_menuBg.SetEnd();
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.TOURNAMENT;
				CmnConfig.GetInstance().battleRecord = new CmnConfig.BattleRecord();
				m_step = STEP.BATTLE;
				break;
			case MenuSubTbl.ARENA.PRACTICE:
				m_menuBg.SetEnd();
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.PRACTICE;
                m_step = STEP.BATTLE;
				break;
			}
			break;
		case MenuMainMenu.MENU.STAND:
			switch( ( MenuSubTbl.STAND ) m_mainMenu.subMenuCursor ) {
			case MenuSubTbl.STAND.REPLAY:
				// Unlike the battle choices, this keeps the background open: SetEnd is called only
				// once a replay has been picked on the REPLAY screen.
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.REPLAY;
				m_step = STEP.REPLAY;
				break;
			case MenuSubTbl.STAND.DEMO:
				m_menuBg.SetEnd();
				CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.DEMO;
				m_step = STEP.BATTLE;
				break;
			}
			break;
		case MenuMainMenu.MENU.OPTION:
			m_step = STEP.OPTION;
			break;
		case MenuMainMenu.MENU.LOBBY:
			m_menuBg.SetEnd();
			CmnConfig.GetInstance().battleMode = CmnConfig.BATTLE_MODE.NETWORK;
			m_step = STEP.BATTLE;
			break;
		case MenuMainMenu.MENU.TROPHY:
			m_step = STEP.TROPHY;
			break;
		case MenuMainMenu.MENU.EXIT:
			m_menuBg.SetEnd();
			m_step = STEP.QUIT;
			break;
		}
	}

	/*===================================================================*/
	/*!
		@brief	タイトルコール音声再生
	*/
	/*===================================================================*/
	private void PlayTitleCall() {
		int rand = UnityEngine.Random.Range(1, 9);  // ActorSpec.TYPE.ICHIKA～KANZASHI=1～8

		// Plays the TITLE voice for the randomly chosen actor type, passing index 0.
		SoundManager.GetInstance().PlayVoice( (ActorSpec.TYPE)rand, SoundTbl.VOICE_TYPE.TITLE, 0 );
    }

	private bool GetIsInstalled()
	{
		return true;
	}
}
