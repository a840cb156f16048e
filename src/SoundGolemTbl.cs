/// <summary>
/// ゴーレム専用
/// </summary>
public class SoundGolemTbl
{
    /// <summary>
    /// Passes null for all sixteen voice slots, so this entry supplies only the stage BGM and five
    /// sound-effect names, the plain dash and rise among them.
    /// </summary>
    public static readonly SoundTbl.Chara chara = new SoundTbl.Chara(
        SoundTbl.BGM.STAGE_GOLEM,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        null,
        "se_battle_dash",
        "se_battle_rise",
        "se_battle_descent",
        "se_battle_guard",
        "se_battle_ready_g"
        );

}
