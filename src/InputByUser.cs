/*
 * Turns local controller input into an ActorInput on each Ctrl call. Stick movement is rotated by
 * the camera's yaw. The attack buttons pass through a three-call history, so pressing left and
 * right close together becomes a center attack. Each call's key state is queued and merged when
 * keyState is read.
 */
using UnityEngine;
using System.Collections.Generic;

//コントローラ入力から通常パ・ターボ攻撃・ジャンプのの入力と
//方向を受け取る
public class InputByUser : CmnBase {
	public ActorController m_controller;
	private readonly int ATK_INPUT_MAX = 3;
	private Transform m_camera; 
	private ActorInput m_input = new ActorInput();
	private List<ActorInput> m_atkInputList = new List<ActorInput>();
	/// <summary>
	/// Reading ORs every key state queued since the last read and empties the queue, so each read
	/// returns a given state only once.
	/// </summary>
	public uint keyState {
		get {
			uint key = 0;
			for(int i = 0; i < m_keyList.Count; i++) {
				key |= m_keyList[i];
			}
			m_keyList.Clear();
			return key;
		}
	}
	public Vector3 move { get { return m_input.move; } }
	private List<uint> m_keyList = new List<uint>();
	void Awake() {
		m_camera = GameObject.Find("BattleCameraPpsv2").transform;
		for(int i = 0; i < ATK_INPUT_MAX; i++) {
			m_atkInputList.Add(new ActorInput());
		}
	}
	public void Reset() {
		m_input = new ActorInput();
	}
	public void Ctrl() {
		m_input.move.x = Input.GetAxisRaw("Horizontal");
		m_input.move.y = 0;
		m_input.move.z = Input.GetAxisRaw("Vertical");
		m_input.move = Quaternion.Euler(0, m_camera.rotation.eulerAngles.y, 0) * m_input.move;
		m_input.move.y = Input.GetAxisRaw("Horizontal");
		m_input.isJump = CmnInput.GetButtonDown(CmnInput.BUTTON.VERTICAL);
		m_input.isStance = CmnInput.GetButton(CmnInput.BUTTON.SP);
		SetAtkInputList();
		bool isRight = false;
		bool isLeft = false;
		for(int i = 0; i < ATK_INPUT_MAX; i++) {
			if(m_atkInputList[i].isAttackLeft) {
				isLeft = true;
			}
			if(m_atkInputList[i].isAttackRight) {
				isRight = true;
			}
		}
		//片方を押して一定時間にもう片方を押したら.
		if((isLeft && isRight) || CmnInput.GetButton(CmnInput.BUTTON.ATK_C)) {
			m_input.isAttackCenter = true;
		} else {
			m_input.isAttackCenter = false;
		}
		// Left and right are reported from the oldest slot, two calls late, which leaves time for
		// the pair to merge into a center attack. Pressing left and then right on the next call
		// sets center at once.
		m_input.isAttackLeft = m_atkInputList[ATK_INPUT_MAX - 1].isAttackLeft;
		m_input.isAttackRight = m_atkInputList[ATK_INPUT_MAX - 1].isAttackRight;
		m_controller.SetInput(ref m_input);
		m_keyList.Add(m_input.keyState);
	}
	private void SetAtkInputList() {
		ActorInput input = m_atkInputList[ATK_INPUT_MAX - 1];
		for(int i = ATK_INPUT_MAX - 1; i > 0; i--) {
			m_atkInputList[i] = m_atkInputList[i - 1];
		}
		m_atkInputList[0] = input;
		m_atkInputList[0].isAttackLeft = CmnInput.GetButton(CmnInput.BUTTON.ATK_L);
		m_atkInputList[0].isAttackRight = CmnInput.GetButton(CmnInput.BUTTON.ATK_R);
	}
}
