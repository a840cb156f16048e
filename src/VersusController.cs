/*
 * Shows the versus screen between the two chosen fighters. Awake reads both actor types from
 * CmnConfig, replaces them with random ones when the player's type is TYPE.NO, and loads portraits
 * and name sprites. Update then steps through background open, main display and close, each step
 * waiting for an Animation to stop. During the main display, each fighter's versus voice plays
 * once after its own delay. canClose lets the caller hold the screen open, and isOpen and isEnd
 * report progress.
 */
using UnityEngine;

//----------------------------------------
// 対戦演出用
//----------------------------------------
public class VersusController : CmnBase
{
    //======================================
    // 定数(const)
    //======================================
    // 終了用ステップ
    private enum STEP
    {
        // 待機の後にタッチ
        WAIT_AB,

        // 背景オープン
        OPEN_BG,

        // メイン
        MAIN,

        // 閉じる
        CLOSE,

        // 終了
        END,

        MAX,
    }

    private static readonly string CHARA_TEX_HEAD         = "CharaCharaSel";
    private static readonly string CHARA_INFO_NAME_HEAD   = "CharaSelNameChara";
    /// <summary>
    /// Sprite prefix for the second caption; English adds the En suffix after the character name.
    /// </summary>
    private static readonly string CHARA_INFO_IS_HEAD     = "CharaSelNameIs";
    private static readonly string STR_EN_FOOT            = "En";

    /// <summary>
    /// Seconds into MAIN at which each player's voice starts: player 0 on the first frame with
    /// elapsed time, player 1 after 2 seconds.
    /// </summary>
    private static readonly float[] PLAYER_VOICE_TIME     = { 0.0f, 2.0f };   // ボイス再生開始時間

    //======================================
    // 変数(SerializeField)
    //======================================
    [SerializeField]
    public GameObject     m_goRoot;
    [SerializeField]
    public UITexture      m_texBg;       // 背景
    [SerializeField]
    public UITexture      m_texMyself;   // 自分のキャラクター
    [SerializeField]
    public UITexture      m_texEnemy;    // 相手のキャラクター
    [SerializeField]
    public Animation      m_mainAnim;
    [SerializeField]
    public Animation      m_mainVsAnim;
    [SerializeField]
    public Animation      m_infoMyselfAnim;
    [SerializeField]
    public UISprite       m_infoMyselfName;
    [SerializeField]
    public UISprite       m_infoMyselfIs;
    [SerializeField]
    public Animation      m_infoEnemyAnim;
    [SerializeField]
    public UISprite       m_infoEnemyName;
    [SerializeField]
    public UISprite       m_infoEnemyIs;

    //======================================
    // 変数(private)
    //======================================
    private float         m_voiceTime;      // ボイス再生経過時間

    private STEP          m_step    = STEP.WAIT_AB;
    /// <summary>
    /// Index 0 is the player and 1 the enemy; both arrays are sized for two players.
    /// </summary>
    private ActorSpec.TYPE[] m_playerTypes = new ActorSpec.TYPE[ 2 ];
    /// <summary>
    /// Per-player flag so that each voice plays only once.
    /// </summary>
    private bool[]        m_isPlayVoices = new bool[ 2 ];

    /// <summary>
    /// While false, MAIN never closes on its own.
    /// </summary>
    private bool          m_canClose = true;

    //======================================
    // プロパティ(property)
    //======================================
    /// 終了フラグ
    public bool isEnd
    {
        get
        {
            return ( m_step == STEP.END );
        }
    }

    /// 開いているか
    public bool isOpen
    {
        get
        {
            // True from MAIN onward, including CLOSE and END, because it compares enum order.
            return ( m_step >= STEP.MAIN );
        }
    }

    /// 勝手に閉じて良い
    public bool canClose{ set{ m_canClose = value; } }


