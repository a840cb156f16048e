/*
 * Draws one fighter's shield panel: a ring gauge with a trailing damage overlay, a counting
 * number, a face that reacts to hits, crisis visuals and sound below a quarter shield, the name
 * sprite and win pips. The owner pushes shieldRate and isDown in every frame. SetRate reacts only
 * to changes. Update drains the damage overlay, eases the shown number toward the real rate and
 * runs the charge sound. Awake captures the inspector sprites as the normal look.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleIndShield : CmnBase {
    public UISprite m_frame = null;
    public UISprite m_gage = null;
    public UISprite m_gageDamaged = null;
    public UISprite m_face = null;
    public UISprite m_caution = null;
    public UISprite m_gageBase1 = null;
    public UISprite m_gageBase2 = null;
    public UISprite m_ring = null;
    public UISprite m_name = null;

    /// <summary>
    /// The normal frame is captured in Awake. The crisis frame is a fixed name, while the other
    /// crisis sprites come from the inspector.
    /// </summary>
    string  m_sprFrameNormal = null;
    string  m_sprFrameCrysis = "BattleIndShieldFrameRed";

    public string   m_sprGageBase1Crysis = null;
    string  m_sprGageBase1Normal = null;
    public string   m_sprGageBase2Crysis = null;
    string  m_sprGageBase2Normal = null;

    public string   m_sprRingCrysis = null;
    string  m_sprRingNormal = null;

    public string   m_sprGageCrysis = null;
    string  m_sprGageNormal = null;

    /// <summary>
    /// A full shield reads 1000 in the number display.
    /// </summary>
    readonly float SHIELD_VALUE_MAX = 1000.0f;
    /// <summary>
    /// Fill used for a full shield, so the ring is at most three quarters filled.
    /// </summary>
    readonly float GAGE_AMOUNT_MAX = 0.75f;
    readonly float DAMAGE_TIME = 0.75f;
    readonly float DOWN_TIME = 0.5f;
    readonly float DAMAGE_SP = 1.75f;

    readonly float SHIELD_VALUE_TIME = 0.07f;
    readonly float SHIELD_VALUE_SLOW = 0.005f;
    readonly float SHIELD_VALUE_MIN = 0.001f;

    readonly float  CRYSIS_SHIELD_RATE = 0.25f;

    public bool     m_isMyself = false;

    readonly string FACE_SPR_HEAD = "BattleFace";
    readonly string NAME_SPR_HEAD = "BattleName";

    string  m_charaName = null;
    public string   charaName
    {
        set
        {
            m_charaName = value;
        }
    }


    /// <summary>
    /// m_shieldRate is the true rate from 0 to 1, and m_shieldRateValue is the eased value the
    /// number shows. m_damage is the size of the last change drawn by the overlay. m_damageTime is
    /// the hold, in seconds, before the overlay starts draining.
    /// </summary>
    float m_shieldRate = 0.0f;
    float m_shieldRateHis = 0.0f;
    float m_shieldRateValue = 0.0f;
    float m_damage = 0.0f;
    float m_damageTime = 0.0f;

    public List<UISprite>  m_valueList;
    public List<GameObject>  m_goWinNumList;
    public List<GameObject>  m_goWinMaxList;

    public float    shieldRate
    {
        set{ SetRate( value ); }
    }

    public bool isDown
    {
        set
        {
            // Only true acts: it shows the damaged face and sets a 0.5 second hold, replacing any
            // hold already running. False changes nothing, and the face recovers through Update.
            if ( value )
            {
                SetFaceDamaged();
                m_damageTime = DOWN_TIME;
            }
        }
    }

    readonly string SE_WARNING = "Sound/Se/se_battle_warning_lp";
    readonly string SE_CHARGE = "Sound/Se/se_battle_energy_charge_lp";
    AudioSource m_seWarningAs = null;
    AudioSource m_seChargeAs = null;



    /// <summary>
    /// Stops any looping warning or charge sound and clears the handles, so both can start again
    /// later.
    /// </summary>
    void OnDisable()
    {
        if ( m_seWarningAs != null )
        {
            SoundManager.GetInstance().Stop( SE_WARNING );
            m_seWarningAs = null;
        }
        if ( m_seChargeAs != null )
        {
            SoundManager.GetInstance().Stop( SE_CHARGE );
            m_seChargeAs = null;
        }
    }

    void    Awake()
    {
        // Must run before any SetSprNormal call, which restores these captured names.
        m_sprGageNormal = m_gage.spriteName;
        m_sprFrameNormal = m_frame.spriteName;

        m_sprGageBase1Normal = m_gageBase1.spriteName;
        m_sprGageBase2Normal = m_gageBase2.spriteName;

        m_sprRingNormal = m_ring.spriteName;

        m_gageDamaged.fillAmount = 0.0f;
        m_gage.fillAmount = GAGE_AMOUNT_MAX;

        Reset();
    }

    void    Update()
    {
        UpdateGage();
        UpdateValue();

        // Once the hold expires, the overlay drains at 1.75 per second, so a 0.35 drop clears in
        // 0.2 seconds. The face then returns to normal unless a result is showing.
        if ( m_damageTime <= 0 )
        {
            if ( m_damage > 0 )
            {
                m_damage -= DAMAGE_SP * GetDeltaTime();
                if ( m_damage <= 0)
                {
                    if ( !m_isEnd ) SetFaceNorm( false );
                    m_damage = 0;
                }
            }
        }
        m_damageTime -= GetDeltaTime();
        if ( m_damageTime < 0 ) m_damageTime = 0;

        // Large gaps ease with SmoothDamp, whose velocity starts from zero each frame. Gaps
        // between 0.001 and 0.005 step by 0.001 per frame, and anything smaller snaps to the
        // target.
        float   val = 0;
        if ( Mathf.Abs( m_shieldRate - m_shieldRateValue ) > SHIELD_VALUE_SLOW )
        {
            m_shieldRateValue = Mathf.SmoothDamp(m_shieldRateValue, m_shieldRate, ref val, SHIELD_VALUE_TIME );
        }
        else if ( Mathf.Abs( m_shieldRate - m_shieldRateValue) > SHIELD_VALUE_MIN )
        {
            if ( m_shieldRate > m_shieldRateValue )
            {
                m_shieldRateValue += SHIELD_VALUE_MIN;
            }
            else
            {
                m_shieldRateValue -= SHIELD_VALUE_MIN;
            }
        }
        else
        {
            m_shieldRateValue = m_shieldRate;
        }

        // The charge loop plays while the shown number is still rising toward a higher rate, and
        // stops once it catches up.
        if ( m_shieldRateValue < m_shieldRate )
        {
            if ( m_seChargeAs == null )
            {
                m_seChargeAs = SoundManager.GetInstance().Play( SE_CHARGE, SoundTbl.VOL_SE, SE_CHARGE, 1.0f, 1.0f, true, SoundManager.PlayMode.Change, 0.0f );
            }
        }
        else
        {
            if ( m_seChargeAs != null )
            {
                SoundManager.GetInstance().Stop( SE_CHARGE );
                m_seChargeAs = null;
            }
        }
    }

    void    SetRate( float _rate )
    {
        // Assigning the same rate again, as happens every frame, does nothing.
        if ( m_shieldRate != _rate )
        {
            // Below 0.25 the crisis look is applied, and the warning loop starts only on the
            // player's own panel. At 0.25 or above the normal look returns and any warning stops.
            if ( _rate < CRYSIS_SHIELD_RATE)
            {
                SetSprCrysis();
                if ( m_seWarningAs == null && m_isMyself )
                {
                    m_seWarningAs = SoundManager.GetInstance().Play( SE_WARNING, SoundTbl.VOL_SE, SE_WARNING, 1.0f, 1.0f, true, SoundManager.PlayMode.Change, 0.0f );
                }
            }
            else
            {
                SetSprNormal();
                if ( m_seWarningAs != null )
                {
                    SoundManager.GetInstance().Stop( SE_WARNING );
                    m_seWarningAs = null;
                }
            }
            if ( m_shieldRate > _rate )
            {
                SetFaceDamaged();
            }
            else
            {
                SetFaceNorm( true );
            }
            // Only an expired hold is restarted, so hits arriving within 0.75 seconds share one
            // hold. m_damage is taken before m_shieldRate is overwritten and is negative when the
            // shield rises.
            if ( m_damageTime <= 0 ) m_damageTime = DAMAGE_TIME;
            m_damage = m_shieldRate - _rate;
            m_shieldRateHis = m_shieldRate;
            m_shieldRate = _rate;

            // At zero, the caution marker that the crisis look showed is hidden again.
            if ( m_shieldRate == 0 )
            {
                m_caution.gameObject.SetActive( false );
            }
        }
    }

    void    UpdateGage()
    {
        m_gage.fillAmount = m_shieldRate * GAGE_AMOUNT_MAX;
        m_gageDamaged.fillAmount = m_damage * GAGE_AMOUNT_MAX;

        // Rotates the overlay so it starts where the remaining gauge ends: at rate 0.6 the angle
        // is 90.5 + 0.4 * 0.75 * 360 = 198.5 degrees.
        float isAngle = 90.5f + (1.0f - m_shieldRate) * GAGE_AMOUNT_MAX * 360;

        m_gageDamaged.transform.localRotation = Quaternion.Euler( new Vector3( 0.0f, 0.0f, isAngle ) );
    }

    void    UpdateValue()
    {
        // Rounds up, so any shield left shows at least 1. A rate of 0.4213 gives 422: three digits
        // with the thousands slot hidden.
        int val = Mathf.CeilToInt( m_shieldRateValue * SHIELD_VALUE_MAX );

        int d4 = (val/1000)%10;
        int d3 = (val/100)%10;
        int d2 = (val/10)%10;
        int d1 = val%10;

        if ( val >= 1000 )
        {
            if ( !m_valueList[3].gameObject.activeSelf ) m_valueList[3].gameObject.SetActive( true );
            m_valueList[3].spriteName = BattleTbl.fontNumSprHead + d4.ToString();
        }
        else
        {
            if ( m_valueList[3].gameObject.activeSelf ) m_valueList[3].gameObject.SetActive( false );
        }

        if ( val >= 100 )
        {
            if ( !m_valueList[2].gameObject.activeSelf ) m_valueList[2].gameObject.SetActive( true );
            m_valueList[2].spriteName = BattleTbl.fontNumSprHead + d3.ToString();
        }
        else
        {
            if ( m_valueList[2].gameObject.activeSelf ) m_valueList[2].gameObject.SetActive( false );
        }

        if ( val >= 10 )
        {
            if ( !m_valueList[1].gameObject.activeSelf ) m_valueList[1].gameObject.SetActive( true );
            m_valueList[1].spriteName = BattleTbl.fontNumSprHead + d2.ToString();
        }
        else
        {
            if ( m_valueList[1].gameObject.activeSelf ) m_valueList[1].gameObject.SetActive( false );
        }
        m_valueList[0].spriteName = BattleTbl.fontNumSprHead + d1.ToString();
    }

    void    SetSprNormal()
    {
        m_gage.spriteName = m_sprGageNormal;
        m_frame.spriteName = m_sprFrameNormal;

        m_gageBase1.spriteName = m_sprGageBase1Normal;
        m_gageBase2.spriteName = m_sprGageBase2Normal;

        m_ring.spriteName = m_sprRingNormal;

        m_caution.gameObject.SetActive( false );

        m_gage.GetComponent<Animation>().Play( "BattleIndShieldGageNorm" );
    }
    void    SetSprCrysis()
    {
        m_gage.spriteName = m_sprGageCrysis;
        m_frame.spriteName = m_sprFrameCrysis;

        m_gageBase1.spriteName = m_sprGageBase1Crysis;
        m_gageBase2.spriteName = m_sprGageBase2Crysis;

        m_ring.spriteName = m_sprRingCrysis;

        m_caution.gameObject.SetActive( true );

        m_gage.GetComponent<Animation>().Play( "BattleIndShieldGageCrysis" );
    }


    enum FACE_TYPE
    {
        NO,
        NORM,
        DAMAGE,
        MAX,
    }
    FACE_TYPE   m_faceType = FACE_TYPE.NO;
    /// <summary>
    /// m_faceType avoids reassigning the same sprite. Force rebuilds the normal face anyway, so a
    /// changed character name takes effect.
    /// </summary>
    void    SetFaceNorm( bool _isForce )
    {
        if ( m_faceType == FACE_TYPE.NORM && !_isForce ) return;

        string sprName = FACE_SPR_HEAD + m_charaName + "Norm";
        m_face.spriteName = sprName;
        m_faceType = FACE_TYPE.NORM;
    }
    void    SetFaceDamaged()
    {
        if ( m_faceType == FACE_TYPE.DAMAGE ) return;

        string sprName = FACE_SPR_HEAD + m_charaName + "Damage";
        m_face.spriteName = sprName;
        m_faceType = FACE_TYPE.DAMAGE;
    }

    /// <summary>
    /// Once a result face is shown, Update's recovery leaves it in place until Reset.
    /// </summary>
    bool    m_isEnd = false;
    public void SetResultWin()
    {
        SetFaceNorm( true );
        m_isEnd = true;
    }
    public void SetResultLose()
    {
        SetFaceDamaged();
        m_isEnd = true;
    }

    int m_winNum = 0;
    int m_winMax = 0;
    public void SetWinNum( int _win, int _max )
    {
        m_winNum = _win;
        m_winMax = _max;

        // Loops over the win-number list and indexes the max list with the same index, so the max
        // list needs at least as many entries. With 1 win of 2, pips 0 and 1 show as slots, and
        // pip 0 shows as won.
        for( int ii = 0; ii < m_goWinNumList.Count; ii++ )
        {
            if ( ii < m_winMax )
            {
                m_goWinMaxList[ii].SetActive( true );
            }
            else
            {
                m_goWinMaxList[ii].SetActive( false );
            }
            if ( ii < m_winNum )
            {
                m_goWinNumList[ii].SetActive( true );
            }
            else
            {
                m_goWinNumList[ii].SetActive( false );
            }
        }
    }

    const string STR_EN_FOOT = "En";

    void    SetName()
    {
        string name = NAME_SPR_HEAD + m_charaName;
        // With the English language setting, "En" is appended to the name sprite.
        if ( MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN )
        {
            name += STR_EN_FOOT;
        }
        m_name.spriteName = name;
    }

    /// <summary>
    /// Called from Awake and by the owner between rounds; rebuilds the face and name from the
    /// current character name.
    /// </summary>
    public void     Reset()
    {
        m_isEnd = false;
        SetFaceNorm( true );
        m_damageTime = 0;
        SetName();
    }
}
