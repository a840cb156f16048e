/// <summary>
/// Lists the resource paths of one character's voice clips as public static string arrays, one
/// array per battle or menu moment, and packs them into a single SoundTbl.Chara value. Field
/// initializers fill the arrays on first use of the class, and chara is built last from those same
/// array references plus a BGM value and five plain string keys. Paths are slash-separated with no
/// file extension. Some clips appear in more than one array, so one recording can serve several
/// moments.
/// </summary>
public class SoundHoukiTbl
{
    /// <summary>
    /// Each trailing number is a hand-kept count of the array's entries. Nothing checks it, so it
    /// has to be updated whenever a path is added or removed.
    /// </summary>
    public static readonly string[] title = new string[] // 1
    {
        "Sound/VoiceMenu/HoukiTitleCall"
    };

    /// <summary>
    /// The numbering skips 005, so position and clip number drift apart: index 4 holds
    /// HoukiCharaSel006.
    /// </summary>
    public static readonly string[] charaSel = new string[] // 7
    {
        "Sound/VoiceCharaSel/HoukiCharaSel001",
        "Sound/VoiceCharaSel/HoukiCharaSel002",
        "Sound/VoiceCharaSel/HoukiCharaSel003",
        "Sound/VoiceCharaSel/HoukiCharaSel004",
        "Sound/VoiceCharaSel/HoukiCharaSel006",
        "Sound/VoiceCharaSel/HoukiCharaSel007",
        "Sound/VoiceCharaSel/HoukiCharaSel008"
    };

    /// <summary>
    /// BattleStart005 is absent here and used only by draw, so in this class a versus clip and the
    /// draw clip are never the same.
    /// </summary>
    public static readonly string[] versus = new string[] // 9
    {
        "Sound/VoiceHouki/HoukiBattleStart001",
        "Sound/VoiceHouki/HoukiBattleStart002",
        "Sound/VoiceHouki/HoukiBattleStart003",
        "Sound/VoiceHouki/HoukiBattleStart004",
        "Sound/VoiceHouki/HoukiBattleStart006",
        "Sound/VoiceHouki/HoukiBattleStart007",
        "Sound/VoiceHouki/HoukiBattleStart008",
        "Sound/VoiceHouki/HoukiBattleStart009",
        "Sound/VoiceHouki/HoukiBattleStart010"
    };

    /// <summary>
    /// atkS and atkL share out the AttackVoice takes, and the A and B takes of one number may sit
    /// in different lists: 002A and 004A are here, while 002B and 004B are in atkL.
    /// </summary>
    public static readonly string[] atkS = new string[] // 19
    {
        "Sound/VoiceHouki/HoukiAttackVoice001A",
        "Sound/VoiceHouki/HoukiAttackVoice001B",
        "Sound/VoiceHouki/HoukiAttackVoice002A",
        "Sound/VoiceHouki/HoukiAttackVoice003A",
        "Sound/VoiceHouki/HoukiAttackVoice003B",
        "Sound/VoiceHouki/HoukiAttackVoice004A",
        "Sound/VoiceHouki/HoukiAttackVoice005A",
        "Sound/VoiceHouki/HoukiAttackVoice005B",
        "Sound/VoiceHouki/HoukiAttackVoice006A",
        "Sound/VoiceHouki/HoukiAttackVoice006B",
        "Sound/VoiceHouki/HoukiAttackVoice007A",
        "Sound/VoiceHouki/HoukiAttackVoice007B",
        "Sound/VoiceHouki/HoukiAttackVoice008A",
        "Sound/VoiceHouki/HoukiAttackVoice008B",
        "Sound/VoiceHouki/HoukiAttackVoice009A",
        "Sound/VoiceHouki/HoukiAttackVoice009B",
        "Sound/VoiceHouki/HoukiAttackVoice010A",
        "Sound/VoiceHouki/HoukiAttackVoice015A",
        "Sound/VoiceHouki/HoukiAttackVoice015B"
    };

