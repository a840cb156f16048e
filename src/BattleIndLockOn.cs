/*
 * Shows a lock-on marker over the enemy while it is within closedLength of the player. Update
 * measures the world distance every frame. Crossing the threshold plays the open or close
 * animation once, guarded by m_isOpen. While in range, the marker follows the enemy's screen
 * position and its ring is scaled by distance. Nothing happens until both transforms are set.
 */
using UnityEngine;

public class BattleIndLockOn : CmnBase {
    /// <summary>
    /// World-space offset added to the enemy position so the marker sits above its origin.
    /// </summary>
    readonly Vector3 LOCKON_POS = new Vector3( 0, 1.5f, 0 );

    public Camera   m_battleCamera = null;
    public Camera   m_nguiCamera = null;
    Transform   m_trMyself = null;
    public Transform  trMyself
    {
        set
        {
            m_trMyself = value;
        }
    }
    float   m_closedLength = 0;
    public float   closedLength
    {
        set
        {
            m_closedLength = value;
        }
    }
    Transform   m_trEnemy = null;
    public Transform  trEnemy
    {
        set
        {
            m_trEnemy = value;
        }
    }

    public GameObject    m_goBase = null;
    public Transform    m_trRing = null;
    readonly float RING_IN_MIN = 0.2f;

    /// <summary>
    /// Starts hidden; the first approach into range activates it.
    /// </summary>
    void    Awake()
    {
        m_goBase.SetActive( false );
    }

    bool    m_isOpen = false;

    void    Update()
    {
        if ( m_trMyself == null || m_trEnemy == null ) return;

        Vector3 distance = m_trEnemy.position;
        distance -= m_trMyself.position;
        float range = distance.magnitude;

        if ( range < m_closedLength )
        {
            if (!m_isOpen)
            {
                m_goBase.SetActive( true );
                m_goBase.GetComponent<Animation>().Play( "BattleLockOnBaseOpen" );

                m_isOpen = true;
            }
            Update2DPosition();
            UpdateScale( range );
        }
        else
        {
            if ( m_isOpen )
            {
                m_goBase.GetComponent<Animation>().Play( "BattleLockOnBaseClose" );
                m_isOpen = false;
            }
        }
    }

    void    Update2DPosition()
    {
        Vector3 enemyPos = m_trEnemy.position;
        enemyPos += LOCKON_POS;

        // Projects through the battle camera to screen pixels, then back through the NGUI camera,
        // so the marker lands in UI space at the same spot on screen.
        Vector3     screenPos = m_battleCamera.WorldToScreenPoint( enemyPos );
        Vector3     guiPos = m_nguiCamera.ScreenToWorldPoint( screenPos );

        transform.position = new Vector3( guiPos.x, guiPos.y, guiPos.z );
    }

    void    UpdateScale( float _enemyFar )
    {
        // Maps distance linearly from NEAR_DISTANCE to m_closedLength onto 0.2 to 1, then clamps.
        // Halfway between the two gives 0.5 * 0.8 + 0.2 = 0.6.
        float         scale = (_enemyFar - BattleCamera.NEAR_DISTANCE) / (m_closedLength - BattleCamera.NEAR_DISTANCE) * (1.0f - RING_IN_MIN) + RING_IN_MIN;
        if ( scale > 1.0f ) scale = 1.0f;
        if ( scale < RING_IN_MIN ) scale = RING_IN_MIN;

        m_trRing.localScale = new Vector3( scale, scale, scale );
    }
}
