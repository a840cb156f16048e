/*
 * Renders a rate as a whole percentage with digit sprites: ones at index 0, tens at 1, hundreds at
 * 2. Unused higher digits are hidden. The raw rate is kept so the caller can compare it with the
 * next value.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleIndEnergyValue : CmnBase
{
    public List<UISprite>  m_valueList;

    float m_rate = 0.0f;
    public float    rate
    {
        get{ return m_rate; }
        set{ SetRate( value ); }
    }

    void    SetRate( float _rate )
    {
        m_rate = _rate;

        // Floors to a percent: 0.479 gives 47, shown as "4" and "7" with the hundreds slot hidden.
        int val = Mathf.FloorToInt( _rate * 100 );

        //  3ケタ
        if ( val >= 100 )
        {
            // Reached at 100 or more. The digits are fixed to 1, 0, 0 rather than taken from val,
            // so a rate of 1.5 also reads 100.
            if ( !m_valueList[1].gameObject.activeSelf ) m_valueList[1].gameObject.SetActive( true );
            if ( !m_valueList[2].gameObject.activeSelf ) m_valueList[2].gameObject.SetActive( true );

            m_valueList[2].spriteName = BattleTbl.fontNumSprHead + "1";
            m_valueList[1].spriteName = BattleTbl.fontNumSprHead + "0";
            m_valueList[0].spriteName = BattleTbl.fontNumSprHead + "0";
        }
        else if ( val >= 10 )
        {
            // The activeSelf checks call SetActive only when the state actually changes.
            if ( m_valueList[2].gameObject.activeSelf ) m_valueList[2].gameObject.SetActive( false );
            if ( !m_valueList[1].gameObject.activeSelf ) m_valueList[1].gameObject.SetActive( true );

            m_valueList[1].spriteName = BattleTbl.fontNumSprHead + (val/10).ToString();
            m_valueList[0].spriteName = BattleTbl.fontNumSprHead + (val%10).ToString();
        }
        else
        {
            if ( m_valueList[2].gameObject.activeSelf ) m_valueList[2].gameObject.SetActive( false );
            if ( m_valueList[1].gameObject.activeSelf ) m_valueList[1].gameObject.SetActive( false );

            m_valueList[0].spriteName = BattleTbl.fontNumSprHead + (val%10).ToString();
        }
    }
}
