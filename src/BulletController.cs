/*
 * Drives one spawned projectile or weapon hitbox. Initialize must run before Start, because Start
 * switches the object off when no spec was set, and everything else reads that spec. Each Update
 * counts down the re-hit and freeze timers, steers toward the target, moves along the velocity,
 * and destroys the object when its lifetime ends or, for closed specs, when the owning actor
 * leaves the attack state. Unity's OnTriggerStay passes colliders to SetHit, which sorts them by
 * tag, confirms each with a raycast along the bullet's path, then spawns effects, plays sounds and
 * counts hits. Returning specs later home at full rate on the launch transform and hand the weapon
 * back to the owner.
 */
using UnityEngine;

public class BulletController : CmnBase {
    /// <summary>
    /// Kind of thing a trigger contact touched; SetHit picks one from the collider's tag and
    /// branches on it.
    /// </summary>
    private enum HIT_TYPE {
        NO,
        FLOOR,
        STAGE,
        ACTOR,
        MAX,
    };

    /// <summary>
    /// Tuning for this bullet type, fetched in Initialize; it stays null until then, and Start
    /// deactivates the object in that case.
    /// </summary>
    private BulletSpec.Spec m_spec;
    /// <summary>
    /// Transform that homing steers toward; a returning bullet replaces it with m_trParent when it
    /// turns back.
    /// </summary>
    private Transform m_trTarget;
    /// <summary>
    /// Spawn-point transform the launcher created this bullet at; it is the goal of the return path
    /// and the source of parentPos.
    /// </summary>
    private Transform m_trParent;
    private ActorController m_actorController;
    private AnimationState m_anim;
    /// <summary>
    /// Seconds left to live; it starts at the spec's lifeTime and only decreases while the bullet
    /// is not frozen by hit stop.
    /// </summary>
    private float m_lifeTime;
    /// <summary>
    /// World-space movement per second; UpdateHoming rebuilds it from the transform's forward so
    /// direction and rotation stay matched.
    /// </summary>
    private Vector3 m_velocity = new Vector3(0, 0, 0);
    /// <summary>
    /// Owner's ID; actors with the same ID are never damaged, only caught. It is -1 until
    /// Initialize.
    /// </summary>
    private int m_userId = -1;
    /// <summary>
    /// Actor hits registered so far, compared against the spec's nbHit budget.
    /// </summary>
    private int m_nbHit;
    /// <summary>
    /// Seconds before SetHit accepts another contact; it is set to hitContTime after a non-final
    /// actor hit.
    /// </summary>
    private float m_disableTime;
    /// <summary>
    /// Seconds the bullet stays frozen after an actor hit; during that time Update skips collision,
    /// movement and lifetime, and the animation speed is 0.
    /// </summary>
    private float m_hitStopTime;
    /// <summary>
    /// Steering speed in degrees per second, copied from the spec in Start and raised to 360 when
    /// the return phase begins.
    /// </summary>
    private float m_homingRate;
    /// <summary>
    /// Marks that the return phase has started, so the switch to homing on the parent happens only
    /// once.
    /// </summary>
    private bool m_isReturn;
    private AudioSource m_loopSe;
    /// <summary>
    /// How far in front of an actor the single-hit ray starts, and also its length, so the ray ends
    /// exactly at the actor's position.
    /// </summary>
    private readonly float CHECK_ACTOR_LENGTH = 3.0f;

    public int userId {
        get { return m_userId; }
        set { m_userId = value; }
    }
    public Vector3 parentPos {
        get { return m_trParent.position; }
    }

