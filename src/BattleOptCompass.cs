/*
 * Keeps a compass on the player's position. Two parts turn with the player's heading, two point at
 * the enemy on a level plane, and a range marker appears only when the enemy is within
 * closedLength, sized by the distance. It updates every frame once both transforms are set.
 */
using UnityEngine;

public class BattleOptCompass : CmnBase {
    Transform   m_trMyself = null;
    public Transform  trMyself
    {
        set
        {
            m_trMyself = value;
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

    float   m_closedLength = 0;
    public float   closedLength
    {
        set
        {
            m_closedLength = value;
        }
    }

    public Transform    m_trIndA2 = null;
    public Transform    m_trIndAe = null;
    public Transform    m_trIndB = null;
    public Transform    m_trIndB2 = null;
    public Transform    m_trIndBe = null;

    /// <summary>
    /// Public, so an inspector value replaces the 0.9 default.
    /// </summary>
    public float IND_B_SCALE_RATE = 0.9f;

    void    Update()
    {
        if ( m_trMyself == null || m_trEnemy == null ) return;

        UpdateIndicator();
    }

    void    UpdateIndicator()
    {
        transform.localPosition = m_trMyself.localPosition;
        m_trIndA2.localRotation = Quaternion.Euler(new Vector3( 0, m_trMyself.eulerAngles.y, 0 ));
        m_trIndB2.localRotation = Quaternion.Euler(new Vector3( 0, m_trMyself.eulerAngles.y, 0 ));

        Vector3 targerPos = m_trEnemy.localPosition;
        // The target height is set to the indicator's own height, so LookAt turns it only about
        // the vertical axis.
        targerPos.y = m_trIndAe.transform.position.y;
        m_trIndAe.LookAt( targerPos );
        targerPos = m_trEnemy.localPosition;
        targerPos.y = m_trIndBe.transform.position.y;
        m_trIndBe.LookAt( targerPos );

        
        // Measured from local positions. At a range of 5 inside the limit, the marker scale is 5 *
        // 0.9 = 4.5.
        Vector3 distance = m_trEnemy.localPosition;
        distance -= m_trMyself.localPosition;
        float range = distance.magnitude;

        if ( range < m_closedLength )
        {
            if ( !m_trIndB.gameObject.activeSelf )
            {
                m_trIndB.gameObject.SetActive( true );
            }

            float scale = range * IND_B_SCALE_RATE;
            m_trIndB.localScale = new Vector3( scale, scale, scale );
        }
        else
        {
            if ( m_trIndB.gameObject.activeSelf ) m_trIndB.gameObject.SetActive( false );
        }
    }
}
