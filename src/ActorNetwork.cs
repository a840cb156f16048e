//=============================================================================
//
//	ネットワーク対戦のアクター同期
//		相手クライアントからの RPC (プレイヤー情報、キャラ選択、バトルステップ、入力) を受け取り、
//		自分のアクターの入力とシールドを毎フレーム相手へ送る (相手側ではネットのアクターのシールドは計算しない)
//
//=============================================================================

using UnityEngine;

public class ActorNetwork : Photon.MonoBehaviour {
	// ========================================
	//	メンバ変数
	// ========================================
	private ActorController m_controller;

	// ========================================
	//	メンバ関数
	// ========================================
	void Awake(){
		// Cached once. ActorController must already be on the object when this component is added.
		m_controller = GetComponent<ActorController>();
	}

	// 自分のアクターの入力を相手へ送る : 前回から溜まったキー入力と高さ・ダウン、移動、シールド
	void LateUpdate(){
		PhotonView view = photonView;
		InputByUser user = m_controller.m_inputByUser;
		// Only the owning client sends, and only while in a room. The user input must exist.
		if( view == null || !view.isMine || PhotonNetwork.room == null || user == null ) return;
		if( m_controller.actorType == ActorSpec.TYPE.NO ) return;		// キャラが決まってから

		uint keyState = user.keyState;
		// The flags go into a local copy, and user.keyState itself is left unchanged.
		if( m_controller.isHigh ) keyState |= (uint)ActorInput.KEY_STATE.IS_HIGH;		// 高さとダウンも : 相手側の InputByNetwork が見る
		if( m_controller.isDown ) keyState |= (uint)ActorInput.KEY_STATE.IS_DOWN;
		Vector3 move = user.move;
		// Argument order must match the SetInput parameters. The uint-to-int cast keeps the bit
		// pattern, so a set top bit arrives negative.
		view.RPC( "SetInput", PhotonTargets.Others, view.viewID, (int)keyState, move.x, move.y, move.z, m_controller.shieldRate );
	}

	// RPC : 相手のプレイヤー情報
	void SetPlayerInfo( int _viewID, string _name, int _lv ){
		CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
		config.playerNameEnemy = _name;
		config.playerLvEnemy = _lv;
	}

	// RPC : 相手のキャラ選択
	void SetCharaSelInfo( int _viewID, int _actorType, int _isDecide ){
		CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
		config.actorTypeEnemy = (ActorSpec.TYPE)_actorType;
		config.isActorDecideEnemy = ( _isDecide != 0 );
	}

	// RPC : 相手のバトルステップ
	void SetBattleStep( int _viewID, int _step ){
		MonoSingleton<CmnConfig>.GetInstance().enemyBattleStep = _step;
	}

	// RPC : 相手の入力
	void SetInput( int _viewID, int _keyState, float _moveX, float _moveY, float _moveZ, float _shieldRate ){
		// Input received before a character is chosen is dropped, not buffered.
		if( m_controller.m_inputByNetwork == null || m_controller.actorType == ActorSpec.TYPE.NO ) return;		// キャラが決まる前の入力は使わない
		m_controller.m_inputByNetwork.keyState = _keyState;
		m_controller.m_inputByNetwork.move = new Vector3( _moveX, _moveY, _moveZ );
		// The remote shield is taken as sent and is not computed on this side.
		if( m_controller.shieldRate != _shieldRate ){
			m_controller.shieldRate = _shieldRate;
		}
	}
}
