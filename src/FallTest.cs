/*
 * Moves the object down 0.1 units along its own y axis every frame, without physics or time
 * scaling. It logs collision and trigger events so the moment of contact can be seen.
 */
using UnityEngine;

public class FallTest : MonoBehaviour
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
    }

    private void Update()
    {
        transform.Translate(0f, -0.1f, 0f);
    }
}
