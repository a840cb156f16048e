/*
 * Plays the warning sequence: music starts on open, the display holds for fixed times, then close
 * animations run and the object deactivates itself. Each Update first runs entry actions when
 * m_step differs from m_stepHis and resets the step timer. It then checks the current step's exit
 * condition and adds the frame time. canClose lets the caller hold the sequence in MAIN, and
 * isOpen and isEnd report progress.
 */
using UnityEngine;

//----------------------------------------
// 赤警告用
//----------------------------------------
public class WarningController : CmnBase
{
    //======================================
    // 定数(const)
    //======================================
    // 終了用ステップ
    private enum STEP
    {
        /// <summary>
        /// NO is the default value of m_stepHis, so the first frame treats OPEN as newly entered.
        /// </summary>
        NO,

        // 開始
        OPEN,

        // メイン
        MAIN,

        // 閉じる
        CLOSE,

        // 終了
        END,

        MAX,
    }

    //======================================
    // 変数(private)
    //======================================
    private STEP  m_stepHis;    // 以前のステップ 
    private float m_stepTime;   // ステップ用カウント
    /// <summary>
    /// Seconds spent in OPEN before MAIN.
    /// </summary>
    private float STEP_BEGIN_TIME = 4.0f;   // 開始時間
    /// <summary>
    /// Minimum seconds in MAIN; closing also needs canClose.
    /// </summary>
    private float STEP_MAIN_TIME  = 2.0f;   // メイン時間

    //======================================
    // 変数(SerializeField)
    //======================================
    [SerializeField]
    public Animation m_mainAnim;    
    [SerializeField]
    public Animation m_vsMainVsAnim;   
    [SerializeField]
    public Animation m_vsMainAnim;    

    //======================================
    // 変数(private)
    //======================================
    private STEP m_step = STEP.OPEN;
    private bool m_canClose = true;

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
            return ( m_step >= STEP.MAIN );
        }
    }

    /// 勝手に閉じて良い
    public bool canClose{ set{ m_canClose = value; } }


    //----------------------------------------
    // 毎フレーム呼ばれる[ UPDATE ]
    //----------------------------------------
    void Update()
    {
        // Entry actions run at the start of the frame after a step change, so each step's effects
        // begin one frame after the transition.
        if( m_step != m_stepHis )
        {
            switch( m_step )
            {
            case STEP.OPEN: 
                SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.WARNING );
                break;

            case STEP.CLOSE:
                m_mainAnim.Play( "WarningClose" );
                m_vsMainVsAnim.Play( "VsMainVsClose" );
                m_vsMainAnim.Play( "VsMainClose" );
                break;

            case STEP.END:
                // Deactivating stops further Updates, and isEnd stays true for the caller.
                gameObject.SetActive( false );
                break;
            }
            m_stepHis  = m_step;
            // The timer is reset on entry and grows at the end of each frame, so OPEN exits on the
            // first frame whose accumulated time exceeds 4 seconds.
            m_stepTime = 0;
        }

        switch( m_step )
        {
// =============================================================================================
        // 開始
        case STEP.OPEN: 
            if( m_stepTime > STEP_BEGIN_TIME )
            {
                m_step = STEP.MAIN;
            }
            break;

// =============================================================================================
        // メイン
        case STEP.MAIN:
            if( m_stepTime > STEP_MAIN_TIME && m_canClose == true )
            {
                m_step = STEP.CLOSE;
            }
            break;

// =============================================================================================
        // 閉じる
        case STEP.CLOSE:
            // Only two of the three close animations are waited on.
            if( m_mainAnim.isPlaying == false && m_vsMainAnim.isPlaying == false )
            {
                m_step = STEP.END;
            }
            break;

// =============================================================================================
        // 終了
        case STEP.END:
            break;
        }
        m_stepTime += GetDeltaTime();
    }

    //----------------------------------------
    // 削除
    //----------------------------------------
    public void SetDestroy()
    {
        GameObject.Destroy( gameObject );
    }


}
