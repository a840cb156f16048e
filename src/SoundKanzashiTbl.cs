/// <summary>
/// Assembles Kanzashi's voice-clip paths into per-moment string arrays and one SoundTbl.Chara that
/// bundles them with a stage BGM value and five string keys. Initializers run in declaration order,
/// so each array exists before chara reads its reference. Several lists here hold more entries than
/// in the other two tables, including two call clips for one name. This table also passes
/// se_battle_descent without the _03 suffix the others use.
/// </summary>
public class SoundKanzashiTbl
{
    /// <summary>
    /// The single title path lives under Sound/VoiceMenu, apart from the per-character voice folder
    /// used from versus on.
    /// </summary>
    public static readonly string[] title = new string[] // 1
    {
        "Sound/VoiceMenu/KanzashiTitleCall"
    };

    /// <summary>
    /// Eight entries, 001 to 008 with no gap, one more than the Houki and Ichika tables hold.
    /// </summary>
    public static readonly string[] charaSel = new string[] // 8
    {
        "Sound/VoiceCharaSel/KanzashiCharaSel001",
        "Sound/VoiceCharaSel/KanzashiCharaSel002",
        "Sound/VoiceCharaSel/KanzashiCharaSel003",
        "Sound/VoiceCharaSel/KanzashiCharaSel004",
        "Sound/VoiceCharaSel/KanzashiCharaSel005",
        "Sound/VoiceCharaSel/KanzashiCharaSel006",
        "Sound/VoiceCharaSel/KanzashiCharaSel007",
        "Sound/VoiceCharaSel/KanzashiCharaSel008"
    };

    /// <summary>
    /// BattleStart006 is absent from the run 001 to 010 and serves only draw, so versus and draw
    /// never overlap here.
    /// </summary>
    public static readonly string[] versus = new string[] // 9
    {
        "Sound/VoiceKanzashi/KanzashiBattleStart001",
        "Sound/VoiceKanzashi/KanzashiBattleStart002",
        "Sound/VoiceKanzashi/KanzashiBattleStart003",
        "Sound/VoiceKanzashi/KanzashiBattleStart004",
        "Sound/VoiceKanzashi/KanzashiBattleStart005",
        "Sound/VoiceKanzashi/KanzashiBattleStart007",
        "Sound/VoiceKanzashi/KanzashiBattleStart008",
        "Sound/VoiceKanzashi/KanzashiBattleStart009",
        "Sound/VoiceKanzashi/KanzashiBattleStart010"
    };

    /// <summary>
    /// 24 entries. 007 is the one number with a C take, and 004 appears only through its B take,
    /// with 004A in atkL.
    /// </summary>
    public static readonly string[] atkS = new string[] // 24
    {
        "Sound/VoiceKanzashi/KanzashiAttackVoice001A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice001B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice002A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice002B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice003A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice003B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice004B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice005A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice005B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice006A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice006B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice007A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice007B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice007C",
        "Sound/VoiceKanzashi/KanzashiAttackVoice010A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice010B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice011A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice011B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice012A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice012B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice014A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice014B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice015A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice015B"
    };

    /// <summary>
    /// Numbers 008, 009 and 013 are here with both takes, so they are absent from atkS altogether.
    /// </summary>
    public static readonly string[] atkL = new string[] // 7
    {
        "Sound/VoiceKanzashi/KanzashiAttackVoice004A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice008A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice008B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice009A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice009B",
        "Sound/VoiceKanzashi/KanzashiAttackVoice013A",
        "Sound/VoiceKanzashi/KanzashiAttackVoice013B"
    };

    /// <summary>
    /// Most numbers give both takes here. 007, 010, 013 and 015 keep only their B take, with the A
    /// take in down, and 009 is entirely in down.
    /// </summary>
    public static readonly string[] dmg = new string[] // 24
    {
        "Sound/VoiceKanzashi/KanzashiDamageVoice001A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice001B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice002A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice002B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice003A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice003B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice004A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice004B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice005A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice005B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice006A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice006B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice007B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice008A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice008B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice010B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice011A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice011B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice012A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice012B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice013B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice014A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice014B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice015B"
    };

