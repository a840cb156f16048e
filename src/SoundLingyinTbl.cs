/// <summary>
/// Holds one character's voice lines and battle sound effects as fixed path strings grouped by
/// situation, and packs them into one SoundTbl.Chara stored in chara. The arrays are plain data;
/// the only code that runs is the static initialization, which fills the arrays top to bottom and
/// then passes them, with the STAGE_LINGYIN BGM value and five effect names, to the Chara
/// constructor in a fixed order. Clip numbers are split between related lists (the two attack
/// lists, the two damage lists, comeBack and pinch), and some paths appear in more than one array.
/// The strings are not checked by the compiler, so a mistyped path only shows up when the sound is
/// looked up.
/// </summary>
public class SoundLingyinTbl
{
	/// <summary>
	/// Stored under Sound/VoiceMenu, like the title entry of the first table, rather than in this
	/// character's own voice folder.
	/// </summary>
	public static readonly string[]	title =								new string[]
	{
		"Sound/VoiceMenu/LingyinTitleCall"
    };

	/// <summary>
	/// Nine paths; number 005 has A and B variants while every other number has one entry.
	/// </summary>
	public static readonly string[]	charaSel =							new string[]
	{
		"Sound/VoiceCharaSel/LingyinCharaSel001",
		"Sound/VoiceCharaSel/LingyinCharaSel002",
		"Sound/VoiceCharaSel/LingyinCharaSel003",
		"Sound/VoiceCharaSel/LingyinCharaSel004",
		"Sound/VoiceCharaSel/LingyinCharaSel005A",
		"Sound/VoiceCharaSel/LingyinCharaSel005B",
		"Sound/VoiceCharaSel/LingyinCharaSel006",
		"Sound/VoiceCharaSel/LingyinCharaSel007",
		"Sound/VoiceCharaSel/LingyinCharaSel008"
    };

	/// <summary>
	/// Number 002 is absent because its A variant is used as the draw line, and 008 is present only
	/// as its B variant; 004, 006 and 007 each contribute both variants.
	/// </summary>
	public static readonly string[]	versus =							new string[]
	{
		"Sound/VoiceLingyin/LingyinBattleStart001",
		"Sound/VoiceLingyin/LingyinBattleStart003",
		"Sound/VoiceLingyin/LingyinBattleStart004A",
		"Sound/VoiceLingyin/LingyinBattleStart004B",
		"Sound/VoiceLingyin/LingyinBattleStart006A",
		"Sound/VoiceLingyin/LingyinBattleStart006B",
		"Sound/VoiceLingyin/LingyinBattleStart007A",
		"Sound/VoiceLingyin/LingyinBattleStart007B",
		"Sound/VoiceLingyin/LingyinBattleStart008B",
		"Sound/VoiceLingyin/LingyinBattleStart009"
    };

	/// <summary>
	/// Clip 010 is split: 010A is in this list while 010B is in atkL. Numbers 004, 007, 014 and 015
	/// are left out here and appear only in atkL.
	/// </summary>
	public static readonly string[]	atkS =								new string[]
	{
		"Sound/VoiceLingyin/LingyinAttackVoice001A",
		"Sound/VoiceLingyin/LingyinAttackVoice001B",
		"Sound/VoiceLingyin/LingyinAttackVoice002A",
		"Sound/VoiceLingyin/LingyinAttackVoice002B",
		"Sound/VoiceLingyin/LingyinAttackVoice003A",
		"Sound/VoiceLingyin/LingyinAttackVoice003B",
		"Sound/VoiceLingyin/LingyinAttackVoice005A",
		"Sound/VoiceLingyin/LingyinAttackVoice005B",
		"Sound/VoiceLingyin/LingyinAttackVoice006A",
		"Sound/VoiceLingyin/LingyinAttackVoice006B",
		"Sound/VoiceLingyin/LingyinAttackVoice008A",
		"Sound/VoiceLingyin/LingyinAttackVoice008B",
		"Sound/VoiceLingyin/LingyinAttackVoice008C",
		"Sound/VoiceLingyin/LingyinAttackVoice009A",
		"Sound/VoiceLingyin/LingyinAttackVoice009B",
		"Sound/VoiceLingyin/LingyinAttackVoice009C",
		"Sound/VoiceLingyin/LingyinAttackVoice010A",
		"Sound/VoiceLingyin/LingyinAttackVoice011A",
		"Sound/VoiceLingyin/LingyinAttackVoice011B",
		"Sound/VoiceLingyin/LingyinAttackVoice011C",
		"Sound/VoiceLingyin/LingyinAttackVoice011D",
		"Sound/VoiceLingyin/LingyinAttackVoice012A",
		"Sound/VoiceLingyin/LingyinAttackVoice012B",
		"Sound/VoiceLingyin/LingyinAttackVoice013A",
		"Sound/VoiceLingyin/LingyinAttackVoice013B"
    };

