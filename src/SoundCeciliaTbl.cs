/*
 * Holds one character's voice data as static arrays of asset paths, one array per battle or menu
 * situation, and bundles them with a stage BGM and five sound-effect names into a single
 * SoundTbl.Chara. The arrays are built first and then handed by reference to chara's constructor,
 * so chara and the named fields point at the same arrays. Paths that differ only by an A or B
 * suffix are separate clips, and several clips appear in more than one array.
 */
using System;

/// <summary>
/// セシリア専用
/// </summary>
public class SoundCeciliaTbl
{
    /// <summary>
    /// Holds a single path but stays a String[], the same type as every other slot passed to
    /// SoundTbl.Chara.
    /// </summary>
    static public readonly String[] title = new String[]{
        "Sound/VoiceMenu/CeciliaTitleCall"  //登場
        };

    /// <summary>
    /// Eight selection clips, numbered 001 to 008 with no gaps; readonly fixes only the array
    /// reference, so any code could still reassign an element, and chara would see that change too.
    /// </summary>
    static public readonly String[] charaSel = new String[]{
        "Sound/VoiceCharaSel/CeciliaCharaSel001",
        "Sound/VoiceCharaSel/CeciliaCharaSel002",
        "Sound/VoiceCharaSel/CeciliaCharaSel003",
        "Sound/VoiceCharaSel/CeciliaCharaSel004",
        "Sound/VoiceCharaSel/CeciliaCharaSel005",
        "Sound/VoiceCharaSel/CeciliaCharaSel006",
        "Sound/VoiceCharaSel/CeciliaCharaSel007",
        "Sound/VoiceCharaSel/CeciliaCharaSel008"
            };

    /// <summary>
    /// Nine start clips; 004 is absent and 003 appears only in its B take, while draw uses the
    /// unsuffixed 003, which is a different path.
    /// </summary>
    static public readonly String[] versus = new String[]{
        "Sound/VoiceCecilia/CeciliaBattleStart001",
        "Sound/VoiceCecilia/CeciliaBattleStart002",
        "Sound/VoiceCecilia/CeciliaBattleStart003B",
        "Sound/VoiceCecilia/CeciliaBattleStart005",
        "Sound/VoiceCecilia/CeciliaBattleStart006",
        "Sound/VoiceCecilia/CeciliaBattleStart007",
        "Sound/VoiceCecilia/CeciliaBattleStart008",
        "Sound/VoiceCecilia/CeciliaBattleStart009",
        "Sound/VoiceCecilia/CeciliaBattleStart010"
            };

    /// <summary>
    /// Short attacks take 26 paths: AttackVoice 001 to 013, each listed as an A take followed by a
    /// B take.
    /// </summary>
    static public readonly String[] atkS = new String[]{
        "Sound/VoiceCecilia/CeciliaAttackVoice001A",
        "Sound/VoiceCecilia/CeciliaAttackVoice001B",
        "Sound/VoiceCecilia/CeciliaAttackVoice002A",
        "Sound/VoiceCecilia/CeciliaAttackVoice002B",
        "Sound/VoiceCecilia/CeciliaAttackVoice003A",
        "Sound/VoiceCecilia/CeciliaAttackVoice003B",
        "Sound/VoiceCecilia/CeciliaAttackVoice004A",
        "Sound/VoiceCecilia/CeciliaAttackVoice004B",
        "Sound/VoiceCecilia/CeciliaAttackVoice005A",
        "Sound/VoiceCecilia/CeciliaAttackVoice005B",
        "Sound/VoiceCecilia/CeciliaAttackVoice006A",
        "Sound/VoiceCecilia/CeciliaAttackVoice006B",
        "Sound/VoiceCecilia/CeciliaAttackVoice007A",
        "Sound/VoiceCecilia/CeciliaAttackVoice007B",
        "Sound/VoiceCecilia/CeciliaAttackVoice008A",
        "Sound/VoiceCecilia/CeciliaAttackVoice008B",
        "Sound/VoiceCecilia/CeciliaAttackVoice009A",
        "Sound/VoiceCecilia/CeciliaAttackVoice009B",
        "Sound/VoiceCecilia/CeciliaAttackVoice010A",
        "Sound/VoiceCecilia/CeciliaAttackVoice010B",
        "Sound/VoiceCecilia/CeciliaAttackVoice011A",
        "Sound/VoiceCecilia/CeciliaAttackVoice011B",
        "Sound/VoiceCecilia/CeciliaAttackVoice012A",
        "Sound/VoiceCecilia/CeciliaAttackVoice012B",
        "Sound/VoiceCecilia/CeciliaAttackVoice013A",
        "Sound/VoiceCecilia/CeciliaAttackVoice013B"
            };

