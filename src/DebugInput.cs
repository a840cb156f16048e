/*
 * Puts keyboard focus on the assigned UIInput field at start. Update does nothing.
 */
using UnityEngine;

public class DebugInput : MonoBehaviour
{
    private void Start()
    {
        m_input.isSelected = true;
    }

    private void Update()
    {
    }

    public UIInput m_input;
}
