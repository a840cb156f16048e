/*
 * Holds the static option-menu tables. Each Mode groups the Titles of one menu page, each Title
 * pairs a name key with its selectable Items, and each Item pairs a display key with the integer
 * it stands for. The data array is indexed by the MODE enum, and each mode's titles array by the
 * matching GAME, CONTROLLER, VIDEO or SOUND enum. So entry order must follow the enum values, and
 * each enum's MAX equals the length of the array it indexes. An item's list position and its value
 * are separate numbers: several lists start their values at 1, and the on/off lists put value 1
 * first.
 */
using UnityEngine;

/// <summary>
/// Every table is a static readonly field, which fixes only the reference; the arrays and the
/// public fields of Title and Item can still be changed, and any change is seen by every reader of
/// these tables.
/// </summary>
public class MenuOptTbl : CmnBase {


    /// <summary>
    /// One selectable choice: name is the key shown for it, value the number the choice stands for,
    /// which need not equal its position in the Title's items array.
    /// </summary>
    public class Item {
        public string	name;
        public int		value;

        public Item( string _name, int _value ) {
            name = _name;
            value = _value;
        }
    }

    /// <summary>
    /// One option row: a name key plus its choices in listed order; the constructor keeps the given
    /// array reference rather than a copy.
    /// </summary>
    public class Title {
        public string	name;
        public Item[]	items;
        public Title( string _name, Item[] _items ) {
            name = _name;
            items = _items;
        }
    }

    /// <summary>
    /// One menu page, holding its option rows in the order of that page's enum.
    /// </summary>
    public class Mode {
        public Title[] titles;
        public Mode( Title[] _titles ) {
            titles = _titles;
        }
    }

    /// <summary>
    /// Index into data: GAME 0, CONTROLLER 1, VIDEO 2, SOUND 3; MAX is 4, the length of data.
    /// </summary>
    public enum MODE {
        GAME		= 0,
        CONTROLLER,
        VIDEO,
        SOUND,
        MAX,
    }

    /// <summary>
    /// Values run 1 to 4, one above the list index, so index 2 (HARD) stores 3.
    /// </summary>
    public static readonly Title titleGameDifficulty = new Title(
        /*titileName*/	"MenuOptStrTitleDIFFICULTY",
        new Item[] {
            new Item( "MenuOptStrItemEASY",		1 ),
            new Item( "MenuOptStrItemNORMAL",	2 ),
            new Item( "MenuOptStrItemHARD",		3 ),
            new Item( "MenuOptStrItemEX",		4 ),
        }
    );

    /// <summary>
    /// Values are the odd counts 1, 3, 5, 7, 9, so index and value differ: index 3 stores 7, and
    /// value 4 matches no item.
    /// </summary>
    public static readonly Title titleGameRound = new Title(
        /*titileName*/	"MenuOptStrTitleROUND",
        new Item[] {
            new Item( "MenuOptStrItem1",	1 ),
            new Item( "MenuOptStrItem3",	3 ),
            new Item( "MenuOptStrItem5",	5 ),
            new Item( "MenuOptStrItem7",	7 ),
            new Item( "MenuOptStrItem9",	9 ),
        }
    );

    /// <summary>
    /// ON comes first with value 1 and OFF second with value 0, so index 0 stores 1; turning a
    /// stored value back into a position needs a search of items, not arithmetic.
    /// </summary>
    public static readonly Title titleGameSaveReplay = new Title(
        /*titileName*/	"MenuOptStrTitleSAVEREPLAY",
        new Item[] {
            new Item( "MenuOptStrItemON",	1 ),
            new Item( "MenuOptStrItemOFF",	0 ),
        }
    );

    /// <summary>
    /// Two choices with values 1 and 2, one above their index.
    /// </summary>
    public static readonly Title titleGameLanguage = new Title(
        /*titileName*/	"MenuOptStrTitleLANGUAGE",
        new Item[] {
            new Item( "MenuOptStrItemJapanease",	1 ),
            new Item( "MenuOptStrItemEnglish",		2 ),
        }
    );

