/*
 * Handles one character's bullet spawning. Load or LoadAll must run first to cache prefabs and
 * spawn transforms per bullet type in a 65-slot table indexed by type. Launch either queues a
 * delayed entry that Update fires later, or creates bullets and muzzle flashes, cycling through
 * spawn points with a running counter, and initializes each BulletController with this character's
 * controller and target. Spawned controllers are tracked in actList, which Update prunes of
 * destroyed entries and Reset clears. Charge places charge effects on the same spawn points,
 * continuing from where the last launch stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletLauncher : CmnBase {
    /// <summary>
    /// Cached assets for one bullet type; any prefab is null when the spec names "no", and trs
    /// holds nbCreateLoc spawn transforms.
    /// </summary>
    private class Bullet{
        public GameObject bulletPrefab;
        public GameObject flashPrefab;
        public GameObject chargePrefab;
        public Transform[] trs;
    }

    /// <summary>
    /// A launch waiting for its spec's enableWaitTime to pass.
    /// </summary>
    private class Entry {
        public BulletSpec.TYPE type;    // 弾種別
        public int userId;              // 撃ったユーザーＩＤ
        public float waitTime;          // 撃つまでの時間
        public Entry(BulletSpec.TYPE _type, int _userId, float _waitTime) {
            type = _type;
            userId = _userId;
            waitTime = _waitTime;
        }
    }

    public Transform trTarget {
        set { m_trTarget = value; }
    }
    public List<BulletController> actList {
        get { return m_actList; }
    }

    /// <summary>
    /// Resource folders prefixed to the prefab names from the spec; flashes and charges share one
    /// folder.
    /// </summary>
    private string BULLET_PREFAB_PATH = "Prefabs/Bullets/";
    private string FLASH_PREFAB_PATH  = "Prefabs/flashes/";
    private string CHARGE_PREFAB_PATH = "Prefabs/flashes/";

    /// <summary>
    /// Total bullets launched across all types; taken modulo nbCreateLoc it picks the spawn point,
    /// so with two points consecutive bullets alternate.
    /// </summary>
    private int m_launchCt;
    /// <summary>
    /// Cycles through the spec's sound list, one entry per Launch call.
    /// </summary>
    private int m_launchSeCt;
    /// <summary>
    /// Spawn-point counter for charge effects, set to m_launchCt after each launch so charges
    /// appear where the next bullet will.
    /// </summary>
    private int m_chargeCt;
    private Bullet[] m_bullets;
    private Transform m_trTarget;
    private ActorController m_actorController;

    private List<Entry> m_entryList = new List<Entry>();
    private List<BulletController> m_actList = new List<BulletController>();

    //-------------------------------------------------------------------------
    // 起動時
    //-------------------------------------------------------------------------
    void Awake() {
        // One slot per type index 0..64, matching LoadAll; a type must be loaded before Launch or
        // Charge reads its slot.
        m_bullets = new Bullet[65];
        m_actorController = transform.GetSafeComponent<ActorController>();
        m_launchCt = 0;
        m_launchSeCt = 0;
        m_chargeCt = 0;
    }

    //-------------------------------------------------------------------------
    // 毎フレーム処理
    //-------------------------------------------------------------------------
    void Update() {
        // 待ちエントリチェック
        for (int ii = m_entryList.Count - 1; ii >= 0; ii--) {
            // Iterating backwards keeps Remove from skipping entries; the force flag makes Launch
            // spawn now instead of queuing the entry again.
            m_entryList[ii].waitTime -= CmnBase.GetDeltaTime();
            if (m_entryList[ii].waitTime <= 0.0f) {
                // 生成
                Launch(m_entryList[ii].type, m_entryList[ii].userId, true);
                // 削除
                m_entryList.Remove(m_entryList[ii]);
            }
        }

        // 管理リスト
        for (int ii = m_actList.Count - 1; ii >= 0; ii--) {
            // Destroyed Unity objects compare equal to null, so bullets that have destroyed
            // themselves are dropped here.
            if (m_actList[ii] == null) {
                // 削除
                m_actList.Remove(m_actList[ii]);
            }
        }
    }

    //-------------------------------------------------------------------------
    // 弾発射
    //-------------------------------------------------------------------------
    public void Launch(BulletSpec.TYPE _type, int _userId, bool _isForce = false) {
        var spec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(_type);
        // Forced launches come from the waiting list, so only fresh calls are delayed.
        if (spec.enableWaitTime > 0.0f && !_isForce) {
            // 生成待ち
            m_entryList.Add(new Entry(_type, _userId, spec.enableWaitTime));
            return;
        }

        for (int ii = 0; ii < spec.nbCreate; ii++) {
            if (m_bullets[(int)_type].bulletPrefab != null) {
                // Spawn-point index for this bullet; the flash below uses the same index because
                // the counter advances only after both.
                int id = m_launchCt % spec.nbCreateLoc;
                GameObject obj = Object.Instantiate(m_bullets[(int)_type].bulletPrefab, m_bullets[(int)_type].trs[id].position, transform.rotation);
                // Closed bullets become children of the spawn point with a reset local transform,
                // so they follow it as it moves.
                if (spec.isClosed) {
                    // 追尾プレハブを手に付ける
                    obj.transform.parent = m_bullets[(int)_type].trs[id];
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.transform.localScale = Vector3.one;
                }
                // ズレがあったら直す
                obj.transform.Translate(spec.createPosTbl[id]);
                // The position offset from createPosTbl is applied in the object's local space,
                // then this rotation offset, both indexed by spawn point.
                obj.transform.Rotate(spec.createAngTbl[id]);
                BulletController actCtrl = obj.GetSafeComponent<BulletController>();
                // Initialize runs before activation so the controller's Start finds a spec.
                actCtrl.Initialize(_userId, _type, m_actorController, m_trTarget, m_bullets[(int)_type].trs[id]);
                obj.SetActive(true);

                // 弾管理リストに追加
                m_actList.Add(actCtrl);
            }

            // 発射位置にフラッシュを出現させる
            if (m_bullets[(int)_type].flashPrefab != null) {
                int id = m_launchCt % spec.nbCreateLoc;
                GameObject obj = Object.Instantiate(m_bullets[(int)_type].flashPrefab, m_bullets[(int)_type].trs[id].position, transform.rotation);
                if (spec.isClosed) {
                    // 追尾プレハブを手に付ける
                    obj.transform.parent = m_bullets[(int)_type].trs[id];
                }
                // ズレがあったら直す
                obj.transform.Translate(spec.createPosTbl[id]);
                obj.transform.Rotate(spec.createAngTbl[id]);
                obj.SetActive(true);
            }

            // 数を増やす
            ++m_launchCt;
        }

        // SE
        if (spec.seList.Count > 0) {
            // One sound per call, not per bullet, chosen in rotation from the list.
            SoundManager.GetInstance().PlaySe(spec.seList[m_launchSeCt % spec.seList.Count], 0.0f);
            ++m_launchSeCt;
        }

        // Syncs the charge counter so the next charge uses the spawn point after this launch.
        m_chargeCt = m_launchCt;
    }

    //-------------------------------------------------------------------------
    // チャージ
    //-------------------------------------------------------------------------
    public void Charge(BulletSpec.TYPE _type, int _userId) {
        var spec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(_type);

        for (int ii = 0; ii < spec.nbCreate; ii++) {
            if (m_bullets[(int)_type].chargePrefab != null) {
                // The charge effect is parented to the spawn point and placed directly with the
                // spec offsets in that local space.
                int id = m_chargeCt % spec.nbCreateLoc;
                GameObject obj = Object.Instantiate(m_bullets[(int)_type].chargePrefab);
                    // 追尾プレハブを手に付ける
                    obj.transform.parent = m_bullets[(int)_type].trs[id];
                    obj.transform.localPosition = spec.createPosTbl[id];
                    obj.transform.localRotation = Quaternion.Euler(spec.createAngTbl[id]);
                    obj.transform.localScale = Vector3.one;
                obj.SetActive(true);
            }

            // 数を増やす
            ++m_chargeCt;
        }

        // SE
        if (!string.IsNullOrEmpty(spec.chargeSe)) {
            SoundManager.GetInstance().PlaySe(spec.chargeSe, 0.0f);
        }
    }

    public void Reset() {
        // 弾を消す
        for (int ii = m_actList.Count - 1; ii >= 0; ii--) {
            if (m_actList[ii] != null) {
                // Entries already destroyed are skipped but still removed, so the list ends up
                // empty.
                Destroy(m_actList[ii].gameObject);
            }
            m_actList.Remove(m_actList[ii]);
        }
    }

    //-------------------------------------------------------------------------
    // ロード
    //-------------------------------------------------------------------------
    public void Load(BulletSpec.TYPE _type) {
        m_bullets[(int)_type] = new Bullet();
        BulletSpec.Spec spec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(_type);
        string path = spec.bulletPrefab;
        // The spec uses the name "no" to mean this type has no such prefab.
        if (path != "no") {
            m_bullets[(int)_type].bulletPrefab = MonoSingleton<PrefabPoolManager>.GetInstance().Load(BULLET_PREFAB_PATH + path);
            // Assert reports a failed load; the slot keeps whatever Load returned.
            Assert(m_bullets[(int)_type].bulletPrefab != null, "Can't load bulletPrefab: " + path);
        } else {
            m_bullets[(int)_type].bulletPrefab = null;
        }
        path = spec.flashPrefab;
        if (path != "no") {
            m_bullets[(int)_type].flashPrefab = MonoSingleton<PrefabPoolManager>.GetInstance().Load(FLASH_PREFAB_PATH + path);
            Assert(m_bullets[(int)_type].flashPrefab != null, "Can't load flashPrefab: " + path);
        } else {
            m_bullets[(int)_type].flashPrefab = null;
        }
        path = spec.chargePrefab;
        if (path != "no") {
            m_bullets[(int)_type].chargePrefab = MonoSingleton<PrefabPoolManager>.GetInstance().Load(CHARGE_PREFAB_PATH + path);
            Assert(m_bullets[(int)_type].chargePrefab != null, "Can't load chargePrefab: " + path);
        } else {
            m_bullets[(int)_type].chargePrefab = null;
        }

        var num = spec.nbCreateLoc;
        m_bullets[(int)_type].trs = new Transform[num];
        for (int ii = 0; ii < num; ii++) {
            // A missing child transform is logged and falls back to the launcher's own transform,
            // so spawning still has a position.
            m_bullets[(int)_type].trs[ii] = transform.Find(spec.transformTbl[ii]);
            if (m_bullets[(int)_type].trs[ii] == null) {
                Log.Error("Can't find transform :" + spec.transformTbl[ii]);
                m_bullets[(int)_type].trs[ii] = transform;
            }
        }
    }
    public void LoadAll() {
        // Loads every type index from 0 through 64, NO included.
        for (var type = BulletSpec.TYPE.NO; (int)type < 65; type++) {
            Load(type);
        }
    }
}
