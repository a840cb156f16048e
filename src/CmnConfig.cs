//=============================================================================
//
//	共通設定 : 各種設定と戦績、セーブデータ (常駐)
//
//=============================================================================

using UnityEngine;
using System;

/// <summary>
/// Resident singleton that holds the options, the player's record and the state of the current
/// battle. Awake loads the saved settings and applies them.
/// </summary>
public class CmnConfig : MonoSingleton<CmnConfig> {
	// ========================================
	//	定数
	// ========================================
	public const string VERSION					= "1.0.0";
	public const int	PLAYER_MAX				= 2;		// 対戦人数
	public const int	TOURNAMENT_BATTLE_MAX	= 8;		// トーナメントの対戦数
	public const float	BATTLE_TIME_MAX			= 99f;		// 1ラウンドの時間
	public const int	ROUND_MAX_DEF			= 3;		// ラウンド数の初期値
	public const string	PLAYER_NAME_DEF			= "NO NAME";	// 名前未登録
	public const int	PLAYER_NAME_MAX			= 8;
	public const int	COMMENT_MAX				= 20;
	public const int	LOCAL_MODE_MAX			= 5;		// 認証せずに起動できる回数
	public const int	SOUND_VOLUME_MAX		= 10;
	/// <summary>
	/// With level = exp / 100 + 1, two wins or five losses raise one level.
	/// </summary>
	public const int	EXP_WIN					= 50;		// 勝利時の経験値
	public const int	EXP_LOSE				= 20;		// 敗北時の経験値

	/// <summary>
	/// All five saved sections share this one file. SAVE_TAG joins the file and a section name into
	/// one ES2 identifier, such as "Config.sav?tag=GameSetting".
	/// </summary>
	private const string SAVE_FILE	= "Config.sav";
	private const string SAVE_TAG	= "?tag=";

	// ========================================
	//	列挙と構造体
	// ========================================
	// リプレイに数値で保存する (MenuReplayCursor.SPR_MODE_TBL の順)
	public enum BATTLE_MODE {
		NO,
		PRACTICE,
		TOURNAMENT,
		NETWORK,
		REPLAY,
		DEMO,
		INTERNATIONAL,
		MAX
	};

	public enum DIFFICULTY {
		NO,
		EASY	= 1,
		NORMAL	= 2,
		HARD	= 3,
		EX		= 4,
	};

	public enum LANGUAGE {
		NO,
		JP	= 1,
		EN	= 2,
	};

	public enum RESOLUTION {
		NO,
		/// <summary>
		/// Apply reads the size from the name after its leading R. A new member must therefore keep
		/// the form R&lt;width&gt;x&lt;height&gt;, and the members must stay in order before MAX.
		/// </summary>
		R640x480	= 1,
		R800x480,
		R800x600,
		R1024x768,
		R1280x720,
		R1280x768,
		R1366x768,
		R1400x1050,
		R1440x900,
		R1600x1200,
		R1680x1050,
		R1920x1080,
		R1920x1200,
		R2560x1440,
		R2560x1600,
		MAX
	};

	[Serializable]
	public class PlayerSetting {
		public string	name		= PLAYER_NAME_DEF;
		public string	comment		= "";
		public string	guid		= "";
		public string	serial		= "";
		public int		exp;
		public int		nbBattle;
		public int		nbWin;
		public int		nbBattleNet;
		public int		nbWinNet;
		public int		nbWinNetCont;
		public int		nbLocalMode;
		/// <summary>
		/// There is one flag per trophy, indexed by MenuTrophyTbl.TYPE. The extra slot keeps an
		/// index of TYPE.Max, taken from that class's tables, within range.
		/// </summary>
		public bool[]	trophyList	= new bool[ ( int )MenuTrophyTbl.TYPE.Max + 1 ];

		// レベルは経験値から
		public int level {
			// 0–99 exp is level 1, and 250 exp is level 3.
			get { return exp / 100 + 1; }
		}
	}

	[Serializable]
	public class GameSetting {
		public DIFFICULTY	difficulty		= DIFFICULTY.NORMAL;
		public int			roundMax		= ROUND_MAX_DEF;
		public bool			isSaveReplay	= true;
		public LANGUAGE		language		= LANGUAGE.JP;
	}

	[Serializable]
	public class ControllerSetting {
		public int	vertical	= 2;
		public int	sp			= 3;
		public int	atkLeft		= 4;
		public int	atkRight	= 5;
		public int	atkCenter	= 6;
		public int	pause		= 7;
	}

	[Serializable]
	public class VideoSetting {
		public RESOLUTION	resolution		= RESOLUTION.R1280x720;
		public bool			isFullScreen	= false;
		public int			qualityLevel	= 2;
	}

	[Serializable]
	public class SoundSetting {
		public int	bgmVolume	= 8;
		public int	seVolume	= 8;
		public int	voiceVolume	= 8;
	}

	// 1バトル(トーナメント)の記録
	public class BattleRecord {
		public int			tournamentBattleNum;
		public bool			isTournamentLose;
		public bool			isTournamentPerfect	= true;
		public bool			isWin;
		public int			stageNum;
		public SoundTbl.BGM	bgmNum;
		/// <summary>
		/// Minimums start at float.MaxValue and the maximum at MinValue, so the first recorded
		/// value replaces them.
		/// </summary>
		public float		shieldMin	= float.MaxValue;
		public float		timeMin		= float.MaxValue;
		public float		timeMax		= float.MinValue;
	}

