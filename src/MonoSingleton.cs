//=============================================================================
//
//	MonoBehaviour のシングルトン
//
//=============================================================================

using UnityEngine;

/// <summary>
/// T names the subclass itself, so each subclass gets its own static m_instance.
/// </summary>
public class MonoSingleton<T> : CmnBase where T : MonoSingleton<T> {
	// ========================================
	//	メンバ変数
	// ========================================
	private static T m_instance;

	// ========================================
	//	メンバ関数
	// ========================================
	// インスタンス取得 : 非アクティブでも保持、無ければ常駐オブジェクトを作る
	public static T GetInstance(){
		if( m_instance == null ){
			// true includes inactive objects. When several exist, the first one found is kept and
			// the others are left in place.
			T[] list = FindObjectsOfType<T>( true );
			if( list.Length > 0 ){
				m_instance = list[ 0 ];
			}else{
				GameObject go = new GameObject( typeof( T ).Name );
				// Only an object created here survives scene loads. A found instance keeps
				// whatever lifetime its scene gives it.
				DontDestroyOnLoad( go );
				m_instance = go.AddComponent<T>();
			}
		}
		return m_instance;
	}
}
