/*
 * Tank-style test controller. Vertical moves the object along its own forward axis, Horizontal
 * turns it about y, and R resets its position and rotation. Collisions and triggers are logged.
 */
using UnityEngine;

public class DebugInputMoveRot : MonoBehaviour
{
    private void OnCollisionEnter(Collision col)
    {
        Log.Info("Enter");
    }

    private void OnCollisionExit(Collision col)
    {
        Log.Info("Exit");
    }

    private void OnTriggerEnter(Collider col)
    {
        Log.Info("Trigger");
    }

    private void Start()
    {
        m_initialPos = transform.localPosition;
    }

    private void Update()
    {
        // Not scaled by time. At full tilt and 60 fps it moves 0.6 units and turns 120 degrees
        // each second.
        transform.Translate(0f, 0f, Input.GetAxis("Vertical") * MOV_SPEED);
        transform.Rotate(0f, Input.GetAxis("Horizontal") * ROT_SPEED, 0f);
        if (Input.GetKeyDown(KeyCode.R))
        {
            transform.localPosition = m_initialPos;
            // Rotation is reset in world angles, while position returns to the local start.
            transform.eulerAngles = Vector3.zero;
        }
    }

    public float MOV_SPEED = 0.01f;

    public float ROT_SPEED = 2f;

    private Vector3 m_initialPos = Vector3.zero;
}