    //-------------------------------------------------------------------------
    // 起動
    //-------------------------------------------------------------------------
    void Start () {
        // Initialize supplies the spec that everything below reads, so a bullet without one is
        // switched off instead of running.
        if (m_spec == null) {
            gameObject.SetActive(false);
            return;
        }
  
        m_homingRate = m_spec.homingRate;
        
        // 移動速度初期化
        m_velocity = transform.TransformDirection(Vector3.forward);
        // Velocity is the spawn rotation's forward times the spec speed; for example, speed 20
        // facing +z gives (0,0,20).
        m_velocity *= m_spec.velocity;

        if (!m_spec.isClosed) {
            // Free-flying bullets are pushed one nominal 60 fps frame (0.016 s) ahead, so speed 20
            // moves them 0.32 units; closed ones stay on their attachment point.
            transform.localPosition += m_velocity * 0.016f;
        }

        // プレハブ読み込み
        MonoSingleton<EffectManager>.GetInstance().LoadPrefabs();

        // アニメーション取得
        if (GetComponent<Animation>() != null) {
            foreach( AnimationState anim in GetComponent<Animation>() ){
                // The last state the enumeration yields is kept; hit stop freezes and resumes only
                // that one.
                m_anim = anim;
            }
        }
    }

    //-------------------------------------------------------------------------
    // 破壊時処理
    //-------------------------------------------------------------------------
    void OnDestroy() {
        // Stops the looping sound on any destruction, including ones not caused by this class's
        // own Destroy calls.
        if (m_loopSe != null) {
            m_loopSe.Stop();
            m_loopSe = null;
        }
    }

    //-------------------------------------------------------------------------
    // 更新
    //-------------------------------------------------------------------------
    void Update () {
        // 衝突再判定までの間
        if (m_disableTime > 0.0f) {
            // This timer runs separately from hit stop, so the re-hit window and the freeze
            // overlap.
            m_disableTime -= CmnBase.GetDeltaTime();
        }
        // 衝突時停止
        if (m_hitStopTime > 0.0f) {
            m_hitStopTime -= CmnBase.GetDeltaTime();
            if (m_hitStopTime <= 0.0f && m_anim != null) {
                // When the freeze ends the animation resumes; bullets without an Animation
                // component have no state to resume.
                m_anim.speed = 1.0f;
            }
        }else{
            CheckHit();

            // Zero-speed and closed bullets don't move on their own; a closed one is carried by
            // the transform it is parented to.
            if (m_spec.velocity != 0.0f && !m_spec.isClosed) {
                // ホーミング処理
                UpdateHoming();

                // 移動
                transform.localPosition += m_velocity * CmnBase.GetDeltaTime();
            }

            // 自分を消す
            m_lifeTime -= CmnBase.GetDeltaTime();
            if (m_lifeTime <= 0.0f) {
                // 戻ってくるタイプ
                if (m_spec.isReturn) {
                    // A returning weapon that runs out of time without being caught is still given
                    // back to its owner through the owner's controller flag.
                    m_actorController.isReturnSword = true;
                }
                // Loop再生を止める
                if (m_loopSe != null) {
                    m_loopSe.Stop();
                    m_loopSe = null;
                }

                Destroy(gameObject);
            }
        }

        // 戻ってくるタイプ
        if (!m_isReturn && m_spec.isReturn && m_lifeTime < m_spec.lifeTime * 0.7f) {
            // Fires once 30% of the lifetime has passed; with lifeTime 2 it switches when fewer
            // than 1.4 s remain, and from then on it turns up to 360 degrees per second toward the
            // launch transform with no height offset. It is checked even during hit stop.
            m_homingRate = 360.0f;
            m_trTarget = m_trParent;
            m_isReturn = true;
        }

        // 閉鎖
        if (m_spec.isClosed && m_actorController.state != ActorController.STATE.ATTACK) {
            // Loop再生を止める
            if (m_loopSe != null) {
                m_loopSe.Stop();
                m_loopSe = null;
            }

            // A closed hitbox lives only while its owner attacks; it is removed in the first frame
            // the owner is in any other state, even during hit stop.
            Destroy(gameObject);
        }
    }

