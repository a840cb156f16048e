/*
 * Plays the ending: roll animations shown one after another on a timer, a challenge notice on easy
 * difficulty, then a return to the menu scene. Update first runs entry actions whenever m_step
 * differs from m_stepHis, then does the current step's work. UpdateMain advances the roll index,
 * and SetRoll swaps which roll object is showing. The ending finishes by loading the Switch scene
 * with Menu set as its target.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------
// エンディング用
//----------------------------------------
public class EndingController : CmnBase
{
    //======================================
    // 定数(const)
    //======================================
    // 終了用ステップ
    private enum STEP
    {
        BEGIN,
        MAIN,
        CHALLENGE,

        CLOSE,
        END
    }

    /// <summary>
    /// Seconds each roll stays up before the next; with 10 rolls, the main part lasts about 46
    /// seconds.
    /// </summary>
    private readonly float CHANGE_TIME = 4.6f;

    //======================================
    // 変数(SerializeField)
    //======================================
    [SerializeField]
    public List<Animation> m_rollAnimList;
    [SerializeField]
    public Animation       m_challengeAnim;

    //======================================
    // 変数(private)
    //======================================
    private STEP m_step;
    /// <summary>
    /// Step whose entry actions have already run; a newly entered step triggers them once.
    /// </summary>
    private STEP m_stepHis;
    private int  m_rollNum;
    /// <summary>
    /// Index of the roll currently showing, -1 before the first; SetRoll plays its out animation
    /// when moving on.
    /// </summary>
    private int  m_rollPlay = -1;
    private float m_rollTimer;

    //----------------------------------------
    // 有効になった時に呼ばれる
    //----------------------------------------
    void OnEnable()
    {
        // Each enable starts over from BEGIN and restarts the ending music.
        m_step = STEP.BEGIN;
        SoundManager.GetInstance().PlayBgm( SoundTbl.BGM.ENDING );
    }


    //----------------------------------------
    // 毎フレーム呼ばれる[ UPDATE ]
    //----------------------------------------
    void Update()
    {
        if( m_step != m_stepHis  )
        {
            m_stepHis = m_step;
            switch( m_step )
            {
            // Entering MAIN resets the roll counters and shows roll 0.
            case STEP.MAIN:
                m_rollNum    = 0;
                m_rollPlay   = -1;
                m_rollTimer  = 0;
                SetRoll();
                break;

            case STEP.CHALLENGE:
                m_challengeAnim.gameObject.SetActive( true );
                SoundManager.GetInstance().PlaySe( "se_serial_enter_01", 0f );
                break;
            }
        }

        switch( m_step )
        {
// =============================================================================================
        // 開始
        case STEP.BEGIN:
            // BEGIN only passes through, so MAIN's entry actions run on the following frame.
            m_step = STEP.MAIN;
            break;

// =============================================================================================
        // メイン
        case STEP.MAIN:
            UpdateMain();
            break;

// =============================================================================================
        // チャレンジ選択
        case STEP.CHALLENGE:
            // Waits for the challenge animation to finish before any key closes it.
            if( m_challengeAnim.isPlaying == false && Input.anyKeyDown == true )
            {
                m_challengeAnim.Play( "EndingChallengeOut" );
                SoundManager.GetInstance().PlaySe( "se_menu_enter_01", 0f );
                m_step = STEP.CLOSE;
            }
            break;

// =============================================================================================
        // 閉じる
        case STEP.CLOSE:
            // CLOSE moves to END on the next frame without waiting for the out animation.
            m_step = STEP.END;
            break;

// =============================================================================================
        // 終了
        case STEP.END:
            // SetEnd is called on every frame spent in END until the scene change takes effect.
            SetEnd();
            break;
        }

        // ロール非表示化
        if( m_rollNum > 0 && m_rollAnimList[ m_rollNum - 1 ].isPlaying == false )
        {
            m_rollAnimList[ m_rollNum - 1 ].gameObject.SetActive( false );
        }
    }


    //----------------------------------------
    // メインの更新
    //----------------------------------------
    private void UpdateMain()
    {
        m_rollTimer += GetDeltaTime();

        // 飛ばし
        if( m_rollNum > 0 && m_rollNum < m_rollAnimList.Count - 1 && Input.anyKeyDown == true )
        {
            SoundManager.GetInstance().PlaySe( "se_menu_cansel_02", 0f );
            m_rollNum = m_rollAnimList.Count - 1;
            SetRoll();
        }
        else
        if( m_rollTimer > CHANGE_TIME )
        {
            m_rollNum += 1;
            m_rollTimer = 0;
            if( m_rollNum >= m_rollAnimList.Count )
            {
                if( CmnConfig.GetInstance().gameSetting.difficulty == CmnConfig.DIFFICULTY.EASY )
                {
                    m_step = STEP.CHALLENGE;
                }
                else
                {
                    m_step = STEP.CLOSE;
                }
            }
            SetRoll();
        }
    }


    //----------------------------------------
    // ロール
    //----------------------------------------
    private void SetRoll()
    {
        // The previous roll always gets the out animation, even when no new roll follows.
        if( m_rollPlay >= 0 )
        {
            m_rollAnimList[ m_rollPlay ].Play( "EndingRollOut" );
        }
        // Past the end of the list no new roll is shown, and m_rollPlay keeps the last index.
        if( m_rollNum < m_rollAnimList.Count )
        {
            m_rollAnimList[ m_rollNum ].gameObject.SetActive( true );
            m_rollPlay = m_rollNum;
        }
    }


    //----------------------------------------
    // 終了設定
    //----------------------------------------
    private void SetEnd()
    {
        // Stops the music, names Menu as the target and loads the Switch scene, which in turn
        // loads the target.
        SoundManager.GetInstance().StopBgm();
        CmnConfig.GetInstance().switchSceneName = "Menu";
        Application.LoadLevel( "Switch" );
    }
}
