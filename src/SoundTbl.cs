//=============================================================================
//
//	サウンドテーブル
//
//=============================================================================

public class SoundTbl {
	// ========================================
	//	定数
	// ========================================
	// 音量の種類
	public const string VOL_BGM		= "BGM";
	/// <summary>
	/// Keys into SoundManager's volume table. Each Source keeps one of them, so
	/// ResetSoundSourceVolumeAll can rescale it later.
	/// </summary>
	public const string VOL_SE		= "SE";
	public const string VOL_VOICE	= "VOICE";

	// 読み込みグループ
	public enum TYPE {
		/// <summary>
		/// Groups of clips for SoundManager.PreLoad and Remove. MAX is not a group, and
		/// GetGroupPaths gives it no paths.
		/// </summary>
		SYS,
		MENU,
		BATTLE,
		MAX
	};

	// BGM (リプレイに数値で保存するので順番を変えないこと)
	public enum BGM {
		/// <summary>
		/// Each name is also a file name: PlayBgm and PreLoad load "Sound/Bgm/" followed by the
		/// enum name.
		/// </summary>
		MENU,
		MAIN_THEME,
		CHARA_SEL,
		VERSUS,
		WARNING,
		LOBBY,
		ENDING,
		STAGE_ICHIKA,
		STAGE_HOUKI,
		STAGE_CECILIA,
		STAGE_LINGYIN,
		STAGE_CHARLOTTE,
		STAGE_LAURA,
		STAGE_TATENASHI,
		STAGE_KANZASHI,
		STAGE_GOLEM,
		MAX
	};

	// キャラクターのボイスとSE (Chara のコンストラクタと同じ順番)
	public enum VOICE_TYPE {
		/// <summary>
		/// Values below SE_DASH index Chara.voices, so TITLE is voices[0] and CALL is voices[15].
		/// </summary>
		TITLE,
		CHARA_SEL,
		VERSUS,
		ATK_S,
		ATK_L,
		DMG,
		DOWN,
		DEAD,
		CHANCE,
		COME_BACK,
		PINCH,
		WIN,
		LOSE,
		DRAW,
		LVUP,
		CALL,

		/// <summary>
		/// The split point: PlayVoice accepts only types below this value, and PlayActorSe
		/// subtracts it to index ses.
		/// </summary>
		SE_DASH,
		SE_MOVE_UP,
		SE_MOVE_DOWN,
		SE_GUARD,
		SE_WIN,
		MAX
	};

	// キャラクターのサウンド
	public class Chara {
		public BGM			bgm;
		/// <summary>
		/// Any entry may be null or empty, and PlayVoice then plays nothing.
		/// </summary>
		public string[][]	voices;		// VOICE_TYPE.TITLE ～ CALL
		public string[]		ses;		// VOICE_TYPE.SE_DASH ～ SE_WIN

		public Chara( BGM _bgm, string[] _title, string[] _charaSel, string[] _versus, string[] _atkS, string[] _atkL,
			string[] _dmg, string[] _down, string[] _dead, string[] _chance, string[] _comeBack, string[] _pinch,
			string[] _win, string[] _lose, string[] _draw, string[] _lvUp, string[] _call,
			string _seDash, string _seMoveUp, string _seMoveDown, string _seGuard, string _seWin ){
			bgm = _bgm;
			// The array order must match VOICE_TYPE, because PlayVoice indexes it with the enum
			// value.
			voices = new string[][]{ _title, _charaSel, _versus, _atkS, _atkL, _dmg, _down, _dead, _chance, _comeBack, _pinch, _win, _lose, _draw, _lvUp, _call };
			ses = new string[]{ _seDash, _seMoveUp, _seMoveDown, _seGuard, _seWin };
		}
	}

	// ActorSpec.TYPE 順
	public static readonly Chara[] CHARA_TBL = new Chara[]{
		null,
		SoundIchikaTbl.chara,
		SoundHoukiTbl.chara,
		SoundCeciliaTbl.chara,
		SoundLingyinTbl.chara,
		SoundCharlotteTbl.chara,
		SoundLauraTbl.chara,
		SoundTatenashiTbl.chara,
		SoundKanzashiTbl.chara,
		SoundGolemTbl.chara,
	};

	// オプションの音量確認ボイス
	public static readonly string[] OPT_TBL = new string[]{
		SoundIchikaTbl.title[ 0 ],
		SoundHoukiTbl.title[ 0 ],
		SoundCeciliaTbl.title[ 0 ],
		SoundLingyinTbl.title[ 0 ],
		SoundCharlotteTbl.title[ 0 ],
		SoundLauraTbl.title[ 0 ],
		SoundTatenashiTbl.title[ 0 ],
		SoundKanzashiTbl.title[ 0 ],
	};
}