    //-------------------------------------------------------------------------
    // 初期化.
    //-------------------------------------------------------------------------
    public void Initialize(int _userId, BulletSpec.TYPE _type, ActorController _actCtrl, Transform _trTarget, Transform _trParent) {
        // The launcher calls this right after instantiation and before activation; it sets the
        // spec that Start, Update and SetHit need and starts the spec's looping sound.
        m_userId = _userId;
        m_spec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(_type);
        m_lifeTime = m_spec.lifeTime;
        m_actorController = _actCtrl;
        m_trTarget = _trTarget;
        m_trParent = _trParent;

        // Loop再生
        if (!string.IsNullOrEmpty(m_spec.loopSe)) {
            // The looping flag is true here, so the sound plays until one of the Stop calls or
            // OnDestroy ends it.
            m_loopSe = SoundManager.GetInstance().Play(m_spec.loopSe, SoundTbl.VOL_SE, "Sound/Se/" + m_spec.loopSe, 1.0f, 1.0f, true, SoundManager.PlayMode.Normal, 0.0f);
        }
    }

    //-------------------------------------------------------------------------
    // 弾仕様取得
    //-------------------------------------------------------------------------
    public BulletSpec.Spec GetSpec() {
        return m_spec;
    }

    //-------------------------------------------------------------------------
    // 移動速度取得
    //-------------------------------------------------------------------------
    public Vector3 GetVelocity() {
        return m_velocity;
    }

    //-------------------------------------------------------------------------
    // 弾が当たった時にかかる力の向きを取得
    //-------------------------------------------------------------------------
    public Vector3 GetImpactVelocity() {
        // Closed hitboxes don't travel, so their push direction runs from the bullet toward the
        // target; flying bullets use their flight direction. Either way the unit vector is scaled
        // by impactVelocity.
        Vector3 forward = Vector3.zero;
        if (m_spec.isClosed) {
            forward = m_trTarget.position;
            forward -= transform.position;
        } else {
            forward = m_velocity;
        }

        forward.Normalize();
        forward *= m_spec.impactVelocity;

        return forward;
    }

    //-------------------------------------------------------------------------
    // 弾が当たった時にかかる下向きの力の向きを取得
    //-------------------------------------------------------------------------
    public Vector3 GetDownVelocity() {
        Vector3 forward = Vector3.zero;
        if (m_spec.isClosed) {
            forward = m_trTarget.position;
            forward -= transform.position;
        } else {
            forward = m_velocity;
        }

        // The direction is flattened before normalizing and y is then set to the same magnitude,
        // so downVelocity 5 aimed along +x gives (5,5,0); a purely vertical direction normalizes
        // to zero and gives (0,5,0).
        forward.y = 0.0f;
        forward.Normalize();
        forward *= m_spec.downVelocity;
        forward.y = m_spec.downVelocity;

        return forward;
    }

    //-------------------------------------------------------------------------
    // 自分の生存時間を取得
    //-------------------------------------------------------------------------
    public float GetLifeTime() {
        return m_lifeTime;
    }

    //-------------------------------------------------------------------------
    // 当たり判定
    //-------------------------------------------------------------------------
    void CheckHit() {
    }

    //-------------------------------------------------------------------------
    // ヒット通知.
    //-------------------------------------------------------------------------
    void OnTriggerStay(Collider _collider) {
        SetHit(_collider);
    }

