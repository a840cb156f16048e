/*
 * Defines one character's voice set as static arrays of asset paths grouped by situation, then
 * passes them in a fixed order, together with a stage BGM and five sound-effect names, into one
 * SoundTbl.Chara. chara holds references to these same arrays rather than copies of their
 * contents. Unlike the table above, the A, B, C and D takes of one clip number are often split
 * across lists, so the lists must be read as sets of exact paths, not as ranges of numbers.
 */
using System;

/// <summary>
/// シャルロット専用
/// </summary>
public class SoundCharlotteTbl
{
    /// <summary>
    /// A single path, still typed as String[] to match every other slot of SoundTbl.Chara.
    /// </summary>
    static public readonly String[] title = new String[]{
        "Sound/VoiceMenu/CharlotteTitleCall"    //登場
        };

    /// <summary>
    /// Five selection clips: 001 only in its B take, then 002, 003, 004 and 006, with 005 absent.
    /// </summary>
    static public readonly String[] charaSel = new String[]{
        "Sound/VoiceCharaSel/CharlotteCharaSel001B",
        "Sound/VoiceCharaSel/CharlotteCharaSel002",
        "Sound/VoiceCharaSel/CharlotteCharaSel003",
        "Sound/VoiceCharaSel/CharlotteCharaSel004",
        "Sound/VoiceCharaSel/CharlotteCharaSel006"
        };

    /// <summary>
    /// Nine start clips; 005 comes as both an A and a B take, and 006 is reused below as the draw
    /// clip.
    /// </summary>
    static public readonly String[] versus = new String[]{
        "Sound/VoiceCharlotte/CharlotteBattleStart001",
        "Sound/VoiceCharlotte/CharlotteBattleStart002",
        "Sound/VoiceCharlotte/CharlotteBattleStart003",
        "Sound/VoiceCharlotte/CharlotteBattleStart004",
        "Sound/VoiceCharlotte/CharlotteBattleStart005A",
        "Sound/VoiceCharlotte/CharlotteBattleStart005B",
        "Sound/VoiceCharlotte/CharlotteBattleStart006",
        "Sound/VoiceCharlotte/CharlotteBattleStart007",
        "Sound/VoiceCharlotte/CharlotteBattleStart008"
        };

    /// <summary>
    /// Short attacks take 20 paths; takes of one number can land in different lists, as with 003A
    /// and 008A here while 003B and 008B sit in atkL.
    /// </summary>
    static public readonly String[] atkS = new String[]{
        "Sound/VoiceCharlotte/CharlotteAttackVoice001A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice001B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice002A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice002B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice003A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice004A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice004B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice005A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice005B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice007A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice007B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice008A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice009A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice009B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice013A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice013B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice016A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice016B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice017A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice017B"
        };

    /// <summary>
    /// Long attacks hold the B takes of 003 and 008 plus both takes of 006, 010, 011, 012, 014,
    /// 015, 018 and 019, so together with atkS every AttackVoice number from 001 to 019 appears at
    /// least once.
    /// </summary>
    static public readonly String[] atkL = new String[]{
        "Sound/VoiceCharlotte/CharlotteAttackVoice003B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice006A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice006B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice008B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice010A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice010B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice011A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice011B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice012A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice012B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice014A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice014B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice015A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice015B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice018A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice018B",
        "Sound/VoiceCharlotte/CharlotteAttackVoice019A",
        "Sound/VoiceCharlotte/CharlotteAttackVoice019B"
        };

