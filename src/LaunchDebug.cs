/*
 * Bullet test launcher. On the frame any key goes down, it spawns one copy of m_bulletPrefab,
 * initializes it as m_type with this transform, parents it here, and activates it. Holding a key
 * does not fire again.
 */
using UnityEngine;

public class LaunchDebug : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            // The spec is fetched here only to read isClosed. CmnSpec only logs a type it cannot
            // find and still does the lookup.
            BulletSpec.Spec bulletSpec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(m_type);
            GameObject goBullet = Instantiate(m_bulletPrefab);
            BulletController bullet = goBullet.GetSafeComponent<BulletController>();
            bullet.Initialize(0, m_type, null, transform, transform);
            goBullet.transform.parent = transform;
            // Activated only after Initialize and parenting are done.
            goBullet.SetActive(true);
            if (bulletSpec.isClosed)
            {
                goBullet.transform.parent = transform;
            }
        }
    }

    public GameObject m_bulletPrefab;

    public BulletSpec.TYPE m_type;
}