    //----------------------------------------
    // 起動時に１回呼ばれる
    //----------------------------------------
    private void Awake()
    {
        m_texBg.gameObject.SetActive( false );
        m_goRoot.SetActive( false );

        m_playerTypes[ 0 ] = CmnConfig.GetInstance().actorTypeMyself;
        m_playerTypes[ 1 ] = CmnConfig.GetInstance().actorTypeEnemy;

        // If the player's type is NO, both types are replaced with random ones, discarding the
        // enemy's chosen type. Random.Range with ints excludes the upper bound, giving values 1 to
        // 8. Only this screen's array changes, not CmnConfig.
        if( m_playerTypes[ 0 ] == ActorSpec.TYPE.NO )
        {
            m_playerTypes[ 0 ] = ( ActorSpec.TYPE )Random.Range( 1, 9 );
            m_playerTypes[ 1 ] = ( ActorSpec.TYPE )Random.Range( 1, 9 );
        }

        // Spec names drive all resource names, e.g. the portrait path is
        // Textures/CharaSel/CharaCharaSel plus charaName.
        string charaNameMyself = CmnSpec.GetInstance().GetActorSpec( m_playerTypes[ 0 ] ).charaName;
        string charaNameEnemy  = CmnSpec.GetInstance().GetActorSpec( m_playerTypes[ 1 ] ).charaName;

        m_texMyself.mainTexture = Resources.Load( "Textures/CharaSel/" + CHARA_TEX_HEAD + charaNameMyself ) as Texture;
        m_texEnemy.mainTexture  = Resources.Load( "Textures/CharaSel/" + CHARA_TEX_HEAD + charaNameEnemy  ) as Texture;

        m_infoMyselfName.spriteName = CHARA_INFO_NAME_HEAD + charaNameMyself;
        m_infoEnemyName.spriteName  = CHARA_INFO_NAME_HEAD + charaNameEnemy;

        // English uses the caption sprites with the En suffix; other languages use the plain name.
        if( CmnConfig.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN )
        {
            m_infoMyselfIs.spriteName = CHARA_INFO_IS_HEAD + charaNameMyself + STR_EN_FOOT;
            m_infoEnemyIs.spriteName  = CHARA_INFO_IS_HEAD + charaNameEnemy  + STR_EN_FOOT;
        }
        else
        {
            m_infoMyselfIs.spriteName = CHARA_INFO_IS_HEAD + charaNameMyself;
            m_infoEnemyIs.spriteName  = CHARA_INFO_IS_HEAD + charaNameEnemy;
        }
    }


    //----------------------------------------
    // 毎フレーム呼ばれる[ UPDATE ]
    //----------------------------------------
    void Update()
    {
        switch( m_step )
        {
// =============================================================================================
        // Ａボタン待機
        case STEP.WAIT_AB:
            // Shows the background; OPEN_BG then waits for its Animation to stop.
            m_texBg.gameObject.SetActive( true );
            m_step = STEP.OPEN_BG;
            break;

// =============================================================================================
        // 背景オープン
        case STEP.OPEN_BG:
            // Once the background animation stops, the root and the versus music come up.
            if( m_texBg.gameObject.GetComponent<Animation>().isPlaying == false )
            {
                SetBegin();
                m_step = STEP.MAIN;
            }
            break;

// =============================================================================================
        // メイン
        case STEP.MAIN:
            // Closing starts when the player portrait's animation has stopped and the caller
            // allows it. Voices keep updating every MAIN frame, including the frame where closing
            // begins.
            if( m_texMyself.gameObject.GetComponent<Animation>().isPlaying == false && m_canClose == true )
            {
                SetClose();
                m_step = STEP.CLOSE;
            }
            UpdateVoice();
            break;

// =============================================================================================
        // 閉じる
        case STEP.CLOSE:
            // CLOSE ends when the background's animation stops; the other close animations aren't
            // waited on.
            if( m_texBg.gameObject.GetComponent<Animation>().isPlaying == false )
            {
                m_step = STEP.END;
            }
            break;

// =============================================================================================
        // 終了
        case STEP.END:
            break;
        }
    }


    //----------------------------------------
    // 開始
    //----------------------------------------
    private void SetBegin()
    {
        m_goRoot.SetActive( true );
        SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.VERSUS );
    }


    //----------------------------------------
    // 閉じる
    //----------------------------------------
    private void SetClose()
    {
        // Starts the close animations on every animated part at the same time.
        m_texBg.gameObject.GetComponent<Animation>().Play( "VsBgClose" );
        m_texMyself.gameObject.GetComponent<Animation>().Play( "VsTexMyselfClose" );
        m_texEnemy.gameObject.GetComponent<Animation>().Play( "VsTexEnemyClose" );
        m_mainAnim.Play( "VsMainClose" );
        m_mainVsAnim.Play( "VsMainVsClose" );
        m_infoMyselfAnim.Play( "VsInfoMyselfClose" );
        m_infoEnemyAnim.Play( "VsInfoEnemyClose" );
    }


    //----------------------------------------
    // 削除
    //----------------------------------------
    public void SetDestroy()
    {
        // Destroys the whole GameObject.
        GameObject.Destroy( gameObject );
    }

    //----------------------------------------
    // ボイスの更新
    //----------------------------------------
    private void UpdateVoice()
    {
        // Time counts only while UpdateVoice runs, which happens only in MAIN; if the screen
        // closes before 2 seconds, player 1's voice never plays.
        m_voiceTime += CmnBase.GetDeltaTime();

        // The loop bound is CmnConfig.PLAYER_MAX, so it must not exceed the two-entry arrays here.
        for( int i = 0; i < CmnConfig.PLAYER_MAX; i++ )
        {
            if( m_isPlayVoices[ i ] == false && m_voiceTime > PLAYER_VOICE_TIME[ i ] )
            {
                SoundManager.GetInstance().PlayVoice( m_playerTypes[ i ], SoundTbl.VOICE_TYPE.VERSUS, i );
                m_isPlayVoices[ i ] = true;
            }
        }
    }
}