    /// <summary>
    /// Damage keeps 28 paths, including C and D takes; 003, 005, 012, 016 and 017 are split with
    /// the A take here and the B take in down, and 006 and 013 go wholly to down.
    /// </summary>
    static public readonly String[] dmg = new String[] {
        "Sound/VoiceCharlotte/CharlotteDamageVoice001A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice001B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice002A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice002B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice002C",
        "Sound/VoiceCharlotte/CharlotteDamageVoice003A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice004A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice004B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice004C",
        "Sound/VoiceCharlotte/CharlotteDamageVoice004D",
        "Sound/VoiceCharlotte/CharlotteDamageVoice005A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice007A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice007B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice008A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice008B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice009A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice009B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice010A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice010B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice011A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice011B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice012A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice014A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice014B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice015A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice015B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice016A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice017A"
        };

    /// <summary>
    /// Ten down paths, the takes left out of dmg, with 006 contributing three takes, A, B and C.
    /// </summary>
    static public readonly String[] down = new String[] {
        "Sound/VoiceCharlotte/CharlotteDamageVoice003B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice005B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice006A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice006B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice006C",
        "Sound/VoiceCharlotte/CharlotteDamageVoice012B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice013A",
        "Sound/VoiceCharlotte/CharlotteDamageVoice013B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice016B",
        "Sound/VoiceCharlotte/CharlotteDamageVoice017B"
        };

    /// <summary>
    /// Six death paths covering five numbers, since 004 has both an A and a B take.
    /// </summary>
    static public readonly String[] dead = new String[]{  //順番注意、死亡以外　セット数
        "Sound/VoiceCharlotte/CharlotteDeath001",
        "Sound/VoiceCharlotte/CharlotteDeath002",
        "Sound/VoiceCharlotte/CharlotteDeath003",
        "Sound/VoiceCharlotte/CharlotteDeath004A",
        "Sound/VoiceCharlotte/CharlotteDeath004B",
        "Sound/VoiceCharlotte/CharlotteDeath005"
        };

    /// <summary>
    /// Ten chance clips drawn from nine Attack numbers, with 001 counted twice through its A and B
    /// takes.
    /// </summary>
    static public readonly String[] chance = new String[]{
        "Sound/VoiceCharlotte/CharlotteAttack001A",
        "Sound/VoiceCharlotte/CharlotteAttack001B",
        "Sound/VoiceCharlotte/CharlotteAttack002",
        "Sound/VoiceCharlotte/CharlotteAttack003",
        "Sound/VoiceCharlotte/CharlotteAttack004",
        "Sound/VoiceCharlotte/CharlotteAttack005",
        "Sound/VoiceCharlotte/CharlotteAttack006",
        "Sound/VoiceCharlotte/CharlotteAttack007",
        "Sound/VoiceCharlotte/CharlotteAttack008",
        "Sound/VoiceCharlotte/CharlotteAttack009"
        };

    /// <summary>
    /// Mixes chance and pinch clips: Attack 001A, 001B, 004 and 009, then Damage 001, 002, 003A,
    /// 003B, 005B and 007; Damage 005B appears only here, because pinch holds 005A instead.
    /// </summary>
    static public readonly String[] comeBack = new String[]{
        "Sound/VoiceCharlotte/CharlotteAttack001A",
        "Sound/VoiceCharlotte/CharlotteAttack001B",
        "Sound/VoiceCharlotte/CharlotteAttack004",
        "Sound/VoiceCharlotte/CharlotteAttack009",
        "Sound/VoiceCharlotte/CharlotteDamage001",
        "Sound/VoiceCharlotte/CharlotteDamage002",
        "Sound/VoiceCharlotte/CharlotteDamage003A",
        "Sound/VoiceCharlotte/CharlotteDamage003B",
        "Sound/VoiceCharlotte/CharlotteDamage005B",
        "Sound/VoiceCharlotte/CharlotteDamage007"
        };

