/*
 * Runs the whole battle scene as one state machine, stepping once per frame in Update from
 * start-up through lobby, character select, versus or warning screens, rounds, results,
 * experience, trophies and continue, to a scene switch. Each step does its entry work once, on the
 * first frame after m_step changes, then runs its per-frame logic. Shared singletons (CmnConfig,
 * SoundManager, CmnWindow) carry the mode, records and settings between steps and scenes. The
 * helper methods load the stage and actors, place the players and work out round and match
 * results. Network mode also swaps step numbers and selections with the peer through the Photon
 * controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class BattleController : CmnBase
{
    /// <summary>
    /// The integer value of each member goes over the network through SendBattleStep and is
    /// compared with CmnConfig.enemyBattleStep, so adding or reordering members shifts the numbers
    /// both peers compare.
    /// </summary>
    enum STEP
    {
        NO = 0,
        INIT,
        DEBUG_MENU,
        LOBBY,
        CHARA_SEL,
        VERSUS,
        WARNING,
        WAIT_ENEMY,
        BEGIN_BATTLE,
        BATTLE,
        WAIT_RESULT,
        ROUND_RESULT,
        TOTAL_RESULT,
        EXP,
        PAUSE,
        TROPHY,
        CONTINUE,
        DISCONNECT,
        RIVAL_DISCONNECT,
        NEXT_BATTLE,
        ENDING,
        END,
        MAX
    };
    /// <summary>
    /// Current step; any method may assign it, and the change takes effect in the next Update.
    /// </summary>
    STEP m_step = STEP.NO;
    /// <summary>
    /// Step whose entry actions have already run; Update compares it with m_step to run entry work
    /// only once per change.
    /// </summary>
    STEP m_stepHis = STEP.NO;

    public GameObject m_goDebug;

    public BattleDebugMenu m_debugMenu;

    public BattleSeqBegin m_seqBegin;
    public BattleSeqPause m_seqPause;
    public BattleSeqResult m_seqResult;
    public BattleSeqTotalResult m_seqTotalResult;
    public BattleSeqExp m_seqExp;
    public BattleSeqTrophy m_seqTrophy;
    public BattleSeqContinue m_seqContinue;

    public GameObject m_goCurtain;
    public PhotonController m_photonController;

    public BattleCamera m_camera;
    public BattleFrontend m_frontend;
    public BattleOptCompass m_compass;
    public BattleIndLockOn m_indLockOn;

    /// <summary>
    /// Index into m_playerList of the opponent; SetPlayerList sets it together with m_myselfNum,
    /// always to the other of indexes 0 and 1.
    /// </summary>
    int m_enemyNum = 1;
    /// <summary>
    /// Both actors, sorted by userId, so index 0 holds userId 1; built in SetPlayerList and used by
    /// most steps after VERSUS or WARNING.
    /// </summary>
    List<ActorController> m_playerList;
    int m_myselfNum;
    
    /// <summary>
    /// Round time left in seconds, counted down in UpdateBattle and reset to
    /// CmnConfig.BATTLE_TIME_MAX on each WAIT_ENEMY entry.
    /// </summary>
    float m_remainTime;
    /// <summary>
    /// Seconds spent in WAIT_RESULT; after more than 0.5 the round result is shown.
    /// </summary>
    float m_waitResultTime;
    
    /// <summary>
    /// Pending additive stage load from SetStage; non-null until the versus or warning screen sees
    /// it done and clears it, so the stage finish runs only once.
    /// </summary>
    AsyncOperation m_stageAo;
    [SerializeField]
    ReflectionProbe m_stageRp;
    /// <summary>
    /// Copied from the chosen stage entry; when true, the loaded arena's StageController is set to
    /// shielded.
    /// </summary>
    bool m_stageIsShielded = false;

    StageController m_stageController;
    LobbyController m_lobbyController;
    CharaSelController m_charaSelController;
    /// <summary>
    /// The actor type and decide flag last sent to the peer, so UpdateCharaSel resends only when
    /// the local choice changes.
    /// </summary>
    ActorSpec.TYPE m_charaSelActorTypeMyself;
    bool m_isCharaSelActorDecideMyself;
    VersusController m_vsController;
    WarningController m_warningController;

    public BattleReplay m_replay;

    /// <summary>
    /// Hides the HUD objects and shows the curtain before the first frame, so nothing of the battle
    /// shows until a later step lifts the curtain.
    /// </summary>
    void Awake()
    {
        if (m_goDebug != null)
        {
            m_goDebug.SetActive(false);
        }

        m_frontend.gameObject.SetActive(false);
        m_compass.gameObject.SetActive(false);
        m_indLockOn.gameObject.SetActive(false);
        m_goCurtain.SetActive(true);

        SoundManager.GetInstance().PreLoad(SoundTbl.TYPE.BATTLE);
    }

    /// <summary>
    /// Two passes per frame: entry actions for a newly set step, then that step's per-frame logic,
    /// which may set the next step for the following frame.
    /// </summary>
    void Update()
    {
        // True only on the first frame after m_step changes, including the change from NO to INIT.
        if (m_step != m_stepHis)
        {
            switch (m_step)
            {
            case STEP.INIT:
                EffectManager.GetInstance().LoadPrefabs();
                break;
            // Shows only the debug menu and hides the HUD and the curtain.
            case STEP.DEBUG_MENU:
                Log.Info("Battle step : debug menu");
                m_debugMenu.gameObject.SetActive(true);
                m_frontend.gameObject.SetActive(false);
                m_compass.gameObject.SetActive(false);
                m_indLockOn.gameObject.SetActive(false);
                m_goCurtain.SetActive(false);
                CmnConfig config = CmnConfig.GetInstance();
                break;
            case STEP.LOBBY:
                InitLobby();
                break;
            case STEP.CHARA_SEL:
                InitCharaSel();
                break;
            // VERSUS and WARNING share setup: the number of rounds comes from gameSetting, and the
            // replay begins recording.
            case STEP.VERSUS:
            case STEP.WARNING:
                Log.Info("Battle step : versus");
                CmnConfig.GetInstance().battleRoundMax = CmnConfig.GetInstance().gameSetting.roundMax;
                m_replay.SetBegin();
                // A network match ignores the local setting and always uses
                // CmnConfig.ROUND_MAX_DEF rounds, so both peers agree on the win count.
                if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK)
                {
                    CmnConfig.GetInstance().battleRoundMax = CmnConfig.ROUND_MAX_DEF;
                }
                if (m_step == STEP.WARNING)
                {
                    InitWarning();
                }
                else
                {
                    InitVersus();
                }
                break;
            // Entered before every round, not just the first one; ROUND_RESULT comes back here
            // when nobody has enough wins yet.
            case STEP.WAIT_ENEMY:
                Log.Info("Battle step : wait enemy");
                SetBattleSetting();
                for (int i = 0; i < m_playerList.Count; i++)
                {
                    m_playerList[i].SetReset();
                }
                // A fresh round timer for each round.
                m_remainTime = CmnConfig.BATTLE_TIME_MAX;
                m_frontend.remainTime = (int)m_remainTime;
                // The round number is the sum of wins so far; a draw adds no win, so after one win
                // each and a draw roundNum is 2.
                m_seqBegin.roundNum = 0;
                for (int i = 0; i < m_playerList.Count; i++)
                {
                    m_seqBegin.roundNum += m_playerList[i].winNum;
                }
                // Wins needed are battleRoundMax / 2 + 1 with integer division: 3 rounds need 2, 5
                // need 3, 4 need 3.
                m_frontend.SetWinNum(m_playerList[m_myselfNum].winNum,
                                     m_playerList[m_enemyNum].winNum,
                                     CmnConfig.GetInstance().battleRoundMax / 2 + 1);
                m_camera.mode = BattleCamera.MODE.BATTLE;
                m_frontend.gameObject.SetActive(true);
                m_compass.gameObject.SetActive(true);
                m_indLockOn.gameObject.SetActive(true);
                // Tells the peer this side has reached WAIT_ENEMY; the per-frame WAIT_ENEMY logic
                // waits for the same number from the peer.
                m_photonController.SendBattleStep((int)m_step);
                break;
            case STEP.BEGIN_BATTLE:
                Log.Info("Battle step : begin battle");
                m_seqBegin.gameObject.SetActive(true);
                m_seqBegin.SetBegin();
                break;
            case STEP.BATTLE:
                // Coming back from PAUSE skips the SetBegin reset of both players and the step
                // broadcast, so the round carries on from where it paused.
                if (m_stepHis == STEP.PAUSE)
                {
                    break;      // ポーズからの再開 : BGM は PauseBgm(false) で続きから
                }
                Log.Info("Battle step : battle");
                for (int i = 0; i < m_playerList.Count; i++)
                {
                    m_playerList[i].SetBegin();
                }
                m_photonController.SendBattleStep((int)m_step);
                PlayBattleBgm();
                break;
            // Both players are put to sleep while the network result settles during WAIT_RESULT.
            case STEP.WAIT_RESULT:
                m_waitResultTime = 0;
                for (int i = 0; i < m_playerList.Count; i++)
                {
                    m_playerList[i].SetSleep();
                }
                break;
            // SetRoundResult decides the winner and adds to winNum before the step number is sent
            // to the peer.
            case STEP.ROUND_RESULT:
                Log.Info("Battle step : round result");
                SetRoundResult();
                m_photonController.SendBattleStep((int)m_step);
                break;
            // The HUD is hidden and the music stopped before the match result sequence is shown.
            case STEP.TOTAL_RESULT:
                m_frontend.gameObject.SetActive(false);
                m_compass.gameObject.SetActive(false);
                m_indLockOn.gameObject.SetActive(false);
                SoundManager.GetInstance().StopBgm();
                SetTotalResult();
                break;
            case STEP.PAUSE:
                SetPause();
                break;
            case STEP.EXP:
                SetExp();
                break;
            case STEP.TROPHY:
                SetTrophy();
                break;
            case STEP.CONTINUE:
                SetContinue();
                break;
            // Marks the battle as disconnected and opens a confirmation window; the per-frame
            // logic waits for it to close.
            case STEP.DISCONNECT:
                CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION,
                                         CmnWindow.TYPE.NETWORK_ERROR_DISCONNECT,
                                         string.Empty,
                                         string.Empty);
                CmnConfig.GetInstance().isDisconnectBattle = true;
                break;
            // The own connection is closed as well before the rival-disconnect window is shown.
            case STEP.RIVAL_DISCONNECT:
                m_photonController.SetDisconnect();
                CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION,
                                         CmnWindow.TYPE.NETWORK_ERROR_RIVAL_DISCONNECT,
                                         string.Empty,
                                         string.Empty);
                CmnConfig.GetInstance().isDisconnectBattle = true;
                break;
            // All three leaving steps start the curtain fade-in; the per-frame logic switches
            // scenes only after it finishes playing.
            case STEP.NEXT_BATTLE:
            case STEP.ENDING:
            case STEP.END:
                m_goCurtain.SetActive(true);
                m_goCurtain.GetComponent<Animation>().Play("BattleCurtainFadeIn");
                break;
            }
            // Recorded after the entry actions, so a step set during entry work, such as by
            // CheckDisconnect, still gets its own entry pass next frame.
            m_stepHis = m_step;
        }

        switch (m_step)
        {
        case STEP.NO:
            m_step = STEP.INIT;
            break;
        // Picks the first real step from the battle mode; REPLAY and DEMO skip selection and go
        // straight to VERSUS.
        case STEP.INIT:
            switch (CmnConfig.GetInstance().battleMode)
            {
            case CmnConfig.BATTLE_MODE.NO:
                m_step = STEP.DEBUG_MENU;
                break;
            case CmnConfig.BATTLE_MODE.TOURNAMENT:
                // The tournament opens character select only before its first battle, and only
                // when the player has not already lost.
                if (CmnConfig.GetInstance().battleRecord.tournamentBattleNum == 0 && !CmnConfig.GetInstance().battleRecord.isTournamentLose)
                {
                    m_step = STEP.CHARA_SEL;
                }
                else if (CmnConfig.GetInstance().battleRecord.tournamentBattleNum < (CmnConfig.TOURNAMENT_BATTLE_MAX - 1))
                {
                    m_step = STEP.VERSUS;
                }
                else
                {
                    m_step = STEP.WARNING;
                }
                break;
            case CmnConfig.BATTLE_MODE.PRACTICE:
                m_step = STEP.CHARA_SEL;
                break;
            case CmnConfig.BATTLE_MODE.NETWORK:
                m_step = STEP.LOBBY;
                break;
            case CmnConfig.BATTLE_MODE.REPLAY:
            case CmnConfig.BATTLE_MODE.DEMO:
                m_step = STEP.VERSUS;
                break;
            }
            break;
        // Waits for the debug menu choice; the menu stays up until isDecide turns true.
        case STEP.DEBUG_MENU:
            if (m_debugMenu.isDecide)
            {
                m_debugMenu.gameObject.SetActive(false);
                if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK)
                {
                    m_step = STEP.LOBBY;
                }
                else if (m_debugMenu.cursor == 4)
                {
                    m_step = STEP.VERSUS;
                }
                else
                {
                    m_step = STEP.CHARA_SEL;
                }
            }
            break;
        case STEP.LOBBY:
            UpdateLobby();
            break;
        case STEP.CHARA_SEL:
            UpdateCharaSel();
            break;
        case STEP.VERSUS:
            UpdateVersus();
            break;
        case STEP.WARNING:
            UpdateWarning();
            break;
        // Offline play starts the round at once; network play waits until the peer's last reported
        // step is WAIT_ENEMY too.
        case STEP.WAIT_ENEMY:
            if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK)
            {
                // CheckDisconnect runs after this, so a disconnect found on the same frame
                // overrides BEGIN_BATTLE.
                if (CmnConfig.GetInstance().enemyBattleStep == (int)STEP.WAIT_ENEMY)
                {
                    m_step = STEP.BEGIN_BATTLE;
                }
                CheckDisconnect();
            }
            else
            {
                m_step = STEP.BEGIN_BATTLE;
            }
            break;
        // Players are run but held asleep while the begin sequence plays, so they are drawn and
        // recorded but cannot act.
        case STEP.BEGIN_BATTLE:
            for (int i = 0; i < m_playerList.Count; i++)
            {
                m_playerList[i].SetSleep();
            }
            UpdatePlayers();
            if (m_seqBegin.isFinish)
            {
                m_step = STEP.BATTLE;
            }
            break;
        case STEP.BATTLE:
            CheckDisconnect();
            UpdatePlayers();
            UpdateBattle();
            break;
        // Players keep being run and recorded for a short network grace period before the result.
        case STEP.WAIT_RESULT:
            CheckDisconnect();
            UpdatePlayers();
            m_waitResultTime += GetDeltaTime();
            if (m_waitResultTime > 0.5f)
            {
                m_step = STEP.ROUND_RESULT;
            }
            break;
        // Once the result sequence ends, the match ends if any player reached the win count;
        // otherwise a new round starts from WAIT_ENEMY.
        case STEP.ROUND_RESULT:
            UpdatePlayers();
            if (m_seqResult.isFinish)
            {
                bool isEnd = false;
                // Same formula as the HUD: with 3 rounds, 2 wins end the match. Draws add no wins,
                // so a match can run more rounds than battleRoundMax.
                int winNumMax = CmnConfig.GetInstance().battleRoundMax / 2 + 1;
                for (int i = 0; i < m_playerList.Count; i++)
                {
                    if (m_playerList[i].winNum >= winNumMax)
                    {
                        isEnd = true;
                    }
                }
                if (isEnd)
                {
                    m_step = STEP.TOTAL_RESULT;
                }
                else
                {
                    // The replay is told to start a new round record before the next round.
                    m_replay.SetRecordNextRound();
                    m_step = STEP.WAIT_ENEMY;
                }
            }
            break;
        case STEP.TOTAL_RESULT:
            UpdatePlayers();
            if (m_seqTotalResult.isFinish)
            {
                m_step = STEP.EXP;
            }
            break;
        // The music resumes only on RESUME; END stops it and leaves the battle.
        case STEP.PAUSE:
            if (m_seqPause.isFinish)
            {
                switch (m_seqPause.menu)
                {
                case BattleSeqPause.MENU.RESUME:
                    SoundManager.GetInstance().PauseBgm(false);
                    m_step = STEP.BATTLE;
                    break;
                case BattleSeqPause.MENU.END:
                    SoundManager.GetInstance().StopBgm();
                    m_step = STEP.END;
                    break;
                }
                // Cleared for any menu choice once the pause sequence finishes.
                CmnConfig.GetInstance().isPause = false;
            }
            break;
        case STEP.EXP:
            if (m_seqExp.isFinish)
            {
                m_step = STEP.TROPHY;
            }
            break;
        // After trophies, the mode decides where to go next; REPLAY and any other mode not listed
        // return to the menu through END.
        case STEP.TROPHY:
            if (m_seqTrophy.isFinish)
            {
                switch (CmnConfig.GetInstance().battleMode)
                {
                // A tournament win moves on, and a loss offers a continue.
                case CmnConfig.BATTLE_MODE.TOURNAMENT:
                    if (CmnConfig.GetInstance().battleRecord.isWin)
                    {
                        // tournamentBattleNum was already raised by SetTotalResult on this win, so
                        // winning the last battle lifts it to TOURNAMENT_BATTLE_MAX, which leads
                        // to ENDING.
                        if (CmnConfig.GetInstance().battleRecord.tournamentBattleNum < CmnConfig.TOURNAMENT_BATTLE_MAX)
                        {
                            m_step = STEP.NEXT_BATTLE;
                        }
                        else
                        {
                            m_step = STEP.ENDING;
                        }
                    }
                    else
                    {
                        m_step = STEP.CONTINUE;
                    }
                    break;
                // These modes reload the battle scene through NEXT_BATTLE and its Switch scene.
                case CmnConfig.BATTLE_MODE.PRACTICE:
                case CmnConfig.BATTLE_MODE.NETWORK:
                case CmnConfig.BATTLE_MODE.DEMO:
                    m_step = STEP.NEXT_BATTLE;
                    break;
                default:
                    m_step = STEP.END;
                    break;
                }
            }
            break;
        // RETRY reloads the battle without changing the tournament record; END stops the music and
        // goes back to the menu.
        case STEP.CONTINUE:
            if (m_seqContinue.isFinish)
            {
                switch (m_seqContinue.menu)
                {
                case BattleSeqContinue.MENU.RETRY:
                    SoundManager.GetInstance().PauseBgm(false);
                    m_step = STEP.NEXT_BATTLE;
                    break;
                case BattleSeqContinue.MENU.END:
                    SoundManager.GetInstance().StopBgm();
                    m_step = STEP.END;
                    break;
                }
                CmnConfig.GetInstance().isPause = false;
            }
            break;
        // Waits for the player to close the error window, then reloads the battle scene.
        case STEP.DISCONNECT:
        case STEP.RIVAL_DISCONNECT:
            if (!CmnWindow.GetInstance().isOpen)
            {
                m_step = STEP.NEXT_BATTLE;
                SoundManager.GetInstance().StopBgm();
            }
            break;
        // Each leaving step saves the config, closes the Photon connection and loads the Switch
        // scene, naming the target scene in switchSceneName.
        case STEP.NEXT_BATTLE:
            if (!m_goCurtain.GetComponent<Animation>().isPlaying)
            {
                CmnConfig.GetInstance().Save();
                m_photonController.SetDisconnect();
                CmnConfig.GetInstance().switchSceneName = "Battle";
                Application.LoadLevel("Switch");
            }
            break;
        case STEP.ENDING:
            if (!m_goCurtain.GetComponent<Animation>().isPlaying)
            {
                CmnConfig.GetInstance().Save();
                m_photonController.SetDisconnect();
                CmnConfig.GetInstance().switchSceneName = "Ending";
                Application.LoadLevel("Switch");
            }
            break;
        case STEP.END:
            if (!m_goCurtain.GetComponent<Animation>().isPlaying)
            {
                CmnConfig.GetInstance().Save();
                m_photonController.SetDisconnect();
                SoundManager.GetInstance().StopBgm();
                CmnConfig.GetInstance().switchSceneName = "Menu";
                Application.LoadLevel("Switch");
            }
            break;
        }
    }

    /// <summary>
    /// Called from the VERSUS or WARNING setup. Starts the async stage load, settles both actor
    /// types, creates offline actors, then finds and wires the players; the order matters because
    /// SetPlayerList reads the actor types and needs the actors to exist already.
    /// </summary>
    void SetReady()
    {
        SetStage();
        if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT)
        {
            ActorSpec.TYPE typeMyself = CmnConfig.GetInstance().actorTypeMyself;
            // The rival table is indexed by the player's own actor type, and its entry by the
            // current tournament battle number, to give this battle's opponent.
            BattleTournamentTbl.Tournament rivalInfoTbl = BattleTournamentTbl.rivalTbls[(int)typeMyself];
            CmnConfig.GetInstance().actorTypeEnemy = rivalInfoTbl.rivalTbl[CmnConfig.GetInstance().battleRecord.tournamentBattleNum];
        }
        if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.DEMO)
        {
            // UnityEngine.Random.Range with ints excludes the upper bound, so this picks a type
            // value from 1 to 8.
            CmnConfig.GetInstance().actorTypeMyself = (ActorSpec.TYPE)UnityEngine.Random.Range(1, 9);
            CmnConfig.GetInstance().actorTypeEnemy = (ActorSpec.TYPE)UnityEngine.Random.Range(1, 9);
        }
        
        Log.Info("Myself: " + CmnConfig.GetInstance().actorTypeMyself);
        Log.Info("Enemy: " + CmnConfig.GetInstance().actorTypeEnemy);

        // Network mode creates no actors here, so Player-tagged actors must already be in the
        // scene before SetPlayerList runs.
        switch (CmnConfig.GetInstance().battleMode)
        {
        case CmnConfig.BATTLE_MODE.PRACTICE:
        case CmnConfig.BATTLE_MODE.TOURNAMENT:
        case CmnConfig.BATTLE_MODE.DEMO:
            SetOfflineBattle();
            break;
        case CmnConfig.BATTLE_MODE.NETWORK:
            break;
        case CmnConfig.BATTLE_MODE.REPLAY:
            SetOfflineBattle();
            break;
        }

        // Places both players right after they are wired; WAIT_ENEMY entry runs SetBattleSetting
        // again before each round.
        SetPlayerList();
        SetBattleSetting();

        m_camera.SetStart();
    }

    /// <summary>
    /// The lobby scene is loaded additively; its controller is looked up by name in UpdateLobby
    /// once it appears.
    /// </summary>
    void InitLobby()
    {
        Application.LoadLevelAdditive("Lobby");

        // Lobby music starts only when no BGM is playing already.
        if (!SoundManager.GetInstance().isPlayingBgm)
        {
            SoundManager.GetInstance().PlayBgm(SoundTbl.BGM.LOBBY);
        }
    }

    /// <summary>
    /// Polls each frame for the LobbyMain object, then hands control to the lobby controller and
    /// destroys it when it asks to battle or to leave.
    /// </summary>
    void UpdateLobby()
    {
        if (m_lobbyController == null)
        {
            GameObject go = GameObject.Find("LobbyMain");
            if (go != null)
            {
                m_lobbyController = go.GetSafeComponent<LobbyController>();
                m_lobbyController.SetBegin();
                m_goCurtain.SetActive(false);
            }
        }
        else
        {
            if (m_lobbyController.isBattle)
            {
                m_lobbyController.SetDestroy();
                m_lobbyController = null;

                m_step = STEP.CHARA_SEL;
            }
            else if (m_lobbyController.isEnd)
            {
                m_lobbyController.SetDestroy();
                m_lobbyController = null;
                
                m_step = STEP.END;
            }
        }
    }

    /// <summary>
    /// In network mode it clears the last-sent selection and opens a cancellable window that waits
    /// for the opponent.
    /// </summary>
    void InitCharaSel()
    {
        Application.LoadLevelAdditive("CharaSelect");

        if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK)
        {
            m_charaSelActorTypeMyself = ActorSpec.TYPE.NO;
            m_isCharaSelActorDecideMyself = false;
            CmnWindow.GetInstance().Open(CmnWindow.MODE.CANCEL,
                                    CmnWindow.TYPE.NETWORK_WAITING_FOR_ENEMY,
                                    string.Empty,
                                    string.Empty);
        }

        SoundManager.GetInstance().PlayBgm(SoundTbl.BGM.CHARA_SEL);
    }

    /// <summary>
    /// Network mode first handles the waiting window, disconnects and selection updates to the
    /// peer; then the shared part finds the character select controller and leaves when it ends.
    /// </summary>
    void UpdateCharaSel()
    {
        if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK)
        {
            // Once the peer is ready the waiting window is closed; this runs every frame while
            // ready.
            if (m_photonController.isReady)
            {
            	CmnWindow.GetInstance().Close();
            }
            else
            {
                // The window closing before the peer is ready means the player cancelled, so the
                // battle scene is reloaded.
                if (!CmnWindow.GetInstance().isOpen)
                {
                    m_step = STEP.NEXT_BATTLE;
                }
            }

            CheckDisconnect();

            // Changes to the local pick or decision go to the peer only while selection is still
            // running.
            if (m_charaSelController != null && m_photonController.isReady && !m_charaSelController.isEnd)
            {
                if (CmnConfig.GetInstance().actorTypeMyself != m_charaSelActorTypeMyself ||
                    CmnConfig.GetInstance().isActorDecideMyself != m_isCharaSelActorDecideMyself)
                {
                    SendCharaSelInfo();
                }
            }
        }

        if (m_charaSelController == null)
        {
            GameObject go = GameObject.Find("CharaSelMain");
            if (go != null)
            {
                m_charaSelController = go.GetSafeComponent<CharaSelController>();
                m_goCurtain.SetActive(false);
            }
        }
        else
        {
            if (m_charaSelController.isEnd)
            {
                // Backing out returns to the menu only offline; in network mode a return still
                // sends the selection and carries on.
                if (m_charaSelController.isReturn && CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK)
                {
                    m_step = STEP.END;
                }
                else
                {
                    SendCharaSelInfo();

                    // Same battle-number rule as INIT: VERSUS unless this is the last tournament
                    // battle.
                    if (CmnConfig.GetInstance().battleRecord.tournamentBattleNum < (CmnConfig.TOURNAMENT_BATTLE_MAX - 1))
                    {
                        m_step = STEP.VERSUS;
                    }
                    else
                    {
                        m_step = STEP.WARNING;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Fills in a random actor for an undecided slot once the player has decided, records what was
    /// sent, then sends it to the peer.
    /// </summary>
    void SendCharaSelInfo()
    {
        if (CmnConfig.GetInstance().isActorDecideMyself)
        {
            // A decision with no actor chosen gets a random type from 1 to 8.
            if (CmnConfig.GetInstance().actorTypeMyself == ActorSpec.TYPE.NO)
            {
                CmnConfig.GetInstance().actorTypeMyself = (ActorSpec.TYPE)UnityEngine.Random.Range(1, 9);
            }
            // Offline, the enemy type is filled in here as well; in network mode it is left unset.
            if (CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK)
            {
                if (CmnConfig.GetInstance().actorTypeEnemy == ActorSpec.TYPE.NO)
                {
                    CmnConfig.GetInstance().actorTypeEnemy = (ActorSpec.TYPE)UnityEngine.Random.Range(1, 9);
                }
            }
        }
        
        m_charaSelActorTypeMyself = CmnConfig.GetInstance().actorTypeMyself;
        m_isCharaSelActorDecideMyself = CmnConfig.GetInstance().isActorDecideMyself;

        m_photonController.SendCharaSelInfo(m_charaSelActorTypeMyself, m_isCharaSelActorDecideMyself);
    }

    /// <summary>
    /// The scene is loaded and SetReady is run before the music stops, so the stage load is already
    /// under way while the versus screen opens.
    /// </summary>
    void InitVersus()
    {
        Application.LoadLevelAdditive("Versus");
        SetReady();
        SoundManager.GetInstance().StopBgm();
    }

    /// <summary>
    /// Polls for VersusMain, keeps the screen from closing until the stage has loaded, then goes to
    /// WAIT_ENEMY when the screen ends.
    /// </summary>
    void UpdateVersus()
    {
        if (m_vsController == null)
        {
            GameObject go = GameObject.Find("VersusMain");
            if (go != null)
            {
                m_vsController = go.GetSafeComponent<VersusController>();
                m_vsController.canClose = false;
            }
        }
        else
        {
            // The character select scene is destroyed only once the versus screen covers it.
            if (m_vsController.isOpen)
            {
                if (m_charaSelController != null)
                {
                    m_charaSelController.SetDestroy();
                    m_charaSelController = null;
                }
            }
            // Runs once, when the stage is done and the screen is open; clearing m_stageAo stops a
            // repeat.
            if (m_stageAo != null)
            {
                if (m_stageAo.isDone && m_vsController.isOpen)
                {
                    m_vsController.canClose = true;
                    m_stageAo = null;
                    m_goCurtain.SetActive(false);
                    // The reflection probe is rendered only after the stage scene is loaded, so it
                    // captures the stage.
                    m_stageRp.RenderProbe();
                    // The arena object is found by name; if it is missing, the shield flag is not
                    // applied.
                    if (m_stageIsShielded)
                    {
                        GameObject go = GameObject.Find("arena");
                        if (go != null)
                        {
                            m_stageController = go.GetComponent<StageController>();
                            m_stageController.isShielded = true;
                        }
                    }
                }
            }
            if (m_vsController.isEnd)
            {
                m_vsController.SetDestroy();
                m_vsController = null;

                m_step = STEP.WAIT_ENEMY;
            }
        }
    }

    /// <summary>
    /// Same flow as InitVersus, using the Warning scene that the last tournament battle shows.
    /// </summary>
    void InitWarning()
    {
        Application.LoadLevelAdditive("Warning");
        SetReady();
        SoundManager.GetInstance().StopBgm();
    }

    /// <summary>
    /// Same logic as UpdateVersus, driven by the warning screen's controller.
    /// </summary>
    void UpdateWarning()
    {
        if (m_warningController == null)
        {
            GameObject go = GameObject.Find("WarningMain");
            if (go != null)
            {
                m_warningController = go.GetSafeComponent<WarningController>();
                m_warningController.canClose = false;
            }
        }
        else
        {
            if (m_warningController.isOpen)
            {
                if (m_charaSelController != null)
                {
                    m_charaSelController.SetDestroy();
                    m_charaSelController = null;
                }
            }
            if (m_stageAo != null)
            {
                if (m_stageAo.isDone && m_warningController.isOpen)
                {
                    m_warningController.canClose = true;
                    m_stageAo = null;
                    m_goCurtain.SetActive(false);
                    m_stageRp.RenderProbe();
                    if (m_stageIsShielded)
                    {
                        GameObject go = GameObject.Find("arena");
                        if (go != null)
                        {
                            m_stageController = go.GetComponent<StageController>();
                            m_stageController.isShielded = true;
                        }
                    }
                }
            }
            if (m_warningController.isEnd)
            {
                m_warningController.SetDestroy();
                m_warningController = null;

                m_step = STEP.WAIT_ENEMY;
            }
        }
    }

    /// <summary>
    /// Counts down the round, handles offline pause, sets the step for the round end, and in debug
    /// builds switches camera modes by number keys.
    /// </summary>
    void UpdateBattle()
    {
        m_remainTime -= GetDeltaTime();
        // The timer is clamped so it never goes below zero on the HUD or in the records.
        if (m_remainTime < 0)
        {
            m_remainTime = 0;
        }
        // The HUD shows whole seconds by truncation: 59.7 s shows as 59.
        m_frontend.remainTime = (int)m_remainTime;

        // Pause is offered only offline, where stopping the clock affects nobody else.
        if (CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK &&
            CmnInput.GetButtonDown(CmnInput.BUTTON.PAUSE)
            )
        {
            m_step = STEP.PAUSE;
        }

        // The round ends when any player is dead or time runs out; this check runs after the pause
        // check, so a round end on the same frame replaces PAUSE.
        bool isRoundEnd = false;
        for (int i = 0; i < m_playerList.Count; i++)
        {
            if (m_playerList[i].isDead)
            {
                isRoundEnd = true;
            }
        }
        if (m_remainTime <= 0)
        {
            isRoundEnd = true;
        }
        // Network play passes through WAIT_RESULT, a 0.5 s wait, while offline play goes straight
        // to the round result.
        if (isRoundEnd)
        {
            if (CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK)
            {
                m_step = STEP.WAIT_RESULT;
            }
            else
            {
                m_step = STEP.ROUND_RESULT;
            }
        }

        // Debug builds only: keys 1 to 9, top row or keypad, set the camera mode.
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
            {
                m_camera.mode = BattleCamera.MODE.BATTLE;
            }
            if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
            {
                m_camera.mode = BattleCamera.MODE.RESULT;
            }
            if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_MIN;
            }
            if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_FRONT2;
            }
            if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_SIDE1;
            }
            if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_SIDE2;
            }
            if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_REAR;
            }
            if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_UP;
            }
            if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
            {
                m_camera.mode = BattleCamera.MODE.REPLAY_WORLD;
            }
        }
    }

    /// <summary>
    /// Runs one frame for each player, then plays and records the replay, then clears each player's
    /// input.
    /// </summary>
    void UpdatePlayers()
    {
        bool isDestroy = false;
        for (int i = 0; i < m_playerList.Count; i++)
        {
            // Replay data is handed to each player before Exec so replay-driven input is in place
            // for this frame.
            m_playerList[i].SetReplay(m_replay.GetReplayPlayer(i));
            if (m_playerList[i] != null && m_playerList[i].gameObject != null)
            {
                m_playerList[i].Exec();
            }
            else
            {
                isDestroy = true;
            }
        }
        // If any player object is gone, the replay is neither played nor recorded this frame.
        if (!isDestroy)
        {
            m_replay.Play(m_playerList);
            m_replay.Record(m_remainTime, m_playerList);
        }
        // Input is cleared only after Exec and the replay record have used it.
        for (int i = 0; i < m_playerList.Count; i++)
        {
            if (m_playerList[i] != null && m_playerList[i].gameObject != null)
            {
                m_playerList[i].ResetInput();
            }
        }
    }

    /// <summary>
    /// Decides the round by comparing shield rates, updates the records, wins, HUD and voice, and
    /// switches the camera to the result view.
    /// </summary>
    void SetRoundResult()
    {
        // The best-time and lowest-shield records change only when the enemy's shield reached zero
        // or below this round.
        if (m_playerList[m_enemyNum].shieldRate <= 0)
        {
            CmnConfig.BattleRecord battleRecord = CmnConfig.GetInstance().battleRecord;
            if (battleRecord.shieldMin > m_playerList[m_myselfNum].shieldRate)
            {
                battleRecord.shieldMin = m_playerList[m_myselfNum].shieldRate;
            }
            if (battleRecord.timeMin > m_remainTime)
            {
                battleRecord.timeMin = m_remainTime;
            }
            if (battleRecord.timeMax < m_remainTime)
            {
                battleRecord.timeMax = m_remainTime;
            }
        }
        
        // isEmpty marks the player's own death; isTimeUp marks the clock reaching zero.
        m_seqResult.isEmpty = m_playerList[m_myselfNum].isDead;
        m_seqResult.isTimeUp = (m_remainTime <= 0);

        // Higher shield wins whether by knockout or time-up; equal shields give a draw, for
        // example 0.4 against 0.4.
        if (m_playerList[m_myselfNum].shieldRate > m_playerList[m_enemyNum].shieldRate)
        {
            m_seqResult.result = BattleSeqResult.RESULT.WIN;
        }
        else if (m_playerList[m_myselfNum].shieldRate < m_playerList[m_enemyNum].shieldRate)
        {
            m_seqResult.result = BattleSeqResult.RESULT.LOSE;
        }
        else
        {
            m_seqResult.result = BattleSeqResult.RESULT.DRAW;
        }
        
        m_seqResult.gameObject.SetActive(true);

        // The winner gets one winNum and the loser is put to sleep; a draw sleeps both and adds no
        // wins.
        switch (m_seqResult.result)
        {
        case BattleSeqResult.RESULT.WIN:
            m_playerList[m_myselfNum].SetWin();
            m_playerList[m_enemyNum].SetSleep();
            
            m_playerList[m_myselfNum].winNum++;

            SoundManager.GetInstance().PlayVoice(m_playerList[m_myselfNum].actorType, SoundTbl.VOICE_TYPE.WIN, 0);
            break;
        case BattleSeqResult.RESULT.LOSE:
            m_playerList[m_myselfNum].SetSleep();
            m_playerList[m_enemyNum].SetWin();
            
            m_playerList[m_enemyNum].winNum++;

            SoundManager.GetInstance().PlayVoice(m_playerList[m_myselfNum].actorType, SoundTbl.VOICE_TYPE.LOSE, 0);
            break;
        default:
            m_playerList[m_myselfNum].SetSleep();
            m_playerList[m_enemyNum].SetSleep();
            
            SoundManager.GetInstance().PlayVoice(m_playerList[m_myselfNum].actorType, SoundTbl.VOICE_TYPE.DRAW, 0);
            break;
        }

        // The HUD win count uses the updated winNum, shown against the same wins-needed formula.
        m_frontend.result = m_seqResult.result;
        m_frontend.SetWinNum(m_playerList[m_myselfNum].winNum,
                                m_playerList[m_enemyNum].winNum,
                                CmnConfig.GetInstance().battleRoundMax / 2 + 1);
        m_camera.mode = BattleCamera.MODE.RESULT;
    }

    /// <summary>
    /// Turns the round wins into a match result, updates player and tournament records, stores the
    /// figures later screens use, and saves the replay.
    /// </summary>
    void SetTotalResult()
    {
        CmnConfig config = CmnConfig.GetInstance();
        CmnConfig.BattleRecord battleRecord = CmnConfig.GetInstance().battleRecord;

        // A win needs strictly more round wins; in this method equal counts are handled as a loss.
        battleRecord.isWin = (m_playerList[m_myselfNum].winNum > m_playerList[m_enemyNum].winNum);
        if (battleRecord.isWin)
        {
            config.playerSetting.nbWin++;
        }
        config.playerSetting.nbBattle++;
        if (config.battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT)
        {
            if (battleRecord.isWin)
            {
                ++battleRecord.tournamentBattleNum;
            }
            // A lost tournament makes INIT skip character select on the next load, going to VERSUS
            // or WARNING instead.
            if (m_playerList[m_myselfNum].winNum < m_playerList[m_enemyNum].winNum)
            {
                battleRecord.isTournamentLose = true;
            }
            // A perfect run is cleared once the enemy has won any round in any tournament battle.
            if (m_playerList[m_enemyNum].winNum > 0)
            {
                battleRecord.isTournamentPerfect = false;
            }
        }
        // Network stats keep a streak: a win adds to nbWinNetCont and a loss resets it to zero.
        if (config.battleMode == CmnConfig.BATTLE_MODE.NETWORK)
        {
            if (battleRecord.isWin)
            {
                config.playerSetting.nbWinNet++;
                config.playerSetting.nbWinNetCont++;
            }
            else
            {
                config.playerSetting.nbWinNetCont = 0;
            }
            config.playerSetting.nbBattleNet++;
        }

        // Match result shown: equal win counts show as LOSE.
        if (m_playerList[m_myselfNum].winNum > m_playerList[m_enemyNum].winNum)
        {
            m_seqTotalResult.result = BattleSeqTotalResult.RESULT.WIN;
        }
        else
        {
            m_seqTotalResult.result = BattleSeqTotalResult.RESULT.LOSE;
        }

        m_seqTotalResult.gameObject.SetActive(true);

        // nbBattle counts only decided rounds, so draws are left out: a 2–1 match with one draw
        // gives 3.
        CmnConfig.GetInstance().battleResultNbWin = m_playerList[m_myselfNum].winNum;
        CmnConfig.GetInstance().battleResultNbBattle = m_playerList[m_myselfNum].winNum + m_playerList[m_enemyNum].winNum;

        // The replay is saved before the result sequence finishes.
        m_replay.Save();
    }

    /// <summary>
    /// Shows the pause sequence, sets the global pause flag and pauses the music; PAUSE's per-frame
    /// logic undoes these.
    /// </summary>
    void SetPause()
    {
        m_seqPause.gameObject.SetActive(true);
        CmnConfig.GetInstance().isPause = true;
        SoundManager.GetInstance().PauseBgm(true);
    }

    /// <summary>
    /// Works out the experience gain from the match result and stores it in the settings;
    /// CmnConfig.Save runs later, on the scene switch.
    /// </summary>
    void SetExp()
    {
        bool isWin = (m_seqTotalResult.result == BattleSeqTotalResult.RESULT.WIN);

        int addExp = CmnConfig.GetInstance().GetGettingExp(isWin);

        m_seqExp.nowExp = CmnConfig.GetInstance().playerSetting.exp;
        m_seqExp.afterExp = CmnConfig.GetInstance().playerSetting.exp + addExp;

        // The sequence gets the before and after values, so the settings can be updated right away
        // while the animation runs from nowExp to afterExp.
        CmnConfig.GetInstance().playerSetting.exp += addExp;

        m_seqExp.gameObject.SetActive(true);
    }

    void SetTrophy()
    {
        m_seqTrophy.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same setup as SetPause, using the continue sequence that CONTINUE's per-frame logic waits
    /// on.
    /// </summary>
    void SetContinue()
    {
        m_seqContinue.gameObject.SetActive(true);
        CmnConfig.GetInstance().isPause = true;
        SoundManager.GetInstance().PauseBgm(true);
    }

    /// <summary>
    /// Creates CmnConfig.PLAYER_MAX actors from the base prefab with userIds counting up from 1 and
    /// sets their input types by mode; the local list is not kept, because SetPlayerList finds the
    /// actors again by tag.
    /// </summary>
    void SetOfflineBattle()
    {
        List<ActorController> playerList = new List<ActorController>();
        for (int i = 0; i < CmnConfig.PLAYER_MAX; i++)
        {
            GameObject goBasePrefab = (GameObject)Resources.Load("Prefabs/Actors/ActorBasePrefab");
            GameObject goBase = Instantiate(goBasePrefab) as GameObject;
            ActorController actor =  goBase.GetSafeComponent<ActorController>();
            actor.userId = i + 1;
            playerList.Add(actor);
        }
        // Indexes 0 and 1 are set directly, so at least two actors must be created.
        playerList[0].inputType = ActorInput.TYPE.USER;
        switch (CmnConfig.GetInstance().battleMode)
        {
        case CmnConfig.BATTLE_MODE.PRACTICE:
        case CmnConfig.BATTLE_MODE.TOURNAMENT:
            // The debug menu flags can make the first player AI-driven and the second driven by
            // debug input.
            if (m_debugMenu.isDemo)
            {
                playerList[0].inputType = ActorInput.TYPE.AI;
            }
            else
            {
                playerList[0].inputType = ActorInput.TYPE.USER;
            }
            if (m_debugMenu.isMock)
            {
                playerList[1].inputType = ActorInput.TYPE.DEBUG;
            }
            else
            {
                playerList[1].inputType = ActorInput.TYPE.AI;
            }
            break;
        case CmnConfig.BATTLE_MODE.DEMO:
            playerList[0].inputType = ActorInput.TYPE.AI;
            playerList[1].inputType = ActorInput.TYPE.AI;
            break;
        case CmnConfig.BATTLE_MODE.REPLAY:
            playerList[0].inputType = ActorInput.TYPE.REPLAY;
            playerList[1].inputType = ActorInput.TYPE.REPLAY;
            break;
        case CmnConfig.BATTLE_MODE.NETWORK:
            break;
        }
    }

    /// <summary>
    /// Finds the Player-tagged actors, orders them, decides which one is the local player, links
    /// the two as enemies, applies actor types, and passes both to the camera, HUD, compass and
    /// lock-on indicator.
    /// </summary>
    void SetPlayerList()
    {
        m_playerList = new List<ActorController>();

        // The Assert reports a wrong count, but the method carries on with what it found.
        GameObject[] goPlayer = GameObject.FindGameObjectsWithTag("Player");
        Assert(goPlayer.Length == CmnConfig.PLAYER_MAX, "Player num error. [" + goPlayer.Length + "]");
        foreach (GameObject go in goPlayer)
        {
            ActorController actor =  go.GetSafeComponent<ActorController>();
            m_playerList.Add(actor);
        }
        // Sorting by userId makes the index order the same whatever order FindGameObjectsWithTag
        // returns.
        m_playerList.Sort((a, b) => a.userId - b.userId);

        // Index 1 is the local player only if it has USER input; otherwise index 0 is. Offline,
        // index 0 is USER or AI, so the local player is 0.
        m_myselfNum = 1;
        m_enemyNum = 0;
        if (m_playerList[1].inputType != ActorInput.TYPE.USER)
        {
            m_myselfNum = 0;
            m_enemyNum = 1;
        }

        // Each actor gets the other as its enemy, which assumes exactly two players.
        m_playerList[0].enemyController = m_playerList[1];
        m_playerList[1].enemyController = m_playerList[0];
        m_playerList[0].enemyState = m_playerList[1].transform.GetSafeComponent<ActorState>();
        m_playerList[1].enemyState = m_playerList[0].transform.GetSafeComponent<ActorState>();

        m_playerList[m_myselfNum].SetReady(CmnConfig.GetInstance().actorTypeMyself);
        m_playerList[m_enemyNum].SetReady(CmnConfig.GetInstance().actorTypeEnemy);

        // The local actor's closedLength is shared by the camera, compass and lock-on indicator,
        // so all three use one distance.
        float closedLength = CmnSpec.GetInstance().GetActorSpec(m_playerList[m_myselfNum].actorType).closedLength;

        m_camera.goEnemy = m_playerList[m_enemyNum].gameObject;
        m_camera.goMyself = m_playerList[m_myselfNum].gameObject;
        m_camera.closedLength = closedLength;

        m_frontend.myselfState = m_playerList[m_myselfNum].transform.GetSafeComponent<ActorState>();
        m_frontend.enemyState = m_playerList[m_enemyNum].transform.GetSafeComponent<ActorState>();

        m_compass.trMyself = m_playerList[m_myselfNum].transform;
        m_compass.trEnemy = m_playerList[m_enemyNum].transform;
        m_compass.closedLength = closedLength;

        m_indLockOn.trMyself = m_playerList[m_myselfNum].transform;
        m_indLockOn.trEnemy = m_playerList[m_enemyNum].transform;
        m_indLockOn.closedLength = closedLength;
    }

    /// <summary>
    /// Puts the players back at fixed start points facing each other and resets the HUD; it runs at
    /// the start and before each round.
    /// </summary>
    void SetBattleSetting()
    {
        // Index 0 starts at z = 10 turned 180°, index 1 at z = -10 turned 0°, so they face each
        // other 20 units apart.
        m_playerList[0].beginPosition = new Vector3 (0 , 0.5f , 10);
        m_playerList[0].beginRotation = new Vector3 (0 , 180 , 0);
        m_playerList[1].beginPosition = new Vector3 (0 , 0.5f , -10);
        m_playerList[1].beginRotation = new Vector3 (0 , 0 , 0);
        
        m_playerList[0].transform.localPosition = m_playerList[0].beginPosition;
        m_playerList[0].transform.localEulerAngles = m_playerList[0].beginRotation;
        m_playerList[1].transform.localPosition = m_playerList[1].beginPosition;
        m_playerList[1].transform.localEulerAngles = m_playerList[1].beginRotation;
    
        // The HUD is reset after placement, before the round number and win counts are set in
        // WAIT_ENEMY entry.
        m_frontend.Reset();
    }
    
    /// <summary>
    /// Only network mode checks; both flags are read every call.
    /// </summary>
    void CheckDisconnect()
    {
        if (CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK)
        {
            return;
        }
        
        if (m_photonController.isOwnDisconnected)
        {
            m_step = STEP.DISCONNECT;
        }
        // Checked after the own-disconnect flag, so if both are set RIVAL_DISCONNECT wins.
        if (m_photonController.isRivalDisconnected)
        {
            m_step = STEP.RIVAL_DISCONNECT;
        }
    }
    
    /// <summary>
    /// Chooses the battle BGM, stores it in battleRecord.bgmNum so it can be recorded, and plays
    /// it.
    /// </summary>
    void PlayBattleBgm()
    {
        switch (CmnConfig.GetInstance().battleMode)
        {
        case CmnConfig.BATTLE_MODE.TOURNAMENT:
            // TOURNAMENT and the default case both take the BGM from the enemy actor type's entry
            // in SoundTbl.CHARA_TBL.
            CmnConfig.GetInstance().battleRecord.bgmNum = SoundTbl.CHARA_TBL[(int)m_playerList[m_enemyNum].actorType].bgm;
            break;
        case CmnConfig.BATTLE_MODE.REPLAY:
            CmnConfig.GetInstance().battleRecord.bgmNum = (SoundTbl.BGM)m_replay.GetPlayHead().bgmNum;
            break;
        default:
            CmnConfig.GetInstance().battleRecord.bgmNum = SoundTbl.CHARA_TBL[(int)m_playerList[m_enemyNum].actorType].bgm;
            break;
        }
        SoundManager.GetInstance().PlayBgm(CmnConfig.GetInstance().battleRecord.bgmNum);
    }

    /// <summary>
    /// Chooses the stage index by mode, starts loading its scene additively and keeps the shield
    /// flag; UpdateVersus or UpdateWarning finishes the setup when the load is done.
    /// </summary>
    void SetStage()
    {
        switch (CmnConfig.GetInstance().battleMode)
        {
        case CmnConfig.BATTLE_MODE.TOURNAMENT:
            // In a tournament, the stage index is the battle number, so battle 0 uses stage 0,
            // battle 1 uses stage 1, and so on.
            CmnConfig.GetInstance().battleRecord.stageNum = CmnConfig.GetInstance().battleRecord.tournamentBattleNum;
            break;
        case CmnConfig.BATTLE_MODE.REPLAY:
            CmnConfig.GetInstance().battleRecord.stageNum = m_replay.GetPlayHead().stageNum;
            break;
        default:
            // The int Range excludes the upper bound, so any index of stageTbl can come up.
            CmnConfig.GetInstance().battleRecord.stageNum = UnityEngine.Random.Range(0, BattleTbl.stageTbl.Length);
            break;
        }
        BattleTbl.Stage stage = BattleTbl.stageTbl[CmnConfig.GetInstance().battleRecord.stageNum];
        // The handle is kept in m_stageAo so the versus and warning screens can check when loading
        // is done.
        m_stageAo = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(stage.scene, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        m_stageIsShielded = stage.isShielded;
    }
}