    /// <summary>
    /// Sixteen button choices whose values 0 to 15 equal their index and line up with the 16
    /// entries of joystickTbl, so a stored value can index that table directly; value 4 lines up
    /// with JoystickButton4.
    /// </summary>
    public static readonly Title titleControllerVertical = new Title(
        /*titileName*/	"MenuOptStrTitleVERTICAL",
        new Item[] {
            new Item( "MenuOptStrItemBUTTON1",	0 ),
            new Item( "MenuOptStrItemBUTTON2",	1 ),
            new Item( "MenuOptStrItemBUTTON3",	2 ),
            new Item( "MenuOptStrItemBUTTON4",	3 ),
            new Item( "MenuOptStrItemBUTTON5",	4 ),
            new Item( "MenuOptStrItemBUTTON6",	5 ),
            new Item( "MenuOptStrItemBUTTON7",	6 ),
            new Item( "MenuOptStrItemBUTTON8",	7 ),
            new Item( "MenuOptStrItemBUTTON9",	8 ),
            new Item( "MenuOptStrItemBUTTON10",	9 ),
            new Item( "MenuOptStrItemBUTTON11",	10 ),
            new Item( "MenuOptStrItemBUTTON12",	11 ),
            new Item( "MenuOptStrItemBUTTON13",	12 ),
            new Item( "MenuOptStrItemBUTTON14",	13 ),
            new Item( "MenuOptStrItemBUTTON15",	14 ),
            new Item( "MenuOptStrItemBUTTON16",	15 ),
        }
    );

    /// <summary>
    /// Same sixteen button choices and values as the vertical row.
    /// </summary>
    public static readonly Title titleControllerSp = new Title(
        /*titileName*/	"MenuOptStrTitleSP",
        new Item[] {
            new Item( "MenuOptStrItemBUTTON1",	0 ),
            new Item( "MenuOptStrItemBUTTON2",	1 ),
            new Item( "MenuOptStrItemBUTTON3",	2 ),
            new Item( "MenuOptStrItemBUTTON4",	3 ),
            new Item( "MenuOptStrItemBUTTON5",	4 ),
            new Item( "MenuOptStrItemBUTTON6",	5 ),
            new Item( "MenuOptStrItemBUTTON7",	6 ),
            new Item( "MenuOptStrItemBUTTON8",	7 ),
            new Item( "MenuOptStrItemBUTTON9",	8 ),
            new Item( "MenuOptStrItemBUTTON10",	9 ),
            new Item( "MenuOptStrItemBUTTON11",	10 ),
            new Item( "MenuOptStrItemBUTTON12",	11 ),
            new Item( "MenuOptStrItemBUTTON13",	12 ),
            new Item( "MenuOptStrItemBUTTON14",	13 ),
            new Item( "MenuOptStrItemBUTTON15",	14 ),
            new Item( "MenuOptStrItemBUTTON16",	15 ),
        }
    );

    /// <summary>
    /// Same button list; values again equal the index and the joystickTbl position.
    /// </summary>
    public static readonly Title titleControllerAtkLeft = new Title(
        /*titileName*/	"MenuOptStrTitleATTACKLEFT",
        new Item[] {
            new Item( "MenuOptStrItemBUTTON1",	0 ),
            new Item( "MenuOptStrItemBUTTON2",	1 ),
            new Item( "MenuOptStrItemBUTTON3",	2 ),
            new Item( "MenuOptStrItemBUTTON4",	3 ),
            new Item( "MenuOptStrItemBUTTON5",	4 ),
            new Item( "MenuOptStrItemBUTTON6",	5 ),
            new Item( "MenuOptStrItemBUTTON7",	6 ),
            new Item( "MenuOptStrItemBUTTON8",	7 ),
            new Item( "MenuOptStrItemBUTTON9",	8 ),
            new Item( "MenuOptStrItemBUTTON10",	9 ),
            new Item( "MenuOptStrItemBUTTON11",	10 ),
            new Item( "MenuOptStrItemBUTTON12",	11 ),
            new Item( "MenuOptStrItemBUTTON13",	12 ),
            new Item( "MenuOptStrItemBUTTON14",	13 ),
            new Item( "MenuOptStrItemBUTTON15",	14 ),
            new Item( "MenuOptStrItemBUTTON16",	15 ),
        }
    );