    //-------------------------------------------------------------------------
    // 衝突処理
    //-------------------------------------------------------------------------
    void SetHit(Collider _collider) {
        if (m_disableTime > 0.0f) {
            // Still inside the re-hit window after an earlier actor hit.
            return;
        }
        // Once the hit budget is spent, only returning bullets keep processing contacts, so their
        // owner can still catch them.
        if (m_nbHit >= m_spec.nbHit && !m_spec.isReturn) {
            return;
        }

        // 種別
        HIT_TYPE type = HIT_TYPE.NO;
        bool isGuard = false;
        if (_collider.CompareTag("Actor")) {
            ActorController actCtrl = _collider.gameObject.transform.parent.GetComponent<ActorController>();    // transformの親がキャラ
            // Another user's actor counts as a hit only while the budget is not yet spent.
            if (actCtrl.userId != m_userId && m_nbHit < m_spec.nbHit) {
                // NPCに当たった場合
                type = HIT_TYPE.ACTOR;
                // Guarding only affects closed hitboxes; flying bullets ignore it here.
                isGuard = actCtrl.isGuard && m_spec.isClosed;
            } else if (m_spec.isReturn && actCtrl.userId == m_userId
                    // 自分が弾いた剣.設定時間より後ろならキャッチさせてあげる.
                    && (m_lifeTime < m_spec.lifeTime - 0.5f)) {
                // With lifeTime 3, the owner can catch it once fewer than 2.5 s remain; this also
                // clears the flag path that expiry would use.
                actCtrl.isReturnSword = true;

                // Loop再生を止める
                if (m_loopSe != null) {
                    m_loopSe.Stop();
                    m_loopSe = null;
                }

                // 自分を消す
                Destroy(gameObject);
                return;
            } else {
                // 何かに当たった場合
                return;
            }
        } else if (_collider.CompareTag("Stage")) {
            // Stage, floor and actor are the only handled tags; every other collider is ignored
            // below.
            type = HIT_TYPE.STAGE;
        } else if (_collider.CompareTag("Floor")) {
            type = HIT_TYPE.FLOOR;
        } else {
            return;
        }

        // レイを飛ばして当たり判定(仕様に合わせる)

        // 座標＆サイズ
        Vector3 rayForward;
        Vector3 rayOrigin;
        float raySize;

        // NPCに当てるとき
        if (type == HIT_TYPE.ACTOR && m_spec.nbHit == 1) {
            // 自―敵方向の逆＆敵→３
            rayForward = _collider.transform.position - transform.position;
            rayForward.Normalize();
            // The ray starts CHECK_ACTOR_LENGTH before the actor's position, on the line from the
            // bullet, and ends at that position; for example, bullet at origin and actor at
            // (0,0,5) gives origin (0,0,2) and length 3.
            rayOrigin = _collider.transform.position - rayForward * CHECK_ACTOR_LENGTH;
            raySize = CHECK_ACTOR_LENGTH;
        }else{
            // NPC以外に当てるとき
            if (type != HIT_TYPE.ACTOR && m_spec.isClosed) {
                // Closed hitboxes react only to actors, so stage and floor contacts are dropped.
                return;
            }
            if (m_spec.isClosed || m_velocity.magnitude < 0.01f) {
                // 剣の向き＆（サイズ半径）
                rayForward = new Vector3(0.0f, 0.0f, 1.0f);
                // The ray runs along the object's own forward, starting one unit behind it, over
                // the spec size.
                rayForward = Quaternion.Euler(transform.eulerAngles) * rayForward;
                rayOrigin = transform.position - rayForward;
                raySize = m_spec.size;
            } else {
                // 飛んでいく方向＆進行方向+弾サイズの長さを結構
                rayForward = m_velocity;
                rayForward.Normalize();
                // It covers this frame's travel plus the bullet size, starting half a size plus
                // one frame's travel behind; size 1, speed 30 and dt 0.02 give length 1.6 from 1.1
                // units back.
                raySize = m_spec.size + m_spec.velocity * CmnBase.GetDeltaTime();
                rayOrigin = transform.position - rayForward * (m_spec.size * 0.5f + m_spec.velocity * CmnBase.GetDeltaTime());
            }
        }

        Debug.DrawLine(rayOrigin, rayOrigin + rayForward * raySize);
        // The contact counts only if this trigger collider is among the ray's hits; otherwise
        // hitNo stays -1 and each branch below ignores the contact.
        RaycastHit[] hits = Physics.RaycastAll(rayOrigin, rayForward, raySize);
        int hitNo = -1;
        for (int i = 0; i < hits.Length ; i++) {
            var hit = hits[i];
            if (hit.collider == _collider) {
                hitNo = i;
                break;
            }
        }

        switch (type) {
        case HIT_TYPE.ACTOR:
            // 下向きコリジョン
            if (m_spec.downPower > 0.0f) {
                if (hitNo < 0) {
                    // メッシュではない埋まる型のコリジョンに当てた場合は基本失敗(中心にレイを飛ばしてあたっのに外周あたりは外すので)
                    Log.Warning(m_spec.type + " can't find Collider :" + type);
                    return;
                }
                RaycastHit hit = hits[hitNo];
                // The struck collider's object is expected to carry ChildColliderTrigger, which
                // receives this bullet's collider.
                ChildColliderTrigger trigger = hit.transform.GetComponent<ChildColliderTrigger>();
                trigger.OnRayEnter(GetComponent<Collider>());

                // インパクトエフェクト
                if (isGuard) {
                    MonoSingleton<EffectManager>.GetInstance().Launch("EffImpactGuard", hit.point, hit.normal);
                    // SE
                    SoundManager.GetInstance().PlaySe("se_battle_metal_02", 0.0f);
                } else {
                    MonoSingleton<EffectManager>.GetInstance().Launch(m_spec.effImpactActorPrefab, hit.point, hit.normal);
                    // SE
                    if (!string.IsNullOrEmpty(m_spec.seImpactActor)) {
                        SoundManager.GetInstance().PlaySe(m_spec.seImpactActor, 0.0f);
                    }
                }

                // 弾を減らす
                ++m_nbHit;
                // 兼も外し次第外す型のものは残す
                if (m_nbHit >= m_spec.nbHit) {
                    // Keep-type bullets stay alive after the budget is spent, but the checks at
                    // the top of SetHit then stop them from hitting actors again.
                    if (!m_spec.isKeep) {
                        // Loop再生を止める
                        if (m_loopSe != null) {
                            m_loopSe.Stop();
                            m_loopSe = null;
                        }

                        // 自分を消す
                        Destroy(gameObject);
                    }
                }else{
                    // While budget remains, the bullet pauses: re-hits are blocked for hitContTime
                    // and movement and animation freeze for hitStopTime.
                    m_disableTime = m_spec.hitContTime;
                    m_hitStopTime = m_spec.hitStopTime;
                    if (m_anim != null) {
                        m_anim.speed = 0.0f;
                    }
                }
            }
            break;

        case HIT_TYPE.STAGE:
            // Keep-type bullets pass through stage geometry; others show an impact effect oriented
            // to the surface normal and are destroyed.
            if (!m_spec.isKeep) {
                if (hitNo < 0) {
                    return;
                }
                RaycastHit hit = hits[hitNo];
                MonoSingleton<EffectManager>.GetInstance().Launch(m_spec.effImpactArenaPrefab, hit.point, hit.normal);

                // Loop再生を止める
                if (m_loopSe != null) {
                    m_loopSe.Stop();
                    m_loopSe = null;
                }

                // 自分を消す
                Destroy(gameObject);

                // SE
                if (!string.IsNullOrEmpty(m_spec.seImpactArena)) {
                    // Unity runs Destroy at the end of the frame, so this sound still plays after
                    // the call above.
                    SoundManager.GetInstance().PlaySeEx(m_spec.seImpactArena, 0.0f);
                }
            }
            break;

        case HIT_TYPE.FLOOR:
            if (!m_spec.isKeep) {
                if (hitNo < 0) {
                    return;
                }
                RaycastHit hit = hits[hitNo];
                // The floor effect faces world up instead of the hit normal.
                MonoSingleton<EffectManager>.GetInstance().Launch(m_spec.effImpactLandPrefab, hit.point, Vector3.up);

                // Loop再生を止める
                if (m_loopSe != null) {
                    m_loopSe.Stop();
                    m_loopSe = null;
                }

                // 自分を消す
                Destroy(gameObject);

                // SE
                if (!string.IsNullOrEmpty(m_spec.seImpactLand)) {
                    SoundManager.GetInstance().PlaySeEx(m_spec.seImpactLand, 0.0f);
                }
            }
            break;
        }
    }

