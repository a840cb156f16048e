/*
 * Test controller for moving an object by hand. Input axes move it in x and z, DECIDE lifts it,
 * and R puts it back where it started. Collisions and triggers are logged so that contact can be
 * checked.
 */
using UnityEngine;

public class DebugInputMove : MonoBehaviour
{
    private void Awake()
    {
        // Only fetches the config instance. CmnInput.GetButtonDown reads it in Update.
        CmnConfig.GetInstance();
    }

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
        Vector3 vector = Vector3.zero;
        // Speeds are per frame, not per second. At full tilt and 60 fps the object moves 0.1 × 60
        // = 6 units a second, and Translate moves it along its own axes.
        vector.x = Input.GetAxis("Horizontal") * SPEED;
        vector.z = Input.GetAxis("Vertical") * SPEED;
        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            // Lifts the object by one step only on the frame DECIDE is pressed.
            vector.y = SPEED;
        }
        transform.Translate(vector.x, vector.y, vector.z);
        if (Input.GetKeyDown(KeyCode.R))
        {
            transform.localPosition = m_initialPos;
        }
    }

    public float SPEED = 0.1f;

    private Vector3 m_initialPos = Vector3.zero;
}