	public static readonly string[]	atkL =								new string[]
	{
		"Sound/VoiceLingyin/LingyinAttackVoice004A",
		"Sound/VoiceLingyin/LingyinAttackVoice004B",
		"Sound/VoiceLingyin/LingyinAttackVoice007A",
		"Sound/VoiceLingyin/LingyinAttackVoice007B",
		"Sound/VoiceLingyin/LingyinAttackVoice010B",
		"Sound/VoiceLingyin/LingyinAttackVoice014A",
		"Sound/VoiceLingyin/LingyinAttackVoice014B",
		"Sound/VoiceLingyin/LingyinAttackVoice015A",
		"Sound/VoiceLingyin/LingyinAttackVoice015B"
    };

	/// <summary>
	/// Numbers 005, 006 and 015, and variant 007A, belong to down instead; 007B stays here, so clip
	/// 007 is split across the two damage lists and neither list holds both halves.
	/// </summary>
	public static readonly string[]	dmg =								new string[]
	{
		"Sound/VoiceLingyin/LingyinDamageVoice001A",
		"Sound/VoiceLingyin/LingyinDamageVoice001B",
		"Sound/VoiceLingyin/LingyinDamageVoice002A",
		"Sound/VoiceLingyin/LingyinDamageVoice002B",
		"Sound/VoiceLingyin/LingyinDamageVoice003A",
		"Sound/VoiceLingyin/LingyinDamageVoice003B",
		"Sound/VoiceLingyin/LingyinDamageVoice004A",
		"Sound/VoiceLingyin/LingyinDamageVoice004B",
		"Sound/VoiceLingyin/LingyinDamageVoice007B",
		"Sound/VoiceLingyin/LingyinDamageVoice008A",
		"Sound/VoiceLingyin/LingyinDamageVoice008B",
		"Sound/VoiceLingyin/LingyinDamageVoice009A",
		"Sound/VoiceLingyin/LingyinDamageVoice009B",
		"Sound/VoiceLingyin/LingyinDamageVoice010A",
		"Sound/VoiceLingyin/LingyinDamageVoice010B",
		"Sound/VoiceLingyin/LingyinDamageVoice011A",
		"Sound/VoiceLingyin/LingyinDamageVoice011B",
		"Sound/VoiceLingyin/LingyinDamageVoice012A",
		"Sound/VoiceLingyin/LingyinDamageVoice012B",
		"Sound/VoiceLingyin/LingyinDamageVoice013A",
		"Sound/VoiceLingyin/LingyinDamageVoice013B",
		"Sound/VoiceLingyin/LingyinDamageVoice014A",
		"Sound/VoiceLingyin/LingyinDamageVoice014B"
    };

	/// <summary>
	/// Holds the DamageVoice entries that dmg skips, including 007A whose B variant is in dmg.
	/// </summary>
	public static readonly string[]	down =								new string[]
	{
		"Sound/VoiceLingyin/LingyinDamageVoice005A",
		"Sound/VoiceLingyin/LingyinDamageVoice005B",
		"Sound/VoiceLingyin/LingyinDamageVoice006A",
		"Sound/VoiceLingyin/LingyinDamageVoice006B",
		"Sound/VoiceLingyin/LingyinDamageVoice007A",
		"Sound/VoiceLingyin/LingyinDamageVoice015A",
		"Sound/VoiceLingyin/LingyinDamageVoice015B"
    };

	public static readonly string[]	dead =								new string[]
	{
		"Sound/VoiceLingyin/LingyinDeath001",
		"Sound/VoiceLingyin/LingyinDeath002",
		"Sound/VoiceLingyin/LingyinDeath003",
		"Sound/VoiceLingyin/LingyinDeath004A",
		"Sound/VoiceLingyin/LingyinDeath004B",
		"Sound/VoiceLingyin/LingyinDeath005"
    };

	/// <summary>
	/// LingyinAttack clips 001 to 007 with no gaps; two of them are reused in comeBack.
	/// </summary>
	public static readonly string[]	chance =							new string[]
	{
		"Sound/VoiceLingyin/LingyinAttack001",
		"Sound/VoiceLingyin/LingyinAttack002",
		"Sound/VoiceLingyin/LingyinAttack003",
		"Sound/VoiceLingyin/LingyinAttack004",
		"Sound/VoiceLingyin/LingyinAttack005",
		"Sound/VoiceLingyin/LingyinAttack006",
		"Sound/VoiceLingyin/LingyinAttack007"
    };

