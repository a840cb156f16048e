/*
 * Runs the character select screen as a per-frame step machine: the player moves a cursor over a
 * nine-entry table, confirms a fighter, and then, depending on battle mode, picks the opponent
 * too, waits for the opponent's pick, or finishes at once. Picks go into the shared CmnConfig
 * instance as actor types and decided flags. isEnd and isReturn tell callers when selection ended
 * and whether it ended by backing out. CharaSelCursor items switch between normal and rival
 * highlighting. In network mode, the rival panel copies the opponent type held in CmnConfig every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------
// キャラ選択用
//----------------------------------------
public class CharaSelController : CmnBase
{
    //======================================
    // 定数(const)
    //======================================
    // 終了用ステップ
    private enum STEP
    {
        // 待機の後にタッチ
        WAIT_AB,

        // 自分キャラ選択
        MYSELF,

        // 相手キャラ選択
        RIVAL,

        // 相手のキャラを決めて終了
        WAIT_RIVAL_DECIDE,

        // 戻るか選択
        SEL_RETURN,

        // 閉じる
        CLOSE,

        // 終了
        END,

        MAX,
    }

    /// <summary>
    /// Prefix of the portrait texture names; Awake appends each table entry's name and loads the
    /// result from Textures/CharaSel.
    /// </summary>
    private static readonly string CHARA_TEX_HEAD         = "CharaCharaSel";
    /// <summary>
    /// Prefixes for the rival face and name sprites; SetRival appends the entry name, e.g.
    /// CharaSelRivalFaceRandom for the last entry.
    /// </summary>
    private static readonly string RIVAL_FACE_SPR_HEAD    = "CharaSelRivalFace";
    private static readonly string RIVAL_NAME_SPR_HEAD    = "CharaSelNameChara";

    /// <summary>
    /// Stick deflection on either sign that counts as a press; with 0.3, a reading of 0.25 is
    /// ignored.
    /// </summary>
    private static readonly float AXIS_ON_VALUE           = 0.3f;
    /// <summary>
    /// Lock-out in seconds after each cursor move, so a held direction steps the cursor about five
    /// times a second instead of every frame.
    /// </summary>
    private static readonly float KEYREPEAT_TIME          = 0.2f;
    /// <summary>
    /// Seconds spent in the CLOSE step before END.
    /// </summary>
    private static readonly float CLOSE_TIME              = 0.5f;

    /// <summary>
    /// Index the cursor starts on, and returns to when rival selection begins.
    /// </summary>
    private static readonly int CURSOR_DEF                = 0;        // カーソルデフォルト

    private static readonly Vector3 MENU_POS_DEF          = Vector3.zero;
    /// <summary>
    /// Selector position used in tournament mode, where the rival frame is hidden; it sits 50 units
    /// higher on y than the default.
    /// </summary>
    private static readonly Vector3 MENU_POS_TOURNAMENT   = new Vector3( 0.0f, 50.0f, 0.0f );

    //======================================
    // 変数(SerializeField)
    //======================================
    [SerializeField]
    public GameObject m_goRoot;
    [SerializeField]
    public GameObject m_goRivalFrame;  // 相手フレーム
    [SerializeField]
    public UISprite m_rivalFace;       // 相手の顔
    [SerializeField]
    public GameObject m_goRivalDecide; // 相手の
    [SerializeField]
    public UISprite m_rivalName;
    [SerializeField]
    public Transform m_trSelecter;     // セレクター
    [SerializeField]
    public GameObject m_goPlayerDecide;// 選んだ時枠
    /// <summary>
    /// Indexed in parallel with CURSOR_TBL, so it needs at least as many items as the table has
    /// entries.
    /// </summary>
    [SerializeField]
    public List<CharaSelCursor> m_cursorList; // カーソルリスト
    [SerializeField]
    public UITexture m_bgTex;
    /// <summary>
    /// Also parallel to CURSOR_TBL, with one portrait per entry.
    /// </summary>
    [SerializeField]
    public List<Tex> m_charaTexList;  // キャラのテクスチャ
    [System.Serializable]
    public class Tex
    {
        public UITexture tex;
    }

    //======================================
    // 変数(private)
    //======================================
    private int   m_cursor         = CURSOR_DEF;
    /// <summary>
    /// Index highlighted on the last refresh, or -1 when nothing is. A difference from m_cursor
    /// triggers the highlight, portrait and sound updates, and -1 forces a refresh.
    /// </summary>
    private int   m_cursorHis      = -1;
    /// <summary>
    /// Index confirmed as the player's own fighter, -1 until the first confirm; used to swap
    /// portraits when backing out of rival selection.
    /// </summary>
    private int   m_cursorMyself   = -1;
    /// <summary>
    /// Last opponent index copied in network mode; starting at -1 makes the first copy play the
    /// select sound.
    /// </summary>
    private int   m_cursorNet      = -1;

    /// <summary>
    /// Counts down only while positive; moves are read only once it has reached zero or below.
    /// </summary>
    private float m_cursorTime     = 0;        // カーソルを動かせる残り時間
    /// <summary>
    /// Counts down only in the CLOSE step.
    /// </summary>
    private float m_closeTime      = CLOSE_TIME;

    private STEP  m_step           = STEP.WAIT_AB;
    /// <summary>
    /// Set true only when the player accepts the return-to-menu dialog.
    /// </summary>
    private bool  m_isReturn       = false;

    /// <summary>
    /// One navigation entry: the indices reached by right, left and vertical input, the actor type
    /// it stands for, and the name used to build texture and sprite names.
    /// </summary>
    private class Cursor
    {
        public int             right;
        public int             left;
        public int             vertical;
        public ActorSpec.TYPE  type;
        public string          name;
        public Cursor( int _right, int _left, int _vertical, ActorSpec.TYPE _type, string _name )
        {
            right    = _right;
            left     = _left;
            vertical = _vertical;
            type     = _type;
            name     = _name;
        }
    }
    /// <summary>
    /// Navigation table indexed by cursor position. Vertical input pairs entries 0-1, 2-3, 4-5 and
    /// 6-7, and maps the last entry to itself. Going right cycles 0-6-4-2 and 1-8-7-5-3, left is
    /// the exact inverse, and vertical input moves between the two loops. The last entry carries
    /// TYPE.NO, which VersusController replaces with a random pick when it is the player's own
    /// type.
    /// </summary>
    private Cursor[] CURSOR_TBL = new Cursor[]
    {
        //                    right  left   vertical  type                          name
        new Cursor(   6,   2,    1,   ActorSpec.TYPE.BYAKUSHIKI,  "Ichika"    ),
        new Cursor(   8,   3,    0,   ActorSpec.TYPE.AKATSUBAKI,  "Houki"     ),
        new Cursor(   0,   4,    3,   ActorSpec.TYPE.BLUE_TEARS,  "Cecilia"   ),
        new Cursor(   1,   5,    2,   ActorSpec.TYPE.SHENLONG,    "Lingyin"   ),
        new Cursor(   2,   6,    5,   ActorSpec.TYPE.REVIVE,      "Charlotte" ),
        new Cursor(   3,   7,    4,   ActorSpec.TYPE.REGEN,       "Laura"     ),
        new Cursor(   4,   0,    7,   ActorSpec.TYPE.M_LADY,      "Tatenashi" ),
        new Cursor(   5,   8,    6,   ActorSpec.TYPE.UCHIGANE,    "Kanzashi"  ),
        new Cursor(   7,   1,    8,   ActorSpec.TYPE.NO,          "Random"    ),
   };

    //======================================
    // プロパティ(property)
    //======================================
    /// 相手の名前
    public string rival{ set{ SetRival( value ); } }
    /// 相手が決まったか
    public bool rivalDecide{ set{ m_goRivalDecide.SetActive( value ); } }

    /// 終了フラグ
    public bool isEnd
    {
        get
        {
            return ( m_step == STEP.END );
        }
    }

    /// 戻るか
    public bool isReturn
    {
        get
        {
            return m_isReturn;
        }
    }


    //----------------------------------------
    // 起動時に１回呼ばれる
    //----------------------------------------
    void Awake()
    {
        // The screen stays hidden until the first unblocked Update, where WAIT_AB calls SetBegin.
        m_goRoot.SetActive( false );
        // Loads one portrait per table entry into the matching UITexture; the as-cast leaves the
        // texture null if the resource is missing or isn't a Texture.
        for( int i = 0; i < CURSOR_TBL.Length; i++ )
        {
            if( CURSOR_TBL[ i ].name.Length > 0 )
            {
                m_charaTexList[ i ].tex.mainTexture = Resources.Load( "Textures/CharaSel/" + CHARA_TEX_HEAD + CURSOR_TBL[ i ].name ) as Texture;
            }
        }


        // Portraits start hidden; the MYSELF step shows each one when the cursor reaches it.
        for( int i = 0; i < CURSOR_TBL.Length; i++ )
        {
            m_charaTexList[ i ].tex.gameObject.SetActive( false );
        }

        // Tournament mode shows no rival frame and uses the raised selector position; other modes
        // show the frame with the selector at its default position.
        if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT )
        {
            m_goRivalFrame.SetActive( false );
            m_trSelecter.localPosition = MENU_POS_TOURNAMENT;
        }
        else
        {
            m_goRivalFrame.SetActive( true );
            m_trSelecter.localPosition = MENU_POS_DEF;
        }

        // The player-decided frame appears only after the first confirm.
        m_goPlayerDecide.SetActive( false );

        // Clears decision flags left from any earlier selection; WAIT_RIVAL_DECIDE reads
        // isActorDecideEnemy, so a leftover true would end the screen as soon as the player
        // confirms.
        CmnConfig.GetInstance().isActorDecideMyself = false;
        CmnConfig.GetInstance().isActorDecideEnemy  = false;
    }


    //----------------------------------------
    // 毎フレーム呼ばれる[ UPDATE ]
    //----------------------------------------
    void Update()
    {
        // While the shared dialog is open, step handling pauses, and so does network copying;
        // SEL_RETURN depends on this so that it acts only after the dialog has closed.
        if( CmnWindow.GetInstance().isOpen )
        {
            return;
        }

        switch( m_step )
        {
// =============================================================================================
        // Ａボタン待機
        case STEP.WAIT_AB:
            // No button is awaited here: the first processed frame shows the screen and moves
            // straight on to own-fighter selection.
            m_step     = STEP.MYSELF;
            m_isReturn = false;
            SetBegin();
            break;

// =============================================================================================
        // キャラクター選択
        case STEP.MYSELF: 
        // Both selection steps share navigation and confirm handling; m_step decides whether the
        // portrait or the rival panel follows the cursor.
        case STEP.RIVAL:
            // Input is read only after the repeat lock has run out; otherwise the lock counts down
            // in the else branch.
            if( m_cursorTime <= 0 )
            {
                // Vertical input is applied before horizontal, and horizontal then moves from the
                // new index, so a diagonal combines both: from 0, up-right goes vertically to 1
                // and then right to 8.
                if( Mathf.Abs( Input.GetAxis( "Vertical" ) ) > AXIS_ON_VALUE )
                {
                    m_cursor = CURSOR_TBL[ m_cursor ].vertical;
                }

                if( Input.GetAxis( "Horizontal" ) > AXIS_ON_VALUE )
                {
                    m_cursor = CURSOR_TBL[ m_cursor ].right;
                }

                if( Input.GetAxis( "Horizontal" ) < -AXIS_ON_VALUE )
                {
                    m_cursor = CURSOR_TBL[ m_cursor ].left;
                }

                // The refresh runs only when the index changed; with m_cursorHis at -1 it also
                // runs on the first frame of a step, to show the starting highlight.
                if( m_cursor != m_cursorHis )
                {
                    // -1 means nothing was highlighted, so there is nothing to switch off.
                    if( m_cursorHis >= 0 )
                    {
                        m_cursorList[ m_cursorHis ].isActive = false;
                        if( m_step == STEP.MYSELF  )
                        {
                            // Only own selection swaps portraits; in RIVAL the player's chosen
                            // portrait stays on screen.
                            m_charaTexList[ m_cursorHis ].tex.gameObject.GetComponent<Animation>().Play( "CharaSelCharaClose" );
                        }
                    }

                    m_cursorList[ m_cursor ].isActive = true;
                    if( m_step == STEP.MYSELF  )
                    {
                        // The portrait object is activated before its open animation plays,
                        // because Awake left every portrait inactive.
                        m_charaTexList[ m_cursor ].tex.gameObject.SetActive( true );
                        m_charaTexList[ m_cursor ].tex.gameObject.GetComponent<Animation>().Play( "CharaSelCharaOpen" );
                        // The own type is written on every move, not only on confirm, so CmnConfig
                        // holds the highlighted fighter while the player browses.
                        CmnConfig.GetInstance().actorTypeMyself = CURSOR_TBL[ m_cursor ].type;
                        // The select sound is skipped on the first highlight, while m_cursorHis is
                        // still -1.
                        if( m_cursorHis >= 0 )
                        {
                            SoundManager.GetInstance().PlaySe( "se_menu_select_01", 0 );
                        }
                    }
                    else
                    {
                        // In RIVAL, every move also sets the enemy type and the rival panel and
                        // plays a sound, including the step's first highlight.
                        CmnConfig.GetInstance().actorTypeEnemy = CURSOR_TBL[ m_cursor ].type;
                        SetRival( CURSOR_TBL[ m_cursor ].name );
                        SoundManager.GetInstance().PlaySe( "se_menu_select_02", 0 );
                    }
                    // The index is remembered and the 0.2 s lock is armed only on a move, so a
                    // held stick moves again each time the lock runs out.
                    m_cursorHis  = m_cursor;
                    m_cursorTime = KEYREPEAT_TIME;
                }
            }
            else
            {
                // The lock can go slightly negative; the <= 0 test above still accepts it.
                m_cursorTime -= GetDeltaTime();
            }

            // Confirm is checked every frame, whatever the state of the repeat lock.
            if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) == true )
            {
                SoundManager.GetInstance().PlaySe( "se_charasele_enter_01", 0 );
                if( m_step == STEP.MYSELF  )
                {
                    // Records the pick, its index for a later cancel, and the decided flag; the
                    // last PlayVoice argument is 0 here and 1 for the rival pick below.
                    CmnConfig.GetInstance().actorTypeMyself = CURSOR_TBL[ m_cursor ].type;
                    m_cursorMyself = m_cursor;
                    CmnConfig.GetInstance().isActorDecideMyself = true;
                    SoundManager.GetInstance().PlayVoice( CURSOR_TBL[ m_cursor ].type, SoundTbl.VOICE_TYPE.CHARA_SEL, 0 );
                    // Clears the highlight so the confirmed item no longer shows as the active
                    // cursor during the next step.
                    m_cursorList[ m_cursor ].isActive = false;

                    // Practice and international modes let this player pick the opponent too;
                    // other modes hand over to WAIT_RIVAL_DECIDE.
                    if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.PRACTICE     || 
                        CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.INTERNATIONAL )
                    {
                        // Resetting to the default index with m_cursorHis at -1 makes the next
                        // RIVAL frame highlight entry 0 and write it as the enemy type.
                        m_cursor    = CURSOR_DEF;
                        m_cursorHis = -1;
                        m_step      = STEP.RIVAL;
                        // Rival mode switches every cursor item to its rival highlight object.
                        for( int i = 0; i < m_cursorList.Count; i++ )
                        {
                            m_cursorList[ i ].isRivalMode = true;
                        }
                    }
                    else
                    {
                        // Other modes wait for the opponent's decision, or end at once in
                        // tournament mode.
                        m_step = STEP.WAIT_RIVAL_DECIDE;
                    }
                    m_goPlayerDecide.SetActive( true );
                }
                else
                {
                    // The rival confirm finishes selection through the timed CLOSE step.
                    CmnConfig.GetInstance().actorTypeEnemy = CURSOR_TBL[ m_cursor ].type;
                    CmnConfig.GetInstance().isActorDecideEnemy = true;
                    SoundManager.GetInstance().PlayVoice( CURSOR_TBL[ m_cursor ].type, SoundTbl.VOICE_TYPE.CHARA_SEL, 1 );
                    m_cursorList[ m_cursor ].isActive = false;
                    m_goRivalDecide.SetActive( true );
                    m_step = STEP.CLOSE;
                }
            }

            // Cancel does nothing in network mode, so there a pick can't be undone and the screen
            // can't be left from here.
            if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) == true &&
                CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK )
            {
                // In RIVAL, cancel returns to own selection and clears the own decided flag,
                // leaving the cursor where the rival search put it.
                if( m_step == STEP.RIVAL )
                {
                    m_goPlayerDecide.SetActive( false );
                    CmnConfig.GetInstance().isActorDecideMyself = false;
                    SoundManager.GetInstance().PlaySe( "se_charasele_cansel_01", 0f );
                    m_step = STEP.MYSELF;
                    for( int i = 0; i < m_cursorList.Count; i++ )
                    {
                        m_cursorList[ i ].isRivalMode = false;
                    }
                    // If the rival cursor rests elsewhere, the confirmed portrait closes and the
                    // one under the cursor opens, because MYSELF shows the highlighted entry's
                    // portrait. m_cursorHis already equals m_cursor, so the normal refresh would
                    // not do this.
                    if( m_cursor != m_cursorMyself )
                    {
                        m_charaTexList[ m_cursorMyself ].tex.gameObject.GetComponent<Animation>().Play( "CharaSelCharaClose" );
                        m_charaTexList[ m_cursor ].tex.gameObject.SetActive( true );
                        m_charaTexList[ m_cursor ].tex.gameObject.GetComponent<Animation>().Play( "CharaSelCharaOpen" );
                    }
                }
                else
                {
                    // In MYSELF, cancel asks whether to go back to the main menu; Update then
                    // pauses until the dialog closes.
                    CmnWindow.GetInstance().Open( CmnWindow.MODE.SELECT, CmnWindow.TYPE.RETURN_TO_MAINMENU, string.Empty, string.Empty );
                    SoundManager.GetInstance().PlaySe( "se_charasele_cansel_01", 0f );
                    m_step = STEP.SEL_RETURN;
                }
            }

            break;

// =============================================================================================
        // 相手が決まるまで待機
        case STEP.WAIT_RIVAL_DECIDE:
            // Leaves as soon as CmnConfig flags the enemy pick as decided, or at once in
            // tournament mode; this path skips the CLOSE delay.
            if( CmnConfig.GetInstance().isActorDecideEnemy == true ||
                CmnConfig.GetInstance().battleMode         == CmnConfig.BATTLE_MODE.TOURNAMENT )
            {
                m_step = STEP.END;
            }
            break;

// =============================================================================================
        // 本当に戻っていいか
        case STEP.SEL_RETURN:
            // Reads the dialog result once the dialog has closed: OK leaves through CLOSE with
            // isReturn set, and any other answer resumes own selection.
            if( CmnWindow.GetInstance().isOpen == false )
            {
                if( CmnWindow.GetInstance().isOk == true )
                {
                    m_isReturn = true;
                    m_step = STEP.CLOSE;
                }
                else
                {
                    m_isReturn = false;
                    m_step = STEP.MYSELF;
                }
            }
            break;

// =============================================================================================
        // 閉じる
        case STEP.CLOSE:
            // Counts CLOSE_TIME down and reaches END on the first frame it drops to zero or below,
            // about 30 frames at 60 fps.
            m_closeTime -= GetDeltaTime();
            if( m_closeTime <= 0 )
            {
                m_step = STEP.END;
            }
            break;

// =============================================================================================
        // 終了
        case STEP.END:
            // END is terminal; isEnd reports it.
            break;
        }

        // Network copying runs in every step, after the step logic, whenever the dialog isn't
        // open.
        if( CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.NETWORK )
        {
            UpdateOnNetwork();
        }
    }


    //----------------------------------------
    // 開始
    //----------------------------------------
    private void SetBegin()
    {
        // Shows the root that Awake hid.
        m_goRoot.SetActive( true );
    }

    //----------------------------------------
    // 削除
    //----------------------------------------
    public void SetDestroy()
    {
        // Destroys the whole GameObject, not just this component.
        GameObject.Destroy( gameObject );
    }

    //----------------------------------------
    // ライバル情報を変更
    //----------------------------------------
    private void SetRival( string _name )
    {
        // Both sprite names are the prefix plus the table name.
        m_rivalFace.spriteName = RIVAL_FACE_SPR_HEAD + _name;
        m_rivalName.spriteName = RIVAL_NAME_SPR_HEAD + _name;
    }


    //----------------------------------------
    // ネットワーク上の更新
    //----------------------------------------
    private void UpdateOnNetwork()
    {
        // Falls back to entry 0 when no entry matches the opponent's type.
        int cursor = 0;
        // Searches the table for the opponent's type from CmnConfig; every type in the table is
        // different, so at most one entry matches.
        for( int i = 0; i < CURSOR_TBL.Length; i++ )
        {
            ActorSpec.TYPE type = CmnConfig.GetInstance().actorTypeEnemy;
            if( type == CURSOR_TBL[ i ].type )
            {
                cursor = i;
            }
        }

        // The rival panel is rewritten every frame, so it keeps following CmnConfig.
        SetRival( CURSOR_TBL[ cursor ].name );

        // The sound plays only when the copied index changes; m_cursorNet starts at -1, so the
        // first call plays it too.
        if( m_cursorNet != cursor )
        {
            SoundManager.GetInstance().PlaySe( "se_menu_select_02", 0 );
            m_cursorNet = cursor;
        }

        // The marker's active state doubles as a played-once flag: the sounds fire on the frame
        // the decision appears, and showing the marker prevents repeats.
        if( m_goRivalDecide.activeSelf == false && CmnConfig.GetInstance().isActorDecideEnemy == true )
        {
            SoundManager.GetInstance().PlaySe( "se_charasele_enter_01", 0 );
            SoundManager.GetInstance().PlayVoice( CURSOR_TBL[ cursor ].type, SoundTbl.VOICE_TYPE.CHARA_SEL, 0 );
            m_goRivalDecide.SetActive( true );
        }
    }

}
