//=============================================================================
//
//	バトルデバッグ
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Test actor for the Photon session. Only a copy with isControllable set moves with the axes and
/// loses 3 hp on Fire1. PhotonControllerDebug sets the flag on the copy it spawns and calls
/// ShoutName through RPC.
/// </summary>
public class PhotonActorDebug : CmnBase {
	// ========================================
	//	メンバ変数
	// ========================================
	public bool isControllable;
	public int m_hp = 100;

	// ========================================
	//	メンバ関数
	// ========================================
	// 初期化
	void Start () {
	}

	// 更新
	void Update () {
		if( isControllable ){
			// 2 units a second, scaled by CmnBase.GetDeltaTime.
			float MOVE_SPEED = 2.0f;
			Vector3 move = Vector3.zero;
			move.x = Input.GetAxis( "Horizontal" ) * CmnBase.GetDeltaTime() * MOVE_SPEED;
			move.z = Input.GetAxis( "Vertical" ) * CmnBase.GetDeltaTime() * MOVE_SPEED;
			transform.localPosition += move;

			if( Input.GetButtonDown( "Fire1" )){
				m_hp -= 3;
			}
		}
	}

	// RPC : 名前を叫ぶ
	void ShoutName(){
		// Called through RPC on each client, so every client logs its own copy's name and local
		// hp. Nothing in this class sends hp to other clients, so the logged values can differ.
		Log.Info( "Shout! " + gameObject.name + " (hp " + m_hp + ")" );
	}
}
