/*
 * A Unity camera component that follows the player object and frames the enemy, running its work
 * in LateUpdate. Each frame it first picks a target offset (m_aimPosOfs) and target Euler angles
 * (m_aimAuler), then UpdateCamera eases the real transform toward them. The mode chooses the
 * target source: RESULT plays a back-and-forth sweep, replay modes use fixed per-shot values
 * relative to the player's own rotation, and every other mode frames the enemy by distance. Both
 * goMyself and goEnemy must be assigned before LateUpdate or SetStart do anything.
 */
using UnityEngine;
using System;

public class BattleCamera : CmnBase
{
	//--------------------------------------------------------------
	//	メンバ変数.
	//--------------------------------------------------------------
	private GameObject m_goMyself;					//! 自分
	/// <summary>
	/// Filled by the goMyself setter; LateUpdate and UpdateCamera read its state, velocity and aim
	/// flag without a null check.
	/// </summary>
	private ActorController	m_myselfController;
	private GameObject m_goEnemy;					//! 敵
	
	readonly float NEAR_LENGTH			= 10.0f;	//! 至近距離キャンセル距離
	/// <summary>
	/// Gives hysteresis: near mode starts below 10 units of horizontal distance and ends only above
	/// 11, so the camera does not flicker at the boundary.
	/// </summary>
	readonly float NEAR_CANCEL_OFS		= 1.0f;		//! 至近距離キャンセル距離(のあそび)

	readonly float CAM_LOCKAT_SP		= 4.0f;		//! カメラ追尾(これが小さいとゆっくり追尾してくる)
	/// <summary>
	/// Caps the per-frame rotation step, in degrees, applied by UpdateCamera.
	/// </summary>
	readonly float CAM_LOCKAT_SP_MAX	= 4.0f;		//! カメラ追尾の最大(最大追尾スピードを向きの差の何度までにするか)
	readonly float CAM_POSOFS_SP		= 0.1f;		//! カメラ位置調整

	readonly Vector3 BASE_OFS = new Vector3( 0.0f, 2.0f, -5.0f );	//! 基本オフセット
	readonly Vector3 BASE_ROT = new Vector3( 20.0f,  0.0f,  0.0f );	//! 基本ローテ
	/// <summary>
	/// Public, so Unity serializes it and it can be tuned in the Inspector.
	/// </summary>
	public Vector3 NEAR_OFS	  = new Vector3( 0.0f, 3.0f, -10.0f );	//! 至近距離プレイ時オフセット
	public Vector3 NEAR_ROT	  = new Vector3( 35.0f,  0.0f,  0.0f );	//! 至近距離プレイ時ローテ
	readonly Vector3 LOCKDOWN_OFS = new Vector3( 0.0f, 3.0f, -6.5f );//! 見上げ固定時
	readonly Vector3 LOCKDOWN_ROT = new Vector3( 35.0f, 0.0f,  0.0f );//! 見上げ固定時

	readonly float UPCAM_HIGH		= 3.0f;		//! アップに切り替える高さ
	readonly Vector3 UPCAM_ROT	  = new Vector3( -5.0f,  0.0f,  0.0f );	//! アップ時ローテ

	readonly float DASH_DELAY_MAX	= 3.5f;		//! ダッシュ時のカメラ遅らせ最大量

	public Vector3 m_aimAuler = Vector3.zero;	//! 向かうべき回転角度
	public Vector3 m_posOfs = Vector3.zero;		//! 位置オフセット
	public Vector3 m_aimPosOfs = Vector3.zero;	//! 向かうべき位置オフセット
	/// <summary>
	/// True when the full 3D distance to the enemy is under m_closedLength; it lifts the rotation
	/// step cap in UpdateCamera.
	/// </summary>
	bool	m_isClosed		  = false;			//! 近距離時のフラグ
	bool	m_isNear		  = false;			//! 至近距離時のフラグ

	public MODE m_mode		= MODE.NO;	//! カメラモード
	/// <summary>
	/// Seconds since the mode was last set; drives the result and replay sweeps.
	/// </summary>
	float m_modeTime		= 0.0f;		//! カメラモード続行時間
	public static readonly float NEAR_DISTANCE = 1.5f;	//! 至近距離と判断する距離
	float m_closedLength	= 0.0f;		//! 遠近の境目

