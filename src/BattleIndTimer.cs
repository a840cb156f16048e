/*
 * Shows the remaining time as one or two digit sprites, ones at index 0 and tens at 1, refreshed
 * only when the value is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleIndTimer : CmnBase {
    public List<UISprite>  m_valueList;

    int     m_remainTime = 0;
    public int  remainTime
    {
        set
        {
            m_remainTime = value;
            SetTime();
        }
    }

    // 残り時間の設定
    void    SetTime()
    {
        // Below 10 the tens digit is hidden; 37 shows "3" and "7".
        if ( m_remainTime < 10 )
        {
            if ( m_valueList[1].gameObject.activeSelf )
            {
                m_valueList[1].gameObject.SetActive( false );
            }
            m_valueList[0].spriteName = BattleTbl.fontNumSprHead + m_remainTime.ToString();
        }
        else
        {
            if ( !m_valueList[1].gameObject.activeSelf )
            {
                m_valueList[1].gameObject.SetActive( true );
            }
            m_valueList[1].spriteName = BattleTbl.fontNumSprHead + (m_remainTime/10).ToString();
            m_valueList[0].spriteName = BattleTbl.fontNumSprHead + (m_remainTime%10).ToString();
        }
    }
}
