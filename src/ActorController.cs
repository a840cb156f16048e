/*
 * Runs one fighter in a two-actor battle. SetReady builds the actor: it loads the model, the
 * bullet types and the per-attack objects, and keeps only the input component that matches
 * inputType. SetReset and SetBegin return it to its start pose and wake it. Each frame, Exec lets
 * the chosen input source drive m_input unless the actor is asleep, paused or in hit stun.
 * UpdateState then runs the logic for the current state, and UpdatePosition moves the actor by the
 * sum of four velocity vectors, keeps it apart from the enemy, bounces it off Stage colliders and
 * turns it toward m_aimEulerAngle. Bullet hits arrive through RelayOnTriggerEnter and HitBullet,
 * which apply damage, impact, stun and knock-downs. enemyController must be set before Exec does
 * anything.
 */
using UnityEngine;
using System.Collections.Generic;

//
// キャラクターの制御.
//
public class ActorController : CmnBase
{
  /// <summary>
  /// Selects the branch of UpdateState. NO is the default value m_state holds before SetReady sets
  /// MOVE; neither NO nor WAIT has a case in UpdateState, so an actor in those states neither
  /// updates nor moves.
  /// </summary>
  public enum STATE
  {
    NO = 0,     //!< 初期値.
    WAIT,       //!< 待機.
    MOVE,       //!< 通常移動.
    GUARD,			//!< 守り.
    ATTACK,     //!< 攻撃.
    DOWN,       //!< ダウン.
    COMEBACK,   //!< 復帰.
    WIN,        //!< 勝利.

    MAX,        //!< 要素数.
  }

  /// <summary>
  /// Also used as the index into the OBJ1 and OBJ2 object lists. NO=0 through RIGHT_TURBO=6,
  /// FIRE_MAX reuses 6, then CLOSED=7, CLOSED_TURBO=8 and MAX=9, so each of those lists holds nine
  /// slots.
  /// </summary>
  public enum ATTACK_TYPE
  {
    NO = 0,
    LEFT,           //!< 左弱.
    CENTER,         //!< 中弱.
    RIGHT,          //!< 右弱.
    LEFT_TURBO,     //!< 左強.
    CENTER_TURBO,   //!< 中強.
    RIGHT_TURBO,    //!< 右強.
    /// <summary>
    /// An alias with the same value as RIGHT_TURBO, so CLOSED still follows at 7.
    /// </summary>
    FIRE_MAX = RIGHT_TURBO,
    CLOSED,         //!< 振り向き攻撃.
    CLOSED_TURBO,   //!< 振り向き攻撃.

    MAX
  }

  //! オブジェクトの種類.
  private enum OBJ
  {
    /// <summary>
    /// Index into m_objsList. OBJ1 and OBJ2 are added for every actor, but CollectObj adds SP1 to
    /// SP3 only for the actor types that use them, so SP2 and SP3 exist only for SHENLONG and
    /// AKATSUBAKI.
    /// </summary>
    OBJ1 = 0,   //!< 攻撃オブジェクト1.
    OBJ2,       //!< 攻撃オブジェクト2.
    SP1,        //!< 専用オブジェクト1.
    SP2,        //!< 専用オブジェクト2.
    SP3,        //!< 専用オブジェクト3.

    MAX
  }

  /// <summary>
  /// Set by name lookup in Awake; its isClosed flag enables guarding and swaps right attacks for
  /// closed attacks.
  /// </summary>
  protected BattleCamera m_battleCamera;

  /// <summary>
  /// Set at the end of SetReady; SetBegin asserts it.
  /// </summary>
  protected bool m_isReady;                                 //!< 準備.
	protected ActorInput.TYPE m_inputType;					          //!< 入力タイプ.
  protected int m_userId;                                   //!< ユーザーID.
  protected int m_winNum;													          //!< 勝ち数.
	protected ActorSpec.Spec m_spec;									          //!< 仕様.

  //! オブジェクトリスト.
	protected class Objs
	{
		/// <summary>
		/// For OBJ1 and OBJ2 there is one slot per ATTACK_TYPE value, holding null where the spec
		/// gives "NO" or no child is found; SP lists get one slot per table entry.
		/// </summary>
		public List<GameObject> objs = new List<GameObject>();
	}
  protected List<Objs> m_objsList;                          //!< オブジェクトリスト.

  public Vector3 moveVelocity { get { return m_moveVelocity; } }
  protected Vector3 m_moveVelocity = Vector3.zero;        //!< 移動ベクトル.
  protected Vector3 m_dashVelocity = Vector3.zero;        //!< ダッシュベクトル.
  /// <summary>
  /// HitBullet adds to it; it decays by RESIST_RATE_IMPACT only while not in hit stun, and a wall
  /// hit zeroes its horizontal part.
  /// </summary>
  protected Vector3 m_impactVelocity = Vector3.zero;      //!< 衝撃ベクトル.
  /// <summary>
  /// Rebuilt in UpdateStateAttack and zeroed at the end of every UpdatePosition, so it only moves
  /// the actor on the frame it was set.
  /// </summary>
  protected Vector3 m_attackClosedVelocity = Vector3.zero; //!< 振り向き攻撃の移動.
  protected Vector3 m_aimEnemyAng = Vector3.zero;				  //!< 敵認識角度.
  protected Vector3 m_aimEulerAngle = Vector3.zero;				//!< 目標角度.

  /// <summary>
  /// Both effect timers count down every frame in UpdateEffect and may go below zero; launching an
  /// effect sets them back to the matching interval.
  /// </summary>
  protected float m_dashEffSmokeTime;                       //!< ダッシュ煙エフェクト.
  protected float m_dashEffRingTime;                        //!< ダッシュ衝撃波エフェクト.

  /// <summary>
  /// Set on reaching VERTICAL_MIN and cleared only above DASH_EFF_VERTICAL (1.5), so bounces that
  /// stay between 0.5 and 1.5 do not replay the down-landing effect.
  /// </summary>
  protected bool m_isLand = false;                          //!< 着地しているか.
  /// <summary>
  /// Toggled by SetJump; UpdatePosition steers height toward VERTICAL_MAX when true and
  /// VERTICAL_MIN when false. SetDown and SetReset clear it.
  /// </summary>
  public bool m_isHigh = false;                            //!< 高さフラグ.
  /// <summary>
  /// While true, Exec skips the input source but UpdateState still runs; a DOWN actor also cannot
  /// come back while it is set.
  /// </summary>
  protected bool m_isSleep = true;                          //!< 行動休止.

  /// <summary>
  /// Set by SetAttack and reset to NO when the attack stun ends; NO also disables the closed-attack
  /// pursuit.
  /// </summary>
  protected BulletSpec.TYPE m_bulletType = BulletSpec.TYPE.NO; //!< 発射の弾タイプ.

  /// <summary>
  /// The attack timers below are all loaded together by SetAttack from the bullet spec.
  /// </summary>
  protected float m_attackReadyTime;                        //!< 攻撃 発射までの時間
  protected float m_attackAfterProgress;                    //!< 攻撃 発射して経過した時間
  protected float m_attackAimTime;                          //!< 攻撃 敵を向く時間.
  protected float m_attackStanTime;                         //!< 攻撃 硬直時間.
  protected float m_attackDisableTime;                      //!< 攻撃 待ち時間.
  /// <summary>
  /// While above zero in MOVE or GUARD, UpdateMove keeps the current facing and animation and
  /// UpdateObject is skipped.
  /// </summary>
  protected float m_attackKeepTime;                         //!< 攻撃時の継続時間.
  protected float m_attackClosedTime = 0;                   //!< 振り向き攻撃の時間.

  /// <summary>
  /// While true, right and closed attacks cannot be chosen and SHENLONG's SP1 stays hidden; only
  /// the isReturnSword setter clears it.
  /// </summary>
  protected bool m_isThroughSword = false;                  //!< シェンロンの剣を飛ばしたか.
  protected ActorAnimation.STAT m_attackFireAnim;           //!< 攻撃時のアニメーション.

  /// <summary>
  /// UpdateState recomputes it each frame, then the state handlers may override it before
  /// UpdatePosition reads it.
  /// </summary>
  protected bool m_isAimEnemy;		                        	//!< 敵認識.
	/// <summary>
	/// While above zero, HitBullet ignores bullets. SetAttack loads it from the spec, comeback sets
	/// it to 0.5 s, and a jump during an attack or SetDown clears it.
	/// </summary>
	protected float m_noDamageTime;                        	  //!< ダメージ反応無時間.
	public bool isAimEnemy { get { return m_isAimEnemy; } }

  /// <summary>
  /// While above zero, Exec only counts it down and pauses the animation, so input, state and
  /// movement freeze.
  /// </summary>
  protected float m_hitStanTime;                            //!< ダメージ硬直時間.

  protected bool m_isUseAic = true;                         //!< AI制御許可.

  /// <summary>
  /// Read by every state handler; SetInput replaces it and ResetInput makes a fresh one, and it is
  /// null until SetReady.
  /// </summary>
  protected ActorInput m_input;                             //!< コンディション.

  /// <summary>
  /// Must be set before SetReady, because SetReady destroys the input components that do not match
  /// it.
  /// </summary>
  public ActorInput.TYPE inputType
	{
    get { return m_inputType; }
    set { m_inputType = value; }
  }