    /// <summary>
    /// Six entries: the A takes of 007, 010, 013 and 015, plus both takes of 009.
    /// </summary>
    public static readonly string[] down = new string[] // 6
    {
        "Sound/VoiceKanzashi/KanzashiDamageVoice007A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice009A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice009B",
        "Sound/VoiceKanzashi/KanzashiDamageVoice010A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice013A",
        "Sound/VoiceKanzashi/KanzashiDamageVoice015A"
    };

    /// <summary>
    /// Five numbers, each with an A and a B take listed in order, so index 2n and 2n+1 are the two
    /// takes of number n+1.
    /// </summary>
    public static readonly string[] dead = new string[] // 10
    {
        "Sound/VoiceKanzashi/KanzashiDeath001A",
        "Sound/VoiceKanzashi/KanzashiDeath001B",
        "Sound/VoiceKanzashi/KanzashiDeath002A",
        "Sound/VoiceKanzashi/KanzashiDeath002B",
        "Sound/VoiceKanzashi/KanzashiDeath003A",
        "Sound/VoiceKanzashi/KanzashiDeath003B",
        "Sound/VoiceKanzashi/KanzashiDeath004A",
        "Sound/VoiceKanzashi/KanzashiDeath004B",
        "Sound/VoiceKanzashi/KanzashiDeath005A",
        "Sound/VoiceKanzashi/KanzashiDeath005B"
    };

    /// <summary>
    /// The complete Attack001 to Attack010 run, so index i holds Attack number i+1.
    /// </summary>
    public static readonly string[] chance = new string[] // 10
    {
        "Sound/VoiceKanzashi/KanzashiAttack001",
        "Sound/VoiceKanzashi/KanzashiAttack002",
        "Sound/VoiceKanzashi/KanzashiAttack003",
        "Sound/VoiceKanzashi/KanzashiAttack004",
        "Sound/VoiceKanzashi/KanzashiAttack005",
        "Sound/VoiceKanzashi/KanzashiAttack006",
        "Sound/VoiceKanzashi/KanzashiAttack007",
        "Sound/VoiceKanzashi/KanzashiAttack008",
        "Sound/VoiceKanzashi/KanzashiAttack009",
        "Sound/VoiceKanzashi/KanzashiAttack010"
    };

    /// <summary>
    /// Seven of chance's ten Attack paths (all but 004, 005 and 008), followed by six of pinch's
    /// ten Damage paths (001, 002, 003, 006, 009, 010).
    /// </summary>
    public static readonly string[] comeBack = new string[] // 13
    {
        "Sound/VoiceKanzashi/KanzashiAttack001",
        "Sound/VoiceKanzashi/KanzashiAttack002",
        "Sound/VoiceKanzashi/KanzashiAttack003",
        "Sound/VoiceKanzashi/KanzashiAttack006",
        "Sound/VoiceKanzashi/KanzashiAttack007",
        "Sound/VoiceKanzashi/KanzashiAttack009",
        "Sound/VoiceKanzashi/KanzashiAttack010",
        "Sound/VoiceKanzashi/KanzashiDamage001",
        "Sound/VoiceKanzashi/KanzashiDamage002",
        "Sound/VoiceKanzashi/KanzashiDamage003",
        "Sound/VoiceKanzashi/KanzashiDamage006",
        "Sound/VoiceKanzashi/KanzashiDamage009",
        "Sound/VoiceKanzashi/KanzashiDamage010"
    };

    /// <summary>
    /// Like chance, a gapless run of ten, Damage001 to Damage010.
    /// </summary>
    public static readonly string[] pinch = new string[] // 10
    {
        "Sound/VoiceKanzashi/KanzashiDamage001",
        "Sound/VoiceKanzashi/KanzashiDamage002",
        "Sound/VoiceKanzashi/KanzashiDamage003",
        "Sound/VoiceKanzashi/KanzashiDamage004",
        "Sound/VoiceKanzashi/KanzashiDamage005",
        "Sound/VoiceKanzashi/KanzashiDamage006",
        "Sound/VoiceKanzashi/KanzashiDamage007",
        "Sound/VoiceKanzashi/KanzashiDamage008",
        "Sound/VoiceKanzashi/KanzashiDamage009",
        "Sound/VoiceKanzashi/KanzashiDamage010"
    };

