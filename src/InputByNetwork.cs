/*
 * Passes the most recently received remote input to the controller on each Ctrl call, and derives
 * the jump from a mismatch in isHigh.
 */
using UnityEngine;

public class InputByNetwork : CmnBase {
	public ActorController m_controller;
	private ActorInput m_input = new ActorInput();
	private bool m_isReceived = false;
	//デバッグ用ロスト回数
	public int m_lostCtDebug = 0;
	public int keyState { set { m_input.keyState = (uint)value; m_isReceived = true; } }
	public Vector3 move { set { m_input.move = value; } }
	public void Reset() {
		m_input = new ActorInput();
	}
	/// <summary>
	/// If no new keyState has arrived since the last call, reuses the previous input with jump and
	/// down cleared and counts a loss.
	/// </summary>
	public void Ctrl() {
		if(!m_isReceived) {
			//非ロックステップ時で相手の入力が来てない時
			//ジャンプとダウンはしない
			m_input.isJump = false;
			m_input.isDown = false;
			m_lostCtDebug++;
		} else {
			if(m_input.isHigh != m_controller.isHigh) {
				m_input.isJump = true;
			} else {
				m_input.isJump = false;
			}
		}
		m_controller.SetInput(ref m_input);
		m_isReceived = false;
	}
}
