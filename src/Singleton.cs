//=============================================================================
//
//	シングルトン
//
//=============================================================================

public class Singleton<T> where T : class, new() {
	private static T m_instance;

	// インスタンス取得
	public static T GetInstance(){
		// Created on the first call without any locking. T needs a public parameterless
		// constructor.
		if( m_instance == null ){
			m_instance = new T();
		}
		return m_instance;
	}
}
