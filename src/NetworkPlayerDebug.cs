/*
 * Test player on the legacy Network API. Only the peer that owns this object's NetworkView moves
 * it with the axes and lowers hp by 3 on Fire1. hp reaches the other peers through
 * OnSerializeNetworkView.
 */
using UnityEngine;

public class NetworkPlayerDebug : CmnBase
{
    private void Start()
    {
    }

    private void Update()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            float MOVE_SPEED = 0.5f;
            Vector3 move = Vector3.zero;
            // Speed is 0.5 units a second, scaled by CmnBase.GetDeltaTime. At a delta of 1/60 s
            // and full tilt that is about 0.0083 units a frame.
            move.x = Input.GetAxis("Horizontal") * CmnBase.GetDeltaTime() * MOVE_SPEED;
            move.z = Input.GetAxis("Vertical") * CmnBase.GetDeltaTime() * MOVE_SPEED;
            transform.localPosition += move;
            if (Input.GetButtonDown("Fire1"))
            {
                m_hp -= 3;
            }
        }
    }

    private void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        // One Serialize call serves both directions. The owner writes its hp, and receivers take
        // the incoming value into m_hp.
        if (stream.isWriting)
        {
            int hp = m_hp;
            stream.Serialize(ref hp);
        }
        else
        {
            int hp = 0;
            stream.Serialize(ref hp);
            m_hp = hp;
        }
    }

    public int m_hp = 100;
}
