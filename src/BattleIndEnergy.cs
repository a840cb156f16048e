/*
 * Shows three attack energy gauges, left, center and right, each sized to its energy as a fraction
 * of the maximum. A gauge that drops shows a brief use effect, and a caution marker can be raised
 * on demand. Setting either one starts a per-slot timer and turns an object on; Update counts the
 * timers down and turns the objects off when they run out. m_objList must hold the slots in enum
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleIndEnergy : CmnBase {
    [System.Serializable]
    public class Data {
        public Transform        trGage;
        public GameObject       goEff;
        public GameObject       goCaution;
        public BattleIndEnergyValue   value;
    }
    /// <summary>
    /// Indexed by TYPE, so entry 0 is left, 1 center and 2 right.
    /// </summary>
    public List<Data>           m_objList;

    public float    leftEnergy
    {
        set{ SetEnergy( TYPE.LEFT, value / ActorSpec.ATTACK_ENERGY_MAX ); }
    }
    public void     SetLeftCaution()
    {
        SetCaution( TYPE.LEFT );
    }

    public float    centerEnergy
    {
        set{ SetEnergy( TYPE.CENTER, value / ActorSpec.ATTACK_ENERGY_MAX ); }
    }
    public void     SetCenterCaution()
    {
        SetCaution( TYPE.CENTER );
    }

    public float    rightEnergy
    {
        set{ SetEnergy( TYPE.RIGHT, value / ActorSpec.ATTACK_ENERGY_MAX ); }
    }
    public void     SetRightCaution()
    {
        SetCaution( TYPE.RIGHT );
    }

    enum TYPE
    {
        LEFT,
        CENTER,
        RIGHT,
        MAX,
    }
    /// <summary>
    /// Seconds left before each slot's caution or use effect is hidden; zero means idle.
    /// </summary>
    float[]     m_cautionTimeList = new float[(int)TYPE.MAX];
    float[]     m_useTimeList = new float[(int)TYPE.MAX];

    readonly float CAUTION_TIME = 1.0f;
    readonly float USE_TIME     = 0.6f;

    readonly float ENERGY_RATE_MIN = 0.03f;
    
    void Update()
    {

        for( int ii = 0; ii < (int)TYPE.MAX; ii++ )
        {

            if ( m_cautionTimeList[ii] > 0 )
            {
                m_cautionTimeList[ii] -= GetDeltaTime();
                // Resetting to zero keeps the hide step from running again next frame.
                if ( m_cautionTimeList[ii] <= 0 )
                {
                    m_objList[ii].goCaution.SetActive( false );
                    m_cautionTimeList[ii] = 0;
                }
            }

            if ( m_useTimeList[ii] > 0 )
            {
                m_useTimeList[ii] -= GetDeltaTime();
                if ( m_useTimeList[ii] <= 0 )
                {
                    m_objList[ii].goEff.SetActive( false );
                    m_useTimeList[ii] = 0;
                }
            }
        }
    }

    void    SetEnergy( TYPE _type, float _rate )
    {
        // Compares against the rate stored last time, so this must come before the store below.
        // Any decrease, however small, restarts the 0.6 second use effect.
        if ( m_objList[(int)_type].value.rate > _rate )
        {
                m_useTimeList[ (int)_type] = USE_TIME;
                m_objList[ (int)_type].goEff.SetActive( true );
        }
        // Gauge width along x is the rate itself, so 0.5 draws half a bar.
        m_objList[(int)_type].trGage.localScale = new Vector3( _rate, 1, 1 );
        m_objList[ (int)_type ].value.rate = _rate;
    }

    void    SetCaution( TYPE _type )
    {
        m_cautionTimeList[ (int)_type ] = CAUTION_TIME;
        m_objList[ (int)_type ].goCaution.SetActive( true );
    }

}
