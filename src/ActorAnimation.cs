/*
 * Drives an actor's Unity Animation component from a state enum, where each STAT value indexes a
 * row of m_animTbl holding a clip name, wrap mode, fade time and force flag. SetBegin must run
 * first, and the spec setter can swap in per-actor clip names. SetAnim switches clips and can hold
 * the new state for a keep time that Update measures. While paused, or during that keep time, only
 * forced rows may change the clip.
 */
using UnityEngine;

public class ActorAnimation : CmnBase
{
	

	//=========================================================================================
	//プロパティ
	//=========================================================================================

	ActorSpec.Spec m_spec;
	public ActorSpec.Spec spec
	{
		set
		{
			m_spec = value;
			// anims needs an entry for every index below MAX (29), in STAT order, because row i
			// takes the name at index i.
			for(int i = 0; i < (int)STAT.MAX; i++)
			{
				m_animTbl[i].name = m_spec.anims[i];
			}
		}
	}
		
	/// <summary>
	/// Values double as row indices into m_animTbl, so a new state needs a matching row placed
	/// before MAX.
	/// </summary>
	public enum STAT
	{
		NO,
		IDLE,
		MOVE_FORWARD,
		MOVE_RIGHT,
		MOVE_LEFT,
		MOVE_UP,
		MOVE_DOWN,
		DASH,
		GUARD,
		DAMAGE,
		DOWN,
		COMEBACK,
		WIN,

		ATK_L_READY,
		ATK_L,
		ATK_LT_READY,
		ATK_LT,

		ATK_C_READY,
		ATK_C,
		ATK_CT_READY,
		ATK_CT,
		
		ATK_R_READY,
		ATK_R,
		ATK_RT_READY,
		ATK_RT,

		ATK_CLOSED_READY,
		ATK_CLOSED,
		ATK_CLOSEDT_READY,
		ATK_CLOSEDT,	
		MAX
	};

	public STAT m_stat;
	public STAT stat { get { return m_stat; } }

	Animation m_anim;
	/// <summary>
	/// m_playTime counts time since the last clip change, and a non-forced change is accepted only
	/// once it exceeds m_animLength.
	/// </summary>
	float m_playTime;
	float m_animLength;
	bool m_isPause;

	string[] animNameTbl =
	{
		"No",

		"anmIdle",
		"anmMoveForward",
		"anmMoveRight",
		"anmMoveLeft",
		"anmMoveUp",
		"anmMoveDown",
		"anmDash",
		"anmGuard",
		"anmDamage",
		"anmDown",
		"anmResporn",
		"anmWin",

		"anmAtkLReady",
		"anmAtkL",
		"anmAtkLTReady",
		"anmAtkLT",

		"anmAtkCReady",
		"anmAtkC",
		"anmAtkCTReady",
		"anmAtkCT",

		"anmAtkRReady",
		"anmAtkR",
		"anmAtkRTReady",
		"anmAtkRT",
		
		"anmAtkClosedReady",
		"anmAtkClosed",
		"anmAtkClosedTReady",
		"anmAtkClosedT",
	};

	class AnimData
	{
		public string name;
		public WrapMode wrapMode;
		public float fadeLength;
		public bool isForce;
		
		public AnimData(string _name, WrapMode _wrapMode, float _fadeLength, bool _isForce)
		{
			name = _name;
			wrapMode = _wrapMode;
			fadeLength = _fadeLength;
			isForce = _isForce;
		}
	};