  public Vector3 inputKeyMove
	{
    get { return m_input.move; }
  }
  public uint inputKeyState
	{
    get { return m_input.keyState; }
  }
  public int userId
	{
    get { return m_userId; }
    set { m_userId = value; }
  }
  public int winNum
	{
    get { return m_winNum; }
    set { m_winNum = value; }
  }
  public Vector3 beginPosition
	{ 
    get { return m_beginPosition; }
    set { m_beginPosition = value; }
  }
  public Vector3 beginRotation
	{
    get { return m_beginRotation; }
    set { m_beginRotation = value; }
  }
  protected Vector3 m_beginPosition = Vector3.zero;
  protected Vector3 m_beginRotation = Vector3.zero;

  /// <summary>
  /// The setter also aims the bullet launcher at the new enemy, so m_bulletLauncher must already be
  /// assigned and the value must not be null.
  /// </summary>
  public ActorController enemyController
	{
    get { return m_enemyController; }
    set
    {
      m_enemyController = value;
      m_bulletLauncher.trTarget = value.transform;
    }
  }
  /// <summary>
  /// Read only by PlayComeBackVoice to compare shield rates.
  /// </summary>
  public ActorState enemyState
	{
    set { m_enemyState = value; }
  }
  public BulletLauncher bulletLauncher { get { return m_bulletLauncher; } }
  public BulletSpec.TYPE attackBulletType { get { return m_bulletType; } }
  public float attackReadyTime { get { return m_attackReadyTime; } }

  public bool isHigh { get { return m_isHigh; } }       //!< 高さフラグ.
  public bool isSleep { get { return m_isSleep; } }     //!< 行動休止.

  /// <summary>
  /// Any assignment, true or false, plays the ready sound, clears m_isThroughSword and resets the
  /// attack objects; for SHENLONG, SetAtkObj(NO) then shows SP1 again because the flag is now
  /// false.
  /// </summary>
  public bool isReturnSword
	{
		set
		{
      SoundManager.GetInstance().PlaySe("se_battle_ready_c");

			m_isThroughSword = false;

			SetAtkObj(ATTACK_TYPE.NO);
		}
	}

	/// <summary>
	/// Only raises the stun: assigning 0.2 while 0.3 remains keeps 0.3. HitBullet writes the field
	/// directly for its own stun, which replaces the value instead.
	/// </summary>
	public float hitStanTime
	{
		set
		{
			if (m_hitStanTime < value)
			{
				m_hitStanTime = value;
			}
		}
	}

	public bool isMove
	{
		get
		{
			return m_moveVelocity.magnitude > MOVE_ENABLE_SP;
		}
	}

	public STATE state
	{
		get
		{
			return m_state;
		}
	}

	public bool isGuard
	{
		get
		{
			return m_state == STATE.GUARD;
		}
	}

	/// <summary>
	/// m_stateTime restarts on each state change, so this is true only for the first 0.5 s of a
	/// DOWN.
	/// </summary>
	public bool isDown
	{
		get
		{
			return m_state == STATE.DOWN && m_stateTime < DOWN_NOTICE_TIME;
		}
	}

	public bool isDead
	{
		get
		{
			return m_actorState.shieldRate <= 0;
		}
	}

	/// <summary>
	/// Matches the early return in HitBullet, which also ignores hits during DOWN and COMEBACK.
	/// </summary>
	public bool isNoDamage
	{
		get
		{
			return m_noDamageTime > 0 || m_state == STATE.DOWN || m_state == STATE.COMEBACK;
		}
	}
	/// <summary>
	/// Subtracted from the vertical velocity once per UpdatePosition call while DOWN; it is not
	/// scaled by frame time.
	/// </summary>
	private readonly float GRAVITY = 0.40833333f;                   //!< 重力.
  private readonly float RESIST_RATE_IMPACT = 20f;                //!< レジスト率 ダメージ時⇒衝撃.
  private readonly float RESIST_RATE_DASH = 2f;                   //!< レジスト率 ダッシュ時⇒加速.
  private readonly float RESIST_RATE_DOWN = 0.01f;                //!< レジスト率 ダウン時⇒落下.
  /// <summary>
  /// VERTICAL_MAX is the high target height and the clamp in GetReflectPos; VERTICAL_MIN is the low
  /// target and the ground level for landing.
  /// </summary>
  public readonly float VERTICAL_MAX = 10f;                       //!< 高さ⇒上限.
  public readonly float VERTICAL_MIN = 0.5f;                      //!< 高さ⇒下限.
  /// <summary>
  /// Applied to a falling velocity when a downed actor lands, giving an upward bounce: -10 becomes
  /// 3.
  /// </summary>
  public readonly float DOWN_LAND_IMPACT_RATE = -0.3f;            //!< ダウン着地時の移動量.

  private readonly float DASH_EFF_SMOKE_TIME = 0.05f;             //!< ダッシュ⇒煙の間.
  private readonly float DASH_EFF_RING_TIME = 0.5f;               //!< ダッシュ⇒リングの間.
  /// <summary>
  /// The ring effect and dash sound fire when the stick starts from a standstill or turns more than
  /// 30 degrees from the current heading, at most once per DASH_EFF_RING_TIME.
  /// </summary>
  private readonly float DASH_EFF_RING_ANG = 30f;                 //!< ダッシュ⇒リング発生の角度差.
  /// <summary>
  /// Dash smoke appears only below this height, and m_isLand clears only above it.
  /// </summary>
  private readonly float DASH_EFF_VERTICAL = 1.5f;                //!< ダッシュ⇒高さフラグ.

  private readonly float MOVE_ENABLE_SP = 6f;                     //!< 移動可能速度.

  private readonly float COMEBACK_TIME = 0.35f;                   //!< 復帰⇒時間.
  private readonly float COMEBACK_NODAMAGE_TIME = 0.5f;           //!< 復帰⇒無敵.

  private readonly float DOWN_TIME = 2.2f;                        //!< ダウン⇒時間.
  private readonly float DOWN_NOTICE_TIME = 0.5f;                 //!< ダウン⇒ダウンだと分かる時間.

  /// <summary>
  /// Used both as the horizontal speed away from the enemy and as the upward speed of a forced
  /// network down.
  /// </summary>
  private readonly float NET_DOWN_VELOCITY = 22f;						    	//!< ネットワーク時のダウン速度.

  /// <summary>
  /// The share of the remaining turn taken per second; at 60 fps, 20/60 closes about a third of the
  /// angle gap each frame.
  /// </summary>
  private readonly float ROT_SP = 20f;                            //!< 回転速度.
  /// <summary>
  /// The minimum XZ gap kept from the enemy, the distance below which aiming keeps the last angle,
  /// the look-ahead added to the wall ray and the push off a wall.
  /// </summary>
  private readonly float CHARA_COLLI_SIZE = 2f;                   //!< キャラクター同士のカラーサイズ.

  /// <summary>
  /// See PlayAttackVoice for how these gate voices.
  /// </summary>
  private readonly float VOICE_TIME_MIN = 0.3f;                   //!< ボイス 最短時間.
  private readonly float VOICE_RANDOM_MIN = 1f;                   //!< ボイス ランダム用 最低時間.
  private readonly float VOICE_RANDOM_RATE = 0.1f;                //!< ボイス ランダム確率.
  private readonly float VOICE_CHANCE_RATE = 0.1f;                //!< ボイス チャンス確率.
  private readonly float THROUGH_SWORD_DISABLE_TIME = 0.1f;       //!< 剣のすり抜け 無効時間.

  /// <summary>
  /// A guarded hit from a closed bullet plays one entry of this table at random.
  /// </summary>
  private readonly string[] SE_GUARD_TBL =                        //!< SE ガードテーブル.
  {
    "se_battle_guard_sword_a",
    "se_battle_guard_sword_b",
    "se_battle_guard_sword_c",
  };

  /// <summary>
  /// Must be assigned before SetReady, which calls SetBegin on it before fetching this object's
  /// ActorAnimation.
  /// </summary>
  public ActorAnimation m_anim;                                   //!< アニメーション.
  public BulletLauncher m_bulletLauncher;                         //!< 弾 発射機.

  public ActorState m_actorState;                                 //!< アクター状態.

  /// <summary>
  /// SetReady keeps only the components that match inputType, and Exec calls Ctrl on the matching
  /// one, so that one must not have been destroyed.
  /// </summary>
  public InputByAi m_inputByAi;                                   //!< ユーザー入力 AI用.
  public InputByUser m_inputByUser;                               //!< ユーザー入力 プレイヤー用.
  public InputByNetwork m_inputByNetwork;                         //!< ユーザー入力 ネットワーク用.
  public InputByReplay m_inputByReplay;                           //!< ユーザー入力 リプレイ用.

  private ActorController m_enemyController;                      //!< 敵アクター制御インスタンス.
  private ActorState m_enemyState;                                //!< 敵アクター状態インスタンス.

	/// <summary>
	/// UpdateState compares m_state with m_stateHis to reset m_stateTime, so a state set during a
	/// frame starts its timer from zero on the next frame.
	/// </summary>
	private STATE m_state;																	//!< 状態.
	private STATE m_stateHis;															//!< 前回状態.
	private float m_stateTime;															//!< 状態で経過した時間..

  public float shieldRate
	{
    get
		{
      return m_actorState.shieldRate;
    }
    set
		{
      m_actorState.shieldRate = value;
    }
  }
  public ActorSpec.TYPE actorType { get { return m_actorState.type; } }
  public ActorState actorState { get { return m_actorState; } }

  private float m_attackVoiceTime;                      //!< 攻撃 ボイス時間.
  private float m_damageVoiceTime;                      //!< ダメージ ボイス時間.

