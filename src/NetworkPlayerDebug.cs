using UnityEngine;

public class NetworkPlayerDebug : CmnBase
{
    private void Start()
    {
    }

    private void Update()
    {
        if (base.GetComponent<NetworkView>().isMine)
        {
            float num = 0.5f;
            Vector3 zero = Vector3.zero;
            zero.x = Input.GetAxis("Horizontal") * CmnBase.GetDeltaTime() * num;
            zero.z = Input.GetAxis("Vertical") * CmnBase.GetDeltaTime() * num;
            base.transform.localPosition += zero;
            if (Input.GetButtonDown("Fire1"))
            {
                this.m_hp -= 3;
            }
        }
    }

    private void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        if (stream.isWriting)
        {
            int num = this.m_hp;
            stream.Serialize(ref num);
        }
        else
        {
            int hp = 0;
            stream.Serialize(ref hp);
            this.m_hp = hp;
        }
    }

    public int m_hp = 100;
}
