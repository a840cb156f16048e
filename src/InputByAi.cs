/*
 * Drives an actor with computer-chosen input. Each Ctrl call builds a fresh ActorInput, fills in
 * its move, jump and attack flags, and hands it to the controller. Movement heads toward
 * m_aimMovePos, which is overwritten by random wandering, by the approach to weapon range and by
 * both dodge routines; the last writer in Ctrl wins. Update counts the timers down to zero and
 * Ctrl reads them to decide when to move, attack and dodge.
 */
using UnityEngine;

public class InputByAi : CmnBase {
	public ActorController m_controller;
	private ActorController.ATTACK_TYPE m_attackType = ActorController.ATTACK_TYPE.NO;
	private BulletSpec.Spec m_bulletSpec = null;
	public readonly int MOVE_TIME_SPAN = 120;
	public readonly int JUMP_TIME_SPAN = 420;
	private float m_attackChangeTime = 0.0f;
	public Vector3 m_aimMovePos = new Vector3(0f, 0f, 0f);
	private bool m_isAimMoveEnableHigh = false;
	public GameObject m_goAimTarget = null;
	/// <summary>
	/// Holds one difficulty row. evasionRate is a percent chance per Ctrl call, evasionTime blocks
	/// attacks after a dodge, the attack wait is drawn between min and max, and moveWaitTime is the
	/// pause taken out of each moveTime window.
	/// </summary>
	class AiSetting {
		public float evasionRate;
		public float evasionTime;
		public float attackWaitTimeMin;
		public float attackWaitTimeMax;
		public float moveTime;
		public float moveWaitTime;
		public bool isChooseWeapon;
		public AiSetting(float _evaRate, float _evaTime, float _atkMin, float _atkMax, float _moveTime, float _moveWaitTime, bool _isChooseWeapon){
			evasionRate = _evaRate;
			evasionTime = _evaTime;
			attackWaitTimeMin = _atkMin;
			attackWaitTimeMax = _atkMax;
			moveTime = _moveTime;
			moveWaitTime = _moveWaitTime;
			isChooseWeapon = _isChooseWeapon;
		} 
	}
	/// <summary>
	/// Indexed by the configured difficulty cast to int, so the rows follow that enum's order. The
	/// last row, which chooses weapons by distance, is used in demo battles.
	/// </summary>
	private readonly AiSetting[] AI_SETTING_TBL = { 
		new AiSetting(100.0f, 0.5f, 3.0f, 10.0f, 3.0f, 3.0f, false),
		new AiSetting(0.0f, 0.0f, 5.0f, 10.0f, 3.0f, 5.0f, false),
		new AiSetting(3.0f, 2.0f, 1.0f, 3.0f, 0.0f, 0.0f, false),
		new AiSetting(80.0f, 1.0f, 0.0f, 0.5f, 0.0f, 0.0f, false),
		new AiSetting(100.0f, 0.0f, 0.0f, 0.01f, 0.0f, 0.0f, true)
	};
	private AiSetting m_aiSetting;
	private readonly float ARRIVE_SIZE = 1.5f;
	private readonly float EVA_VERTICAL_MIN = 3.0f;
	private readonly float EVA_VERTICAL_MAX = 7.0f;
	private readonly float VERT_EVA_HORIZON_SIZE = 7.0f;
	private readonly float HOR_EVA_HORIZON_SIZE = 15.0f;
	private readonly float EVA_VECT_TIME = 1.5f;
	private readonly float HOR_EVA_MOVE_SIZE = 5.0f;
	private float m_evaVect = 1f;
	private readonly float COLLIDA_SIZE = 2.0f;
	private readonly float EVA_LASER_TIME = 0.2f;
	private readonly float EVA_LASER_DIF_MIN = 5.0f;
	private readonly float EVA_LASER_ANGLE = 10.0f;
	private readonly float ATTACK_MAG_OFS = 0.1f;
	private readonly float ATTACK_MAG_MIN = 2.0f;
	private readonly float ATTACK_CHANGE_TIME_MIN = 2.0f;
	private readonly float ATTACK_CHANGE_TIME_MAX = 10.0f;
	private readonly int CHOOSE_ATTACK_RETRY = 10;
	void OnEnable() {
		if(MonoSingleton<CmnConfig>.GetInstance().battleMode == CmnConfig.BATTLE_MODE.DEMO) {
			m_aiSetting = AI_SETTING_TBL[4];
		} else {
			m_aiSetting = AI_SETTING_TBL[(int)MonoSingleton<CmnConfig>.GetInstance().gameSetting.difficulty];
		}
		m_aimMovePos = GetAimMovePosRandom();
	}