    /// <summary>
    /// Same button list and values as the other controller rows.
    /// </summary>
    public static readonly Title titleControllerAtkRight = new Title(
        /*titileName*/	"MenuOptStrTitleATTACKRIGHT",
        new Item[] {
            new Item( "MenuOptStrItemBUTTON1",	0 ),
            new Item( "MenuOptStrItemBUTTON2",	1 ),
            new Item( "MenuOptStrItemBUTTON3",	2 ),
            new Item( "MenuOptStrItemBUTTON4",	3 ),
            new Item( "MenuOptStrItemBUTTON5",	4 ),
            new Item( "MenuOptStrItemBUTTON6",	5 ),
            new Item( "MenuOptStrItemBUTTON7",	6 ),
            new Item( "MenuOptStrItemBUTTON8",	7 ),
            new Item( "MenuOptStrItemBUTTON9",	8 ),
            new Item( "MenuOptStrItemBUTTON10",	9 ),
            new Item( "MenuOptStrItemBUTTON11",	10 ),
            new Item( "MenuOptStrItemBUTTON12",	11 ),
            new Item( "MenuOptStrItemBUTTON13",	12 ),
            new Item( "MenuOptStrItemBUTTON14",	13 ),
            new Item( "MenuOptStrItemBUTTON15",	14 ),
            new Item( "MenuOptStrItemBUTTON16",	15 ),
        }
    );

    /// <summary>
    /// Same button list and values as the other controller rows.
    /// </summary>
    public static readonly Title titleControllerAtkCenter = new Title(
        /*titileName*/	"MenuOptStrTitleATTACKCENTER",
        new Item[] {
            new Item( "MenuOptStrItemBUTTON1",	0 ),
            new Item( "MenuOptStrItemBUTTON2",	1 ),
            new Item( "MenuOptStrItemBUTTON3",	2 ),
            new Item( "MenuOptStrItemBUTTON4",	3 ),
            new Item( "MenuOptStrItemBUTTON5",	4 ),
            new Item( "MenuOptStrItemBUTTON6",	5 ),
            new Item( "MenuOptStrItemBUTTON7",	6 ),
            new Item( "MenuOptStrItemBUTTON8",	7 ),
            new Item( "MenuOptStrItemBUTTON9",	8 ),
            new Item( "MenuOptStrItemBUTTON10",	9 ),
            new Item( "MenuOptStrItemBUTTON11",	10 ),
            new Item( "MenuOptStrItemBUTTON12",	11 ),
            new Item( "MenuOptStrItemBUTTON13",	12 ),
            new Item( "MenuOptStrItemBUTTON14",	13 ),
            new Item( "MenuOptStrItemBUTTON15",	14 ),
            new Item( "MenuOptStrItemBUTTON16",	15 ),
        }
    );

    /// <summary>
    /// Same button list and values as the other controller rows.
    /// </summary>
    public static readonly Title titleControllerPause = new Title(
        /*titileName*/	"MenuOptStrTitlePAUSE",
        new Item[] {
            new Item( "MenuOptStrItemBUTTON1",	0 ),
            new Item( "MenuOptStrItemBUTTON2",	1 ),
            new Item( "MenuOptStrItemBUTTON3",	2 ),
            new Item( "MenuOptStrItemBUTTON4",	3 ),
            new Item( "MenuOptStrItemBUTTON5",	4 ),
            new Item( "MenuOptStrItemBUTTON6",	5 ),
            new Item( "MenuOptStrItemBUTTON7",	6 ),
            new Item( "MenuOptStrItemBUTTON8",	7 ),
            new Item( "MenuOptStrItemBUTTON9",	8 ),
            new Item( "MenuOptStrItemBUTTON10",	9 ),
            new Item( "MenuOptStrItemBUTTON11",	10 ),
            new Item( "MenuOptStrItemBUTTON12",	11 ),
            new Item( "MenuOptStrItemBUTTON13",	12 ),
            new Item( "MenuOptStrItemBUTTON14",	13 ),
            new Item( "MenuOptStrItemBUTTON15",	14 ),
            new Item( "MenuOptStrItemBUTTON16",	15 ),
        }
    );

    /// <summary>
    /// Sixteen joystick button codes in order, so entry n is JoystickButton n; the controller rows'
    /// values 0 to 15 line up with these positions, and an index of 16 or more falls outside the
    /// array.
    /// </summary>
    public static readonly KeyCode[] joystickTbl = new KeyCode[] {
        KeyCode.JoystickButton0,
        KeyCode.JoystickButton1,
        KeyCode.JoystickButton2,
        KeyCode.JoystickButton3,
        KeyCode.JoystickButton4,
        KeyCode.JoystickButton5,
        KeyCode.JoystickButton6,
        KeyCode.JoystickButton7,
        KeyCode.JoystickButton8,
        KeyCode.JoystickButton9,
        KeyCode.JoystickButton10,
        KeyCode.JoystickButton11,
        KeyCode.JoystickButton12,
        KeyCode.JoystickButton13,
        KeyCode.JoystickButton14,
        KeyCode.JoystickButton15,
    };