	readonly Vector3 RESULT_POS_OFS  = new Vector3(0.0f,1.4f,-3.5f);	//結果画面でのカメラの初期位置
	readonly Vector3 RESULT_POS_MOVE = new Vector3(0.05f,0.0f,0.0f);	//結果画面でのカメラの移動量(/秒)
	readonly Vector3 RESULT_AULER    = new Vector3(-8.0f,-175.0f,0.0f);	//結果画面でのカメラの初期回転
	readonly Vector3 RESULT_AULER_MOVE = new Vector3(0.0f,3.0f,0.0f);	//結果画面でのカメラの移動量(/秒)

	//--------------------------------------------------------------
	//	列挙定数.
	//--------------------------------------------------------------
	public enum MODE {
		NO	= 0,	//! 未定
		BATTLE,		//! インゲーム
		RESULT,		//! 結果画面
		REPLAY_MIN,	// リプレイ
		/// <summary>
		/// Shares its value with REPLAY_MIN, so the replay range starts at the first shot.
		/// </summary>
		REPLAY_FRONT1	= REPLAY_MIN,
		REPLAY_FRONT2,
		REPLAY_SIDE1,
		REPLAY_SIDE2,
		REPLAY_REAR,
		REPLAY_UP,
		REPLAY_WORLD,
		REPLAY_MAX,
		MAX	= REPLAY_MAX,
	}
	//--------------------------------------------------------------
	//	プロパティ.
	//--------------------------------------------------------------
	public GameObject goMyself {
		set {
			m_goMyself = value;
			m_myselfController = (ActorController)m_goMyself.GetSafeComponent<ActorController>();
		}
	}
	public GameObject goEnemy {
		set { m_goEnemy = value; }
	}
	public float closedLength{
		set{ m_closedLength = value; }
	}
	public bool isClosed{
		get { return m_isClosed; }
	}
	public MODE mode {
		// Setting any mode, even the current one, restarts m_modeTime so sweeps begin from their
		// start.
		set {
			m_mode = value;
			m_modeTime = 0;
		}
	}

	//--------------------------------------------------------------
	//	メソッド.
	//--------------------------------------------------------------

	/*
	 * 更新
	 */

	// ------------------------------------------------------------------
	void LateUpdate() 
	{
		// Does nothing until both actors are assigned, so no state advances.
		if( m_goMyself  == null
		||  m_goEnemy == null ) {
			return;
		}

		if ( MODE.RESULT == m_mode ){
			this.UpdateResult();
			this.UpdateCamera();
			return;
		}
		// REPLAY_MAX is inside this range but reaches no case in UpdateReplay, so only the easing
		// runs, using the previous targets.
		if( m_mode >= MODE.REPLAY_MIN && m_mode <= MODE.REPLAY_MAX ){
			this.UpdateReplay();
			this.UpdateCamera();
			return;
		}

		Vector3 aim = m_goEnemy.transform.localPosition;
		aim -= m_goMyself.transform.localPosition;
		if( aim.magnitude < m_closedLength ){
			m_isClosed = true;
		} else {
			m_isClosed = false;
		}
		// Height is dropped after the closed test, so the near test uses horizontal distance only.
		aim.y = 0;
		// 至近距離かどうか.
		if( !m_isNear	&& aim.magnitude < NEAR_LENGTH ){
			m_isNear = true;
		}else
		if( m_isNear	&& aim.magnitude > NEAR_LENGTH + NEAR_CANCEL_OFS ){
			m_isNear = false;
		}
		if( m_isNear ){
			this.SetAimNear();
		} else {
			// 通常
			this.SetAimNormal( m_myselfController.isAimEnemy );
		}

		this.UpdateImageEffect();
		this.UpdateCamera();
	}

	/// <summary>
	/// Snaps the camera straight to the normal pose with no easing, and needs both actors set
	/// first.
	/// </summary>
	public void SetStart(){
		// 通常
		this.SetAimNormal( true );
		transform.eulerAngles = m_aimAuler;
		m_posOfs = m_aimPosOfs = BASE_OFS ;
		transform.localPosition = m_goMyself.transform.localPosition;
		// Translate works in the camera's own space, so the offset follows the rotation set just
		// above.
		transform.Translate( m_aimPosOfs );
	}

