/*
 * Runs the online lobby as a per-frame state machine. It checks the version with a server, may ask
 * for a name, logs in to chat and connects to Photon, then shows a menu. From the menu the player
 * opens or closes their own room, edits a comment, picks a rival or asks for a random match.
 * Whenever m_step changes, Update runs that step's entry action once and then polls its exit
 * condition, while the shared CmnWindow dialog, PhotonController flags and CmnConfig singleton
 * carry results between steps. SetBegin must be called first, since Update does nothing until it
 * has the PhotonController, and outside code watches isBattle and isEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using ExitGames.Client.Photon;

public class LobbyController : CmnBase
{
    /// <summary>
    /// Found in SetBegin on the "BattleController" object; while it is null Update returns at once,
    /// so the whole state machine waits for SetBegin.
    /// </summary>
    private PhotonController m_photonController;
    public LobbyNameEntry m_nameEntry;
    public LobbyMessageList m_message;
    public LobbyPlayerList m_player;
    public LobbyInput m_inputMessage;
    public UILabel m_playerName;
    public UILabel m_playerLv;
    public UILabel m_playerRecord;
    public LobbyInput m_comment;
    public GameObject m_goPlayerListCover;
    [SerializeField]
    private GameObject m_goBgJp;
    [SerializeField]
    private GameObject m_goBgEn;

    /// <summary>
    /// Indexed by (int)CURSOR, so the inspector order must follow the CURSOR enum from INPUT to
    /// EXIT; UpdateSelect lights entries through isAct and GetCursor reads their isInput.
    /// </summary>
    public List<LobbyBtn> m_cursorList;

    /// <summary>
    /// Steps of the lobby flow; Update runs a step's entry action once when it is entered, then
    /// polls it each frame until it sets the next step.
    /// </summary>
    private enum STEP
    {
        NO = 0,
        VER_CHECK,
        NEED_VER_UP,
        NAME_ENTRY,
        CONNECT,
        OPEN,
        SELECT,
        CONF,
        ERR_RANDOM,
        LEAVE_ROOM,
        JOIN_ROOM,
        CONF_BATTLE,
        BATTLE,
        FAILURE,
        DISCONNECT,
        CANT_CONNECT,
        CANT_CONNECT_PHOTON,
        CLOSE,
        END,

        MAX,
    }
    private STEP m_step = STEP.NO;
    /// <summary>
    /// Step seen on the previous frame; a difference from m_step is what triggers an entry action,
    /// so assigning the current step again runs nothing.
    /// </summary>
    private STEP m_stepHis = STEP.NO;
    /// <summary>
    /// Seconds spent in the current step, reset on each step change and used by the Photon connect
    /// timeout and the CLOSE wait.
    /// </summary>
    private float m_stepTime = 0.0f;
    /// <summary>
    /// Minimum seconds CLOSE waits before END; at 0 only the chat logout callback holds it back.
    /// </summary>
    private float m_endTime = 0.0f;

    private enum CURSOR
    {
        INPUT = 0,
        COMMENT,
        PLAYER_LIST,
        PERMISSION,
        RANDOM,
        EXIT,

        MAX
    }
    /// <summary>
    /// MAX means no menu item is selected; the OPEN entry action sets INPUT.
    /// </summary>
    private CURSOR m_cursor = CURSOR.MAX;
    /// <summary>
    /// Starts at MAX, so the first highlight change in UpdateSelect lights the new item and clears
    /// none.
    /// </summary>
    private CURSOR m_cursorHis = CURSOR.MAX;
    /// <summary>
    /// Remaining wait after a cursor move during which GetCursor ignores the stick, so one held
    /// push does not race across several items.
    /// </summary>
    private float m_cursorTime = 0.0f;

    /// <summary>
    /// Neighbours of one menu item for the four stick directions.
    /// </summary>
    private class Cursor
    {
        public Cursor(CURSOR _up,CURSOR _down,CURSOR _right,CURSOR _left)
        {
            up = _up;
            down = _down;
            right = _right;
            left = _left;
        }
        public CURSOR up;
        public CURSOR down;
        public CURSOR right;
        public CURSOR left;
    }

    /// <summary>
    /// One row per CURSOR value in enum order, so row (int)m_cursor gives its neighbours; e.g. from
    /// RANDOM, right leads to EXIT and left to PERMISSION, while PLAYER_LIST leads only back to
    /// INPUT.
    /// </summary>
    private readonly Cursor[] CURSOR_TBL =
    {
        new Cursor(CURSOR.PERMISSION,   CURSOR.COMMENT,     CURSOR.PLAYER_LIST, CURSOR.PLAYER_LIST),    // INPUT
        new Cursor(CURSOR.INPUT,        CURSOR.PERMISSION,  CURSOR.PLAYER_LIST, CURSOR.PLAYER_LIST),    // COMMENT
        new Cursor(CURSOR.PLAYER_LIST,  CURSOR.PLAYER_LIST, CURSOR.INPUT,       CURSOR.INPUT),          // PLAYER_LIST
        new Cursor(CURSOR.COMMENT,      CURSOR.INPUT,       CURSOR.RANDOM,      CURSOR.PLAYER_LIST),    // PERMISSION
        new Cursor(CURSOR.COMMENT,      CURSOR.INPUT,       CURSOR.EXIT,        CURSOR.PERMISSION),     // RANDOM
        new Cursor(CURSOR.COMMENT,      CURSOR.INPUT,       CURSOR.PERMISSION,  CURSOR.RANDOM),         // EXIT
        };

    private readonly float CURSOR_TIME = 0.2f;
    /// <summary>
    /// Stick deflection beyond which a direction counts, e.g. 0.9 on Horizontal moves right while
    /// 0.5 is ignored.
    /// </summary>
    private readonly float INPUT_RATE = 0.8f;

    /// <summary>
    /// Seconds allowed for the version check reply and for the Photon connection.
    /// </summary>
    private readonly float TIME_OUT = 30.0f;

    /// <summary>
    /// Room chosen in the menu; empty means a random match, which both the CONF dialog and the
    /// JOIN_ROOM entry action check.
    /// </summary>
    private string m_joinRoomName = string.Empty;

    public bool isEnd
    {
        get { return m_step == STEP.END; }
    }
    public bool isBattle
    {
        get { return m_step == STEP.BATTLE; }
    }

    /// <summary>
    /// Activates the lobby, which resets m_step through OnEnable, shows the background for the
    /// current language and finds the PhotonController. A rival level above 0 left in CmnConfig by
    /// a battle that did not end in a disconnect makes it post the result to chat. The rival fields
    /// and disconnect flag are then cleared, so the next SetBegin does not post that result again.
    /// </summary>
    public void SetBegin()
    {
        gameObject.SetActive(true);
        SwitchLanguage();

        GameObject goBattleController;
        goBattleController = GameObject.Find("BattleController");
        m_photonController = goBattleController.GetSafeComponent<PhotonController>();
        Assert(m_photonController != null, "Can't find PhotonController");

        // バトル終了時の結果通知
        if (MonoSingleton<CmnConfig>.GetInstance().playerLvEnemy > 0 && MonoSingleton<CmnConfig>.GetInstance().isDisconnectBattle == false)
        {
            SendBattleResultStr();
        }

        MonoSingleton<CmnConfig>.GetInstance().isDisconnectBattle = false;
        MonoSingleton<CmnConfig>.GetInstance().playerNameEnemy = string.Empty;
        MonoSingleton<CmnConfig>.GetInstance().playerLvEnemy = 0;        
    }

    public void SetDestroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Hides the name entry and the player list cover and blanks the profile labels until SetOpen
    /// fills them.
    /// </summary>
    void Awake()
    {
        m_nameEntry.gameObject.SetActive(false);
        m_goPlayerListCover.SetActive(false);

        m_playerName.text = string.Empty;
        m_playerLv.text = string.Empty;
        m_playerRecord.text = string.Empty;
    }

    /// <summary>
    /// Each activation restarts the flow, so the version check runs again.
    /// </summary>
    void OnEnable()
    {
        m_step = STEP.NO;
    }

    void Update()
    {
        if (m_photonController == null)
        {
            return;
        }

        // Entry actions run once per step change, in the frame after the polling switch below set
        // the new step.
        if (m_stepHis != m_step)
        {
            m_stepHis = m_step;
            m_stepTime = 0.0f;

            switch (m_step)
            {
                case STEP.VER_CHECK:
                    // RequestVerCheck sets m_isRequesting before its first yield, so the poll
                    // below in this same frame already waits for the reply.
                    StartCoroutine(RequestVerCheck());
                    break;
                case STEP.NEED_VER_UP:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.VERSION_UP, string.Empty, string.Empty);
                    break;
                case STEP.NAME_ENTRY:
                    m_nameEntry.gameObject.SetActive(true);
                    break;
                // Starts the Photon connection and the chat login together; CONNECT then polls
                // only Photon, while a chat login failure jumps to CANT_CONNECT by itself.
                case STEP.CONNECT:
                    m_photonController.SetConnect();

                    // GUID が未設定なら新たなGUIDを発行
                    if (string.IsNullOrEmpty(MonoSingleton<CmnConfig>.GetInstance().playerSetting.guid))
                    {
                        // A new GUID in "N" format (32 hex digits, no hyphens) is saved at once so
                        // later sessions reuse it.
                        MonoSingleton<CmnConfig>.GetInstance().playerSetting.guid = System.Guid.NewGuid().ToString("N");
                        MonoSingleton<CmnConfig>.GetInstance().Save();
                    }

                    // ChatLogin
                    StartCoroutine(
                        new ChatLogin().Login(null, m_isChatLogined,
                            () =>
                            {
                                // Kept in a static field so it outlives this object; the message
                                // list is also marked as logged in.
                                m_isChatLogined = true;
                                m_message.IsLogin = true;
                            },
                            (int _resCode, string _msg) =>
                            {
                                Debug.Log(string.Format("ResCode:{0}, Message:{1}", _resCode, _msg));
                                m_step = STEP.CANT_CONNECT;
                        }));
                    break;
                case STEP.OPEN:
                    SetOpen();
                    m_cursor = CURSOR.INPUT;
                    break;
                case STEP.SELECT:
                    // Runs on every return to SELECT, whether from a closed dialog, the
                    // random-match error or a failed join.
                    m_photonController.Reset();
                    break;
                case STEP.CONF:
                    // Empty room name means a random match, so the dialog names no rival;
                    // otherwise it shows the chosen rival's name.
                    if (m_joinRoomName.Length == 0)
                    {
                        MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.SELECT, CmnWindow.TYPE.LOBBY_BATTLE_RANDOM, string.Empty, string.Empty);
                    }
                    else
                    {
                        MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.SELECT, CmnWindow.TYPE.LOBBY_BATTLE_NORMAL, m_player.rivalName, string.Empty);
                    }
                    break;
                case STEP.ERR_RANDOM:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_CANNOT_FIND_ENEMY, string.Empty, string.Empty);
                    break;
                case STEP.LEAVE_ROOM:
                    m_photonController.LeaveRoom();
                    break;
                case STEP.JOIN_ROOM:
                    if (m_joinRoomName.Length == 0)
                    {
                        m_photonController.JoinRandomRoom();
                    }
                    else
                    {
                        m_photonController.JoinRoom(m_joinRoomName);
                    }
                    break;
                case STEP.CONF_BATTLE:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ARRIVE_ENEMY, MonoSingleton<CmnConfig>.GetInstance().playerNameEnemy, MonoSingleton<CmnConfig>.GetInstance().playerLvEnemy.ToString());
                    break;
                case STEP.BATTLE:
                    break;
                case STEP.FAILURE:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_FAILED_TO_MATCHING, string.Empty, string.Empty);
                    break;
                case STEP.DISCONNECT:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_DISCONNECT_SERVER, string.Empty, string.Empty);

                    // バトル終了時の結果通知の設定
                    MonoSingleton<CmnConfig>.GetInstance().isDisconnectBattle = true;
                    break;
                case STEP.CANT_CONNECT:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_CONNECT_LOBBY, string.Empty, string.Empty);
                    break;
                case STEP.CANT_CONNECT_PHOTON:
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_CONNECT_MATCHING, string.Empty, string.Empty);
                    break;
                case STEP.CLOSE:
                    SetClose();
                    break;
            }
        }

        // Exit conditions: each step polls what it waits for and sets the next step, whose entry
        // action runs on the next frame.
        switch (m_step)
        {
            case STEP.NO:
                m_step = STEP.VER_CHECK;
                break;
            case STEP.VER_CHECK:
                // Once the reply is in, a server error wins over a needed update, and a player
                // still named CmnConfig.PLAYER_NAME_DEF must enter a name before connecting.
                if (!m_isRequesting)
                {
                    if (m_isServerError)
                    {
                        m_step = STEP.CANT_CONNECT;
                    }
                    else if (m_isNeedVerUp)
                    {
                        m_step = STEP.NEED_VER_UP;
                    }
                    else if (MonoSingleton<CmnConfig>.GetInstance().playerSetting.name.CompareTo(CmnConfig.PLAYER_NAME_DEF) == 0)
                    {
                        m_step = STEP.NAME_ENTRY;
                    }
                    else
                    {
                        m_step = STEP.CONNECT;
                    }
                }

                // Uses m_responceTime, which the request resets, rather than m_stepTime; after 30
                // s without a finished request the lobby gives up with CANT_CONNECT.
                m_responceTime += GetDeltaTime();
                if (m_responceTime > TIME_OUT)
                {
                    m_step = STEP.CANT_CONNECT;
                }
                break;
            case STEP.NEED_VER_UP:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    m_step = STEP.END;
                }
                break;
            case STEP.NAME_ENTRY:
                if (m_nameEntry.isEnd)
                {
                    m_step = STEP.CONNECT;
                    m_nameEntry.gameObject.SetActive(false);
                }
                break;
            case STEP.CONNECT:
                if (PhotonNetwork.connected)
                {
                    m_step = STEP.OPEN;
                }
                // Checked after the connected test, so if both hold in one frame the timeout wins.
                if (m_stepTime > TIME_OUT)
                {
                    m_step = STEP.CANT_CONNECT_PHOTON;
                }
                break;
            case STEP.OPEN:
                if (m_photonController.isJoinLobby)
                {
                    m_step = STEP.SELECT;
                }
                break;
            case STEP.SELECT:
                UpdateSelect();
                break;
            case STEP.CONF:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    // Joining needs both the OK answer and isLeaveRoom on the PhotonController;
                    // otherwise the menu comes back.
                    if (MonoSingleton<CmnWindow>.GetInstance().isOk && m_photonController.isLeaveRoom)
                    {
                        m_step = STEP.JOIN_ROOM;
                    }
                    else
                    {
                        m_step = STEP.SELECT;
                    }
                }

                break;
            case STEP.ERR_RANDOM:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    m_step = STEP.SELECT;
                }
                break;
            case STEP.LEAVE_ROOM:
                if (m_photonController.isLeaveRoom)
                {
                    m_step = STEP.JOIN_ROOM;
                }
                break;
            case STEP.JOIN_ROOM:
                if (m_photonController.isJoinSuccess)
                {
                    m_step = STEP.BATTLE;
                }
                else if (m_photonController.isJoinFailure)
                {
                    m_step = STEP.FAILURE;
                }

                break;
            case STEP.CONF_BATTLE:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    // 継続的戦績通知の更新
                    SendBattleBeginStr();

                    m_step = STEP.BATTLE;
                }
                break;
            case STEP.BATTLE:
                break;
            case STEP.FAILURE:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    // After the error dialog, a room is created again when isLeaveRoom is set,
                    // then the menu returns.
                    if (m_photonController.isLeaveRoom)
                    {
                        m_photonController.CreateRoom();
                    }
                    m_step = STEP.SELECT;
                }
                break;
            case STEP.DISCONNECT:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    m_step = STEP.CLOSE;
                }
                break;
            case STEP.CANT_CONNECT:
            case STEP.CANT_CONNECT_PHOTON:
                if (MonoSingleton<CmnWindow>.GetInstance().isOpen == false)
                {
                    m_step = STEP.END;
                }
                break;
            case STEP.CLOSE:
                // Waits for the chat logout callback, which fires on success or failure, and at
                // least m_endTime seconds in CLOSE.
                if (m_stepTime > m_endTime && m_isChatLogouted)
                {
                    m_step = STEP.END;
                }
                break;
            case STEP.END:
                break;
        }

        // Added after the polling, so a step's first frame polls with m_stepTime still at 0.
        m_stepTime += GetDeltaTime();

        // A lost Photon connection interrupts any step except CLOSE and END, so the disconnect
        // dialog is not reopened while shutting down.
        if (m_step != STEP.CLOSE && m_step != STEP.END)
        {
            if (m_photonController.isDisconnected)
            {
                m_step = STEP.DISCONNECT;
            }
        }

        // バトル開始通知受信
        if (m_step != STEP.BATTLE && m_photonController.isJoinSuccess && m_photonController.isChallengerComing)
        {
            // A rival arriving in the joined room opens the arrival dialog from any step but
            // BATTLE, provided a rival level is known. Setting CONF_BATTLE while it is already
            // current runs no new entry action, and once CONF_BATTLE moves on to BATTLE this check
            // stops.
            if (MonoSingleton<CmnConfig>.GetInstance().playerLvEnemy > 0) 
            {
                m_step = STEP.CONF_BATTLE;
            }
        }
    }

    /// <summary>
    /// Fills the profile from CmnConfig. English shows e.g. "Wins4,Losses6" for 10 battles and 4
    /// wins, losses being battles minus wins; any other language shows "10戦4勝".
    /// </summary>
    private void SetOpen()
    {
        // プレイヤー名
        m_playerName.text = MonoSingleton<CmnConfig>.GetInstance().playerSetting.name;

        // Lv
        int playerLv = MonoSingleton<CmnConfig>.GetInstance().playerSetting.level;
        m_playerLv.text = "Lv " + playerLv;

        // 戦績
        if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
        {
            m_playerRecord.text = "Wins" + MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbWin + ",Losses" + (MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbBattle - MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbWin);
        }
        else {
            m_playerRecord.text = MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbBattle + "戦" + MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbWin + "勝";
        }
        
        // コメント
        m_comment.str = MonoSingleton<CmnConfig>.GetInstance().playerSetting.comment;
    }

    /// <summary>
    /// Logs out of chat; both outcomes mark logout done and clear the static login flag, so CLOSE
    /// can finish even when logout fails.
    /// </summary>
    private void SetClose()
    {
        StartCoroutine(
            new ChatLogout().Logout(
                () =>
                {
                    m_isChatLogouted = true;
                    m_isChatLogined = false;
                },
                (int _resCode, string _msg) =>
                {
                    m_isChatLogouted = true;
                    m_isChatLogined = false;
                }));
    }

    /// <summary>
    /// Runs each frame in SELECT: moves the highlight, handles the decide button, refreshes the
    /// rival list and keeps the menu in line with whether the player has a room open.
    /// </summary>
    private void UpdateSelect()
    {
        // The highlight trails the cursor by one call: a change returned by GetCursor below is
        // drawn on the next call, which also starts the 0.2 s move wait and plays the move sound.
        if (m_cursor != m_cursorHis)
        {
            if (m_cursor < CURSOR.MAX)
            {
                m_cursorList[(int)m_cursor].isAct = true;
            }

            if (m_cursorHis < CURSOR.MAX)
            {
                m_cursorList[(int)m_cursorHis].isAct = false;
            }
            m_cursorHis = m_cursor;
            m_cursorTime = CURSOR_TIME;
            SoundManager.GetInstance().PlaySe("se_menu_select_01", 0.0f);
        }
        m_cursor = GetCursor();
        if (m_cursorTime > 0.0f)
        {
            m_cursorTime -= GetDeltaTime();
        }


        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            switch (m_cursor)
            {
                case CURSOR.PLAYER_LIST:
                    // Takes the room of the rival selected in the list; CONF then asks before
                    // joining it.
                    m_joinRoomName = m_player.rival.room;
                    m_step = STEP.CONF;
                    SoundManager.GetInstance().PlaySe("se_menu_enter_02", 0.0f);
                    break;
                case CURSOR.PERMISSION:
                    // Toggles the player's own room, creating it when isLeaveRoom is set or
                    // leaving it when isJoinRoom is set; SetRoomProp is called either way.
                    if (m_photonController.isLeaveRoom)
                    {
                        m_photonController.CreateRoom();
                    }
                    else if (m_photonController.isJoinRoom)
                    {
                        m_photonController.LeaveRoom();
                    }
                    m_photonController.SetRoomProp();
					Log.Info("ConnectState :" + m_photonController.connectionState);
                    SoundManager.GetInstance().PlaySe("se_menu_select_02", 0.0f);
                    break;
                case CURSOR.RANDOM:
                    // A random match needs at least one rival in the list, else the not-found
                    // error is shown.
                    if (m_player.nbRival > 0)
                    {
                        m_joinRoomName = string.Empty;
                        m_step = STEP.CONF;
                    }
                    else
                    {
                        m_step = STEP.ERR_RANDOM;
                    }
                    SoundManager.GetInstance().PlaySe("se_menu_enter_02", 0.0f);
                    break;
                case CURSOR.COMMENT:
                    // Decide on the comment item publishes only an edited comment and clears the
                    // flag, so the same edit is not published twice.
                    if (m_comment.isChange)
                    {
                        m_photonController.SetRoomProp();
                        m_comment.isChange = false;
                        SoundManager.GetInstance().PlaySe("se_menu_select_02", 0.0f);
                    }
                    else
                    {
                        SoundManager.GetInstance().PlaySe("se_menu_cansel_02", 0.0f);
                    }
                    break;
                case CURSOR.EXIT:
                    // Cleared before CLOSE, which logs out of chat.
                    MonoSingleton<CmnConfig>.GetInstance().isLoginLobby = false;
                    m_step = STEP.CLOSE;
                    SoundManager.GetInstance().PlaySe("se_menu_enter_02", 0.0f);
                    break;
                default:
                    break;
            }
        }

        // Takes the new room list once per update from the PhotonController, clearing the flag
        // that announced it.
        if (m_photonController.isUpdateRoomList)
        {
            m_player.roomList = m_photonController.roomList;
            m_photonController.isUpdateRoomList = false;
        }
        m_player.UpdateSelect();

        // While the player has a room open, the permission item shows as on, the rival list is
        // covered, the cursor is pushed off the list and the list is emptied.
        m_cursorList[(int)CURSOR.PERMISSION].isOn = m_photonController.isJoinRoom;
        m_goPlayerListCover.SetActive(m_photonController.isJoinRoom);
        if (m_photonController.isJoinRoom)
        {
            if (m_cursor == CURSOR.PLAYER_LIST)
            {
                m_cursor = CURSOR.PERMISSION;
            }
            if (m_player != null && m_player.nbRival > 0)
            {
                m_player.roomList = new RoomInfo[0];
            }
        }
    }

    /// <summary>
    /// Returns the cursor after stick input, or the current one while a text field or the focused
    /// item takes input or the move wait runs. Horizontal is tested before vertical, so a diagonal
    /// moves sideways. The player list cannot be entered while in a room or with no rivals, and a
    /// cursor already on it is moved to PERMISSION.
    /// </summary>
    private CURSOR GetCursor()
    {
        //  入力中
        if (m_inputMessage.isInput || m_comment.isInput)
        {
            return m_cursor;
        }

        // カーソル移動ウエイト時
        if(m_cursorTime > 0.0f)
        {
            return m_cursor;
        }

        // フォーカスリングまち
        if (m_cursorList[(int)m_cursor].isInput)
        {
            return m_cursor;
        }

        CURSOR cursorNext = m_cursor;

        if (Input.GetAxis("Horizontal") > INPUT_RATE)
        {
            cursorNext = CURSOR_TBL[(int)m_cursor].right;
        }
        else if (Input.GetAxis("Horizontal") < -INPUT_RATE)
        {
            cursorNext = CURSOR_TBL[(int)m_cursor].left;
        }
        else if (Input.GetAxis("Vertical") > INPUT_RATE)
        {
            cursorNext = CURSOR_TBL[(int)m_cursor].up;
        }
        else if (Input.GetAxis("Vertical") < -INPUT_RATE)
        {
            cursorNext = CURSOR_TBL[(int)m_cursor].down;
        }

        // ルーム入室中か対戦者がいない場合は進めない
        if (m_photonController.isJoinRoom || m_player.nbRival == 0)
        {
            if (cursorNext == CURSOR.PLAYER_LIST)
            {
                if (m_cursor == CURSOR.PLAYER_LIST)
                {
                    m_cursor = CURSOR.PERMISSION;
                }
                cursorNext = m_cursor;
            }
        }
        return cursorNext;
    }

    /// <summary>
    /// Posts CmnConfig.VERSION to the version check server and leaves the outcome in
    /// m_isServerError or m_isNeedVerUp; m_isRequesting stays true until the reply arrives, which
    /// the VER_CHECK step polls.
    /// </summary>
    IEnumerator RequestVerCheck()
    {
        Log.Info("Request VersionCheck Server");

        m_isRequesting = true;
        m_responceTime = 0.0f;
        m_isServerError = false;
        m_isNeedVerUp = false;

        WWWForm form = new WWWForm();
        form.AddField("pkvr", CmnConfig.VERSION);
        WWW www = new WWW(VERCHECK_SERVER_URL, form);
        yield return www;

        m_isRequesting = false;
        m_responceTime = 0.0f;
        if (!string.IsNullOrEmpty(www.error))
        {
            Log.Info("ServerError: " + www.error);
            m_isServerError = true;
        }
        else
        {
            m_isNeedVerUp = CheckVersion(www.text);
        }
    }

    /// <summary>
    /// Read from the environment when set, else the built-in address is used.
    /// </summary>
    private static readonly string VERCHECK_SERVER_URL = System.Environment.GetEnvironmentVariable("VERCHECK_SERVER_URL") ?? "http://www.lobby-server.example/~lobby/isVcState.html";
    private bool m_isRequesting = false;
    private float m_responceTime = 0.0f;
    private bool m_isServerError = false;
    private bool m_isNeedVerUp = false;

    /// <summary>
    /// An update is needed unless the reply text contains the current version string somewhere.
    /// </summary>
    private bool CheckVersion(string _log)
    {
        Log.Info("CheckVersion: " + _log);
        if (_log.Contains(CmnConfig.VERSION))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Posts the battle start to chat as TAG_BATTLE_BEGIN followed by rival name, rival level, own
    /// name and own level joined by STR_SPLIT, through the message input's normal send path.
    /// </summary>
    private void SendBattleBeginStr()
    {
        string battleStr = LobbyMessageParser.TAG_BATTLE_BEGIN;
        battleStr += MonoSingleton<CmnConfig>.GetInstance().playerNameEnemy + LobbyMessageParser.STR_SPLIT;
        battleStr += MonoSingleton<CmnConfig>.GetInstance().playerLvEnemy.ToString() + LobbyMessageParser.STR_SPLIT;
        battleStr += MonoSingleton<CmnConfig>.GetInstance().playerSetting.name + LobbyMessageParser.STR_SPLIT;
        battleStr += MonoSingleton<CmnConfig>.GetInstance().playerSetting.level;

        m_inputMessage.SendMsg(battleStr);
    }

    /// <summary>
    /// Posts the finished battle as TAG_BATTLE_RESULT with own name, own level, rival name and
    /// rival level, but only while nbWinNetCont is above 0; otherwise nothing is sent.
    /// </summary>
    private void SendBattleResultStr()
    {
        CmnConfig cmnConfig = MonoSingleton<CmnConfig>.GetInstance();

        // 戦績
        string battleStr = LobbyMessageParser.TAG_BATTLE_RESULT;

        if (MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbWinNetCont > 0)
        {
            battleStr += MonoSingleton<CmnConfig>.GetInstance().playerSetting.name + LobbyMessageParser.STR_SPLIT;
            battleStr += MonoSingleton<CmnConfig>.GetInstance().playerSetting.level.ToString() + LobbyMessageParser.STR_SPLIT;
            battleStr += MonoSingleton<CmnConfig>.GetInstance().playerNameEnemy + LobbyMessageParser.STR_SPLIT;
            battleStr += MonoSingleton<CmnConfig>.GetInstance().playerLvEnemy.ToString();

            m_inputMessage.SendMsg(battleStr);
        }
    }

    /// <summary>
    /// Shows one of the two backgrounds: English for LANGUAGE.EN, Japanese for any other language.
    /// </summary>
    private void SwitchLanguage()
    {
        if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
        {
            m_goBgJp.SetActive(false);
            m_goBgEn.SetActive(true);
        }
        else
        {
            m_goBgJp.SetActive(true);
            m_goBgEn.SetActive(false);
        }
    }

    /// <summary>
    /// Set by the SetClose callbacks; CLOSE waits for it.
    /// </summary>
    private bool m_isChatLogouted = false;

    /// <summary>
    /// Static, so the chat login state outlives this object and is passed to ChatLogin.Login on the
    /// next connect.
    /// </summary>
    private static bool m_isChatLogined = false;
}
