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
        this.m_initialPos = base.transform.localPosition;
    }

    private void Update()
    {
        Vector3 vector;
        vector.x = 0f;
        vector.y = 0f;
        vector.z = Input.GetAxis("Vertical") * this.MOV_SPEED;
        base.transform.Translate(vector.x, vector.y, vector.z);
        base.transform.Rotate(0f, Input.GetAxis("Horizontal") * this.ROT_SPEED, 0f);
        if (Input.GetKeyDown(KeyCode.R))
        {
            base.transform.localPosition = this.m_initialPos;
            base.transform.eulerAngles = Vector3.zero;
        }
    }

    public float MOV_SPEED = 0.01f;

    public float ROT_SPEED = 2f;

    private Vector3 m_initialPos = Vector3.zero;
}
