/// <summary>
/// Holds one character's voice and sound-effect lookup data as constant path strings, one string
/// array per game situation, and bundles them into a single SoundTbl.Chara instance exposed as
/// chara. Nothing here picks or plays a sound; the arrays are only handed to the Chara constructor
/// together with a stage BGM value and five effect names. Static fields initialize in the order
/// written, so every array already exists when chara is built at the bottom. Several arrays share
/// path strings, so one clip can serve more than one situation, and editing a shared path in one
/// array leaves the others unchanged.
/// </summary>
public class SoundLauraTbl
{
	/// <summary>
	/// Single entry stored under Sound/VoiceMenu, outside the per-character folder the battle lists
	/// use; it is still an array so it can be passed to the constructor like every other list.
	/// </summary>
	public static readonly string[]	title =								new string[]
	{
		"Sound/VoiceMenu/LauraTitleCall"
    };

	public static readonly string[]	charaSel =							new string[]
	{
		"Sound/VoiceCharaSel/LauraCharaSel001",
		"Sound/VoiceCharaSel/LauraCharaSel002",
		"Sound/VoiceCharaSel/LauraCharaSel003",
		"Sound/VoiceCharaSel/LauraCharaSel004",
		"Sound/VoiceCharaSel/LauraCharaSel005",
		"Sound/VoiceCharaSel/LauraCharaSel006"
    };

	/// <summary>
	/// The letter suffixes do not pair up here: only 004 has both A and B, so this list cannot be
	/// read as number-and-variant pairs.
	/// </summary>
	public static readonly string[]	versus =							new string[]
	{
		"Sound/VoiceLaura/LauraBattleStart001A",
		"Sound/VoiceLaura/LauraBattleStart002",
		"Sound/VoiceLaura/LauraBattleStart003",
		"Sound/VoiceLaura/LauraBattleStart004A",
		"Sound/VoiceLaura/LauraBattleStart004B",
		"Sound/VoiceLaura/LauraBattleStart006A"
    };

	/// <summary>
	/// Twenty-six paths in A/B pairs for clip numbers 001 to 014 except 010. Number 010 and the C/D
	/// variants of 001 and 004 sit in atkL instead, so one numbered AttackVoice family is split
	/// across both attack lists, and moving an entry between them changes which situation plays it
	/// without any compile-time check.
	/// </summary>
	public static readonly string[]	atkS =								new string[]
	{
		"Sound/VoiceLaura/LauraAttackVoice001A",
		"Sound/VoiceLaura/LauraAttackVoice001B",
		"Sound/VoiceLaura/LauraAttackVoice002A",
		"Sound/VoiceLaura/LauraAttackVoice002B",
		"Sound/VoiceLaura/LauraAttackVoice003A",
		"Sound/VoiceLaura/LauraAttackVoice003B",
		"Sound/VoiceLaura/LauraAttackVoice004A",
		"Sound/VoiceLaura/LauraAttackVoice004B",
		"Sound/VoiceLaura/LauraAttackVoice005A",
		"Sound/VoiceLaura/LauraAttackVoice005B",
		"Sound/VoiceLaura/LauraAttackVoice006A",
		"Sound/VoiceLaura/LauraAttackVoice006B",
		"Sound/VoiceLaura/LauraAttackVoice007A",
		"Sound/VoiceLaura/LauraAttackVoice007B",
		"Sound/VoiceLaura/LauraAttackVoice008A",
		"Sound/VoiceLaura/LauraAttackVoice008B",
		"Sound/VoiceLaura/LauraAttackVoice009A",
		"Sound/VoiceLaura/LauraAttackVoice009B",
		"Sound/VoiceLaura/LauraAttackVoice011A",
		"Sound/VoiceLaura/LauraAttackVoice011B",
		"Sound/VoiceLaura/LauraAttackVoice012A",
		"Sound/VoiceLaura/LauraAttackVoice012B",
		"Sound/VoiceLaura/LauraAttackVoice013A",
		"Sound/VoiceLaura/LauraAttackVoice013B",
		"Sound/VoiceLaura/LauraAttackVoice014A",
		"Sound/VoiceLaura/LauraAttackVoice014B"
    };