    //-------------------------------------------------------------------------
    // ホーミング更新
    //-------------------------------------------------------------------------
    void UpdateHoming() {
        Vector3 pos = m_trTarget.position;
        if (!m_isReturn) {
            // Aims 1.8 units above the target's origin, except when returning, where it aims at
            // the launch transform itself.
            pos.y += 1.8f;
        }
        Vector3 target = pos - transform.position;

        // 近くなっていたら何もしない
        if (target.sqrMagnitude < 1f * 1f * 0.25f || m_homingRate == 0.0f) {
            // Steering stops within 0.5 units of the aim point (squared distance below 0.25) or
            // when the rate is zero.
            return;
        }

        // Only the direction changes; the current speed is kept and reapplied at the end.
        float vel = m_velocity.magnitude;

        // 移動可能な方向に向くことにする.
        Quaternion targetRot = Quaternion.LookRotation(target);
        Quaternion forwardRot = Quaternion.LookRotation(m_velocity);
        Vector3 ef = forwardRot.eulerAngles;
        Utility.RepairEuler(ref ef); // 180を超えていたら、マイナスに補正
        Vector3 est = new Vector3(0.0f, 0.0f, 0.0f);
        // Per-axis Euler difference between the target and current headings, wrapped into ±180 so
        // each axis turns the shorter way.
        est.x = targetRot.eulerAngles.x - ef.x;
        est.y = targetRot.eulerAngles.y - ef.y;
        est.z = targetRot.eulerAngles.z - ef.z;
        Utility.RepairEuler(ref est); // 180を超えていたら、マイナスに補正.
        // Each axis is clamped to rate × dt degrees this frame; 90 deg/s at dt 0.02 allows 1.8
        // degrees, and at 360 deg/s a 40-degree gap closes in about 0.11 s.
        float homingRate = m_homingRate * CmnBase.GetDeltaTime();
        if (est.x > homingRate) {
            est.x = homingRate;
        }
        if (est.x < -homingRate) {
            est.x = -homingRate;
        }
        if (est.y > homingRate) {
            est.y = homingRate;
        }
        if (est.y < -homingRate) {
            est.y = -homingRate;
        }
        if (est.z > homingRate) {
            est.z = homingRate;
        }
        if (est.z < -homingRate) {
            est.z = -homingRate;
        }
        est.x += ef.x;
        est.y += ef.y;
        est.z += ef.z;
        // Rotating the transform turns the visible bullet too; the velocity is then rebuilt from
        // the new forward at the old speed.
        transform.rotation = Quaternion.Euler(est);

        m_velocity = transform.TransformDirection(Vector3.forward);
        m_velocity *= vel;
    }

