/// <summary>
/// Holds one character's voice and effect lookup data as fixed string arrays grouped by game
/// situation and wraps them in a single SoundTbl.Chara exposed as chara. Static initialization
/// fills each array in source order and then builds chara from them, passing the STAGE_TATENASHI
/// BGM value, the sixteen arrays and five effect names positionally. Within the attack and damage
/// families, the A and B variants of one clip number often go to different arrays, and comeBack
/// reuses clips from chance and pinch. Every path is a plain string, so a typo or a swapped
/// argument is not caught when compiling.
/// </summary>
public class SoundTatenashiTbl
{
	/// <summary>
	/// Unlike the title entries of the other two tables, this path is under Sound/VoiceCharaSel
	/// rather than Sound/VoiceMenu, and it is used exactly as written.
	/// </summary>
	public static readonly string[]	title =								new string[]
	{
		"Sound/VoiceCharaSel/TatenashiTitleCall"
	};

	public static readonly string[]	charaSel =							new string[]
	{
		"Sound/VoiceCharaSel/TatenashiCharaSel001",
		"Sound/VoiceCharaSel/TatenashiCharaSel002",
		"Sound/VoiceCharaSel/TatenashiCharaSel003",
		"Sound/VoiceCharaSel/TatenashiCharaSel004",
		"Sound/VoiceCharaSel/TatenashiCharaSel005",
		"Sound/VoiceCharaSel/TatenashiCharaSel006",
		"Sound/VoiceCharaSel/TatenashiCharaSel007",
		"Sound/VoiceCharaSel/TatenashiCharaSel008"
	};

	/// <summary>
	/// Six clips with 004 and 006 absent: 006 is used as the draw line instead, and 007 appears
	/// only as its B variant.
	/// </summary>
	public static readonly string[]	versus =							new string[]
	{
		"Sound/VoiceTatenashi/TatenashiBattleStart001",
		"Sound/VoiceTatenashi/TatenashiBattleStart002",
		"Sound/VoiceTatenashi/TatenashiBattleStart003",
		"Sound/VoiceTatenashi/TatenashiBattleStart005",
		"Sound/VoiceTatenashi/TatenashiBattleStart007B",
		"Sound/VoiceTatenashi/TatenashiBattleStart008"
	};

