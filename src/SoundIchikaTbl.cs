/// <summary>
/// Gives Ichika its own set of voice-clip path arrays, grouped by battle or menu moment, and
/// combines them with a BGM value and five string keys into the SoundTbl.Chara held in chara. Field
/// initializers build the arrays before chara, which receives the same array references. Most
/// arrays here list their paths in descending clip number, the reverse of the neighbouring tables.
/// As a result, the same index yields a differently numbered clip than it does in those tables.
/// </summary>
public class SoundIchikaTbl
{
    public static readonly string[] title = new string[] // 1
    {
        "Sound/VoiceMenu/IchikaTitleCall"
    };

    /// <summary>
    /// Only the B take of CharaSel002 is listed; the other six use unlettered paths.
    /// </summary>
    public static readonly string[] charaSel = new string[] // 7
    {
        "Sound/VoiceCharaSel/IchikaCharaSel001",
        "Sound/VoiceCharaSel/IchikaCharaSel002B",
        "Sound/VoiceCharaSel/IchikaCharaSel003",
        "Sound/VoiceCharaSel/IchikaCharaSel004",
        "Sound/VoiceCharaSel/IchikaCharaSel005",
        "Sound/VoiceCharaSel/IchikaCharaSel006",
        "Sound/VoiceCharaSel/IchikaCharaSel007"
    };

    /// <summary>
    /// Three numbers, 003, 004 and 009, contribute both an A and a B take, giving 11 entries from
    /// eight numbers. BattleStart005 is kept for draw and has no entry here.
    /// </summary>
    public static readonly string[] versus = new string[] // 11
    {
        "Sound/VoiceIchika/IchikaBattleStart001",
        "Sound/VoiceIchika/IchikaBattleStart002",
        "Sound/VoiceIchika/IchikaBattleStart003A",
        "Sound/VoiceIchika/IchikaBattleStart003B",
        "Sound/VoiceIchika/IchikaBattleStart004A",
        "Sound/VoiceIchika/IchikaBattleStart004B",
        "Sound/VoiceIchika/IchikaBattleStart006",
        "Sound/VoiceIchika/IchikaBattleStart007",
        "Sound/VoiceIchika/IchikaBattleStart008",
        "Sound/VoiceIchika/IchikaBattleStart009A",
        "Sound/VoiceIchika/IchikaBattleStart009B"
    };

    /// <summary>
    /// Ordered from 015 down to 002. The trailing comma after the last path is legal and adds
    /// nothing, so the length is still 21.
    /// </summary>
    public static readonly string[] atkS = new string[] // 21
    {
        "Sound/VoiceIchika/IchikaAttackVoice015B",
        "Sound/VoiceIchika/IchikaAttackVoice015A",
        "Sound/VoiceIchika/IchikaAttackVoice013B",
        "Sound/VoiceIchika/IchikaAttackVoice013A",
        "Sound/VoiceIchika/IchikaAttackVoice012B",
        "Sound/VoiceIchika/IchikaAttackVoice012A",
        "Sound/VoiceIchika/IchikaAttackVoice011A",
        "Sound/VoiceIchika/IchikaAttackVoice010B",
        "Sound/VoiceIchika/IchikaAttackVoice010A",
        "Sound/VoiceIchika/IchikaAttackVoice009A",
        "Sound/VoiceIchika/IchikaAttackVoice008B",
        "Sound/VoiceIchika/IchikaAttackVoice007B",
        "Sound/VoiceIchika/IchikaAttackVoice007A",
        "Sound/VoiceIchika/IchikaAttackVoice006B",
        "Sound/VoiceIchika/IchikaAttackVoice006A",
        "Sound/VoiceIchika/IchikaAttackVoice005A",
        "Sound/VoiceIchika/IchikaAttackVoice004B",
        "Sound/VoiceIchika/IchikaAttackVoice004A",
        "Sound/VoiceIchika/IchikaAttackVoice003B",
        "Sound/VoiceIchika/IchikaAttackVoice003A",
        "Sound/VoiceIchika/IchikaAttackVoice002A",
    };

    /// <summary>
    /// The takes here are absent from atkS: 014 and 001 with both halves, plus 011B, 009B, 008A,
    /// 005B and 002B, whose other half is in atkS.
    /// </summary>
    public static readonly string[] atkL = new string[] // 9
    {
        "Sound/VoiceIchika/IchikaAttackVoice014B",
        "Sound/VoiceIchika/IchikaAttackVoice014A",
        "Sound/VoiceIchika/IchikaAttackVoice011B",
        "Sound/VoiceIchika/IchikaAttackVoice009B",
        "Sound/VoiceIchika/IchikaAttackVoice008A",
        "Sound/VoiceIchika/IchikaAttackVoice005B",
        "Sound/VoiceIchika/IchikaAttackVoice002B",
        "Sound/VoiceIchika/IchikaAttackVoice001B",
        "Sound/VoiceIchika/IchikaAttackVoice001A"
    };

