/*
 * Drives the battle HUD from two actor states. Once both states are assigned, each frame copies
 * their shield rates and down flags, and the player's three attack energies, into the indicator
 * components. Timer, win counts and match result are passed on only when they are set. Awake fits
 * the camera distance and the timer height to the screen aspect. Reset writes to both states, so
 * they must be assigned before it is called.
 */
using UnityEngine;

public class BattleFrontend : CmnBase {
    ActorState m_myselfState = null;
    /// <summary>
    /// Assigning a state also hands its character name to the matching shield indicator, which
    /// builds its face and name sprites from it.
    /// </summary>
    public ActorState    myselfState {
        set
        {
            m_myselfState = value;
            m_myselfShield.charaName = value.charaName;
        }
    }
    ActorState m_enemyState = null;
    public ActorState    enemyState {
        set
        {
            m_enemyState = value;
            m_enemyShield.charaName = value.charaName;
        }
    }

    public Transform    m_trCamera  = null;

    public BattleIndTimer   m_timer = null;

    public BattleIndEnergy  m_energy = null;

    public BattleIndShield  m_myselfShield = null;
    public BattleIndShield  m_enemyShield = null;

    public int      remainTime
    { set { m_timer.remainTime = value; } }

    public BattleSeqResult.RESULT   result
    { set{ SetResult( value );} }


    public void     SetWinNum( int _myself, int _enemy, int _max )
    {
        m_myselfShield.SetWinNum( _myself, _max );
        m_enemyShield.SetWinNum( _enemy, _max );
    }

    /// <summary>
    /// Clears both shield panels and also lowers the down flag on both states.
    /// </summary>
    public void     Reset()
    {
        m_myselfShield.Reset();
        m_enemyShield.Reset();
        m_myselfState.isDown = false;
        m_enemyState.isDown = false;
    }


    void Awake()
    {
        // Aspect is clamped between 1:1 and 16:9, and both offsets scale with its inverse. At
        // 1920x1080 the aspect is about 1.778, giving z about -700 and y about 372; a 4:3 screen
        // gives z about -933 and y 496.
        float aspect = (float)Screen.width / (float)Screen.height;
        if ( aspect > 16.0f / 9.0f ) aspect = 16.0f / 9.0f;
        if ( aspect < 16.0f / 16.0f ) aspect = 16.0f / 16.0f;
        float z = -1244.4445f / aspect;
        m_trCamera.localPosition = new Vector3( 0, 0, z );

        float y = 661.3333f / aspect;
        m_timer.transform.localPosition = new Vector3( 0, y, 0 );
    }

    void Update()
    {
        if ( m_myselfState == null || m_enemyState == null ) return;

        UpdateState();
    }

    /// <summary>
    /// Energy comes only from the player's own state; the enemy feeds its shield and down flag
    /// only.
    /// </summary>
    void    UpdateState()
    {
        m_myselfShield.shieldRate = m_myselfState.shieldRate;
        m_enemyShield.shieldRate = m_enemyState.shieldRate;

        m_myselfShield.isDown = m_myselfState.isDown;
        m_enemyShield.isDown = m_enemyState.isDown;

        m_energy.leftEnergy = m_myselfState.attackEnergyLeft;
        m_energy.centerEnergy = m_myselfState.attackEnergyCenter;
        m_energy.rightEnergy = m_myselfState.attackEnergyRight;
    }

    void    SetResult( BattleSeqResult.RESULT _result )
    {
        switch( _result )
        {
        case BattleSeqResult.RESULT.WIN:
            m_myselfShield.SetResultWin();
            m_enemyShield.SetResultLose();
            break;
        case BattleSeqResult.RESULT.LOSE:
            m_myselfShield.SetResultLose();
            m_enemyShield.SetResultWin();
            break;
        // A draw shows the losing face on both sides; a value not matched here changes nothing.
        case BattleSeqResult.RESULT.DRAW:
            m_myselfShield.SetResultLose();
            m_enemyShield.SetResultLose();
            break;
        }
    }
}
