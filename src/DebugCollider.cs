/*
 * Logs a fixed message whenever a collider enters this object's trigger.
 */
using UnityEngine;

public class DebugCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider _collider)
    {
        Log.Info("hit hero trigger enter.");
    }
}
