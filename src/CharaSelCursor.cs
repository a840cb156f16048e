/*
 * Shows one cursor item on the character select screen in one of two highlight styles, normal or
 * rival. Active state and mode are tracked separately. SetActive turns on the highlight object for
 * the current mode, raises the sprite depth and plays an animation. The isRivalMode setter moves a
 * highlight that is already showing to the other object, so the controller can switch modes
 * without activating the items again.
 */
using UnityEngine;

//----------------------------------------
// キャラ選択用カーソル
//----------------------------------------
public class CharaSelCursor : CmnBase
{
    //======================================
    // 定数(const)
    //======================================
    int ACT_DEPTH = 22;
    /// <summary>
    /// Drawing depths for the cursor sprite: active items use 22 so they draw above inactive ones
    /// at 20.
    /// </summary>
    int DEF_DEPTH = 20;

    //======================================
    // 変数(SerializeField)
    //======================================
    [SerializeField]
    public GameObject m_goActive;
    [SerializeField]
    public GameObject m_goActiveRival;
    [SerializeField]
    public UISprite m_cursor;

    //======================================
    // 変数(private)
    //======================================
    private bool m_isRivalMode = false;
    private bool m_isActive    = false;


    //======================================
    // プロパティ(property)
    //======================================
    /// アクティブフラグ
    public bool isActive{ set{ SetActive( value ); } }
    
    public bool isRivalMode
    {
        set
        {
            // Only a real mode change moves the highlight; setting the same value just stores it.
            if( m_isRivalMode != value )
            {
                if( value == true )
                {
                    // The rival object turns on only if the normal highlight was showing, so
                    // inactive items stay unlit after the switch.
                    if( m_goActive.activeSelf == true )
                    {
                        m_goActiveRival.SetActive( true );
                    }
                    m_goActive.SetActive( false );
                }
                else
                {
                    if( m_goActiveRival.activeSelf == true )
                    {
                        m_goActive.SetActive( true );
                    }
                    m_goActiveRival.SetActive( false );
                }
            }
            m_isRivalMode = value;
        }
    }
   


    //----------------------------------------
    // Start
    //----------------------------------------
    void Start()
    {
        // Both highlights start hidden; SetActive shows one of them later.
        m_goActive.SetActive( false );
        m_goActiveRival.SetActive( false );
    }


    //----------------------------------------
    // アクティブ変更
    //----------------------------------------
    private void SetActive( bool _isActive )
    {
        // Changes apply only when the state really changes, so setting the same value again
        // doesn't restart the animations.
        if( m_isActive != _isActive )
        {
            m_isActive = _isActive;
            if( m_isActive == true )
            {
                if( m_isRivalMode == true )
                {
                    m_goActiveRival.SetActive( true );
                }
                else
                {
                    m_goActive.SetActive( true );
                }
                m_cursor.depth = ACT_DEPTH;
                GetComponent<Animation>().Play( "CharaSelCursorAct" );
            }
            else
            {
                if( m_isRivalMode == true )
                {
                    m_goActiveRival.SetActive( false );
                }
                else
                {
                    m_goActive.SetActive( false );
                }
                m_cursor.depth = DEF_DEPTH;
                GetComponent<Animation>().Play( "CharaSelCursorNotAct" );
            }
        }
    }

}