  private Texture m_cubeTex;
  /// <summary>
  /// Applies right away to the children that exist now, so it must be set after SetReady has added
  /// the model for the model to receive it.
  /// </summary>
  public Texture cubemap
	{
    set
		{
      m_cubeTex = value;
      SetCubeMap();
    }
  }

	public void Awake()
  {
    m_battleCamera = GameObject.Find("BattleCameraPpsv2").GetSafeComponent<BattleCamera>();
  }

	/**
	 * @brief 準備.
	 */
	public void SetReady(ActorSpec.TYPE _type)
	{
    // The type must be stored first, because the spec, the prefab and the bullet set all derive
    // from it.
    m_actorState.type = _type;
    m_spec = Singleton<CmnSpec>.GetInstance().GetActorSpec(m_actorState.type);

    GameObject prefab = (GameObject)Resources.Load(ActorSpec.prefabTbl[(int)m_actorState.type]);
    GameObject obj = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0)));

    // The new instance is parented under this actor and its local transform is reset, so the model
    // sits at the actor's origin.
    obj.transform.root.parent = transform;
    obj.name = "Actor";
    obj.transform.localPosition = Vector3.zero;
    obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    obj.transform.localScale = Vector3.one;

    m_anim.SetBegin(obj.transform);
    m_anim = this.gameObject.GetComponent<ActorAnimation>();
    m_anim.spec = m_spec;
    
    // Loads all eight bullet types named by the spec, so any attack chosen in UpdateStateMove can
    // charge and launch.
    m_bulletLauncher.Load( m_spec.attackR );
    m_bulletLauncher.Load( m_spec.attackC );
    m_bulletLauncher.Load( m_spec.attackL );
    m_bulletLauncher.Load( m_spec.attackTurboR );
    m_bulletLauncher.Load( m_spec.attackTurboC );
    m_bulletLauncher.Load( m_spec.attackTurboL );
    m_bulletLauncher.Load( m_spec.attackClosed );
    m_bulletLauncher.Load( m_spec.attackTurboClosed );
    
    // CollectObj searches the newly added model's children by name and reads m_spec, so it must
    // follow the instantiation and the spec lookup.
    CollectObj();

    m_input = new ActorInput();

    // The actor starts in MOVE but asleep; SetBegin wakes it.
    m_state = STATE.MOVE;
		m_isSleep = true;

		// Destroys the input components that will not drive this actor; the kept one is what Exec
		// calls each frame.
		switch ( m_inputType )
		{
			case ActorInput.TYPE.USER:
				SafeDestroy( ref m_inputByAi );
				SafeDestroy( ref m_inputByNetwork );
        SafeDestroy( ref m_inputByReplay );
        break;
			case ActorInput.TYPE.AI:
				SafeDestroy( ref m_inputByUser );
				SafeDestroy( ref m_inputByNetwork );
        SafeDestroy( ref m_inputByReplay );
        break;
			// NETWORK keeps both the user and network components.
			case ActorInput.TYPE.NETWORK:
				SafeDestroy( ref m_inputByAi );
				SafeDestroy( ref m_inputByReplay );
        break;
			case ActorInput.TYPE.REPLAY:
				SafeDestroy( ref m_inputByUser );
        SafeDestroy( ref m_inputByAi );
        SafeDestroy( ref m_inputByNetwork );
				break;
			// DEBUG keeps no input component, so only SetInput can change m_input.
			case ActorInput.TYPE.DEBUG:
				SafeDestroy( ref m_inputByUser );
				SafeDestroy( ref m_inputByAi );
				SafeDestroy( ref m_inputByNetwork );
				SafeDestroy( ref m_inputByReplay );
        break;
			default:
			    Log.Error("Actor Input is not setting. " + m_inputType);
				break;
		}
		// Set even when the input type is unknown and only logged.
		m_isReady = true;
	}

	public void SetReset()
	{
    // Restores position, rotation and every velocity and effect timer, and leaves the actor asleep
    // in MOVE with the idle animation.
    m_actorState.SetStart();

    transform.localPosition = m_beginPosition;
		transform.localEulerAngles = m_beginRotation;
    m_moveVelocity = Vector3.zero;
		m_dashVelocity = Vector3.zero;
		m_attackClosedVelocity = Vector3.zero;
    m_impactVelocity = Vector3.zero;

		m_dashEffSmokeTime = 0;
    m_dashEffRingTime = 0;
		m_isLand = false;
    m_isHigh = false;
		m_isSleep = true;
		
		// A thrown sword is brought back through the setter so that its flag and objects are reset
		// with the rest.
		if ( m_isThroughSword )
		{
			isReturnSword = true;
		}

    m_state = STATE.MOVE;
		m_anim.SetAnim( ActorAnimation.STAT.IDLE, 1000);

		m_bulletLauncher.Reset();

		// Clears the held input so that no key from the last round carries over.
		ResetInput();
  }

	public void SetBegin()
	{
		// SetReady must have run first.
		Assert(m_isReady, "Actor is not ready.");

    m_isSleep = false;

		m_state = STATE.MOVE;
    if ( m_anim.stat != ActorAnimation.STAT.IDLE)
    {
      m_anim.SetAnim(ActorAnimation.STAT.IDLE, 1000);
    }
  }

	public void SetSleep()
	{
		m_isSleep = true;
	}

	/// <summary>
	/// UpdateState still runs while asleep, so UpdateStateWin plays the win sequence without input.
	/// </summary>
	public void SetWin()
	{
		if ( m_state != STATE.WIN )
    {
      m_state = STATE.WIN;
    }
    m_isSleep = true;
  }

	/// <summary>
	/// Has effect only for an actor with a replay input component; the recorded position is used by
	/// UpdatePosition, and shield is forced to the recorded value.
	/// </summary>
	public void SetReplay(BattleReplay.Player _replay)
	{
		if ( m_inputByReplay != null && _replay != null )
		{
			m_inputByReplay.nextPos = _replay.pos;
			m_inputByReplay.move = _replay.move;
			m_inputByReplay.keyState = _replay.keyState;
			if ( shieldRate != _replay.shieldRate )
			{
				shieldRate = _replay.shieldRate;
			}
		}
	}

	public void Exec()
  {
		// Unity's overloaded equality reports a destroyed object as null, which ends the frame
		// here.
		if ( this == null )
		{
			return;
		}

		// Most steps read the enemy's transform or state, so nothing runs until the enemy is set.
		if ( m_enemyController == null )
		{
			return;
		}

		// Hit stun freezes the frame: input, state and movement are skipped and the animation is
		// paused. COMEBACK clears any stun at once.
		if ( m_hitStanTime > 0 )
		{
			if ( m_state == STATE.COMEBACK )
			{
				m_hitStanTime = 0;
			}
			else
			{
				m_hitStanTime -= GetDeltaTime();

				m_anim.SetPause(true);
			}
			return;
		}
    // Resumes the animation paused during hit stun.
    m_anim.SetPause(false);

		// 行動している時だけ.
		if ( !m_isSleep && !MonoSingleton<CmnConfig>.GetInstance().isPause )
		{
			// Lets the matching input source act this frame; the state handlers then read m_input.
			switch ( m_inputType )
			{
				case ActorInput.TYPE.USER:
					m_inputByUser.Ctrl();
          break;

				case ActorInput.TYPE.AI:
					m_inputByAi.Ctrl();
          break;

				case ActorInput.TYPE.NETWORK:
					m_inputByNetwork.Ctrl();
          break;

				case ActorInput.TYPE.REPLAY:
					m_inputByReplay.Ctrl();
          break;

				case ActorInput.TYPE.DEBUG:
          break;

				default:
					Log.Error("UserType is not setting. " + m_inputType);
          break;
			}
    }

    // Runs even while asleep or paused, so downs, landings and win poses keep playing.
    UpdateState();

    UpdateEffect();
  }

  /**
	 * @brief 状態で更新.
	 */
  private void UpdateState()
  {
		// By default the actor faces the enemy when slower than MOVE_ENABLE_SP and not downed or
		// coming back; the state handlers may override this.
		if ( m_moveVelocity.magnitude < MOVE_ENABLE_SP
		&& m_state != STATE.DOWN
		&& m_state != STATE.COMEBACK )
		{
			m_isAimEnemy = true;
		}
		else
		{
			m_isAimEnemy = false;
		}
		// Clamped so that isNoDamage and HitBullet see exactly zero once the timer expires.
		if ( m_noDamageTime > 0 )
    {
      m_noDamageTime -= GetDeltaTime();
      if ( m_noDamageTime < 0 )
      {
        m_noDamageTime = 0;
      }
    }
    
		if ( m_state != m_stateHis )
		{
			m_stateTime = 0;
			m_stateHis = m_state;
		}

    // GUARD shares the MOVE handler, and that handler is also what leaves GUARD.
    switch ( m_state )
    {
      // 移動.
      case STATE.MOVE:
        UpdateStateMove();
        UpdatePosition();
        break;

			case STATE.GUARD:
				UpdateStateMove();
        UpdatePosition();
        break;

      // 攻撃.
      case STATE.ATTACK:
        UpdateStateAttack();
        UpdatePosition();
        break;
      // ダウン.
      case STATE.DOWN:
        UpdateStateDown();
        UpdatePosition();
        break;

      // 復帰.
      case STATE.COMEBACK:
        UpdateStateComeBack();
        UpdatePosition();

        break;

      // 勝利.
      case STATE.WIN:
        UpdateStateWin();
        UpdatePosition();
        break;
    }
		// Advanced after the handler, so the first frame of a state sees m_stateTime as 0.
		m_stateTime += GetDeltaTime();
  }

  /**
	 * @brief 移動時の更新.
	 */
  private void UpdateStateMove()
  {
		// ジャンプ.
    if ( m_input.isJump )
		{
			// SetJump toggles the height target and turns ATTACK into MOVE.
			SetJump();
		}

		// 移動.
		UpdateMove();

    // 防御.
    if ( m_input.isStance && m_battleCamera.isClosed )
    {
      // A guard needs the stance held, a closed camera and, in SetGuard, zero horizontal velocity.
      SetGuard();
    }
		else if ( m_state == STATE.GUARD )
		{
			m_state = STATE.MOVE;
		}

    // 攻撃.
    if ( m_attackKeepTime > 0 )
    {
      // While the keep time runs, UpdateObject is skipped, so the attack's objects stay as
      // SetAtkObj left them.
      m_attackKeepTime -= GetDeltaTime();
    }
    else
    {
      UpdateObject();
    }

    // These stay NO when no attack is chosen, which skips the firing block below.
    ATTACK_TYPE fireType = ATTACK_TYPE.NO;
    BulletSpec.TYPE fireBullet = BulletSpec.TYPE.NO;
    ActorAnimation.STAT fireAnimStat = ActorAnimation.STAT.NO;
    if ( m_attackDisableTime > 0 )
    {
      m_attackDisableTime -= GetDeltaTime();
    }
    // Tested after the decrement, so an attack can be chosen on the very frame the delay runs out.
    if ( m_attackDisableTime <= 0 )
    {
      // Holding stance picks the turbo version; center wins over left, and left wins over right.
      if ( m_input.isStance )
      {
        if ( m_input.isAttackCenter )
        {
          fireBullet = m_spec.attackTurboC;
          fireType = ATTACK_TYPE.CENTER_TURBO;
          fireAnimStat = ActorAnimation.STAT.ATK_CT_READY;
          m_attackFireAnim = ActorAnimation.STAT.ATK_CT;
        }
        else if ( m_input.isAttackLeft )
        {
          fireBullet = m_spec.attackTurboL;
          fireType = ATTACK_TYPE.LEFT_TURBO;
          fireAnimStat = ActorAnimation.STAT.ATK_LT_READY;
          m_attackFireAnim = ActorAnimation.STAT.ATK_LT;
        }
        else if ( m_input.isAttackRight )
        {
          // 剣を飛ばしている間は、右攻撃不可.
          if ( m_isThroughSword == false )
          {
            // With a closed camera the right button gives the closed attack instead.
            if ( m_battleCamera.isClosed )
            {
              fireBullet = m_spec.attackTurboClosed;
              fireType = ATTACK_TYPE.CLOSED_TURBO;
              fireAnimStat = ActorAnimation.STAT.ATK_CLOSEDT_READY;
              m_attackFireAnim = ActorAnimation.STAT.ATK_CLOSEDT;
            }
            else
            {
              fireBullet = m_spec.attackTurboR;
              fireType = ATTACK_TYPE.RIGHT_TURBO;
              fireAnimStat = ActorAnimation.STAT.ATK_RT_READY;
              m_attackFireAnim = ActorAnimation.STAT.ATK_RT;
            }
          }
        }
      }
      else if ( m_input.isAttackCenter )
      {
        fireBullet = m_spec.attackC;
        fireType = ATTACK_TYPE.CENTER;
        fireAnimStat = ActorAnimation.STAT.ATK_C_READY;
        m_attackFireAnim = ActorAnimation.STAT.ATK_C;
      }
      else if ( m_input.isAttackLeft )
      {
        fireBullet = m_spec.attackL;
        fireType = ATTACK_TYPE.LEFT;
        fireAnimStat = ActorAnimation.STAT.ATK_L_READY;
        m_attackFireAnim = ActorAnimation.STAT.ATK_L;
      }
      else if ( m_input.isAttackRight )
      {
        // 剣を飛ばしている間は、右攻撃不可.
        if ( m_isThroughSword == false )
        {
          if ( m_battleCamera.isClosed )
          {
            fireBullet = m_spec.attackClosed;
            fireType = ATTACK_TYPE.CLOSED;
            fireAnimStat = ActorAnimation.STAT.ATK_CLOSED_READY;
            m_attackFireAnim = ActorAnimation.STAT.ATK_CLOSED;
          }
          else
          {
            fireBullet = m_spec.attackR;
            fireType = ATTACK_TYPE.RIGHT;
            fireAnimStat = ActorAnimation.STAT.ATK_R_READY;
            m_attackFireAnim = ActorAnimation.STAT.ATK_R;
          }
        }
      }
    }
		
		if ( fireBullet != BulletSpec.TYPE.NO )
    {
      BulletSpec.Spec spec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(fireBullet);
      // The attack starts only if the energy for its three costs can be paid; otherwise the press
      // is dropped and nothing changes.
      if ( m_actorState.UseAttackEnergy( spec.costL, spec.costC, spec.costR ) )
      {
        SetAttack( fireAnimStat, fireBullet );
        SetAtkObj(fireType);

        PlayAttackVoice( fireType );
      }
    }
  }

	/**
	 * @brief 攻撃時の更新.
	 */
  private void UpdateStateAttack()
  {
    if ( m_attackReadyTime > 0 )
    {
      m_attackReadyTime -= GetDeltaTime();
      if( m_attackReadyTime <= 0 )
		  {
        // The bullet launches on the frame the ready time crosses zero. SetAttack asserts it
        // started above zero, so this always happens once.
        m_bulletLauncher.Launch(m_bulletType, m_userId );

        // 立ちモーション再生.
        m_anim.SetAnim(m_attackFireAnim, m_attackStanTime, m_attackDisableTime);

        // 硬直以外からのキャンセル可能な攻撃は移動ベクトル加算.
        BulletSpec.Spec spec =  Singleton<CmnSpec>.GetInstance().GetBulletSpec(m_bulletType);

        // ダブルダッシュなら移動.
        if( m_bulletType == BulletSpec.TYPE.BS_DD )
        {
          SetAttackDoubleDash();
        }

        // 回復.
        if( m_bulletType == BulletSpec.TYPE.AT_CURE )
        {
          // The heal reuses SetDamage with a negative amount.
          m_actorState.SetDamage( -spec.damage, 0 );
		    }

				// Local -Z is rotated by the facing and scaled by fireVelocity, then added once as
				// a push: facing +Z with fireVelocity 5 adds (0,0,-5).
				Vector3 vel = new Vector3(0.0f, 0, -1);
				vel = Quaternion.Euler(transform.rotation.eulerAngles) * vel;
				vel *= spec.fireVelocity;

				m_moveVelocity += vel;

			}

      // 敵を向く時間.
      if ( m_attackAimTime > 0 )
		  {
        // The aim phase lies inside the ready branch, so the actor tracks the enemy only while
        // charging.
        m_attackAimTime -= GetDeltaTime();
        m_isAimEnemy = true;
      }
      else
      {
        // After the aim time, the y component of m_input.move turns the target angle at
        // rotatePower per second.
        m_isAimEnemy = false;

        // 方向変更.
        m_aimEulerAngle.y += m_input.move.y * m_spec.rotatePower * GetDeltaTime();
      }
    }
    
		// シェンロンだけは経過時間で剣消去.
		if ( m_attackReadyTime <= 0 )
		{
			// Counted from the launch frame; SL_TR_R and SL_TR_L use it to hide their sword
			// objects after enableWaitTime.
			m_attackAfterProgress += GetDeltaTime();

			if ( m_isThroughSword == false )
			{
				BulletSpec.Spec spec =  Singleton<CmnSpec>.GetInstance().GetBulletSpec(m_bulletType);

				// 右斬り攻撃 剣飛ばし.
				if ( m_bulletType == BulletSpec.TYPE.SL_TR_R )
				{
					// Hides the right sword list and sets the thrown flag; the flag stops this
					// check from running again and blocks right attacks until isReturnSword.
					if ( m_attackAfterProgress > spec.enableWaitTime )
					{
            SetActiveList( m_objsList[(int)OBJ.SP2].objs, false);

            m_isThroughSword = true;
          }
        }
				// 左斬り攻撃 剣飛ばし.
				if ( m_bulletType == BulletSpec.TYPE.SL_TR_L )
				{
					if ( m_attackAfterProgress > spec.enableWaitTime )
					{
            SetActiveList( m_objsList[(int)OBJ.SP3].objs, false);

            m_isThroughSword = true;
          }
        }
      }
    }

		// 攻撃全般の硬直時間.
		if ( m_attackStanTime >= 0 && m_attackReadyTime <= 0 )
		{
			// SetAttack loaded this as readyTime + stanTime, and it counts only after launch. For
			// ready 0.2 and stan 0.3, the bullet fires at 0.2 s and MOVE returns at 0.7 s.
			m_attackStanTime -= GetDeltaTime();
			m_isAimEnemy = false;

			if ( m_attackStanTime <= 0 )
			{
				m_state = STATE.MOVE;

        // 攻撃に使用したオブジェクトを消す.
        if ( m_bulletType == BulletSpec.TYPE.AT_CURE )
        {
          SetAtkObj(ATTACK_TYPE.NO);
        }
				m_bulletType = BulletSpec.TYPE.NO;
      }
    }

    // 攻撃後の硬直時間以外の場合は移動できる.
    if ( m_attackStanTime <= 0 || m_attackReadyTime > 0 )
    {
      // A jump is allowed while charging or once the stun is over; it cancels the attack through
      // SetJump and drops the attack's invulnerability.
      if ( m_input.isJump )
			{
				SetJump();
        m_noDamageTime = 0;

        // 攻撃に使用したオブジェクトを消す.
        if ( m_bulletType == BulletSpec.TYPE.AT_CURE )
        {
          SetAtkObj(ATTACK_TYPE.NO);
        }
      }
    }

    // 振りかえり続けている間は移動制御.
    if ( m_attackClosedTime > 0 && m_bulletType != BulletSpec.TYPE.NO )
    {
      // A closed attack chases the enemy at spec.velocity; its lifeTime counts down only while the
      // gap is over 2.5, so it waits when already close.
      BulletSpec.Spec spec =  Singleton<CmnSpec>.GetInstance().GetBulletSpec(m_bulletType);
      Vector3 vel = m_enemyController.transform.position;
      vel -= transform.position;
      if ( vel.magnitude > CHARA_COLLI_SIZE + 0.5f )
      {
        vel.Normalize();
        m_attackClosedVelocity = vel * spec.velocity;

        m_attackClosedTime -= GetDeltaTime();
      }
      m_isAimEnemy = true;

      // ダウン中にきたら終了.
      if ( m_enemyController.state == STATE.DOWN )
      {
        // Chasing a downed enemy stops at once.
        m_attackClosedVelocity = new Vector3(0, 0, 0);
        m_attackClosedTime = 0;
      }
    }
  }

	/**
	 * @brief ダウン時の更新.
	 */
  private void UpdateStateDown()
  {
    // タイムが終わったら復帰.
    if ( m_stateTime > DOWN_TIME && m_isSleep == false )
    {
			// A downed actor gets up after 2.2 s only when awake, so a sleeping loser stays down;
			// down resistance is refilled.
			m_state = STATE.COMEBACK;
			m_actorState.downResist = ActorSpec.DOWN_RESIST_MAX;
			m_anim.SetAnim( ActorAnimation.STAT.COMEBACK, 1000);

			if ( m_actorState.shieldRate > 0 )
			{
				PlayComeBackVoice();
			}
    }
    // ダウン中の制御.
    else
    {
      // Horizontal drift from the knock-back decays while lying down.
      CalcResistValue(ref m_moveVelocity.x, RESIST_RATE_DOWN);
      CalcResistValue(ref m_moveVelocity.z, RESIST_RATE_DOWN);
    }
	}

  /**
	 * @brief 復帰時の更新.
	 */
  private void UpdateStateComeBack()
  {
    // 復帰完了.
    if ( m_stateTime > COMEBACK_TIME )
    {
      // After 0.35 s in COMEBACK the actor is back in MOVE with 0.5 s of invulnerability, on top
      // of the DOWN and COMEBACK states HitBullet already ignores.
      m_state = STATE.MOVE;
      m_noDamageTime = COMEBACK_NODAMAGE_TIME;
    }
    // 復帰中.
    else
    {
      m_isAimEnemy = true;
    }
  }

  /**
	 * @brief 勝利時の更新.
	 */
  private void UpdateStateWin()
  {
		UpdateObject();

    // Timeline: the first 1.5 s keep the current animation, then the win animation and voice play
    // once, and after 6 s the actor returns to idle.
    if ( m_stateTime > 6 )
    {
      if ( m_anim.stat != ActorAnimation.STAT.IDLE )
		  {
        m_anim.SetAnim(ActorAnimation.STAT.IDLE, 1000);
      }
    }
    else if ( m_stateTime > 1.5f )
    {
      if ( m_anim.stat != ActorAnimation.STAT.WIN )
      {
        m_anim.SetAnim(ActorAnimation.STAT.WIN, 1000);

        SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.SE_WIN );
      }
    }
    // Keeps the actor upright with only a yaw target.
    m_aimEulerAngle.x = 0;
    m_aimEulerAngle.z = 0;
    m_isAimEnemy = false;
  }

  /**
	 * @brief 位置情報の更新.
	 */
  private void UpdatePosition()
  {
    // 「かなり」ギリギリの時間なのでレプリケーションが遅いと操作優先でこっち側でダウン処理をする.
    if ( m_inputType == ActorInput.TYPE.NETWORK )
    {
      // A network actor is knocked down here when its shield is gone or the remote input says
      // down. For an actor at (10,0,0) and an enemy at the origin, the down velocity is (22,22,0).
      if ( m_state != STATE.DOWN)
      {
        if (m_actorState.shieldRate <= 0 || m_input.isDown)
        {
          Vector3 downVel = new Vector3(0, 0, 0);
          downVel = transform.position;
          downVel -=m_enemyController.transform.position;
          downVel.y = 0;
          downVel.Normalize();
          downVel *= NET_DOWN_VELOCITY;
          downVel.y = NET_DOWN_VELOCITY;

					SetDown(downVel);
        }
      }
    }

    // Mirrors the DOWN state into ActorState.
    m_actorState.isDown = m_state == STATE.DOWN;

		// 高さ制御（移動先）.
		if ( m_state == ActorController.STATE.DOWN )
		{
		  // A downed actor falls under gravity; any other actor springs toward its target height.
		  m_moveVelocity.y -= GRAVITY;
		}
		else
		{
      float targetY = VERTICAL_MIN;
      if ( m_isHigh )
      {
        targetY = VERTICAL_MAX;
      }
      // The vertical speed is proportional to the gap: at y 0.5 with target 10 and moveUpPower 2
      // it is 19, and it shrinks as the gap closes.
      m_moveVelocity.y = (targetY - transform.position.y) * m_spec.moveUpPower;
    }

    if ( m_isAimEnemy && m_state != STATE.DOWN && m_enemyController.state != STATE.DOWN)
    {
      // 密着時は敵を向かない（敵が滑ってしまう）.
      Vector3 transformXZ = transform.localPosition - m_enemyController.transform.localPosition;
      transformXZ.y = 0;

      // When farther than 2, the actor looks at the enemy and stores that angle; when closer, it
      // keeps the stored angle so its facing does not swing around.
      if ( transformXZ.magnitude >= CHARA_COLLI_SIZE )
      {
        transformXZ = m_enemyController.transform.position - transform.position;
        m_aimEnemyAng = Quaternion.LookRotation(transformXZ).eulerAngles;
        m_aimEulerAngle = m_aimEnemyAng;
      }
      else
      {
        m_aimEulerAngle = m_aimEnemyAng;
      }
    }

    // 加算、壁判定.
    Vector3 saveNext = transform.localPosition;

    // ヒット硬直中は移動値を使わない.
    if ( m_hitStanTime <= 0 )
		{
    	// Adds the four velocity vectors times frame time: move (5,0,0) with dash (10,0,0) at dt
    	// 0.02 gives a 0.3 step.
    	saveNext += (m_moveVelocity + m_dashVelocity + m_impactVelocity + m_attackClosedVelocity) * GetDeltaTime();
		}

    // In replay mode the recorded position replaces the computed step, but it still passes through
    // the height clamp, enemy spacing and wall checks.
    if( MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.REPLAY )
    {
      saveNext = m_inputByReplay.nextPos;
    }

    // Only here does the actor's position change during normal updates.
    transform.localPosition = GetReflectPos(transform.localPosition, saveNext);

    // 自然回転.
    Vector3 nowAng = transform.localRotation.eulerAngles;
    // The Euler difference goes through Utility.RepairEuler, is scaled by ROT_SP·dt and is applied
    // with Rotate in local space, so each frame closes part of the gap.
    Vector3 dist = m_aimEulerAngle - nowAng;
    Utility.RepairEuler( ref dist );
    dist *= (ROT_SP * GetDeltaTime());
    transform.Rotate(dist);

    // 着地.
    if ( transform.position.y <= VERTICAL_MIN )
    {
      // ダウン中の着地時は跳ねる.
      transform.localPosition = new Vector3(transform.localPosition.x, VERTICAL_MIN, transform.localPosition.z);
      if ( !m_isLand && m_state == STATE.DOWN )
      {
        EffectManager.GetInstance().Launch("EffDownGround", transform.position, Vector3.up);
        SoundManager.GetInstance().PlaySe("se_battle_down_a" );
				if ( m_moveVelocity.y < 0 )
				{
					m_moveVelocity.y *= DOWN_LAND_IMPACT_RATE;
				}
      }
      else
		  {
        m_moveVelocity.y = 0;
		  }
      m_isLand = true;
    }
    else if ( transform.position.y > DASH_EFF_VERTICAL )
    {
			// Re-arms the down-landing effect only after rising above 1.5.
			m_isLand = false;
    }
    // The drag rates come from the actor spec for each axis; dash and impact use fixed rates
    // below.
    CalcResistValue(ref m_moveVelocity.x, m_spec.resistRateHorizontal);
    CalcResistValue(ref m_moveVelocity.y, m_spec.resistRateVertical);
    CalcResistValue(ref m_moveVelocity.z, m_spec.resistRateHorizontal);

		// ダッシュは透過値.
    CalcResistValue(ref m_dashVelocity, RESIST_RATE_DASH);

		// 衝撃は硬直中以外に計算.
		if ( m_hitStanTime <= 0 )
    {
      // Impact is kept intact during hit stun so that the knock-back applies in full when the stun
      // ends.
      CalcResistValue(ref m_impactVelocity, RESIST_RATE_IMPACT);
    }

    // The closed-attack velocity lasts one frame; UpdateStateAttack sets it again while the chase
    // continues.
    m_attackClosedVelocity = new Vector3(0, 0, 0);
  }

  /**
	 * @brief ジャンプ.
	 */
  private void SetJump()
  {
    // Each press flips between the high and low target heights.
    m_isHigh = !m_isHigh;
    if ( m_isHigh )
		{
            m_anim.SetAnim(ActorAnimation.STAT.MOVE_UP, 1000);

            // Only a local user hears the move-up and move-down sounds.
            if ( m_inputType == ActorInput.TYPE.USER )
            {
                SoundManager.GetInstance().PlayActorSe( m_actorState.type, SoundTbl.VOICE_TYPE.SE_MOVE_UP );
            }
    }
		else
		{ 
            m_anim.SetAnim(ActorAnimation.STAT.MOVE_DOWN, 1000);

            if (m_inputType == ActorInput.TYPE.USER)
            {
                SoundManager.GetInstance().PlayActorSe(m_actorState.type, SoundTbl.VOICE_TYPE.SE_MOVE_DOWN);
            }
		}
    // Cancels an attack by switching to MOVE; the attack timers are left as they are.
    if ( m_state == STATE.ATTACK )
		{
			m_state = STATE.MOVE;
		}
  }

  /**
	 * @brief ダッシュ.
	 */
  private void UpdateMove()
  {
    Vector3 inputStick = new Vector3(0, 0, 0);
    inputStick.x = m_input.move.x * m_spec.movePower;
    inputStick.z = m_input.move.z * m_spec.movePower;

    // 入力方向と速度の差.
    Vector3 vel = m_moveVelocity;
    vel.y = 0;
    // The angle between the current horizontal velocity and the stick decides whether a dash ring
    // fires.
    float diffAng = Vector3.Angle(vel, inputStick);

    // ダッシュ判定.
    if ( inputStick.sqrMagnitude > 0 )
    {
      if ( vel.magnitude == 0 || diffAng > DASH_EFF_RING_ANG )
      {
        if ( m_dashEffRingTime <= 0 )
        {
          if (m_inputType == ActorInput.TYPE.USER)
          {
              SoundManager.GetInstance().PlayActorSe( m_actorState.type, SoundTbl.VOICE_TYPE.SE_DASH );
          }
          EffectManager.GetInstance().LaunchVect("EffDashRing", transform.position, inputStick);
          m_dashEffRingTime = DASH_EFF_RING_TIME;
        }
      }

      // Horizontal velocity is set straight from the stick, with no acceleration.
      m_moveVelocity.x = inputStick.x;
      m_moveVelocity.z = inputStick.z;

      // The facing follows the stick, but not on the first frame of a state and not during an
      // attack's keep time.
      if ( m_stateTime > 0 && m_attackKeepTime <= 0 )
      {
        m_aimEulerAngle = Quaternion.LookRotation(inputStick).eulerAngles;
      }
      if ( m_attackKeepTime <= 0 )
      {
        m_anim.SetAnim(ActorAnimation.STAT.DASH, 1000);
      }
    }
    // 停止判定.
    else
    {
      m_moveVelocity.x = 0;
      m_moveVelocity.z = 0;
    }

    // Drops to idle when slow, unless an attack's keep time holds the animation.
    if ( m_moveVelocity.magnitude < MOVE_ENABLE_SP && m_attackKeepTime <= 0 )
    {
      m_anim.SetAnim(ActorAnimation.STAT.IDLE, 1000);
    }
  }

	/**
	 * @brief 防御.
	 */
  private void SetGuard()
  {
    // A guard starts only when the move and dash velocities add up to exactly zero horizontally;
    // any motion turns GUARD back into MOVE.
    Vector3 vel = m_moveVelocity + m_dashVelocity;
    vel.y = 0;
    if ( vel.sqrMagnitude == 0 )
    {
			if (m_state != STATE.GUARD)
			{
				SoundManager.GetInstance().PlayActorSe( m_actorState.type, SoundTbl.VOICE_TYPE.SE_GUARD );
			}

			m_state = STATE.GUARD;
      m_anim.SetAnim(ActorAnimation.STAT.GUARD, 1, 0.033f );
    }
    else if ( m_state == STATE.GUARD )
		{
			m_state = STATE.MOVE;
		}
  }


  /**
	 * @brief 攻撃.
	 */
  private void SetAttack(ActorAnimation.STAT _animStat, BulletSpec.TYPE _type)
  {
    // パラメーターセット.
    m_bulletType = _type;

    // Loads all attack timers from the bullet spec; the stun includes readyTime because it counts
    // down only after launch.
    BulletSpec.Spec spec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(_type);
    m_attackReadyTime = spec.readyTime;
    m_attackAfterProgress = 0;
    m_attackAimTime = spec.aimTime;
    m_attackStanTime = spec.readyTime + spec.stanTime;
    m_attackDisableTime = spec.disableTime;
    m_attackKeepTime = spec.keepTime;
    m_noDamageTime = spec.noDamageTime;

    m_bulletType = _type;
    // isStop attacks halt the actor at once.
    if ( spec.isStop )
    {
			m_dashVelocity = new Vector3(0, 0, 0);
			m_moveVelocity = new Vector3(0, 0, 0);
    }

    m_state = STATE.ATTACK;

    // UpdateStateAttack launches only when a positive ready time crosses zero, so zero or less
    // would never fire.
    Assert(m_attackReadyTime > 0, _type.ToString() + ": AttackReadyTime is " + m_attackReadyTime);

    // 各種アニメーション開始.
    m_anim.SetAnim( _animStat, m_attackReadyTime-0.01f, m_attackStanTime + m_attackDisableTime);

    // チャージエフェクト開始.
    m_bulletLauncher.Charge(m_bulletType, m_userId);

    // 振り向き攻撃がある場合は攻撃中に移動させる用.
    if ( spec.isClosed && spec.velocity >= 0.1f )
    {
      // Closed attacks with some velocity chase the enemy for the bullet's lifeTime.
      m_attackClosedTime = spec.lifeTime;
    }
    else
    {
      m_attackClosedTime = 0;
    }
  }

  public void SetInput(ref ActorInput _input)
  {
		m_input = _input;
  }

	/// <summary>
	/// Clears m_input and resets the user, network and replay components; the AI component is not
	/// reset here.
	/// </summary>
	public void ResetInput()
	{
		m_input = new ActorInput();

		if ( m_inputByUser != null )
		{
			m_inputByUser.Reset();
		}

		if ( m_inputByNetwork != null )
		{
			m_inputByNetwork.Reset();
		}

		if ( m_inputByReplay != null )
		{
			m_inputByReplay.Reset();
		}
	}

	/*!
	 * @brief 他クラスから呼び出しの当たり判定.
	 */
	public void RelayOnTriggerEnter(Collider _collider)
	{
		// Trigger contacts are forwarded here. Only bullets fired by another user act; Actor and
		// Stage tags do nothing, and any other tag is logged.
		switch (_collider.tag)
		{
		  case "Actor":
		  {
			}
		  break;
		  case "Stage":
		  {
			}
		  break;
		  case "Bullet":
		  {
			  BulletController bullet = _collider.GetComponent<BulletController>();
				if (bullet.userId != m_userId)
			  {
				  HitBullet(bullet);
			  }
		  }
		  break;
		  default:
		    Log.Error("Tag is not setting. :" + _collider.name);
			break;
		}
	}

	/*!
	 * @brief 弾が当たった.
	 */
	private void HitBullet(BulletController _bullet)
  {
    // Downed, recovering and winning actors ignore every hit.
    if ( m_state == STATE.DOWN || m_state == STATE.COMEBACK || m_state == STATE.WIN )
    {
      return;
    }

    // Invulnerable actors ignore the hit; during an attack a sound marks it.
    if ( m_noDamageTime > 0 )
    {
      if ( m_state == STATE.ATTACK )
      {
        SoundManager.GetInstance().PlaySeEx("se_battle_aic_extinction");
      }
      return;
    }

    if ( _bullet )
    {
      // ヒット停止.
      if ( _bullet.GetSpec().isClosed )
      {
        // A closed bullet puts the other actor into hit stop through its setter, which only ever
        // raises the value.
        m_enemyController.hitStanTime = _bullet.GetSpec().hitStopTime;

        // ガード中はダメージが軽減される.
        if( m_state == STATE.GUARD )
        {
           // A guard takes 10% damage cut to an integer (35 becomes 3) and skips impact, stun and
           // knock-down.
           m_actorState.SetDamage( (int)(_bullet.GetSpec().damage*0.1f), 0 );
        
           int random = Random.Range( 0, SE_GUARD_TBL.Length );
           SoundManager.GetInstance().PlaySe( SE_GUARD_TBL[random] );

           return;
        }
      }
      
      
      // 衝撃.
      m_impactVelocity += _bullet.GetImpactVelocity();

      // ヒット硬直時間.
      m_hitStanTime = _bullet.GetSpec().hitStanTime;
      
      // ダメージ.
      m_actorState.SetDamage(_bullet.GetSpec().damage, _bullet.GetSpec().downPower);

      // ダウン判定.
      bool isDown = false;
			// A network actor goes down only when its shield is empty; for others, running out of
			// down resistance also knocks it down.
			if ( m_inputType == ActorInput.TYPE.NETWORK )
			{
        if( shieldRate <= 0 )
        {
          isDown = true;
        }
      }
			else if ( m_actorState.downResist <= 0 || m_actorState.shieldRate <= 0)
      {
        isDown = true;
      }

      if ( isDown )
      {
        SetDown(_bullet.GetDownVelocity());
      }
      else
      {
        // An attack whose spec has isKeep is not interrupted by the damage animation.
        if (m_state == STATE.ATTACK)
        {
          BulletSpec.Spec bulletSpec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(m_bulletType);
        
          if (bulletSpec.isKeep == false)
          {
            m_anim.SetAnim(ActorAnimation.STAT.DAMAGE, 0.5f, 0.1f);
          }
        }
        else
        {
          m_anim.SetAnim(ActorAnimation.STAT.DAMAGE, 0.5f, 0.1f);
        }

        PlayDamageVoice();
      }
    }
  }

  /**
	 * @brief ダウン指示.
	 */
  private void SetDown(Vector3 _downVel)
  {
    // The knock-back replaces the movement velocity and stops the dash; impact velocity is left as
    // is.
    m_moveVelocity = _downVel;
    m_dashVelocity = Vector3.zero;
    m_isHigh = false;
    m_state = STATE.DOWN;
    // No extra timer is needed, because isNoDamage and HitBullet already cover DOWN and COMEBACK.
    m_noDamageTime = 0;

    // ダウンする場合は回復を無効化.
    if ( m_bulletType == BulletSpec.TYPE.AT_CURE )
    {
      SetAtkObj(ATTACK_TYPE.NO);
    }
    
    EffectManager.GetInstance().Launch("EffExplosiveSmokeGroundBigAlt", transform.position, Vector3.up);

    m_anim.SetAnim(ActorAnimation.STAT.DOWN, 1000);

		// An empty shield picks the dead voice and a different sound.
		if ( m_actorState.shieldRate <= 0 )
		{
        SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.DEAD, m_userId );
        SoundManager.GetInstance().PlaySe( "se_battle_down_b" );
    }
		else
		{
        SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.DOWN, m_userId );
        SoundManager.GetInstance().PlaySe( "se_battle_down_a" );
    }
  }

  /*!
	 * @brief キャラクター同士の当たり判定ペナルティ.
	 */
  private void HitPlayer(Transform _tr)
  {
    // Moves 51% of the offset away from the given transform: an offset of (1,0,0) moves the actor
    // 0.51.
    Vector3 ang = transform.position - _tr.position;
    transform.localPosition = transform.localPosition + ang * 0.51f;
  }

  /**
	 * @brief 反射.
	 */
  private Vector3 GetReflectPos(Vector3 _now, Vector3 _next)
  {
    // Clamps height before any other check.
    if ( _next.y > VERTICAL_MAX )
    {
      _next.y = VERTICAL_MAX;
    }

    Vector3 saveNext = _next;

	  // キャラクターとの間をあけさせる.
	  Vector3 xz = _next - m_enemyController.transform.localPosition;
	  // If the next point is within 2 of the enemy in XZ and nearer the parent origin than the
	  // enemy, it is put 2.1 from the enemy. With the enemy at (0,0,5) and next at (0,0.5,4), the
	  // result is (0,0.5,2.9).
	  xz.y = 0;
	  if ( xz.magnitude < CHARA_COLLI_SIZE )
	  {
      // 移動先が近づいてないなら無視.
      if ( _next.magnitude < m_enemyController.transform.localPosition.magnitude )
      {
        saveNext = m_enemyController.transform.localPosition;
        saveNext.y = _next.y;
        Vector3 xzn = xz;
        saveNext += xzn.normalized * (CHARA_COLLI_SIZE+0.1f);
			}
		}
    
    // 壁判定計算.
    Vector3 velVec = saveNext - _now;
    Vector3 vn = velVec.normalized * CHARA_COLLI_SIZE;
    velVec += vn;
    // The ray runs from the current point along the step, lengthened by 2; a 0.3 step casts 2.3.
    float distSide = velVec.magnitude;

		// 奥行もバウンドするが障害物については仕方なしとする.
		RaycastHit[] hits = Physics.RaycastAll( _now, velVec.normalized, distSide );

		// For each Stage hit, the leftover distance is reflected off the normal and the point is
		// pushed 2 out from the wall; with several hits the last one processed sets the result.
		foreach (RaycastHit hit in hits )
    {
      // ※DrawRayでは初期値状態になるので気を付ける.
      if ( hit.collider.CompareTag("Stage") )
      {
        // ヒット座標から移動できなかった残りのベクトル.
        Vector3 vec = hit.point - _now;
        float dist = distSide - vec.magnitude;

        // 法線に対する反射ベクトル
        Vector3 reflect = Vector3.Reflect(velVec, hit.normal);
        reflect.Normalize();

        // ベクトル方向に移動した所を移動先（法線側にコライダー半径分移動させる）.
        saveNext = hit.point + reflect * dist + hit.normal.normalized * CHARA_COLLI_SIZE;

        // 反射用のベクトルは消す.
        m_impactVelocity = new Vector3(0, m_impactVelocity.y, 0);
        // A wall hit zeroes horizontal move, dash and impact velocity, so the bounce is only a
        // position change.
        m_dashVelocity = new Vector3(0, m_dashVelocity.y, 0);
        m_moveVelocity = new Vector3(0, m_moveVelocity.y, 0);
      }
    }

    return saveNext;
  }

	/*!
	 * @brief 攻撃オブジェクト制御.
	 */
	private void SetAtkObj(ATTACK_TYPE _type)
  {
    // Covers OBJ1 and OBJ2 only, since SP1 is 2. The chosen slot is shown, and other slots are
    // hidden unless they hold the same object as the chosen slot, because several slots can share
    // an object.
    for ( int i = 0; i < (int)OBJ.SP1; ++ i )
		{
			for ( int j = 0; j < (int)ATTACK_TYPE.MAX; ++ j )
			{
				if ( m_objsList[i].objs[j] )
				{
					if ( j == (int)_type )
					{
						if ( m_objsList[i].objs[j].activeSelf == false )
						{
							m_objsList[i].objs[j].SetActive(true);
						}
					}
					else 
					{
						// 中強のオブジェクトは親指定なので.
						if ( m_objsList[i].objs[(int)_type] != m_objsList[i].objs[j] )
						{
							if ( m_objsList[i].objs[j].activeSelf == true )
							{
								m_objsList[i].objs[j].SetActive(false);
							}
						}
					}
				}
			}
		}

		// Then the per-type lists are switched according to the attack type.
		switch ( m_spec.type )
		{
			// AKATSUBAKI shows SP1 for a center turbo and SP2 for every other attack.
			case ActorSpec.TYPE.AKATSUBAKI:
				if ( _type == ATTACK_TYPE.CENTER_TURBO )
				{
					SetActiveList(m_objsList[(int)OBJ.SP1].objs, true );
					SetActiveList(m_objsList[(int)OBJ.SP2].objs, false);
				}
				else
				{
					SetActiveList(m_objsList[(int)OBJ.SP1].objs, false);
					SetActiveList(m_objsList[(int)OBJ.SP2].objs, true);
				}
      break;
			// SHENLONG shows SP2 for RIGHT and SP3 for RIGHT_TURBO; other types hide both and show
			// SP1 unless the sword is thrown.
			case ActorSpec.TYPE.SHENLONG:
        if (_type == ATTACK_TYPE.RIGHT)
        {
          SetActiveList(m_objsList[(int)OBJ.SP1].objs, false);
          SetActiveList(m_objsList[(int)OBJ.SP2].objs, true);
          SetActiveList(m_objsList[(int)OBJ.SP3].objs, false);
        }
        else if (_type == ATTACK_TYPE.RIGHT_TURBO)
        {
          SetActiveList(m_objsList[(int)OBJ.SP1].objs, false);
          SetActiveList(m_objsList[(int)OBJ.SP2].objs, false);
          SetActiveList(m_objsList[(int)OBJ.SP3].objs, true);
        }
        else
        {
            if (m_isThroughSword == false)
            {
                SetActiveList(m_objsList[(int)OBJ.SP1].objs, true);
            }
            SetActiveList(m_objsList[(int)OBJ.SP2].objs, false);
            SetActiveList(m_objsList[(int)OBJ.SP3].objs, false);
		}
      break;
			// UCHIGANE shows SP1 for closed attacks.
			case ActorSpec.TYPE.UCHIGANE:
				if ( _type == ATTACK_TYPE.CLOSED || _type == ATTACK_TYPE.CLOSED_TURBO )
				{
					SetActiveList(m_objsList[(int)OBJ.SP1].objs, true );
				}
				else
				{
					SetActiveList(m_objsList[(int)OBJ.SP1].objs, false);
				}
      break;
		}
  }

  /**
	 * @brief 攻撃オブジェクトを格納.
	 */
  private void CollectObj()
  {
		// The lists must be added in OBJ order so that the enum values index them.
		m_objsList = new List<Objs>();

    // 武器は必ずロードする.
    m_objsList.Add( new Objs() );
    m_objsList.Add( new Objs() );
		
    // Reads MAX entries from each spec table, so atkObjs1 and atkObjs2 need at least nine names
    // and slot i matches ATTACK_TYPE i.
    for ( int i = 0; i < (int)ATTACK_TYPE.MAX; ++ i )
		{
			GetGameObject(m_spec.atkObjs1[i], ref m_objsList[(int)OBJ.OBJ1].objs);
			GetGameObject(m_spec.atkObjs2[i], ref m_objsList[(int)OBJ.OBJ2].objs);
		}

		// 必要な分だけロード.
		switch ( m_spec.type )
		{
			// Only the SP lists this type uses are added.
			case ActorSpec.TYPE.AKATSUBAKI:
				m_objsList.Add( new Objs() );
				for ( int i = 0; i < ActorTbl.akatsubakiBeamWingTbl.Length; ++ i )
				{
					GetGameObject(ActorTbl.akatsubakiBeamWingTbl[i], ref m_objsList[(int)OBJ.SP1].objs);
				}
				m_objsList.Add( new Objs() );
				for ( int i = 0; i < ActorTbl.akatsubakiWeaponTbl.Length; ++ i )
				{
					GetGameObject(ActorTbl.akatsubakiWeaponTbl[i], ref m_objsList[(int)OBJ.SP2].objs);
				}
      break;
			case ActorSpec.TYPE.SHENLONG:
				m_objsList.Add( new Objs() );
				for ( int i = 0; i < ActorTbl.shenlongSwordTbl.Length; ++ i )
				{
					GetGameObject(ActorTbl.shenlongSwordTbl[i], ref m_objsList[(int)OBJ.SP1].objs);
				}

				m_objsList.Add( new Objs() );
				for ( int i = 0; i < ActorTbl.shenlongSwordTwinRTbl.Length; ++ i )
				{
					GetGameObject(ActorTbl.shenlongSwordTwinRTbl[i], ref m_objsList[(int)OBJ.SP2].objs);
				}

				m_objsList.Add( new Objs() );
				for ( int i = 0; i < ActorTbl.shenlongSwordTwinLTbl.Length; ++ i )
				{
					GetGameObject(ActorTbl.shenlongSwordTwinLTbl[i], ref m_objsList[(int)OBJ.SP3].objs);
				}
      break;
			case ActorSpec.TYPE.UCHIGANE:
				m_objsList.Add( new Objs() );
				for ( int i = 0; i < ActorTbl.uchiganeSwordTbl.Length; ++ i )
				{
					GetGameObject(ActorTbl.uchiganeSwordTbl[i], ref m_objsList[(int)OBJ.SP1].objs);
				}
				break;
		}

		// 攻撃対象はすべて消す.
		SetAtkObj(ATTACK_TYPE.NO);
	}

  /// <summary>
  /// "NO" means no object; a null is added in its place so that the list indexes stay aligned.
  /// </summary>
  private void GetGameObject(string _obj, ref List<GameObject> _list)
	{
    Transform tr = null;
    if (_obj.CompareTo("NO") != 0)
    {
       tr = transform.SafeFind(_obj);
    }
    
		if ( tr )
		{
			_list.Add(tr.gameObject);
			Log.Info("AddObj: " + _obj);
		}
		else
		{
			_list.Add(null);
		}
	}

	/// <summary>
	/// Toggles only the objects whose active state differs from the requested one.
	/// </summary>
	private void SetActiveList(List<GameObject> _list, bool _isAct)
	{
		for ( int i = 0; i < _list.Count; ++ i )
		{
			if ( _list[i].activeSelf != _isAct )
			{
				_list[i].SetActive(_isAct);
			}
		}
	}

  /*!
	 * @brief エフェクトの更新.
	 */
  private void UpdateEffect()
  {
    // Dash smoke puffs at most every 0.05 s while fast, dashing and low, at a fixed height just
    // above the ground.
    if ( m_moveVelocity.magnitude > MOVE_ENABLE_SP && m_anim.stat == ActorAnimation.STAT.DASH && m_dashEffSmokeTime <= 0)
    {
      if ( transform.position.y < DASH_EFF_VERTICAL )
      {
        Vector3 pos = transform.position;
        pos.y = 0.2f;
        EffectManager.GetInstance().Launch("EffDashSmoke", pos, Vector3.up);
        m_dashEffSmokeTime = DASH_EFF_SMOKE_TIME;
      }
    }

    m_dashEffSmokeTime -= GetDeltaTime();
    m_dashEffRingTime -= GetDeltaTime();
  }

	/**
	 * @brief 攻撃ボイス.
	 */
	private void PlayAttackVoice( ATTACK_TYPE _atkType )
  {
    // いろいろ制限事項.
    if ( Time.realtimeSinceStartup < m_attackVoiceTime + VOICE_TIME_MIN )
    {
      return;
    }

    // Voices use real time, so pausing does not reset the gaps. Within 0.3 s of the last voice
    // nothing plays, and within 1 s only about 10% of attempts pass.
    if ( Time.realtimeSinceStartup < m_attackVoiceTime + VOICE_RANDOM_MIN && Random.value > VOICE_RANDOM_RATE )
    {
      return;
    }

    if ( m_actorState.shieldRate <= 0 )
    {
      return;
    }

		// AKATSUBAKI's center turbo has no voice.
		if ( m_spec.type == ActorSpec.TYPE.AKATSUBAKI && _atkType == ATTACK_TYPE.CENTER_TURBO )
    {
      return;
    }

		// About 10% of attacks above 0.1 shield, other than LEFT, play the chance voice instead;
		// this branch returns before the last-voice time is updated.
		if ( m_actorState.shieldRate > 0.1f && _atkType != ATTACK_TYPE.LEFT && Random.value < VOICE_CHANCE_RATE )
		{
        SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.CHANCE, m_userId );
        return;
		}

    // Closed attacks use the ATK_L voice and all others the ATK_S voice.
    if ( _atkType == ATTACK_TYPE.CLOSED || _atkType == ATTACK_TYPE.CLOSED_TURBO )
    {
      SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.ATK_L, m_userId );
    }
    else
    {
      SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.ATK_S, m_userId );
    }
		// Only the ATK voices restart the gap timer.
		m_attackVoiceTime = Time.realtimeSinceStartup;
  }

  /**
	 * @brief ダメージボイス.
	 */
  private void PlayDamageVoice()
  {
    // いろいろ制限事項.
    if ( Time.realtimeSinceStartup < m_damageVoiceTime + VOICE_TIME_MIN )
    {
      return;
    }

    if ( m_actorState.shieldRate <= 0 )
    {
      return;
    }

    // The damage voice is kept at least 0.3 s apart and is silent at zero shield.
    SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.DMG, m_userId );
    m_damageVoiceTime = Time.realtimeSinceStartup;
  }

	/**
	 * @brief 復活ボイス.
	 */
	private void PlayComeBackVoice()
  {
    // Needs enemyState set. With 0.4 shield against 0.05 the COME_BACK voice plays (0.4 > 0.35);
    // against 0.2 the PINCH voice plays.
    if ( m_actorState.shieldRate > m_enemyState.shieldRate + 0.3f || m_actorState.shieldRate > 0.5f )
    {
      SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.COME_BACK, m_userId );
    }
		else
		{
      SoundManager.GetInstance().PlayVoice( m_actorState.type, SoundTbl.VOICE_TYPE.PINCH, m_userId );
    }
  }

  /**
	 * @brief 映り込み反射率変更.
	 */
  private void SetCubeMap()
  {
    // Walks every child renderer; Renderer.materials gives that renderer its own material
    // instances.
    List<Transform> alls = Utility.GetAllChildren(transform);
    for ( int i = 0, max = alls.Count; i < max; ++ i )
    {
      if ( alls[i].GetComponent<Renderer>() != null )
      {
        Material[] mats = alls[i].GetComponent<Renderer>().materials;
        for ( int j = 0, maxj = mats.Length; j < maxj; ++ j )
        {
          // Only materials that already have a _Cubemap texture get the new one.
          Texture tex = mats[j].GetTexture("_Cubemap");
          if( tex != null )
          {
            if ( mats[j].GetTexture("_Cubemap") != null )
            {
              mats[j].SetTexture("_Cubemap", m_cubeTex);
            }
          }
        }
      }
    }
  }

  /**
	 * @brief デバッグ用.
	 */
  private void UpdateDebug()
  {
    // The R key reapplies the cube map to every child.
    if ( Input.GetKeyDown( KeyCode.R ) )
    {
      SetCubeMap();
      return;
    }
  }

	/**
	 * @brief ダブルダッシュセット.
	 */
  private void SetAttackDoubleDash()
  {
    // The dash follows the stick and is scaled by spec.velocity, so a partly pushed stick dashes
    // slower.
    BulletSpec.Spec spec =  Singleton<CmnSpec>.GetInstance().GetBulletSpec(m_bulletType);
    Vector3 dir = m_input.move;
    if ( dir.magnitude < 0.1f)
    {
      // With the stick below 0.1, the dash goes along the camera's yaw: with velocity 30 and a yaw
      // of 90 degrees it is (30,0,0).
      dir = Quaternion.Euler( 0, m_battleCamera.transform.rotation.eulerAngles.y, 0) * Vector3.forward;
    }
    m_dashVelocity.x = dir.x * spec.velocity;
    m_dashVelocity.z = dir.z * spec.velocity;
  }

	/// <summary>
	/// UCHIGANE shows its SP1 sword again; other types keep their objects as they are. It runs when
	/// an attack's keep time ends and every frame of the win state.
	/// </summary>
	private void UpdateObject()
	{
		switch ( m_spec.type )
		{
			case ActorSpec.TYPE.AKATSUBAKI:
				break;
			case ActorSpec.TYPE.SHENLONG:
				break;
			case ActorSpec.TYPE.UCHIGANE:
				SetActiveList(m_objsList[(int)OBJ.SP1].objs, true);
				break;
		}
	}
}