	// ------------------------------------------------------------------
	/*
	 * 　カメラ挙動更新.
	 */
	void SetAimNormal( bool _isAimEnemy )
	{
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		
		// 自分から敵を見る.
		Vector3	posEne = m_goEnemy.transform.position;
		// The camera transform acts as scratch space: it is moved to the player, turned toward the
		// enemy to read the angles, then its rotation is restored. Without aiming, m_aimAuler
		// keeps its previous yaw.
		if( _isAimEnemy ) {
			transform.localPosition = m_goMyself.transform.localPosition;
			transform.LookAt( posEne );
			m_aimAuler = transform.eulerAngles;
			m_aimAuler += BASE_ROT;
			transform.eulerAngles = aulerBak;

		}
		Vector3 posMy = m_goMyself.transform.localPosition;
		// Pitch override by height gap: enemy more than 3 units above gives -5 degrees, more than
		// 3 below gives 35, otherwise 20.
		if( posEne.y > posMy.y + UPCAM_HIGH ){
			m_aimAuler.x = UPCAM_ROT.x;
		} else
		if( posEne.y < posMy.y - UPCAM_HIGH ){
			m_aimAuler.x = LOCKDOWN_ROT.x;
		} else {
			m_aimAuler.x = BASE_ROT.x;
		}
		//　上向いてるときは見上げ固定.
		if( posEne.y < posMy.y - UPCAM_HIGH ){
			m_aimPosOfs = LOCKDOWN_OFS;
		} else {
			m_aimPosOfs = BASE_OFS;
		}
		// Dash lag: horizontal velocity is capped at length 3.5, turned into camera-relative axes
		// by the current yaw, and subtracted so the camera trails. For example, velocity (6,0,8)
		// has length 10 and becomes (2.1,0,2.8).
		if( m_myselfController.isMove ){
			Vector3 velocity = m_myselfController.moveVelocity;
			float y = velocity.y;
			velocity.y = 0;
			if( velocity.magnitude > DASH_DELAY_MAX ){
				velocity.Normalize();
				velocity *= DASH_DELAY_MAX;
			}
			velocity = Quaternion.Euler( 0, -aulerBak.y, 0 ) * velocity ;
			m_aimPosOfs -= velocity;
		}
	}

	/*
	 * 　カメラ挙動更新.
	 */
	void SetAimNear()
	{
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		
		// 自分から敵を見る.
		Vector3	posEne = m_goEnemy.transform.position;
		// Same scratch trick as SetAimNormal, but always aims at the enemy and uses the steeper
		// near angles.
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.LookAt( posEne );
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += NEAR_ROT;
		transform.eulerAngles = aulerBak;
		
		// Y座標を補正して下げる
		m_aimPosOfs = NEAR_OFS;
	}

	/*
	 * 更新
	 */
	void UpdateResult()
	{
		float time = m_modeTime;
		float LimitAngle = 45f;	//リミット
		// 45 degrees at 3 degrees per second gives 15 seconds per half sweep.
		float timeOfs = LimitAngle/RESULT_AULER_MOVE.y;	//秒/度==sec
		// Folds time into a triangle wave from 0 to 15 and back over 30 seconds. For example, 40
		// becomes 10, and 20 becomes 30-20=10.
		while( time>timeOfs*2f ){
			time -= timeOfs*2f;
		}
		if( time>timeOfs ){
			time = timeOfs*2f - time;
		}
		// The x offset therefore swings between 0 and 0.75 units.
		m_aimPosOfs = RESULT_POS_OFS + RESULT_POS_MOVE * time;	//初期位置+(移動量*時間)
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		// Copying the player's rotation makes the result angles relative to the way the player
		// faces.
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += RESULT_AULER + RESULT_AULER_MOVE * time;	//初期角度+(移動量*時間)
		transform.eulerAngles = aulerBak;

	}

	/*
	 * 更新
	 */
	void UpdateCamera()
	{
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		
		Vector3	posOfsCor = (m_aimPosOfs - m_posOfs);
		// Closes 10% of the offset gap per call, with no frame-time scaling. A gap of 1.0 leaves
		// 0.9 after one frame.
		m_posOfs += posOfsCor * CAM_POSOFS_SP;
		transform.localPosition = m_goMyself.transform.localPosition;
		// Uses the rotation from the previous frame, because the rotation is only updated below.
		transform.Translate( m_posOfs );

		Vector3 aulerCor = (m_aimAuler - aulerBak);
		Utility.RepairEuler( ref aulerCor );

		// Takes the share 4 × frame time of the remaining angle. For example, a 90-degree yaw gap
		// at 0.02 s gives 7.2, which the check below cuts to 4 unless closed or attacking.
		aulerCor *= CAM_LOCKAT_SP * GetDeltaTime();
		if( !m_isClosed
		&& m_myselfController.state != ActorController.STATE.ATTACK 
		&& aulerCor.magnitude > CAM_LOCKAT_SP_MAX ){
			aulerCor = aulerCor.normalized * CAM_LOCKAT_SP_MAX;
		}
		Utility.RepairEuler( ref aulerCor );

		// 反転防止.
		float NearDeg = 0.1f;
		Vector3 newAuler = aulerBak + aulerCor;
		// A pitch whose absolute value is within 0.1 of 90 is set to 90.1.
		if( Mathf.Abs(newAuler.x) >= 90.0f-NearDeg && Mathf.Abs(newAuler.x) <= 90.0f+NearDeg){
			newAuler.x = 90.0f + NearDeg;
		}
		transform.eulerAngles = newAuler;

		// Only logs; the rotation above has already been applied.
		if( Mathf.Abs(aulerCor.x) > 180.0f
		||  Mathf.Abs(aulerCor.y) > 180.0f
		||  Mathf.Abs(aulerCor.z) > 180.0f ){
			Log.Error( "Euler Error." + aulerCor );
		}

		// Advances only on frames that reach UpdateCamera, so it stops while either actor is
		// unassigned.
		m_modeTime += CmnBase.GetDeltaTime();
	}