    /// <summary>
    /// dmg and down share out the DamageVoice takes: 007B is here while 007A closes down, and 004A
    /// and 003A are here with their B halves in down.
    /// </summary>
    public static readonly string[] dmg = new string[] // 23
    {
        "Sound/VoiceIchika/IchikaDamageVoice016B",
        "Sound/VoiceIchika/IchikaDamageVoice015A",
        "Sound/VoiceIchika/IchikaDamageVoice014B",
        "Sound/VoiceIchika/IchikaDamageVoice014A",
        "Sound/VoiceIchika/IchikaDamageVoice013B",
        "Sound/VoiceIchika/IchikaDamageVoice013A",
        "Sound/VoiceIchika/IchikaDamageVoice012B",
        "Sound/VoiceIchika/IchikaDamageVoice012A",
        "Sound/VoiceIchika/IchikaDamageVoice009B",
        "Sound/VoiceIchika/IchikaDamageVoice009A",
        "Sound/VoiceIchika/IchikaDamageVoice008B",
        "Sound/VoiceIchika/IchikaDamageVoice008A",
        "Sound/VoiceIchika/IchikaDamageVoice007B",
        "Sound/VoiceIchika/IchikaDamageVoice006B",
        "Sound/VoiceIchika/IchikaDamageVoice006A",
        "Sound/VoiceIchika/IchikaDamageVoice005B",
        "Sound/VoiceIchika/IchikaDamageVoice005A",
        "Sound/VoiceIchika/IchikaDamageVoice004A",
        "Sound/VoiceIchika/IchikaDamageVoice003A",
        "Sound/VoiceIchika/IchikaDamageVoice002B",
        "Sound/VoiceIchika/IchikaDamageVoice002A",
        "Sound/VoiceIchika/IchikaDamageVoice001B",
        "Sound/VoiceIchika/IchikaDamageVoice001A"
    };

    /// <summary>
    /// Entries run in descending order apart from the last, DamageVoice007A, which follows 003B.
    /// Numbers 010 and 011 appear with both halves.
    /// </summary>
    public static readonly string[] down = new string[] // 9
    {
        "Sound/VoiceIchika/IchikaDamageVoice016A",
        "Sound/VoiceIchika/IchikaDamageVoice015B",
        "Sound/VoiceIchika/IchikaDamageVoice011B",
        "Sound/VoiceIchika/IchikaDamageVoice011A",
        "Sound/VoiceIchika/IchikaDamageVoice010B",
        "Sound/VoiceIchika/IchikaDamageVoice010A",
        "Sound/VoiceIchika/IchikaDamageVoice004B",
        "Sound/VoiceIchika/IchikaDamageVoice003B",
        "Sound/VoiceIchika/IchikaDamageVoice007A"
    };

    /// <summary>
    /// Numbers 005 and 002 each give two takes, so seven paths come from five numbers.
    /// </summary>
    public static readonly string[] dead = new string[] // 7
    {
        "Sound/VoiceIchika/IchikaDeath005B",
        "Sound/VoiceIchika/IchikaDeath005A",
        "Sound/VoiceIchika/IchikaDeath004",
        "Sound/VoiceIchika/IchikaDeath003",
        "Sound/VoiceIchika/IchikaDeath002B",
        "Sound/VoiceIchika/IchikaDeath002A",
        "Sound/VoiceIchika/IchikaDeath001"
    };

    /// <summary>
    /// Attack006 appears as both A and B, while 009 and 002 appear only as B.
    /// </summary>
    public static readonly string[] chance = new string[] // 11
    {
        "Sound/VoiceIchika/IchikaAttack010",
        "Sound/VoiceIchika/IchikaAttack009B",
        "Sound/VoiceIchika/IchikaAttack008",
        "Sound/VoiceIchika/IchikaAttack007",
        "Sound/VoiceIchika/IchikaAttack006B",
        "Sound/VoiceIchika/IchikaAttack006A",
        "Sound/VoiceIchika/IchikaAttack005",
        "Sound/VoiceIchika/IchikaAttack004",
        "Sound/VoiceIchika/IchikaAttack003",
        "Sound/VoiceIchika/IchikaAttack002B",
        "Sound/VoiceIchika/IchikaAttack001"
    };