    /// <summary>
    /// Long attacks continue the same numbering with 014 and 015, so the short and long lists split
    /// the AttackVoice clips without overlap.
    /// </summary>
    static public readonly String[] atkL = new String[]{
        "Sound/VoiceCecilia/CeciliaAttackVoice014A",
        "Sound/VoiceCecilia/CeciliaAttackVoice014B",
        "Sound/VoiceCecilia/CeciliaAttackVoice015A",
        "Sound/VoiceCecilia/CeciliaAttackVoice015B"
    };

    /// <summary>
    /// Damage and down share out the DamageVoice clips: this list takes both takes of 002 to 008,
    /// 011, 012, 014 and 015, while 001, 009, 010 and 013 go to down.
    /// </summary>
    static public readonly String[] dmg = new String[]{
        "Sound/VoiceCecilia/CeciliaDamageVoice002A",
        "Sound/VoiceCecilia/CeciliaDamageVoice002B",
        "Sound/VoiceCecilia/CeciliaDamageVoice003A",
        "Sound/VoiceCecilia/CeciliaDamageVoice003B",
        "Sound/VoiceCecilia/CeciliaDamageVoice004A",
        "Sound/VoiceCecilia/CeciliaDamageVoice004B",
        "Sound/VoiceCecilia/CeciliaDamageVoice005A",
        "Sound/VoiceCecilia/CeciliaDamageVoice005B",
        "Sound/VoiceCecilia/CeciliaDamageVoice006A",
        "Sound/VoiceCecilia/CeciliaDamageVoice006B",
        "Sound/VoiceCecilia/CeciliaDamageVoice007A",
        "Sound/VoiceCecilia/CeciliaDamageVoice007B",
        "Sound/VoiceCecilia/CeciliaDamageVoice008A",
        "Sound/VoiceCecilia/CeciliaDamageVoice008B",
        "Sound/VoiceCecilia/CeciliaDamageVoice011A",
        "Sound/VoiceCecilia/CeciliaDamageVoice011B",
        "Sound/VoiceCecilia/CeciliaDamageVoice012A",
        "Sound/VoiceCecilia/CeciliaDamageVoice012B",
        "Sound/VoiceCecilia/CeciliaDamageVoice014A",
        "Sound/VoiceCecilia/CeciliaDamageVoice014B",
        "Sound/VoiceCecilia/CeciliaDamageVoice015A",
        "Sound/VoiceCecilia/CeciliaDamageVoice015B"
            };

    /// <summary>
    /// Eight paths, the A and B takes of the four DamageVoice numbers left out of dmg.
    /// </summary>
    static public readonly String[] down = new String[]{
        "Sound/VoiceCecilia/CeciliaDamageVoice001A",
        "Sound/VoiceCecilia/CeciliaDamageVoice001B",
        "Sound/VoiceCecilia/CeciliaDamageVoice009A",
        "Sound/VoiceCecilia/CeciliaDamageVoice009B",
        "Sound/VoiceCecilia/CeciliaDamageVoice010A",
        "Sound/VoiceCecilia/CeciliaDamageVoice010B",
        "Sound/VoiceCecilia/CeciliaDamageVoice013A",
        "Sound/VoiceCecilia/CeciliaDamageVoice013B"
            };

    /// <summary>
    /// Four clips, 001 to 004, kept in numeric order.
    /// </summary>
    static public readonly String[] dead = new String[]{  //順番注意、死亡以外　セット数
        "Sound/VoiceCecilia/CeciliaDeath001",
        "Sound/VoiceCecilia/CeciliaDeath002",
        "Sound/VoiceCecilia/CeciliaDeath003",
        "Sound/VoiceCecilia/CeciliaDeath004"
            };

    /// <summary>
    /// Ten Attack clips, 001 to 010, a separate series from the AttackVoice paths used by atkS and
    /// atkL.
    /// </summary>
    static public readonly String[] chance = new String[]{
        "Sound/VoiceCecilia/CeciliaAttack001",
        "Sound/VoiceCecilia/CeciliaAttack002",
        "Sound/VoiceCecilia/CeciliaAttack003",
        "Sound/VoiceCecilia/CeciliaAttack004",
        "Sound/VoiceCecilia/CeciliaAttack005",
        "Sound/VoiceCecilia/CeciliaAttack006",
        "Sound/VoiceCecilia/CeciliaAttack007",
        "Sound/VoiceCecilia/CeciliaAttack008",
        "Sound/VoiceCecilia/CeciliaAttack009",
        "Sound/VoiceCecilia/CeciliaAttack010"
        };