    //-------------------------------------------------------------------------
    // ホーミング更新
    //-------------------------------------------------------------------------
    void UpdateHomingOld() {
        // This variant works in local coordinates, reads the rate directly from the spec, always
        // aims 1.8 units up, and adjusts only pitch and yaw.
        Vector3 pos = m_trTarget.localPosition;
        pos.y += 1.8f;
        Vector3 target = pos - transform.localPosition;

        // 近くなっていたら何もしない
        if (target.sqrMagnitude < 1f * 1f * 0.25f || m_spec.homingRate == 0.0f) {
            return;
        }

        float vel = m_velocity.magnitude;

        // 移動可能な方向に向くことにする.
        Quaternion targetRot = Quaternion.LookRotation(target);
        Quaternion forwardRot = Quaternion.LookRotation(m_velocity);
        Vector3 ef = forwardRot.eulerAngles;
        Utility.RepairEuler(ref ef); // 180を超えていたら、マイナスに補正
        Vector3 est = new Vector3(0.0f, 0.0f, 0.0f);
        est.x = targetRot.eulerAngles.x - ef.x;
        est.y = targetRot.eulerAngles.y - ef.y;
        Utility.RepairEuler(ref est); // 180を超えていたら、マイナスに補正.
        float homingRate = m_spec.homingRate * CmnBase.GetDeltaTime();
        if (est.x > homingRate) {
            est.x = homingRate;
        }
        if (est.x < -homingRate) {
            est.x = -homingRate;
        }
        if (est.y > homingRate) {
            est.y = homingRate;
        }
        if (est.y < -homingRate) {
            est.y = -homingRate;
        }
        est.x += ef.x;
        est.y += ef.y;
        transform.rotation = Quaternion.Euler(est);

        m_velocity = transform.TransformDirection(Vector3.forward);
        m_velocity *= vel;
    }

}