    /// <summary>
    /// Eight pinch clips, Damage 001 to 007, with 003 in both takes and 005 only as its A take.
    /// </summary>
    static public readonly String[] pinch = new String[]{
        "Sound/VoiceCharlotte/CharlotteDamage001",
        "Sound/VoiceCharlotte/CharlotteDamage002",
        "Sound/VoiceCharlotte/CharlotteDamage003A",
        "Sound/VoiceCharlotte/CharlotteDamage003B",
        "Sound/VoiceCharlotte/CharlotteDamage004",
        "Sound/VoiceCharlotte/CharlotteDamage005A",
        "Sound/VoiceCharlotte/CharlotteDamage006",
        "Sound/VoiceCharlotte/CharlotteDamage007"
        };

    /// <summary>
    /// Nine win clips; 005 is present only as a C take, with no A or B take in this table.
    /// </summary>
    static public readonly String[] win = new String[]{
        "Sound/VoiceCharlotte/CharlotteWin001",
        "Sound/VoiceCharlotte/CharlotteWin002",
        "Sound/VoiceCharlotte/CharlotteWin003",
        "Sound/VoiceCharlotte/CharlotteWin004",
        "Sound/VoiceCharlotte/CharlotteWin005C",
        "Sound/VoiceCharlotte/CharlotteWin006",
        "Sound/VoiceCharlotte/CharlotteWin007",
        "Sound/VoiceCharlotte/CharlotteWin008",
        "Sound/VoiceCharlotte/CharlotteWin009"
        };

    /// <summary>
    /// Eight lose clips, 001 to 008.
    /// </summary>
    static public readonly String[] lose = new String[]{
        "Sound/VoiceCharlotte/CharlotteLose001",
        "Sound/VoiceCharlotte/CharlotteLose002",
        "Sound/VoiceCharlotte/CharlotteLose003",
        "Sound/VoiceCharlotte/CharlotteLose004",
        "Sound/VoiceCharlotte/CharlotteLose005",
        "Sound/VoiceCharlotte/CharlotteLose006",
        "Sound/VoiceCharlotte/CharlotteLose007",
        "Sound/VoiceCharlotte/CharlotteLose008"
        };

    /// <summary>
    /// Reuses BattleStart006, which is also in versus, so a draw and a battle start can play the
    /// same file.
    /// </summary>
    static public readonly String[] draw = new String[]{
        "Sound/VoiceCharlotte/CharlotteBattleStart006"    //引き分け
        };

    /// <summary>
    /// Three level-up clips, 001 to 003.
    /// </summary>
    static public readonly String[] lvUp = new String[]{
        "Sound/VoiceCharlotte/CharlotteLevelUp001",
        "Sound/VoiceCharlotte/CharlotteLevelUp002",
        "Sound/VoiceCharlotte/CharlotteLevelUp003"
        };

    /// <summary>
    /// Seven call clips, one per callee, ordered alphabetically by the name in each path.
    /// </summary>
    static public readonly String[] call = new String[]{
        "Sound/VoiceCharlotte/CharlotteCallCecilia",
        "Sound/VoiceCharlotte/CharlotteCallHouki",
        "Sound/VoiceCharlotte/CharlotteCallIchika",
        "Sound/VoiceCharlotte/CharlotteCallKanzashi",
        "Sound/VoiceCharlotte/CharlotteCallLaura",
        "Sound/VoiceCharlotte/CharlotteCallLingyin",
        "Sound/VoiceCharlotte/CharlotteCallTatenashi"
        };

    /// <summary>
    /// Must stay below the arrays it reads, because static initializers run top to bottom and an
    /// earlier position would pass null for each one. Every argument is positional, so the order
    /// here must match the order of the other tables. Of the sound-effect names, only dash_02 and
    /// the plain rise differ from the table above; the last three match it.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(
    SoundTbl.BGM.STAGE_CHARLOTTE,
    title,
    charaSel,
    versus,
    atkS,
    atkL,
    dmg,
    down,
    dead,
    chance,
    comeBack,
    pinch,
    win,
    lose,
    draw,
    lvUp,
    call,
    "se_battle_dash_02",
    "se_battle_rise",
    "se_battle_descent",
    "se_battle_guard",
    "se_battle_ready_g"
    );
}