    /// <summary>
    /// Built from clips in other lists: Attack 002, 003 and 008 also sit in chance, and Damage 001
    /// to 006 also sit in pinch, so the same file can play in either situation.
    /// </summary>
    static public readonly String[] comeBack = new String[]{
        "Sound/VoiceCecilia/CeciliaAttack002",
        "Sound/VoiceCecilia/CeciliaAttack003",
        "Sound/VoiceCecilia/CeciliaAttack008",
        "Sound/VoiceCecilia/CeciliaDamage001",
        "Sound/VoiceCecilia/CeciliaDamage002",
        "Sound/VoiceCecilia/CeciliaDamage003",
        "Sound/VoiceCecilia/CeciliaDamage004",
        "Sound/VoiceCecilia/CeciliaDamage005",
        "Sound/VoiceCecilia/CeciliaDamage006"
        };

    /// <summary>
    /// Eight Damage clips, 001 to 008; the first six are shared with comeBack.
    /// </summary>
    static public readonly String[] pinch = new String[]{
        "Sound/VoiceCecilia/CeciliaDamage001",
        "Sound/VoiceCecilia/CeciliaDamage002",
        "Sound/VoiceCecilia/CeciliaDamage003",
        "Sound/VoiceCecilia/CeciliaDamage004",
        "Sound/VoiceCecilia/CeciliaDamage005",
        "Sound/VoiceCecilia/CeciliaDamage006",
        "Sound/VoiceCecilia/CeciliaDamage007",
        "Sound/VoiceCecilia/CeciliaDamage008"
        };

    /// <summary>
    /// Nine win clips; number 005 is skipped.
    /// </summary>
    static public readonly String[] win = new String[]{
        "Sound/VoiceCecilia/CeciliaWin001",
        "Sound/VoiceCecilia/CeciliaWin002",
        "Sound/VoiceCecilia/CeciliaWin003",
        "Sound/VoiceCecilia/CeciliaWin004",
        "Sound/VoiceCecilia/CeciliaWin006",
        "Sound/VoiceCecilia/CeciliaWin007",
        "Sound/VoiceCecilia/CeciliaWin008",
        "Sound/VoiceCecilia/CeciliaWin009",
        "Sound/VoiceCecilia/CeciliaWin010"
        };

    /// <summary>
    /// Ten lose clips, 001 to 010 with no gaps.
    /// </summary>
    static public readonly String[] lose = new String[]{
        "Sound/VoiceCecilia/CeciliaLose001",
        "Sound/VoiceCecilia/CeciliaLose002",
        "Sound/VoiceCecilia/CeciliaLose003",
        "Sound/VoiceCecilia/CeciliaLose004",
        "Sound/VoiceCecilia/CeciliaLose005",
        "Sound/VoiceCecilia/CeciliaLose006",
        "Sound/VoiceCecilia/CeciliaLose007",
        "Sound/VoiceCecilia/CeciliaLose008",
        "Sound/VoiceCecilia/CeciliaLose009",
        "Sound/VoiceCecilia/CeciliaLose010"
        };

    /// <summary>
    /// The one draw entry comes from the BattleStart series rather than from a clip of its own.
    /// </summary>
    static public readonly String[] draw = new String[]{
        "Sound/VoiceCecilia/CeciliaBattleStart003"    //引き分け
        };

    /// <summary>
    /// Three level-up clips, 001 to 003.
    /// </summary>
    static public readonly String[] lvUp = new String[]{
        "Sound/VoiceCecilia/CeciliaLevelUp001",
        "Sound/VoiceCecilia/CeciliaLevelUp002",
        "Sound/VoiceCecilia/CeciliaLevelUp003"
        };

    /// <summary>
    /// Eight call clips, ordered alphabetically by the name in each path, with separate A and B
    /// takes for one of the callees.
    /// </summary>
    static public readonly String[] call = new String[]{
        "Sound/VoiceCecilia/CeciliaCallCharlotte",
        "Sound/VoiceCecilia/CeciliaCallHouki",
        "Sound/VoiceCecilia/CeciliaCallIchikaA",
        "Sound/VoiceCecilia/CeciliaCallIchikaB",
        "Sound/VoiceCecilia/CeciliaCallKanzashi",
        "Sound/VoiceCecilia/CeciliaCallLaura",
        "Sound/VoiceCecilia/CeciliaCallLingyin",
        "Sound/VoiceCecilia/CeciliaCallTatenashi"
        };

    /// <summary>
    /// Static initializers run in textual order, so this field must stay below every array it
    /// reads; moved above them, it would receive null for each one. The arguments are positional
    /// and all the arrays share one type, so swapping two would still compile and would silently
    /// tie clips to the wrong situation. The last five strings are sound-effect names, and this
    /// table uses the plain dash and the rise_02 variant.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(
    SoundTbl.BGM.STAGE_CECILIA,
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
    "se_battle_dash",
    "se_battle_rise_02",
    "se_battle_descent",
    "se_battle_guard",
    "se_battle_ready_g"
    );
}
