/*
 * Holds fixed lookup tables for three submenus: for each item, the sprite name of its cursor text
 * and of its info text. Each enum's values index the matching pair of arrays, and its MAX member
 * gives the item count. subMenuTbl bundles each pair with its count into a Data entry placed by
 * array position. Slots holding null have no submenu data, so callers must check for null before
 * reading them. Array order must match enum order for the indices to line up.
 */
using UnityEngine;

/// <summary>
/// サブメニューの情報
/// </summary>
public class MenuSubTbl : CmnBase
{
    /// <summary>
    /// These values index arenaTbl and arenaInfoTbl, and MAX (3) equals their length.
    /// </summary>
    public enum ARENA
    {
        TOURNAMENT,   // トーナメント
        PRACTICE,   // 練習
        RETURN,   // 戻る
        MAX,
    }
    public enum STAND
    {
        REPLAY,   // リプレイ
        DEMO,     // デモ設定
        RETURN,   // 戻る
        MAX,
    }
    public enum OPTION
    {
        GAME,   // システム設定
        CONTROLLER, // コントローラキー設定
        VIDEO,  // 画面設定
        SOUND,  // 音関連設定
        RETURN,   // 戻る
        MAX,
    }
    // サブメニューのスプライト名テーブル
    public static readonly string[] arenaTbl =
    {
        "MenuSubCursorTextTournament",   // トーナメント
        "MenuSubCursorTextPractice",   // 練習
        "MenuSubCursorTextReturn",   // 戻る
    };
    /// <summary>
    /// Parallel to arenaTbl: the same index gives the description sprite of the same item.
    /// </summary>
    public static readonly string[] arenaInfoTbl =
    {
        "MenuInfoTextTournament",   // トーナメント
        "MenuInfoTextPractice",   // 練習
        "MenuInfoTextReturn",   // 戻る
    };
    public static readonly string[] standTbl =
    {
        "MenuSubCursorTextReplay",   // リプレイ
        "MenuSubCursorTextDemo",   // デモ設定
        "MenuSubCursorTextReturn",   // 戻る
    };
    public static readonly string[] standInfoTbl =
    {
        "MenuInfoTextReplay",   // リプレイ
        "MenuInfoTextDemo",   // デモ設定
        "MenuInfoTextReturn",   // 戻る
    };
    public static readonly string[] optionTbl =
    {
        "MenuSubCursorTextGame",   // ゲーム設定
        "MenuSubCursorTextController",   // コントローラキー設定
        "MenuSubCursorTextVideo",   // 画面設定
        "MenuSubCursorTextSound",   // 音関連設定
        "MenuSubCursorTextReturn",   // 戻る
    };
    public static readonly string[] optionInfoTbl =
    {
        "MenuInfoTextGame",   // ゲーム設定
        "MenuInfoTextController",   // コントローラキー設定
        "MenuInfoTextVideo",   // 画面設定
        "MenuInfoTextSound",   // 音関連設定
        "MenuInfoTextReturn",   // 戻る
    };
    /// <summary>
    /// Groups one submenu's cursor sprite names, info sprite names and item count; the constructor
    /// stores the array references it is given rather than copying them.
    /// </summary>
    public class Data
    {
        public string[] sprNames;
        public string[] sprInfos;
        /// <summary>
        /// Filled from an enum MAX value, so the option submenu gets 5, matching the five entries
        /// of optionTbl.
        /// </summary>
        public int max;
        public Data(string[] _sprNames,
                    string[] _sprInfos,
                    int _max)
        {
            sprNames = _sprNames;
            sprInfos = _sprInfos;
            max = _max;
        }
    }
    /// <summary>
    /// Entries at index 2, 3 and 5 are null, so reading sprNames or max there without a null check
    /// throws.
    /// </summary>
    public static readonly Data[] subMenuTbl =
    {
        new Data(arenaTbl, arenaInfoTbl, (int)ARENA.MAX),   // アリーナ
        new Data(standTbl, standInfoTbl, (int)STAND.MAX),   // 立ち読み
        null,  // エディット
        null,  // オンライン
        new Data(optionTbl, optionInfoTbl, (int)OPTION.MAX),   // オプション
        null,   // クレジット
    };
}