    /// <summary>
    /// Fifteen resolution choices with values 1 to 15, one above the index; index 11 stores 12.
    /// </summary>
    public static readonly Title titleVideoResolution = new Title(
        /*titileName*/	"MenuOptStrTitleRESOLUTION",
        new Item[] {
            new Item( "MenuOptStrItem640x480",		1 ),
            new Item( "MenuOptStrItem800x480",		2 ),
            new Item( "MenuOptStrItem800x600",		3 ),
            new Item( "MenuOptStrItem1024x768",		4 ),
            new Item( "MenuOptStrItem1280x720",		5 ),
            new Item( "MenuOptStrItem1280x768",		6 ),
            new Item( "MenuOptStrItem1366x768",		7 ),
            new Item( "MenuOptStrItem1400x1050",	8 ),
            new Item( "MenuOptStrItem1440x900",		9 ),
            new Item( "MenuOptStrItem1600x1200",	10 ),
            new Item( "MenuOptStrItem1680x1050",	11 ),
            new Item( "MenuOptStrItem1920x1080",	12 ),
            new Item( "MenuOptStrItem1920x1200",	13 ),
            new Item( "MenuOptStrItem2560x1440",	14 ),
            new Item( "MenuOptStrItem2560x1600",	15 ),
        }
    );

    /// <summary>
    /// Same ON-first layout as the save-replay row: index 0 stores 1, index 1 stores 0.
    /// </summary>
    public static readonly Title titleVideoFullScreen = new Title(
        /*titileName*/	"MenuOptStrTitleFULLSCREEN",
        new Item[] {
            new Item( "MenuOptStrItemON",	1 ),
            new Item( "MenuOptStrItemOFF",	0 ),
        }
    );

    /// <summary>
    /// Four levels with values 1 to 4, one above the index.
    /// </summary>
    public static readonly Title titleVideoQuality = new Title(
        /*titileName*/	"MenuOptStrTitleQUALITY",
        new Item[] {
            new Item( "MenuOptStrItemLOW",		1 ),
            new Item( "MenuOptStrItemNORMAL",	2 ),
            new Item( "MenuOptStrItemHIGH",		3 ),
            new Item( "MenuOptStrItemMAX",		4 ),
        }
    );

    /// <summary>
    /// Eleven steps whose values 0 to 10 equal their index.
    /// </summary>
    public static readonly Title titleVideoBrightness = new Title(
        /*titileName*/	"MenuOptStrTitleBRIGHTNESS",
        new Item[] {
            new Item( "MenuOptStrItem0",	0 ),
            new Item( "MenuOptStrItem1",	1 ),
            new Item( "MenuOptStrItem2",	2 ),
            new Item( "MenuOptStrItem3",	3 ),
            new Item( "MenuOptStrItem4",	4 ),
            new Item( "MenuOptStrItem5",	5 ),
            new Item( "MenuOptStrItem6",	6 ),
            new Item( "MenuOptStrItem7",	7 ),
            new Item( "MenuOptStrItem8",	8 ),
            new Item( "MenuOptStrItem9",	9 ),
            new Item( "MenuOptStrItem10",	10 ),
        }
    );

    /// <summary>
    /// Eleven volume steps whose values 0 to 10 equal their index, so index 7 stores 7.
    /// </summary>
    public static readonly Title titleSoundBgm = new Title(
        /*titileName*/	"MenuOptStrTitleBGMVOLUME",
        new Item[] {
            new Item( "MenuOptStrItem0",	0 ),
            new Item( "MenuOptStrItem1",	1 ),
            new Item( "MenuOptStrItem2",	2 ),
            new Item( "MenuOptStrItem3",	3 ),
            new Item( "MenuOptStrItem4",	4 ),
            new Item( "MenuOptStrItem5",	5 ),
            new Item( "MenuOptStrItem6",	6 ),
            new Item( "MenuOptStrItem7",	7 ),
            new Item( "MenuOptStrItem8",	8 ),
            new Item( "MenuOptStrItem9",	9 ),
            new Item( "MenuOptStrItem10",	10 ),
        }
    );