	/// <summary>
	/// Mixes two chance clips (002, 003) with five pinch clips (001, 003A, 003B, 007, 008) and
	/// LingyinDamage002, which pinch does not contain, for eight entries in all.
	/// </summary>
	public static readonly string[]	comeBack =							new string[]
	{
		"Sound/VoiceLingyin/LingyinAttack002",
		"Sound/VoiceLingyin/LingyinAttack003",
		"Sound/VoiceLingyin/LingyinDamage001",
		"Sound/VoiceLingyin/LingyinDamage002",
		"Sound/VoiceLingyin/LingyinDamage003A",
		"Sound/VoiceLingyin/LingyinDamage003B",
		"Sound/VoiceLingyin/LingyinDamage007",
		"Sound/VoiceLingyin/LingyinDamage008"
    };

	/// <summary>
	/// Damage 002 is missing from this list, while 003 contributes both its A and B variants, so
	/// the list still has eight entries.
	/// </summary>
	public static readonly string[]	pinch =								new string[]
	{
		"Sound/VoiceLingyin/LingyinDamage001",
		"Sound/VoiceLingyin/LingyinDamage003A",
		"Sound/VoiceLingyin/LingyinDamage003B",
		"Sound/VoiceLingyin/LingyinDamage004",
		"Sound/VoiceLingyin/LingyinDamage005",
		"Sound/VoiceLingyin/LingyinDamage006",
		"Sound/VoiceLingyin/LingyinDamage007",
		"Sound/VoiceLingyin/LingyinDamage008"
    };

	/// <summary>
	/// Numbers 001, 005 and 009 are referenced only by their B variant; the other six numbers have
	/// no suffix.
	/// </summary>
	public static readonly string[]	win =								new string[]
	{
		"Sound/VoiceLingyin/LingyinWin001B",
		"Sound/VoiceLingyin/LingyinWin002",
		"Sound/VoiceLingyin/LingyinWin003",
		"Sound/VoiceLingyin/LingyinWin004",
		"Sound/VoiceLingyin/LingyinWin005B",
		"Sound/VoiceLingyin/LingyinWin006",
		"Sound/VoiceLingyin/LingyinWin007",
		"Sound/VoiceLingyin/LingyinWin008",
		"Sound/VoiceLingyin/LingyinWin009B"
    };

	public static readonly string[]	lose =								new string[]
	{
		"Sound/VoiceLingyin/LingyinLose001",
		"Sound/VoiceLingyin/LingyinLose002",
		"Sound/VoiceLingyin/LingyinLose003",
		"Sound/VoiceLingyin/LingyinLose004",
		"Sound/VoiceLingyin/LingyinLose005",
		"Sound/VoiceLingyin/LingyinLose006",
		"Sound/VoiceLingyin/LingyinLose007",
		"Sound/VoiceLingyin/LingyinLose008"
    };

	public static readonly string[]	draw =								new string[]
	{
		"Sound/VoiceLingyin/LingyinBattleStart002A"
    };

	public static readonly string[]	lvUp =								new string[]
	{
		"Sound/VoiceLingyin/LingyinLevelUp001",
		"Sound/VoiceLingyin/LingyinLevelUp002A",
		"Sound/VoiceLingyin/LingyinLevelUp002B",
		"Sound/VoiceLingyin/LingyinLevelUp003"
    };

	/// <summary>
	/// Seven paths, one per target, and none of them names Lingyin.
	/// </summary>
	public static readonly string[]	call =								new string[]
	{
		"Sound/VoiceLingyin/LingyinCallCecilia",
		"Sound/VoiceLingyin/LingyinCallCharlotte",
		"Sound/VoiceLingyin/LingyinCallHouki",
		"Sound/VoiceLingyin/LingyinCallIchika",
		"Sound/VoiceLingyin/LingyinCallKanzashi",
		"Sound/VoiceLingyin/LingyinCallLaura",
		"Sound/VoiceLingyin/LingyinCallTatenashi"
    };

	/// <summary>
	/// Same argument order as the other character tables, with STAGE_LINGYIN as BGM; the guard
	/// effect here is se_battle_guard_02 where the other two tables pass se_battle_guard. Static
	/// initializers run top to bottom, so this line must remain after every array it reads or it
	/// would receive null.
	/// </summary>
	public static readonly SoundTbl.Chara chara	= new SoundTbl.Chara(SoundTbl.BGM.STAGE_LINGYIN,	title, charaSel, versus, atkS,	atkL, dmg, down, dead, chance, comeBack, pinch, win, lose, draw, lvUp,	call, "se_battle_dash", "se_battle_rise_03", "se_battle_descent", "se_battle_guard_02", "se_battle_ready_g");
}