	void UpdateImageEffect(){
		return ;
	}

	/*
	 * 更新
	 */
	void UpdateReplay()
	{
		// Each shot sets its targets and leaves the easing to UpdateCamera, which LateUpdate calls
		// afterwards.
		switch( m_mode ){
		case MODE.REPLAY_FRONT1:	this.UpdateReplayFront1();	break;
		case MODE.REPLAY_FRONT2:	this.UpdateReplayFront2();	break;
		case MODE.REPLAY_SIDE1:		this.UpdateReplaySide1();	break;
		case MODE.REPLAY_SIDE2:		this.UpdateReplaySide2();	break;
		case MODE.REPLAY_REAR:		this.UpdateReplayRear();	break;
		case MODE.REPLAY_UP:		this.UpdateReplayUp();		break;
		case MODE.REPLAY_WORLD:		this.UpdateReplayWorld();	break;
		default:
			break;
		}
	}

	/// <summary>
	/// Front shot: faces back toward the player from 2.5 units out, turning 3 degrees per second.
	/// </summary>
	void UpdateReplayFront1()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,1.5f,-2.5f);
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,0.0f);
		Vector3 AULER_INI    = new Vector3(8.0f,175.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,3.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}

	/// <summary>
	/// Rests on the player's rotation as set each frame at 336, so the shot turns when the player
	/// turns.
	/// </summary>
	void UpdateReplayFront2()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,1.5f,-4.5f);
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,0.0f);
		Vector3 AULER_INI    = new Vector3(-8.0f,-175.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,3.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}	
	/// <summary>
	/// Fixed side view at -90 degrees yaw with no motion.
	/// </summary>
	void UpdateReplaySide1()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,1.5f,-3.0f);
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,0.0f);
		Vector3 AULER_INI    = new Vector3(8.0f,-90.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,0.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}
	void UpdateReplaySide2()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,1.4f,-1.5f);
		// Pulls back 2 units per second along the camera's local z.
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,-2.0f);
		Vector3 AULER_INI    = new Vector3(8.0f,75.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,3.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}
	void UpdateReplayRear()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,1.5f,-2.5f);
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,0.0f);
		Vector3 AULER_INI    = new Vector3(8.0f,5.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,0.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}
	/// <summary>
	/// Higher, steeper shot at 25 degrees of pitch, held still.
	/// </summary>
	void UpdateReplayUp()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,2.0f,-2.5f);
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,0.0f);
		Vector3 AULER_INI    = new Vector3(25.0f,-5.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,0.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}
	/// <summary>
	/// Wide static shot using the same 3 and -10 distances as the near offset, plus 0.5.
	/// </summary>
	void UpdateReplayWorld()
	{
		Vector3 POS_OFS_INI  = new Vector3(0.0f,3.0f,-10.5f);
		Vector3 POS_OFS_MOVE = new Vector3(0.0f,0.0f,0.0f);
		Vector3 AULER_INI    = new Vector3(30.0f,0.0f,0.0f);
		Vector3 AULER_MOVE   = new Vector3(0.0f,0.0f,0.0f);
		// 時間取得.
		m_aimPosOfs = POS_OFS_INI + POS_OFS_MOVE * m_modeTime;
		// カメラの回転.
		Vector3	aulerBak = transform.eulerAngles;
		transform.localPosition = m_goMyself.transform.localPosition;
		transform.localRotation = m_goMyself.transform.localRotation;
		m_aimAuler = transform.eulerAngles;
		m_aimAuler += AULER_INI + AULER_MOVE * m_modeTime;
		transform.eulerAngles = aulerBak;
	}

}