    /// <summary>
    /// Combines three Attack paths also found in chance with seven Damage paths. Every Damage path
    /// except Damage001C also appears in pinch.
    /// </summary>
    public static readonly string[] comeBack = new string[] // 10
    {
        "Sound/VoiceIchika/IchikaAttack008",
        "Sound/VoiceIchika/IchikaAttack007",
        "Sound/VoiceIchika/IchikaAttack003",
        "Sound/VoiceIchika/IchikaDamage008",
        "Sound/VoiceIchika/IchikaDamage007",
        "Sound/VoiceIchika/IchikaDamage006",
        "Sound/VoiceIchika/IchikaDamage003",
        "Sound/VoiceIchika/IchikaDamage002",
        "Sound/VoiceIchika/IchikaDamage001C",
        "Sound/VoiceIchika/IchikaDamage001A"
    };

    /// <summary>
    /// Damage001 appears as A and B, while Damage005 and Damage010 appear only as their B and A
    /// takes respectively.
    /// </summary>
    public static readonly string[] pinch = new string[] // 11
    {
        "Sound/VoiceIchika/IchikaDamage010A",
        "Sound/VoiceIchika/IchikaDamage009",
        "Sound/VoiceIchika/IchikaDamage008",
        "Sound/VoiceIchika/IchikaDamage007",
        "Sound/VoiceIchika/IchikaDamage006",
        "Sound/VoiceIchika/IchikaDamage005B",
        "Sound/VoiceIchika/IchikaDamage004",
        "Sound/VoiceIchika/IchikaDamage003",
        "Sound/VoiceIchika/IchikaDamage002",
        "Sound/VoiceIchika/IchikaDamage001B",
        "Sound/VoiceIchika/IchikaDamage001A"
    };

    /// <summary>
    /// Runs from Win008 down to Win001B, the only lettered entry.
    /// </summary>
    public static readonly string[] win = new string[] // 8
    {
        "Sound/VoiceIchika/IchikaWin008",
        "Sound/VoiceIchika/IchikaWin007",
        "Sound/VoiceIchika/IchikaWin006",
        "Sound/VoiceIchika/IchikaWin005",
        "Sound/VoiceIchika/IchikaWin004",
        "Sound/VoiceIchika/IchikaWin003",
        "Sound/VoiceIchika/IchikaWin002",
        "Sound/VoiceIchika/IchikaWin001B"
    };

    /// <summary>
    /// Lose004 has no entry and 001 gives both takes, so nine paths cover eight numbers.
    /// </summary>
    public static readonly string[] lose = new string[] // 9
    {
        "Sound/VoiceIchika/IchikaLose009",
        "Sound/VoiceIchika/IchikaLose008",
        "Sound/VoiceIchika/IchikaLose007B",
        "Sound/VoiceIchika/IchikaLose006C",
        "Sound/VoiceIchika/IchikaLose005",
        "Sound/VoiceIchika/IchikaLose003",
        "Sound/VoiceIchika/IchikaLose002",
        "Sound/VoiceIchika/IchikaLose001B",
        "Sound/VoiceIchika/IchikaLose001A"
    };

    public static readonly string[] draw = new string[] // 1
    {
        "Sound/VoiceIchika/IchikaBattleStart005"
    };

    /// <summary>
    /// Listed as 003, 002, 001, so index 0 is LevelUp003 here, while the Houki and Kanzashi tables
    /// put 001 first.
    /// </summary>
    public static readonly string[] lvUp = new string[] // 3
    {
        "Sound/VoiceIchika/IchikaLevelUp003",
        "Sound/VoiceIchika/IchikaLevelUp002",
        "Sound/VoiceIchika/IchikaLevelUp001"
    };

    /// <summary>
    /// The names are in reverse alphabetical order, the opposite of the Houki table, and this list
    /// has Houki where that one has Ichika.
    /// </summary>
    public static readonly string[] call = new string[] // 7
    {
        "Sound/VoiceIchika/IchikaCallTatenashi",
        "Sound/VoiceIchika/IchikaCallLingyin",
        "Sound/VoiceIchika/IchikaCallLaura",
        "Sound/VoiceIchika/IchikaCallKanzashi",
        "Sound/VoiceIchika/IchikaCallHouki",
        "Sound/VoiceIchika/IchikaCallCharlotte",
        "Sound/VoiceIchika/IchikaCallCecilia"
    };

    /// <summary>
    /// chara has to remain the last initializer because static fields are set in textual order; any
    /// array declared after it would still be null when passed. The five trailing string keys match
    /// the Houki table exactly.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(SoundTbl.BGM.STAGE_ICHIKA,
    title, charaSel, versus, atkS, atkL, dmg, down, dead, chance, comeBack, pinch, win, lose, draw, lvUp, call,
    "se_battle_dash", "se_battle_rise", "se_battle_descent_03", "se_battle_guard", "se_battle_ready_g");
}
