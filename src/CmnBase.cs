//=============================================================================
//
//	共通ベース
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Shared base of the singletons, LobbyBtn and MenuTrophyTbl. Its static helpers cover frame time,
/// assertions, destruction and decay.
/// </summary>
public class CmnBase : MonoBehaviour {
	// ========================================
	//	メンバ関数
	// ========================================
	// フレームの経過時間
	public static float GetDeltaTime(){
		return Time.deltaTime;
	}

	// アサート : 条件を満たさない時にメッセージを出す
	public static void Assert( bool _condition, string _message ){
		// Only logs an error; execution goes on after a failed check.
		if( !_condition ){
			Log.Error( "Assert: " + _message );
		}
	}

	// 破棄して参照を消す
	public static void SafeDestroy<T>( ref T _obj ) where T : Object {
		if( _obj != null ){
			Destroy( _obj );
		}
		// The reference is cleared even when the object was already gone, so the caller's field
		// never keeps a destroyed object.
		_obj = null;
	}

	// レジスト率で値を減衰させる
	protected static void CalcResistValue( ref float _value, float _rate ){
		// Each frame this removes rate × deltaTime of the value, capped at all of it. With rate 2
		// at 0.1 s, 20 % goes, so 10 becomes 8. A long frame stops at 0 and cannot flip the sign.
		_value -= _value * Mathf.Min( _rate * GetDeltaTime(), 1f );
	}
	protected static void CalcResistValue( ref Vector3 _value, float _rate ){
		CalcResistValue( ref _value.x, _rate );
		CalcResistValue( ref _value.y, _rate );
		CalcResistValue( ref _value.z, _rate );
	}
}