    /// <summary>
    /// Same eleven steps, value equal to index.
    /// </summary>
    public static readonly Title titleSoundSe = new Title(
        /*titileName*/	"MenuOptStrTitleSEVOLUME",
        new Item[] {
            new Item( "MenuOptStrItem0",	0 ),
            new Item( "MenuOptStrItem1",	1 ),
            new Item( "MenuOptStrItem2",	2 ),
            new Item( "MenuOptStrItem3",	3 ),
            new Item( "MenuOptStrItem4",	4 ),
            new Item( "MenuOptStrItem5",	5 ),
            new Item( "MenuOptStrItem6",	6 ),
            new Item( "MenuOptStrItem7",	7 ),
            new Item( "MenuOptStrItem8",	8 ),
            new Item( "MenuOptStrItem9",	9 ),
            new Item( "MenuOptStrItem10",	10 ),
        }
    );

    /// <summary>
    /// Same eleven steps, value equal to index.
    /// </summary>
    public static readonly Title titleSoundVoice = new Title(
        /*titileName*/	"MenuOptStrTitleVOICEVOLUME",
        new Item[] {
            new Item( "MenuOptStrItem0",	0 ),
            new Item( "MenuOptStrItem1",	1 ),
            new Item( "MenuOptStrItem2",	2 ),
            new Item( "MenuOptStrItem3",	3 ),
            new Item( "MenuOptStrItem4",	4 ),
            new Item( "MenuOptStrItem5",	5 ),
            new Item( "MenuOptStrItem6",	6 ),
            new Item( "MenuOptStrItem7",	7 ),
            new Item( "MenuOptStrItem8",	8 ),
            new Item( "MenuOptStrItem9",	9 ),
            new Item( "MenuOptStrItem10",	10 ),
        }
    );

    /// <summary>
    /// Positions of the rows in modeGame.titles; MAX, 4, is that array's length.
    /// </summary>
    public enum GAME {
        DIFFICULTY		= 0,
        ROUND,
        SAVE_REPLAY,
        LANGUAGE,
        MAX,
    }

    /// <summary>
    /// Positions of the six rows in modeController.titles, with MAX equal to 6.
    /// </summary>
    public enum CONTROLLER {
        VERTICAL		= 0,
        SP,
        ATK_L,
        ATK_R,
        ATK_C,
        PAUSE,
        MAX,
    }

    /// <summary>
    /// Positions in modeVideo.titles; MAX is 3, the number of titles listed there.
    /// </summary>
    public enum VIDEO {
        RESOLUTION		= 0,
        FULL_SCREEN,
        QUALITY,
        MAX,
    }

    /// <summary>
    /// Positions in modeSound.titles; MAX is 3.
    /// </summary>
    public enum SOUND {
        BGM				= 0,
        SE,
        VOICE,
        MAX,
    }

    /// <summary>
    /// Static fields initialise in text order, so every Title referenced here must be declared
    /// above this field; one declared below would still be null when this array is built. Entry
    /// order follows the GAME enum.
    /// </summary>
    public static readonly Mode modeGame = new Mode(
        new Title[] {
            titleGameDifficulty,
            titleGameRound,
            titleGameSaveReplay,
            titleGameLanguage,
        }
    );

    /// <summary>
    /// Row order follows the CONTROLLER enum: ATK_R is 3 and picks titleControllerAtkRight.
    /// </summary>
    public static readonly Mode modeController = new Mode(
        new Title[] {
            titleControllerVertical,
            titleControllerSp,
            titleControllerAtkLeft,
            titleControllerAtkRight,
            titleControllerAtkCenter,
            titleControllerPause,
        }
    );

    /// <summary>
    /// Row order follows the VIDEO enum.
    /// </summary>
    public static readonly Mode modeVideo = new Mode(
        new Title[] {
            titleVideoResolution,
            titleVideoFullScreen,
            titleVideoQuality,
        }
    );

    /// <summary>
    /// Row order follows the SOUND enum.
    /// </summary>
    public static readonly Mode modeSound = new Mode(
        new Title[] {
            titleSoundBgm,
            titleSoundSe,
            titleSoundVoice,
        }
    );

    /// <summary>
    /// Top-level table indexed by MODE, so data[(int)MODE.VIDEO] is modeVideo; like the modes, it
    /// must sit below the fields it lists or it would hold null entries.
    /// </summary>
    public static readonly Mode[] data = new Mode[] {
        modeGame,
        modeController,
        modeVideo,
        modeSound,
    };
}