	// ========================================
	//	メンバ変数
	// ========================================
	public PlayerSetting		playerSetting		= new PlayerSetting();
	public GameSetting			gameSetting			= new GameSetting();
	public ControllerSetting	controllerSetting	= new ControllerSetting();
	public VideoSetting			videoSetting		= new VideoSetting();
	public SoundSetting			soundSetting		= new SoundSetting();
	/// <summary>
	/// Every field from here down is session state; Save writes none of it.
	/// </summary>
	public BattleRecord			battleRecord		= new BattleRecord();

	public BATTLE_MODE		battleMode;
	public ActorSpec.TYPE	actorTypeMyself;
	public ActorSpec.TYPE	actorTypeEnemy;
	public bool				isActorDecideMyself;
	public bool				isActorDecideEnemy;
	public int				battleRoundMax		= ROUND_MAX_DEF;
	public int				battleResultNbWin;
	public int				battleResultNbBattle;
	public string			playerNameEnemy		= "";
	public int				playerLvEnemy;
	public int				enemyBattleStep;
	public bool				isPause;
	public bool				isBoot;
	public bool				isReplay;
	public bool				isDisconnectBattle;
	public bool				isLoginLobby;
	public string			replayFileName		= "";
	public string			switchSceneName		= "";

	// ========================================
	//	メンバ関数
	// ========================================
	void Awake(){
		// Load runs before Apply, so the saved settings, rather than the defaults, reach the
		// screen, quality and sound manager.
		Load();
		Apply();
	}

	// 取得経験値
	public int GetGettingExp( bool _isWin ){
		return _isWin ? EXP_WIN : EXP_LOSE;
	}

	// 設定の反映と保存
	public void SetSettings(){
		// Apply runs first, so the change takes effect even if saving fails.
		Apply();
		Save();
	}

	// 設定の反映 : 画面、画質、音量
	private void Apply(){
		// R1280x720 becomes "1280x720", then ["1280", "720"]. NO gives "O" and MAX gives "AX",
		// each a single element, which is why the range check below guards the parse.
		string[] size = videoSetting.resolution.ToString().Substring( 1 ).Split( 'x' );
		if( videoSetting.resolution > RESOLUTION.NO && videoSetting.resolution < RESOLUTION.MAX ){
			Screen.SetResolution( int.Parse( size[ 0 ] ), int.Parse( size[ 1 ] ), videoSetting.isFullScreen );
		}
		// true asks Unity to apply costly quality changes, such as anti-aliasing, at once.
		QualitySettings.SetQualityLevel( videoSetting.qualityLevel, true );

		SoundManager sm = SoundManager.GetInstance();
		// Options hold volumes 0–10, while SoundManager takes 0–1, so 8 becomes 0.8.
		sm.SetVolume( SoundTbl.VOL_BGM, ( float )soundSetting.bgmVolume / SOUND_VOLUME_MAX );
		sm.SetVolume( SoundTbl.VOL_SE, ( float )soundSetting.seVolume / SOUND_VOLUME_MAX );
		sm.SetVolume( SoundTbl.VOL_VOICE, ( float )soundSetting.voiceVolume / SOUND_VOLUME_MAX );
		// Without this call, sounds already playing would keep their old volume until they ended.
		sm.ResetSoundSourceVolumeAll();
	}

	// セーブ : プレイヤーの設定と戦績、オプションの設定
	public void Save(){
		ES2Settings settings = new ES2Settings( SAVE_FILE );
		ES2.Save( playerSetting,		SAVE_FILE + SAVE_TAG + "PlayerSetting",		settings );
		ES2.Save( gameSetting,			SAVE_FILE + SAVE_TAG + "GameSetting",		settings );
		ES2.Save( controllerSetting,	SAVE_FILE + SAVE_TAG + "ControllerSetting",	settings );
		ES2.Save( videoSetting,			SAVE_FILE + SAVE_TAG + "VideoSetting",		settings );
		ES2.Save( soundSetting,			SAVE_FILE + SAVE_TAG + "SoundSetting",		settings );
	}

	// ロード
	private void Load(){
		ES2Settings settings = new ES2Settings( SAVE_FILE );
		// Without a saved PlayerSetting, the field defaults stay, and Awake still applies them.
		// The other sections are read only when this tag exists.
		if( !ES2.Exists( SAVE_FILE + SAVE_TAG + "PlayerSetting", settings ) ){
			return;
		}
		playerSetting		= ES2.Load<PlayerSetting>(		SAVE_FILE + SAVE_TAG + "PlayerSetting",		settings );
		gameSetting			= ES2.Load<GameSetting>(		SAVE_FILE + SAVE_TAG + "GameSetting",		settings );
		controllerSetting	= ES2.Load<ControllerSetting>(	SAVE_FILE + SAVE_TAG + "ControllerSetting",	settings );
		videoSetting		= ES2.Load<VideoSetting>(		SAVE_FILE + SAVE_TAG + "VideoSetting",		settings );
		soundSetting		= ES2.Load<SoundSetting>(		SAVE_FILE + SAVE_TAG + "SoundSetting",		settings );
		Log.Info( "Config loaded." );
	}
}
