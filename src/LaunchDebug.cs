using System;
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
            BulletSpec.Spec bulletSpec = Singleton<CmnSpec>.GetInstance().GetBulletSpec(this.m_type);
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_bulletPrefab);
            BulletController safeComponent = gameObject.GetSafeComponent<BulletController>();
            safeComponent.Initialize(0, this.m_type, null, base.transform, base.transform);
            gameObject.transform.parent = base.transform;
            gameObject.SetActive(true);
            if (bulletSpec.isClosed)
            {
                gameObject.transform.parent = base.transform;
            }
        }
    }

    public GameObject m_bulletPrefab;

    public BulletSpec.TYPE m_type;
}