	public static readonly string[]	atkL =								new string[]
	{
		"Sound/VoiceLaura/LauraAttackVoice001C",
		"Sound/VoiceLaura/LauraAttackVoice004C",
		"Sound/VoiceLaura/LauraAttackVoice004D",
		"Sound/VoiceLaura/LauraAttackVoice010A",
		"Sound/VoiceLaura/LauraAttackVoice010B",
		"Sound/VoiceLaura/LauraAttackVoice010C",
		"Sound/VoiceLaura/LauraAttackVoice010D",
		"Sound/VoiceLaura/LauraAttackVoice015A",
		"Sound/VoiceLaura/LauraAttackVoice015B"
    };

	/// <summary>
	/// DamageVoice numbers 011 to 013 are left out here and make up the down list, so dmg and down
	/// draw from the same family without sharing any entry.
	/// </summary>
	public static readonly string[]	dmg =								new string[]
	{
		"Sound/VoiceLaura/LauraDamageVoice001A",
		"Sound/VoiceLaura/LauraDamageVoice001B",
		"Sound/VoiceLaura/LauraDamageVoice002A",
		"Sound/VoiceLaura/LauraDamageVoice002B",
		"Sound/VoiceLaura/LauraDamageVoice003A",
		"Sound/VoiceLaura/LauraDamageVoice003B",
		"Sound/VoiceLaura/LauraDamageVoice004A",
		"Sound/VoiceLaura/LauraDamageVoice004B",
		"Sound/VoiceLaura/LauraDamageVoice005A",
		"Sound/VoiceLaura/LauraDamageVoice005B",
		"Sound/VoiceLaura/LauraDamageVoice006A",
		"Sound/VoiceLaura/LauraDamageVoice006B",
		"Sound/VoiceLaura/LauraDamageVoice007A",
		"Sound/VoiceLaura/LauraDamageVoice007B",
		"Sound/VoiceLaura/LauraDamageVoice008A",
		"Sound/VoiceLaura/LauraDamageVoice008B",
		"Sound/VoiceLaura/LauraDamageVoice009A",
		"Sound/VoiceLaura/LauraDamageVoice009B",
		"Sound/VoiceLaura/LauraDamageVoice010A",
		"Sound/VoiceLaura/LauraDamageVoice010B",
		"Sound/VoiceLaura/LauraDamageVoice014A",
		"Sound/VoiceLaura/LauraDamageVoice014B",
		"Sound/VoiceLaura/LauraDamageVoice015A",
		"Sound/VoiceLaura/LauraDamageVoice015B"
    };

	public static readonly string[]	down =								new string[]
	{
		"Sound/VoiceLaura/LauraDamageVoice011A",
		"Sound/VoiceLaura/LauraDamageVoice011B",
		"Sound/VoiceLaura/LauraDamageVoice012A",
		"Sound/VoiceLaura/LauraDamageVoice012B",
		"Sound/VoiceLaura/LauraDamageVoice013A",
		"Sound/VoiceLaura/LauraDamageVoice013B"
    };

	public static readonly string[]	dead =								new string[]
	{
		"Sound/VoiceLaura/LauraDeath001A",
		"Sound/VoiceLaura/LauraDeath001B",
		"Sound/VoiceLaura/LauraDeath001C",
		"Sound/VoiceLaura/LauraDeath002A",
		"Sound/VoiceLaura/LauraDeath002B",
		"Sound/VoiceLaura/LauraDeath003A",
		"Sound/VoiceLaura/LauraDeath003B",
		"Sound/VoiceLaura/LauraDeath004A",
		"Sound/VoiceLaura/LauraDeath004B",
		"Sound/VoiceLaura/LauraDeath005A",
		"Sound/VoiceLaura/LauraDeath005B"
    };

	/// <summary>
	/// Uses the LauraAttack clips rather than the AttackVoice ones in atkS and atkL, numbered 001
	/// to 008 with no gaps.
	/// </summary>
	public static readonly string[]	chance =							new string[]
	{
		"Sound/VoiceLaura/LauraAttack001",
		"Sound/VoiceLaura/LauraAttack002",
		"Sound/VoiceLaura/LauraAttack003",
		"Sound/VoiceLaura/LauraAttack004",
		"Sound/VoiceLaura/LauraAttack005",
		"Sound/VoiceLaura/LauraAttack006",
		"Sound/VoiceLaura/LauraAttack007",
		"Sound/VoiceLaura/LauraAttack008"
    };