	// Update is called during per frame
	public float m_attackWaitTime = 0.0f;
	/// <summary>
	/// Each timer drops by the frame's delta and stops at zero. m_attackChangeTime is not updated
	/// here; it only counts down inside GetAttack.
	/// </summary>
	void Update() {
		UpdateTimer(ref m_evaTime);
		UpdateTimer(ref m_evaVectTime);
		UpdateTimer(ref m_attackWaitTime);
		UpdateTimer(ref m_moveTime);
		UpdateTimer(ref m_moveWaitTime);
	}
	public float m_moveTime = 0;
	public float m_moveWaitTime = 0;
	private float m_evaTime = 0;
	private float m_evaVectTime = 0;
	//回避できるなら回避する
	//回避する場合は攻撃しない
	public void Ctrl() {
		ActorInput input = new ActorInput();
		// Starts a new window when the previous one runs out. The pause is drawn first and added
		// to the travel time. For moveWaitTime 5 and moveTime 3, draws of 2 and 1 give a 3-second
		// window, of which the first 2 seconds are spent standing still.
		if(m_moveTime <= 0){
			//move開始時に停止時間を決定
			m_moveWaitTime = Random.Range(0, m_aiSetting.moveWaitTime);
			m_moveTime = Random.Range(0, m_aiSetting.moveTime) + m_moveWaitTime;
		}
		if(m_moveWaitTime <= 0){
			GetMove(ref input);
		}
		// Skips attacks while the post-choice wait or a recent dodge is still running.
		if(m_attackWaitTime <= 0 && m_evaTime <= 0) {
			GetAttack(ref input);
		}
		// A draw at or below evasionRate runs both dodge checks. The laser check runs second, so
		// its target point replaces the bullet dodge point when both apply.
		float rate = Random.Range(0f, 100f);
		if(rate <= m_aiSetting.evasionRate) {
			GetEvasion(ref input);
			GetEvasionLaser(ref input);
		}
		m_controller.SetInput(ref input);
	}
	private void GetMove(ref ActorInput _input) {
		// Ignores height unless the target was set by the approach in GetAttack. On arrival, that
		// mode ends with no move this call; otherwise a new random point is picked.
		Vector3 pos = m_aimMovePos - this.transform.position;
		if(!m_isAimMoveEnableHigh) {
			pos.y = 0;
		}
		if(pos.magnitude < ARRIVE_SIZE){
			if(m_isAimMoveEnableHigh) {
				m_isAimMoveEnableHigh = false;
				return;
			}else{
				m_aimMovePos = GetAimMovePosRandom();
			}
		}
		UpdateInput(ref _input);
		if(GetIsJump() == true) {
			_input.isJump = true;
		}
	}
	/// <summary>
	/// Asks for a jump only while heading to an approach point and not readying an attack, and only
	/// in two cases: isHigh is set, the actor is above 7 and the target is below 3; or isHigh is
	/// clear, the actor is below 3 and the target is above 7.
	/// </summary>
	private bool GetIsJump() {
		if(m_controller.state == ActorController.STATE.ATTACK && m_controller.attackReadyTime > 0) {
			return false;
		}
		if(!m_isAimMoveEnableHigh) {
			return false;
		}
		if(m_controller.isHigh == true) {
			if(this.transform.position.y > EVA_VERTICAL_MAX && m_aimMovePos.y < EVA_VERTICAL_MIN){
				return true;
			}
		}
		if(m_controller.isHigh == false) {
			if(this.transform.position.y < EVA_VERTICAL_MIN && m_aimMovePos.y > EVA_VERTICAL_MAX) {
				return true;
			}
		}
		return false;
	}
	private Vector3 GetAimMovePosRandom() {
		float maxX = 20f;
		float maxZ = 20f;
		Vector3 aimMovePos;
		aimMovePos.x = Random.Range(-maxX, maxX);
		aimMovePos.y = 0.0f;
		aimMovePos.z = Random.Range(-maxZ, maxZ);
		return aimMovePos;
	}
	/// <summary>
	/// Among the enemy's live bullets, keeps the horizontally nearest one within 15 units that
	/// GetIsArrive says can reach the actor and that lies in the actor's band: above 7 when isHigh
	/// is set, below 3 when not. The search radius shrinks to each match's distance.
	/// </summary>
	private bool GetEvasion(ref ActorInput _input) {
		BulletLauncher launcher = m_controller.enemyController.bulletLauncher;
		BulletController arrive = null;
		float horHorizonSize = HOR_EVA_HORIZON_SIZE;
		float toBulletXZD = 0f;
		for(int i = 0; i < launcher.actList.Count; i++) {
			if(launcher.actList[i] == null) {
				continue;
			}
			Vector3 pos = launcher.actList[i].transform.position;
			Vector3 toBulletVec = pos;
			toBulletVec -= this.transform.position;
			toBulletVec.y = 0;
			toBulletXZD = toBulletVec.magnitude;
			if(toBulletXZD < horHorizonSize && GetIsArrive(launcher.actList[i])) {
				if(m_controller.isHigh == true && pos.y > EVA_VERTICAL_MAX) {
					horHorizonSize = toBulletXZD;
					arrive = launcher.actList[i];
				}else if(m_controller.isHigh == false && pos.y < EVA_VERTICAL_MIN) {
					horHorizonSize = toBulletXZD;
					arrive = launcher.actList[i];
				}
			}
		}
		// A threat always sets a sideways dodge point and evaTime. A jump is added when the actor
		// is attacking, or when the bullet is within 7 units horizontally or its spec isClosed.
		if(arrive != null) {
			if(m_controller.state == ActorController.STATE.ATTACK) {
				_input.isJump = true;
			}else if(horHorizonSize < VERT_EVA_HORIZON_SIZE || arrive.GetSpec().isClosed == true) {
				//弾が近ければ
				//対象でジャンプ
				if(m_controller.isHigh == true) {
					if(arrive.transform.position.y > EVA_VERTICAL_MAX) {
						_input.isJump = true;
					}
				}
				if(m_controller.isHigh == false) {
					if(arrive.transform.position.y < EVA_VERTICAL_MIN) {
						_input.isJump = true;
					}
				}
			}
			m_aimMovePos = GetHorizonEvaPos(arrive.GetVelocity());
			m_isAimMoveEnableHigh = false;
			UpdateInput(ref _input);
			m_evaTime = m_aiSetting.evasionTime;
			return true;
		}
		return false;
	}
	//水平に避ける
	private Vector3 GetHorizonEvaPos(Vector3 _forward) {
		if(m_evaVectTime <= 0) {
			if(Random.Range(0f, 1f) < 0.5f) {
				m_evaVect = -1f;
			}else{
				m_evaVect = 1f; 
			}
			m_evaVectTime = EVA_VECT_TIME;
		}
		Vector3 pos = new Vector3(0f, 0f, 0f);
		if(_forward.sqrMagnitude > 1f) {
			float evaVec = 90.0f * m_evaVect;
			_forward.y = 0f;
			Vector3 toBullet = Quaternion.Euler(0, evaVec, 0) *_forward;
			pos = transform.position + toBullet.normalized * HOR_EVA_MOVE_SIZE;
			pos.y = 0f;
		} else {
			pos = GetAimMovePosRandom();
		}
		return pos;
	}
	/// <summary>
	/// Counts a bullet as able to reach the actor when its distance is under speed times
	/// GetLifeTime plus 2. At speed 20 and 0.5, that range is 12 units.
	/// </summary>
	private bool GetIsArrive(BulletController _bullet) {
		Vector3 toBulletVec = _bullet.transform.position - this.transform.position;
		float toBulletD = toBulletVec.magnitude;
		float bulletD = _bullet.GetVelocity().magnitude * _bullet.GetLifeTime() + COLLIDA_SIZE;
		if(toBulletD < bulletD) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Acts only while the enemy is in ATTACK with BT_LASER or BT_FULL and attackReadyTime is at
	/// most 0.2. It also needs the actor or its move target to be within 10 degrees of the enemy's
	/// facing, or the actor to be within 5 units.
	/// </summary>
	private bool GetEvasionLaser(ref ActorInput _input) {
		//レーザー周りを重点的に回避
		ActorController enemyController = m_controller.enemyController;
		if(enemyController.state != ActorController.STATE.ATTACK) {
			return false;
		}
		if(enemyController.attackBulletType != BulletSpec.TYPE.BT_LASER && enemyController.attackBulletType != BulletSpec.TYPE.BT_FULL) {
			return false;
		}
		if(enemyController.attackReadyTime > EVA_LASER_TIME) {
			return false;
		}
		Vector3 toMeVec = this.transform.position - enemyController.transform.position;
		Vector3 toPosVec = m_aimMovePos - enemyController.transform.position;
		Vector3 enemyForwardVec = enemyController.transform.rotation * Vector3.forward;
		float angleToMe = Vector3.Angle(enemyForwardVec, toMeVec);
		float angleToPos = Vector3.Angle(enemyForwardVec, toPosVec);
		if(angleToMe > EVA_LASER_ANGLE && angleToPos > EVA_LASER_ANGLE && toMeVec.magnitude > EVA_LASER_DIF_MIN) {
			return false;
		}
		// The sidestep is perpendicular to the line from the enemy to the actor.
		m_aimMovePos = GetHorizonEvaPos(toMeVec);
		m_isAimMoveEnableHigh = false;
		UpdateInput(ref _input);
		if(m_controller.isHigh == true) {
			if(this.transform.position.y > EVA_VERTICAL_MAX){
				_input.isJump = true;
			}
		}
		if(m_controller.isHigh == false) {
			if(this.transform.position.y < EVA_VERTICAL_MIN){
				_input.isJump = true;
			}
		}
		return true;
	}
	private void GetAttack(ref ActorInput _input) {
		// This timer only runs while attacks are being considered; when it expires, a new weapon
		// is drawn.
		if(m_attackChangeTime > 0.0f) {
			m_attackChangeTime -= GetDeltaTime();
			if(m_attackChangeTime <= 0.0f) {
				ChooseAttack();
			}
		}
		// While the enemy is DOWN or in COMEBACK, draws a new weapon and fires nothing this call.
		if(m_controller.enemyController.state == ActorController.STATE.DOWN || m_controller.enemyController.state == ActorController.STATE.COMEBACK) {
			ChooseAttack();
			return;
		}
		if(m_bulletSpec == null || !m_controller.actorState.IsUseAttackEnergy(m_bulletSpec.costL, m_bulletSpec.costC, m_bulletSpec.costR)) {
			ChooseAttack();
			if(m_bulletSpec == null) {
				return;
			}
		}
		//ロックオンできてなければ攻撃できる所まで近づく 
		float aimMag = m_bulletSpec.velocity * m_bulletSpec.lifeTime + m_bulletSpec.size;
		Vector3 enemyPos = m_controller.enemyController.transform.position;
		Vector3 toAimPos = this.transform.position - enemyPos;
		float magToAimPos = toAimPos.magnitude;
		if(aimMag < ATTACK_MAG_MIN) {
			aimMag = ATTACK_MAG_MIN;
		}
		if(aimMag < magToAimPos) {
			toAimPos.y = 0;
			m_aimMovePos = enemyPos + toAimPos.normalized * (aimMag - (ARRIVE_SIZE + ATTACK_MAG_OFS));
			m_isAimMoveEnableHigh = true;
			return;
		}
		// CLOSED types use the right button; turbo types also hold stance.
		switch(m_attackType) {
		case ActorController.ATTACK_TYPE.LEFT:
		case ActorController.ATTACK_TYPE.LEFT_TURBO:
			_input.isAttackLeft = true;
			break;
		case ActorController.ATTACK_TYPE.CENTER:
		case ActorController.ATTACK_TYPE.CENTER_TURBO:
			_input.isAttackCenter = true;
			break;
		case ActorController.ATTACK_TYPE.RIGHT:
		case ActorController.ATTACK_TYPE.RIGHT_TURBO:
		case ActorController.ATTACK_TYPE.CLOSED:
		case ActorController.ATTACK_TYPE.CLOSED_TURBO:
			_input.isAttackRight = true;
			break;
		}	
		if(m_attackType == ActorController.ATTACK_TYPE.LEFT_TURBO ||
			m_attackType == ActorController.ATTACK_TYPE.CENTER_TURBO ||
			m_attackType == ActorController.ATTACK_TYPE.RIGHT_TURBO ||
			m_attackType == ActorController.ATTACK_TYPE.CLOSED_TURBO) {
			_input.isStance = true;
		}
	}

	/// <summary>
	/// Redraws up to 10 times until the type has a bullet and the actor has energy for its three
	/// costs; if none qualifies, it falls back to NO. Each call also restarts the change timer at 2
	/// to 10 seconds and the attack wait from the difficulty row.
	/// </summary>
	private void ChooseAttack() {
		m_attackType = GetChooseAttackType();
		m_bulletSpec = GetBulletSpec(m_attackType);
		for(int i = 0; i < CHOOSE_ATTACK_RETRY; i++) {
			if(m_bulletSpec == null || !m_controller.actorState.IsUseAttackEnergy(m_bulletSpec.costL, m_bulletSpec.costC, m_bulletSpec.costR)) {
				m_attackType = GetChooseAttackType();
				m_bulletSpec = GetBulletSpec(m_attackType);
			} else {
				break;
			}
		}
		if(m_bulletSpec == null || !m_controller.actorState.IsUseAttackEnergy(m_bulletSpec.costL, m_bulletSpec.costC, m_bulletSpec.costR)) {
			m_attackType = ActorController.ATTACK_TYPE.NO;
			m_bulletSpec = null;
		}
		m_attackChangeTime = Random.Range(ATTACK_CHANGE_TIME_MIN, ATTACK_CHANGE_TIME_MAX);
		m_attackWaitTime = Random.Range(m_aiSetting.attackWaitTimeMin, m_aiSetting.attackWaitTimeMax);
	}
	/// <summary>
	/// Integer Random.Range excludes its upper bound. So draws are 1 to 5 when the weapon-choosing
	/// row finds the enemy farther than closedLength, and 1 to 8 otherwise.
	/// </summary>
	private ActorController.ATTACK_TYPE GetChooseAttackType() {
		if(m_aiSetting.isChooseWeapon) {
			Vector3 pos = m_controller.enemyController.transform.position;
			Vector3 dirVec = this.transform.position - pos;
			float dist = dirVec.magnitude;
			ActorSpec.Spec spec = Singleton<CmnSpec>.GetInstance().GetActorSpec(m_controller.actorType);
			if(dist > spec.closedLength) {
				return (ActorController.ATTACK_TYPE)Random.Range(1, 6);
			} else {
				return (ActorController.ATTACK_TYPE)Random.Range(1, 9);
			}
		} else {
			return (ActorController.ATTACK_TYPE)Random.Range(1, 9);
		}
	}
	/// <summary>
	/// Returns null for NO, an unmatched type or a NO bullet.
	/// </summary>
	private BulletSpec.Spec GetBulletSpec(ActorController.ATTACK_TYPE _attackType) {
		ActorSpec.Spec spec = Singleton<CmnSpec>.GetInstance().GetActorSpec(m_controller.actorType);
		BulletSpec.TYPE bulletType = BulletSpec.TYPE.NO;
		switch(_attackType) {
		case ActorController.ATTACK_TYPE.LEFT:
			bulletType = spec.attackL;
			break;
		case ActorController.ATTACK_TYPE.LEFT_TURBO:
			bulletType = spec.attackTurboL;
			break;
		case ActorController.ATTACK_TYPE.CENTER:
			bulletType = spec.attackC;
			break;
		case ActorController.ATTACK_TYPE.CENTER_TURBO:
			bulletType = spec.attackTurboC;
			break;
		case ActorController.ATTACK_TYPE.RIGHT:
			bulletType = spec.attackR;
			break;
		case ActorController.ATTACK_TYPE.RIGHT_TURBO:
			bulletType = spec.attackTurboR;
			break;
		case ActorController.ATTACK_TYPE.CLOSED:
			bulletType = spec.attackClosed;
			break;
		case ActorController.ATTACK_TYPE.CLOSED_TURBO:
			bulletType = spec.attackTurboClosed;
			break;
		}
		if(bulletType == BulletSpec.TYPE.NO) {
			return null;
		}
		return Singleton<CmnSpec>.GetInstance().GetBulletSpec(bulletType);
	}
	private void UpdateTimer(ref float _timer) {
		if(_timer > 0){
			_timer -= GetDeltaTime();
			if(_timer < 0){
				_timer = 0;
			}
		}
	}
	readonly float STOP_MOVE_SIZE = 0.5f;
	/// <summary>
	/// Steers horizontally toward m_aimMovePos with a unit vector, or stands still within 0.5
	/// units.
	/// </summary>
	private void UpdateInput(ref ActorInput _input) {
		Vector3 pos = m_aimMovePos - this.transform.position;
		pos.y = 0;
		if(pos.magnitude > STOP_MOVE_SIZE) {
			_input.move = pos.normalized;
		} else {
			_input.move = Vector3.zero;
		}
	}
}