	/// <summary>
	/// There is one row per STAT in enum order. NO, IDLE, MOVE_RIGHT and MOVE_LEFT are the only
	/// non-forced rows.
	/// </summary>
	AnimData[] m_animTbl = new AnimData[]
	{
		new AnimData("NO", WrapMode.Loop, 0.2f, false),

		new AnimData("ANM_BT_IDLE", WrapMode.Loop, 0.2f, false),
		new AnimData("ANM_BT_MOVE_FORWARD", WrapMode.Loop, 0.2f, true),
		new AnimData("ANM_BT_IDLE", WrapMode.Loop, 0.2f, false),
		new AnimData("ANM_BT_IDLE", WrapMode.Loop, 0.2f, false),
		new AnimData("ANM_BT_MOVE_UP", WrapMode.Loop, 0.2f, true),
		new AnimData("ANM_BT_MOVE_FORWARD", WrapMode.Loop, 0.2f, true),
		new AnimData("ANM_BT_DASH", WrapMode.Loop, 0.2f, true),
		new AnimData("ANM_BT_DAMAGE", WrapMode.ClampForever, 0.1f, true),

		new AnimData("ANM_BT_DAMAGE", WrapMode.ClampForever, 0.05f, true),
		new AnimData("ANM_BT_DOWN", WrapMode.ClampForever, 1.0f, true),
		new AnimData("ANM_BT_COMEBACK", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_WIN_WIN", WrapMode.ClampForever, 0.2f, true),

		new AnimData("ANM_BT_ATK_SL_N", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_SL_N_SHOT", WrapMode.ClampForever, 0.2f, true),

		new AnimData("ANM_BT_ATK_MISSILE", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_MISSILE", WrapMode.ClampForever, 0.2f, true),

		new AnimData("ANM_BT_ATK_SL_L", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_SL_L_SHOT", WrapMode.ClampForever, 0.2f, true),
		
		new AnimData("ANM_BT_ATK_FULL", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_FULL_SHOT", WrapMode.ClampForever, 0.2f, true),

		new AnimData("ANM_BT_ATK_BT_N", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_BT_N", WrapMode.ClampForever, 0.2f, true),

		new AnimData("ANM_BT_ATK_BT_L", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_BT_L_SHOT", WrapMode.ClampForever, 0.2f, true),
		
		new AnimData("ANM_BT_ATK_SWORD", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_SWORD_SHOT", WrapMode.ClampForever, 0.2f, true),
		
		new AnimData("ANM_BT_ATK_SWORD", WrapMode.ClampForever, 0.2f, true),
		new AnimData("ANM_BT_ATK_SWORD_SHOT", WrapMode.ClampForever, 0.2f, true),
	};

	//=========================================================================================
	//関数
	//=========================================================================================

	//コンストラクタ
	public	ActorAnimation(){}

	//アニメーションの初期化
	public void SetBegin(Transform _trActor)
	{
		// Must run before SetAnim or SetPause, since both index m_anim.
		m_anim = _trActor.GetComponent<Animation>();
		m_isPause = false;
	}

	//-----------------------------------------------------------
	// アニメーション進行時間
	//-----------------------------------------------------------
	void Update()
	{
		m_playTime += CmnBase.GetDeltaTime();
	}

	//-----------------------------------------------------------
	//アニメーション
	//-----------------------------------------------------------
	public	void SetAnim(STAT _stat, float _endTime = 1000.0f, float _keepLength = 0.0f)
	{
		AnimData animData = m_animTbl[(int)_stat];
			
		//強制でないポーズ中のアニメーションは変更できない
		if(m_isPause && !animData.isForce)
		{
			return;
		}

		//現在のアニメーションの維持時間中は、強制でなければ変えない
		if((m_stat != _stat && m_playTime > m_animLength) || animData.isForce)
		{
			// A forced row restarts here even if it is already the current state.
			m_stat = _stat;

			AnimationState animState = m_anim[animData.name];
			Assert(animState != null, "Can't get animation : " + animData.name);
			
			animState.wrapMode = animData.wrapMode;

			// Speeds the clip up so it ends by _endTime: a 2.0 s clip with _endTime 0.5 plays at
			// speed 4. Clips no longer than _endTime, such as any under the 1000 default, play at
			// speed 1.
			if(animState.length > _endTime)
			{
				if(_endTime > 0.0f)
				{
					animState.speed = animState.length / _endTime;
				}else
				{
					animState.speed = 1000.0f;
				}
			}else
			{
				animState.speed = 1.0f;
			}
			//クロスフェード
			if(animData.fadeLength > 0.0f && _endTime > 0.0f)
			{
				float fadeLength = animData.fadeLength;
				// The fade is capped at _endTime, so a 0.2 fade with _endTime 0.1 becomes 0.1.
				// With _endTime at or below zero, Play starts the clip with no fade.
				if(fadeLength > _endTime)
				{
					fadeLength = _endTime;
				}
				m_anim.CrossFade(animData.name, fadeLength);
			}else
			{
				m_anim.Play(animData.name);
			}

			// With no keep time, m_animLength stays 0, so a non-forced change is refused until
			// Update adds time. For example, _keepLength 0.5 gives 0.516666668.
			m_playTime = 0.0f;
			m_animLength = 0.0f;

			//維持時間を設定する
			if(_keepLength > 0.0f)
			{
				m_animLength = m_playTime + _keepLength + 0.016666668f;
			}
		}
	}

	//アニメーションのポーズ
	//※ポーズでは速度を０にするだけでユーザーからの強制に効く
	public void SetPause(bool _isPause)
	{
		if(_isPause)
		{
			if(!m_isPause)
			{
				// Only the current state is frozen. A forced SetAnim made while paused leaves
				// m_isPause set, and its clip plays at its computed speed.
				AnimationState animState = m_anim[m_animTbl[(int)m_stat].name];
				animState.speed = 0.0f;
				m_isPause = true;
			}
		}
		else
		{
			if(m_isPause)
			{
				// Applies to whichever state is current now, which may not be the one that was
				// paused.
				AnimationState animState = m_anim[m_animTbl[(int)m_stat].name];
				animState.speed = 1.0f;
				m_isPause = false;

			}	
		}
	}
}