	/// <summary>
	/// Built entirely from shared clips: four chance paths (Attack 001, 003, 005, 006) and four
	/// pinch paths (Damage 001, 002, 003, 006). Renaming one of these strings in only one array
	/// makes the lists point at different assets.
	/// </summary>
	public static readonly string[]	comeBack =							new string[]
	{
		"Sound/VoiceLaura/LauraAttack001",
		"Sound/VoiceLaura/LauraAttack003",
		"Sound/VoiceLaura/LauraAttack005",
		"Sound/VoiceLaura/LauraAttack006",
		"Sound/VoiceLaura/LauraDamage001",
		"Sound/VoiceLaura/LauraDamage002",
		"Sound/VoiceLaura/LauraDamage003",
		"Sound/VoiceLaura/LauraDamage006"
    };

	public static readonly string[]	pinch =								new string[]
	{
		"Sound/VoiceLaura/LauraDamage001",
		"Sound/VoiceLaura/LauraDamage002",
		"Sound/VoiceLaura/LauraDamage003",
		"Sound/VoiceLaura/LauraDamage004",
		"Sound/VoiceLaura/LauraDamage005",
		"Sound/VoiceLaura/LauraDamage006",
		"Sound/VoiceLaura/LauraDamage007",
		"Sound/VoiceLaura/LauraDamage008"
    };

	public static readonly string[]	win =								new string[]
	{
		"Sound/VoiceLaura/LauraWin001",
		"Sound/VoiceLaura/LauraWin002",
		"Sound/VoiceLaura/LauraWin003",
		"Sound/VoiceLaura/LauraWin004",
		"Sound/VoiceLaura/LauraWin005",
		"Sound/VoiceLaura/LauraWin006",
		"Sound/VoiceLaura/LauraWin007",
		"Sound/VoiceLaura/LauraWin008"
    };

	public static readonly string[]	lose =								new string[]
	{
		"Sound/VoiceLaura/LauraLose001",
		"Sound/VoiceLaura/LauraLose002",
		"Sound/VoiceLaura/LauraLose005",
		"Sound/VoiceLaura/LauraLose006",
		"Sound/VoiceLaura/LauraLose007"
    };

	/// <summary>
	/// Reuses BattleStart clip 007, which versus does not contain, so the draw line and the versus
	/// lines share no entry.
	/// </summary>
	public static readonly string[]	draw =								new string[]
	{
		"Sound/VoiceLaura/LauraBattleStart007"
    };

	public static readonly string[]	lvUp =								new string[]
	{
		"Sound/VoiceLaura/LauraLevelUp001",
		"Sound/VoiceLaura/LauraLevelUp002",
		"Sound/VoiceLaura/LauraLevelUp003"
    };

	/// <summary>
	/// Eight entries: one path per named target plus a second variant, TatenashiB, for the same
	/// target, so the entry count is one more than the number of distinct targets.
	/// </summary>
	public static readonly string[]	call =								new string[]
	{
		"Sound/VoiceLaura/LauraCallCecilia",
		"Sound/VoiceLaura/LauraCallCharlotte",
		"Sound/VoiceLaura/LauraCallHouki",
		"Sound/VoiceLaura/LauraCallIchika",
		"Sound/VoiceLaura/LauraCallKanzashi",
		"Sound/VoiceLaura/LauraCallLingyin",
		"Sound/VoiceLaura/LauraCallTatenashi",
		"Sound/VoiceLaura/LauraCallTatenashiB"
    };

	/// <summary>
	/// Arguments are positional: the stage BGM value, sixteen arrays, then five effect names. Every
	/// array is a string[], so passing two lists in swapped order still compiles and only misplays
	/// at run time; the order has to follow the constructor's parameter list. This line must stay
	/// below all the arrays, because static field initializers run in textual order and any array
	/// declared after it would still be null when passed. The readonly fields fix the array
	/// references, not their elements.
	/// </summary>
	public static readonly SoundTbl.Chara chara	= new SoundTbl.Chara(SoundTbl.BGM.STAGE_LAURA,	title, charaSel, versus, atkS,	atkL, dmg, down, dead, chance, comeBack, pinch, win, lose, draw, lvUp,	call, "se_battle_dash", "se_battle_rise_03", "se_battle_descent", "se_battle_guard", "se_battle_ready_g");
}