    public static readonly string[] atkL = new string[] // 10
    {
        "Sound/VoiceHouki/HoukiAttackVoice002B",
        "Sound/VoiceHouki/HoukiAttackVoice004B",
        "Sound/VoiceHouki/HoukiAttackVoice010B",
        "Sound/VoiceHouki/HoukiAttackVoice011A",
        "Sound/VoiceHouki/HoukiAttackVoice011B",
        "Sound/VoiceHouki/HoukiAttackVoice012A",
        "Sound/VoiceHouki/HoukiAttackVoice012B",
        "Sound/VoiceHouki/HoukiAttackVoice013A",
        "Sound/VoiceHouki/HoukiAttackVoice014A",
        "Sound/VoiceHouki/HoukiAttackVoice014B"
    };

    /// <summary>
    /// dmg and down share out the DamageVoice takes the same way. 001A is here and 001B is in down,
    /// while 002A and 002B both stay here.
    /// </summary>
    public static readonly string[] dmg = new string[] // 19
    {
        "Sound/VoiceHouki/HoukiDamageVoice001A",
        "Sound/VoiceHouki/HoukiDamageVoice002A",
        "Sound/VoiceHouki/HoukiDamageVoice002B",
        "Sound/VoiceHouki/HoukiDamageVoice003A",
        "Sound/VoiceHouki/HoukiDamageVoice006A",
        "Sound/VoiceHouki/HoukiDamageVoice006B",
        "Sound/VoiceHouki/HoukiDamageVoice007A",
        "Sound/VoiceHouki/HoukiDamageVoice007B",
        "Sound/VoiceHouki/HoukiDamageVoice008A",
        "Sound/VoiceHouki/HoukiDamageVoice008B",
        "Sound/VoiceHouki/HoukiDamageVoice009A",
        "Sound/VoiceHouki/HoukiDamageVoice009B",
        "Sound/VoiceHouki/HoukiDamageVoice011A",
        "Sound/VoiceHouki/HoukiDamageVoice011B",
        "Sound/VoiceHouki/HoukiDamageVoice012A",
        "Sound/VoiceHouki/HoukiDamageVoice012B",
        "Sound/VoiceHouki/HoukiDamageVoice013A",
        "Sound/VoiceHouki/HoukiDamageVoice014A",
        "Sound/VoiceHouki/HoukiDamageVoice015A"
    };

    /// <summary>
    /// Numbers 004, 005 and 010 appear here with both takes. Every other entry is a B take whose A
    /// half is in dmg.
    /// </summary>
    public static readonly string[] down = new string[] // 11
    {
        "Sound/VoiceHouki/HoukiDamageVoice001B",
        "Sound/VoiceHouki/HoukiDamageVoice003B",
        "Sound/VoiceHouki/HoukiDamageVoice004A",
        "Sound/VoiceHouki/HoukiDamageVoice004B",
        "Sound/VoiceHouki/HoukiDamageVoice005A",
        "Sound/VoiceHouki/HoukiDamageVoice005B",
        "Sound/VoiceHouki/HoukiDamageVoice010A",
        "Sound/VoiceHouki/HoukiDamageVoice010B",
        "Sound/VoiceHouki/HoukiDamageVoice013B",
        "Sound/VoiceHouki/HoukiDamageVoice014B",
        "Sound/VoiceHouki/HoukiDamageVoice015B"
    };

    public static readonly string[] dead = new string[] // 5
    {
        "Sound/VoiceHouki/HoukiDeath001",
        "Sound/VoiceHouki/HoukiDeath002",
        "Sound/VoiceHouki/HoukiDeath003",
        "Sound/VoiceHouki/HoukiDeath004",
        "Sound/VoiceHouki/HoukiDeath005"
    };

    /// <summary>
    /// Uses the plain Attack clips rather than the AttackVoice ones. Attack009 has no entry, so the
    /// last index, 8, holds Attack010.
    /// </summary>
    public static readonly string[] chance = new string[] // 9
    {
        "Sound/VoiceHouki/HoukiAttack001",
        "Sound/VoiceHouki/HoukiAttack002",
        "Sound/VoiceHouki/HoukiAttack003",
        "Sound/VoiceHouki/HoukiAttack004",
        "Sound/VoiceHouki/HoukiAttack005",
        "Sound/VoiceHouki/HoukiAttack006",
        "Sound/VoiceHouki/HoukiAttack007",
        "Sound/VoiceHouki/HoukiAttack008",
        "Sound/VoiceHouki/HoukiAttack010"
    };