    /// <summary>
    /// Ten win paths numbered 001 to 010 with no gap; lose below follows the same pattern.
    /// </summary>
    public static readonly string[] win = new string[] // 10
    {
        "Sound/VoiceKanzashi/KanzashiWin001",
        "Sound/VoiceKanzashi/KanzashiWin002",
        "Sound/VoiceKanzashi/KanzashiWin003",
        "Sound/VoiceKanzashi/KanzashiWin004",
        "Sound/VoiceKanzashi/KanzashiWin005",
        "Sound/VoiceKanzashi/KanzashiWin006",
        "Sound/VoiceKanzashi/KanzashiWin007",
        "Sound/VoiceKanzashi/KanzashiWin008",
        "Sound/VoiceKanzashi/KanzashiWin009",
        "Sound/VoiceKanzashi/KanzashiWin010"
    };

    public static readonly string[] lose = new string[] // 10
    {
        "Sound/VoiceKanzashi/KanzashiLose001",
        "Sound/VoiceKanzashi/KanzashiLose002",
        "Sound/VoiceKanzashi/KanzashiLose003",
        "Sound/VoiceKanzashi/KanzashiLose004",
        "Sound/VoiceKanzashi/KanzashiLose005",
        "Sound/VoiceKanzashi/KanzashiLose006",
        "Sound/VoiceKanzashi/KanzashiLose007",
        "Sound/VoiceKanzashi/KanzashiLose008",
        "Sound/VoiceKanzashi/KanzashiLose009",
        "Sound/VoiceKanzashi/KanzashiLose010"
    };

    public static readonly string[] draw = new string[] // 1
    {
        "Sound/VoiceKanzashi/KanzashiBattleStart006"
    };

    /// <summary>
    /// Three level-up paths in ascending order, whereas the Ichika table lists its three in
    /// reverse.
    /// </summary>
    public static readonly string[] lvUp = new string[] // 3
    {
        "Sound/VoiceKanzashi/KanzashiLevelUp001",
        "Sound/VoiceKanzashi/KanzashiLevelUp002",
        "Sound/VoiceKanzashi/KanzashiLevelUp003"
    };

    /// <summary>
    /// Eight paths for seven names, as Ichika has both KanzashiCallIchika and KanzashiCallIchikaB.
    /// Names run alphabetically, so every name after Ichika sits one index later than a
    /// one-per-name list would put it, with Laura at index 5.
    /// </summary>
    public static readonly string[] call = new string[] // 8
    {
        "Sound/VoiceKanzashi/KanzashiCallCecilia",
        "Sound/VoiceKanzashi/KanzashiCallCharlotte",
        "Sound/VoiceKanzashi/KanzashiCallHouki",
        "Sound/VoiceKanzashi/KanzashiCallIchika",
        "Sound/VoiceKanzashi/KanzashiCallIchikaB",
        "Sound/VoiceKanzashi/KanzashiCallLaura",
        "Sound/VoiceKanzashi/KanzashiCallLingyin",
        "Sound/VoiceKanzashi/KanzashiCallTatenashi"
    };

    /// <summary>
    /// Field initializers run in textual order, so this declaration has to stay after the sixteen
    /// arrays it reads. The arguments are matched by position only, so the order from title through
    /// call must mirror the constructor's parameter list. se_battle_descent is the one key that
    /// differs from the Houki and Ichika tables.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_KANZASHI,
    title, charaSel, versus, atkS, atkL, dmg, down, dead, chance, comeBack, pinch, win, lose, draw, lvUp, call,
    "se_battle_dash", "se_battle_rise", "se_battle_descent", "se_battle_guard", "se_battle_ready_g");
}
