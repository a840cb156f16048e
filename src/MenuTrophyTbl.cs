/*
 * Holds the trophy tables. TYPE numbers every trophy, and four ten-entry arrays map a character,
 * in ActorSpec.TYPE order, to its trophy for tournament wins at each difficulty and for network
 * wins. GetTbl builds the display-flag and sprite-name tables once, when the class is first used,
 * by turning the name of each TYPE into a value. A new entry in TYPE therefore gets its sprite
 * names with no further edit. PlayerSetting.trophyList is sized from TYPE.Max as well.
 */
using UnityEngine;

/// <summary>
/// トロフィーの情報
/// </summary>
public class MenuTrophyTbl : CmnBase
{
    /// <summary>
    /// The position of each entry is its index in PlayerSetting.trophyList and in every table here.
    /// The flags are saved by position, so inserting an entry in the middle changes the meaning of
    /// flags already saved. Max counts the 61 trophies and is not a trophy itself.
    /// </summary>
    public enum TYPE
    {
        PlayerLv2,      // プレイヤーレベル
        PlayerLv5,
        PlayerLv10,
        PlayerLv20,
        PlayerLv30,
        PlayerLv50,
        NormIchika,     // トーナメント優勝 NORMAL
        NormHouki,
        NormCecilia,
        NormLingyin,
        NormCharlotte,
        NormLaura,
        NormTatenashi,
        NormKanzashi,
        HardIchika,     // トーナメント優勝 HARD
        HardHouki,
        HardCecilia,
        HardLingyin,
        HardCharlotte,
        HardLaura,
        HardTatenashi,
        HardKanzashi,
        ExIchika,       // トーナメント優勝 EX
        ExHouki,
        ExCecilia,
        ExLingyin,
        ExCharlotte,
        ExLaura,
        ExTatenashi,
        ExKanzashi,
        PerfectNorm,    // トーナメント完全試合
        PerfectHard,
        PerfectEx,
        NetLogin,       // ネット初接続
        NetWin5,        // ネット勝利回数
        NetWin10,
        NetCont3,       // ネット連続勝利
        NetCont5,
        NetIchika,      // キャラでネット勝利
        NetHouki,
        NetCecilia,
        NetLingyin,
        NetCharlotte,
        NetLaura,
        NetTatenashi,
        NetKanzashi,
        NetHoukiLingyin,    // 組み合わせでネット勝利
        NetCeciliaIchika,
        NetLingyinHouki,
        NetCharlotteLaura,
        NetIchikaLaura,
        NetTatenashiIchika,
        NetKanzashiIchika,
        NetLv3Up,       // レベル差
        NetLv3Down,
        Shield5,        // シールド残り
        Shield10,
        TimeLimit5,     // 残り時間
        TimeLimit10,
        TimeMin30,      // 短時間勝利
        TimeMin15,
        Max,
    }

    // ActorSpec.TYPE 順 (NO と GOLEM は対象外)
    public static readonly TYPE[] tournamentNorm =
    {
        TYPE.Max, TYPE.NormIchika, TYPE.NormHouki, TYPE.NormCecilia, TYPE.NormLingyin,
        TYPE.NormCharlotte, TYPE.NormLaura, TYPE.NormTatenashi, TYPE.NormKanzashi, TYPE.Max,
    };
    /// <summary>
    /// Like tournamentNorm, this has ten entries. TYPE.Max at both ends marks the two character
    /// slots that have no trophy.
    /// </summary>
    public static readonly TYPE[] tournamentHard =
    {
        TYPE.Max, TYPE.HardIchika, TYPE.HardHouki, TYPE.HardCecilia, TYPE.HardLingyin,
        TYPE.HardCharlotte, TYPE.HardLaura, TYPE.HardTatenashi, TYPE.HardKanzashi, TYPE.Max,
    };
    public static readonly TYPE[] tournamentEx =
    {
        TYPE.Max, TYPE.ExIchika, TYPE.ExHouki, TYPE.ExCecilia, TYPE.ExLingyin,
        TYPE.ExCharlotte, TYPE.ExLaura, TYPE.ExTatenashi, TYPE.ExKanzashi, TYPE.Max,
    };
    /// <summary>
    /// Follows the same layout as the tournament tables, with TYPE.Max at both ends.
    /// </summary>
    public static readonly TYPE[] netWin =
    {
        TYPE.Max, TYPE.NetIchika, TYPE.NetHouki, TYPE.NetCecilia, TYPE.NetLingyin,
        TYPE.NetCharlotte, TYPE.NetLaura, TYPE.NetTatenashi, TYPE.NetKanzashi, TYPE.Max,
    };

    // 一覧に表示するか
    public static readonly bool[] enableTypeTbl = GetTbl( _name => true );

    // スプライト名テーブル
    public static readonly string[] titleTbl = GetTbl( _name => "TrophyTitle" + _name );
    /// <summary>
    /// Each name is the enum name placed between fixed words: NetWin5 gives "TrophyTitleNetWin5"
    /// and "TrophyTitleNetWin5En".
    /// </summary>
    public static readonly string[] titleEnTbl = GetTbl( _name => "TrophyTitle" + _name + "En" );
    public static readonly string[] infoTbl = GetTbl( _name => "TrophyInfo" + _name );
    public static readonly string[] infoEnTbl = GetTbl( _name => "TrophyInfo" + _name + "En" );

    /// <summary>
    /// Calls the function once for each trophy, in enum order, and returns the array of results.
    /// </summary>
    static T[] GetTbl<T>( System.Func<string, T> _func )
    {
        // The length is TYPE.Max, one entry for each trophy. This is one less than trophyList,
        // which also has a slot at index Max.
        T[] tbl = new T[(int)TYPE.Max];
        for (int i = 0; i < tbl.Length; i++)
        {
            // This relies on TYPE values running 0, 1, 2 … with no gaps, so that every cast index
            // names a real member.
            tbl[i] = _func(((TYPE)i).ToString());
        }
        return tbl;
    }
}