	/// <summary>
	/// Thirty-one paths. The B variants of 001, 002, 004, 006, 007, 009 and 013 are kept out of
	/// this list and placed in atkL, while for 003, 005, 008, 010, 011, 012, 014 and 015 every
	/// listed variant stays here; 001, 002, 012 and 013 also carry C and D variants in this list.
	/// </summary>
	public static readonly string[]	atkS =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiAttackVoice001A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice001C",
		"Sound/VoiceTatenashi/TatenashiAttackVoice001D",
		"Sound/VoiceTatenashi/TatenashiAttackVoice002A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice002C",
		"Sound/VoiceTatenashi/TatenashiAttackVoice002D",
		"Sound/VoiceTatenashi/TatenashiAttackVoice003A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice003B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice004A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice005A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice005B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice006A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice007A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice008A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice008B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice009A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice010A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice010B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice011A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice011B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice012A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice012B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice012C",
		"Sound/VoiceTatenashi/TatenashiAttackVoice012D",
		"Sound/VoiceTatenashi/TatenashiAttackVoice013A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice013C",
		"Sound/VoiceTatenashi/TatenashiAttackVoice013D",
		"Sound/VoiceTatenashi/TatenashiAttackVoice014A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice014B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice015A",
		"Sound/VoiceTatenashi/TatenashiAttackVoice015B"
	};

	/// <summary>
	/// Contains only B variants, each the counterpart of an A entry kept in atkS, so editing a clip
	/// number may need changes in both attack lists.
	/// </summary>
	public static readonly string[]	atkL =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiAttackVoice001B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice002B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice004B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice006B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice007B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice009B",
		"Sound/VoiceTatenashi/TatenashiAttackVoice013B"
	};

	/// <summary>
	/// Several clip numbers are split with down: 009A and 013B are here while 009B and 013A are
	/// there, and 010B here pairs with 010A there; 014 appears only as 014A.
	/// </summary>
	public static readonly string[]	dmg =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiDamageVoice001A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice001B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice002A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice002B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice003A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice003B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice005A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice005B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice006A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice006B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice008A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice008B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice009A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice010B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice011A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice011B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice012A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice012B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice013B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice014A"
	};

	/// <summary>
	/// DamageVoice004 has no letter suffix, unlike every other entry in both damage lists; 007 and
	/// 015 sit here with both of their variants.
	/// </summary>
	public static readonly string[]	down =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiDamageVoice004",
		"Sound/VoiceTatenashi/TatenashiDamageVoice007A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice007B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice009B",
		"Sound/VoiceTatenashi/TatenashiDamageVoice010A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice013A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice015A",
		"Sound/VoiceTatenashi/TatenashiDamageVoice015B"
	};

	public static readonly string[]	dead =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiDeath001",
		"Sound/VoiceTatenashi/TatenashiDeath002",
		"Sound/VoiceTatenashi/TatenashiDeath003",
		"Sound/VoiceTatenashi/TatenashiDeath004",
		"Sound/VoiceTatenashi/TatenashiDeath005"
	};

	public static readonly string[]	chance =							new string[]
	{
		"Sound/VoiceTatenashi/TatenashiAttack001",
		"Sound/VoiceTatenashi/TatenashiAttack002",
		"Sound/VoiceTatenashi/TatenashiAttack003",
		"Sound/VoiceTatenashi/TatenashiAttack004",
		"Sound/VoiceTatenashi/TatenashiAttack005",
		"Sound/VoiceTatenashi/TatenashiAttack006",
		"Sound/VoiceTatenashi/TatenashiAttack007",
		"Sound/VoiceTatenashi/TatenashiAttack008",
		"Sound/VoiceTatenashi/TatenashiAttack009"
	};

	/// <summary>
	/// Reuses chance clips 003, 004 and 008 and pinch clips 001 to 004 and 006. Clip 007 is split,
	/// with 007A here and 007B in pinch, so the two lists never play the same half of it.
	/// </summary>
	public static readonly string[]	comeBack =							new string[]
	{
		"Sound/VoiceTatenashi/TatenashiAttack003",
		"Sound/VoiceTatenashi/TatenashiAttack004",
		"Sound/VoiceTatenashi/TatenashiAttack008",
		"Sound/VoiceTatenashi/TatenashiDamage001",
		"Sound/VoiceTatenashi/TatenashiDamage002",
		"Sound/VoiceTatenashi/TatenashiDamage003",
		"Sound/VoiceTatenashi/TatenashiDamage004",
		"Sound/VoiceTatenashi/TatenashiDamage006",
		"Sound/VoiceTatenashi/TatenashiDamage007A"
    };

	/// <summary>
	/// TatenashiDamage clips 001 to 009, with 007 represented by its B variant only.
	/// </summary>
	public static readonly string[]	pinch =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiDamage001",
		"Sound/VoiceTatenashi/TatenashiDamage002",
		"Sound/VoiceTatenashi/TatenashiDamage003",
		"Sound/VoiceTatenashi/TatenashiDamage004",
		"Sound/VoiceTatenashi/TatenashiDamage005",
		"Sound/VoiceTatenashi/TatenashiDamage006",
		"Sound/VoiceTatenashi/TatenashiDamage007B",
		"Sound/VoiceTatenashi/TatenashiDamage008",
		"Sound/VoiceTatenashi/TatenashiDamage009"
    };

	/// <summary>
	/// Ten paths; 001, 002, 003 and 008 are referenced only by their B variant.
	/// </summary>
	public static readonly string[]	win =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiWin001B",
		"Sound/VoiceTatenashi/TatenashiWin002B",
		"Sound/VoiceTatenashi/TatenashiWin003B",
		"Sound/VoiceTatenashi/TatenashiWin004",
		"Sound/VoiceTatenashi/TatenashiWin005",
		"Sound/VoiceTatenashi/TatenashiWin006",
		"Sound/VoiceTatenashi/TatenashiWin007",
		"Sound/VoiceTatenashi/TatenashiWin008B",
		"Sound/VoiceTatenashi/TatenashiWin009",
		"Sound/VoiceTatenashi/TatenashiWin010"
    };

	public static readonly string[]	lose =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiLose001",
		"Sound/VoiceTatenashi/TatenashiLose002",
		"Sound/VoiceTatenashi/TatenashiLose003",
		"Sound/VoiceTatenashi/TatenashiLose004",
		"Sound/VoiceTatenashi/TatenashiLose005",
		"Sound/VoiceTatenashi/TatenashiLose006",
		"Sound/VoiceTatenashi/TatenashiLose007"
    };

	/// <summary>
	/// Uses BattleStart clip 006, which versus leaves out, so the draw line and the versus lines
	/// share no entry.
	/// </summary>
	public static readonly string[]	draw =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiBattleStart006"
    };

	public static readonly string[]	lvUp =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiLevelUp001",
		"Sound/VoiceTatenashi/TatenashiLevelUp002",
		"Sound/VoiceTatenashi/TatenashiLevelUp003"
    };

	/// <summary>
	/// Seven paths, one per target, and none of them names Tatenashi.
	/// </summary>
	public static readonly string[]	call =								new string[]
	{
		"Sound/VoiceTatenashi/TatenashiCallCecilia",
		"Sound/VoiceTatenashi/TatenashiCallCharlotte",
		"Sound/VoiceTatenashi/TatenashiCallHouki",
		"Sound/VoiceTatenashi/TatenashiCallIchika",
		"Sound/VoiceTatenashi/TatenashiCallKanzashi",
		"Sound/VoiceTatenashi/TatenashiCallLaura",
		"Sound/VoiceTatenashi/TatenashiCallLingyin"
    };

	/// <summary>
	/// Argument order matches the other tables; this one passes se_battle_dash_02 and
	/// se_battle_rise where the other two tables pass se_battle_dash and se_battle_rise_03, and
	/// STAGE_TATENASHI as the BGM value. Static initializers run in textual order, so this line
	/// must stay after every array it reads, or those arguments would be null.
	/// </summary>
	public static readonly SoundTbl.Chara chara	= new SoundTbl.Chara(SoundTbl.BGM.STAGE_TATENASHI, title, charaSel, versus, atkS,	atkL, dmg, down, dead, chance, comeBack, pinch, win, lose, draw, lvUp,	call, "se_battle_dash_02", "se_battle_rise", "se_battle_descent", "se_battle_guard", "se_battle_ready_g");
}
