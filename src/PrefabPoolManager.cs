//=============================================================================
//
//	プレハブの読み込みキャッシュ
//
//=============================================================================

using UnityEngine;
using System.Collections.Generic;

public class PrefabPoolManager : MonoSingleton<PrefabPoolManager> {
	private Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();

	// プレハブの取得 (一度読み込んだものはキャッシュ)
	public GameObject Load( string _path ){
		GameObject prefab;
		// A cached entry that now compares equal to null, because it was destroyed or unloaded, is
		// loaded again.
		if( !m_prefabs.TryGetValue( _path, out prefab ) || prefab == null ){
			// as gives null when the asset is not a GameObject, and that is reported the same as a
			// missing path.
			prefab = Resources.Load( _path ) as GameObject;
			if( prefab == null ){
				Log.Error( "PrefabPoolManager: can't load " + _path );
				// Failures are not cached, so each later call tries again and logs again.
				return null;
			}
			m_prefabs[ _path ] = prefab;
		}
		return prefab;
	}
}
