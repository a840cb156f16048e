/*
 * Feeds stored replay input to the controller and requests a jump whenever the input's isHigh
 * differs from the controller's.
 */
using UnityEngine;

public class InputByReplay : CmnBase {
	public ActorController m_controller;
	private ActorInput m_input = new ActorInput();
	private Vector3 m_nextPos = Vector3.zero;
	public Vector3 move { set { m_input.move = value; } }
	public uint keyState { set { m_input.keyState = value; } }
	public Vector3 nextPos { get { return m_nextPos; } set { m_nextPos = value; } }
	public void Reset() {
		m_input = new ActorInput();
	}
	public void Ctrl() {
		if(m_input.isHigh != m_controller.isHigh) {
			m_input.isJump = true;
		} else {
			m_input.isJump = false;
		}
		m_controller.SetInput(ref m_input);
	}
}