    /// <summary>
    /// Every entry is reused from another list: the six Attack paths also appear in chance, and the
    /// seven Damage paths are pinch minus Damage005.
    /// </summary>
    public static readonly string[] comeBack = new string[] // 13
    {
        "Sound/VoiceHouki/HoukiAttack002",
        "Sound/VoiceHouki/HoukiAttack004",
        "Sound/VoiceHouki/HoukiAttack005",
        "Sound/VoiceHouki/HoukiAttack006",
        "Sound/VoiceHouki/HoukiAttack007",
        "Sound/VoiceHouki/HoukiAttack008",
        "Sound/VoiceHouki/HoukiDamage002",
        "Sound/VoiceHouki/HoukiDamage003",
        "Sound/VoiceHouki/HoukiDamage004",
        "Sound/VoiceHouki/HoukiDamage006",
        "Sound/VoiceHouki/HoukiDamage007",
        "Sound/VoiceHouki/HoukiDamage008",
        "Sound/VoiceHouki/HoukiDamage009"
    };

    public static readonly string[] pinch = new string[] // 8
    {
        "Sound/VoiceHouki/HoukiDamage002",
        "Sound/VoiceHouki/HoukiDamage003",
        "Sound/VoiceHouki/HoukiDamage004",
        "Sound/VoiceHouki/HoukiDamage005",
        "Sound/VoiceHouki/HoukiDamage006",
        "Sound/VoiceHouki/HoukiDamage007",
        "Sound/VoiceHouki/HoukiDamage008",
        "Sound/VoiceHouki/HoukiDamage009"
    };

    public static readonly string[] win = new string[] // 9
    {
        "Sound/VoiceHouki/HoukiWin001",
        "Sound/VoiceHouki/HoukiWin002",
        "Sound/VoiceHouki/HoukiWin003",
        "Sound/VoiceHouki/HoukiWin004",
        "Sound/VoiceHouki/HoukiWin005",
        "Sound/VoiceHouki/HoukiWin006",
        "Sound/VoiceHouki/HoukiWin007",
        "Sound/VoiceHouki/HoukiWin008",
        "Sound/VoiceHouki/HoukiWin009"
    };

    public static readonly string[] lose = new string[] // 10
    {
        "Sound/VoiceHouki/HoukiLose001",
        "Sound/VoiceHouki/HoukiLose002",
        "Sound/VoiceHouki/HoukiLose003",
        "Sound/VoiceHouki/HoukiLose004",
        "Sound/VoiceHouki/HoukiLose005",
        "Sound/VoiceHouki/HoukiLose006",
        "Sound/VoiceHouki/HoukiLose007",
        "Sound/VoiceHouki/HoukiLose008",
        "Sound/VoiceHouki/HoukiLose009",
        "Sound/VoiceHouki/HoukiLose010"
    };

    public static readonly string[] draw = new string[] // 1
    {
        "Sound/VoiceHouki/HoukiBattleStart005"
    };

    public static readonly string[] lvUp = new string[] // 3
    {
        "Sound/VoiceHouki/HoukiLevelUp001",
        "Sound/VoiceHouki/HoukiLevelUp002",
        "Sound/VoiceHouki/HoukiLevelUp003"
    };

    /// <summary>
    /// The trailing comma after the last path is legal C# and adds no element, so the count stays
    /// 7. The names are alphabetical and none is Houki.
    /// </summary>
    public static readonly string[] call = new string[] // 7
    {
        "Sound/VoiceHouki/HoukiCallCecilia",
        "Sound/VoiceHouki/HoukiCallCharlotte",
        "Sound/VoiceHouki/HoukiCallIchika",
        "Sound/VoiceHouki/HoukiCallKanzashi",
        "Sound/VoiceHouki/HoukiCallLaura",
        "Sound/VoiceHouki/HoukiCallLingyin",
        "Sound/VoiceHouki/HoukiCallTatenashi",
    };

    /// <summary>
    /// Static field initializers run top to bottom, so chara must stay below every array it reads;
    /// placed above them, it would receive null for each. The arguments are positional and all
    /// sixteen lists share one type, so swapping two still compiles but hands each list to the
    /// other's parameter.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_HOUKI,
    title, charaSel, versus, atkS, atkL, dmg, down, dead, chance, comeBack, pinch, win, lose, draw, lvUp, call,
    "se_battle_dash", "se_battle_rise", "se_battle_descent_03", "se_battle_guard", "se_battle_ready_g");
}
