/*
 * Preloads the listed effect prefabs once into a name-keyed dictionary, then spawns copies by name
 * at a position facing a normal or direction. LoadPrefabs must run before Launch or LaunchVect,
 * since it creates both the dictionary and the array of spawned objects. Each spawn stores its
 * instance in a fixed array of 1000 slots that wraps to slot 0, overwriting the old reference
 * without destroying that object.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager : MonoSingleton<EffectManager>
{
	// Define.
	private int PARTICLE_MAX = 1000;

	// Prefab path.
	private string prefabPath = "Prefabs/Effects/";

	// 切り離し用プレハブ.
	private string[] prefabTbl = new string[]
	{
		/* Actor Effects */
		"EffImpactRapidLandS" ,
		"EffImpactRapidLandN" ,
		"EffImpactRapidActor" ,

		/* Weapon */	
		"EffImpactGroundA" ,
		"EffImpactGrandBarrier" ,

		/* Beam and Laser */
		"EffImpactBeamActor" ,
		"EffImpactLaser" ,

		/* Missile */
		"EffImpactMissile" ,

		/* Blade */

		"EffImpactSwordLand" ,
		"EffImpactSwordActor" ,
		"EffImpactSwordActorSlash" ,


		/* Beams */
		"EffImpactBeamS" ,
		"EffImpactBeamN" ,
		"EffImpactBeamL" ,
		"EffImpactBeamLL" ,

		/* Spark */
		"EffImpactExpMetalSpark" ,
		"EffImpactSparkMetal" ,

		/* Hops throgh */
		"EffExplosiveSmokeGroundBigAlt" ,

		/* explosion nuke!!! */
		"EffExplosionNuke" ,

		/* dash smoke */
		"EffDashSmoke" ,
		"EffDashRing" ,

		/* Down */
		"EffDownGround",

		/* Guard */
		"EffImpactGuard",


	};

	// 開放用配列.
	private Dictionary<string ,GameObject> m_prefabDict;

	private GameObject[] m_particles;

	private int m_particleIndex = 0;




	/// <summary>
	/// エフェクト生成
	/// </summary>
	/// <param name="_prefabName">Prefab名</param>
	/// <param name="_pos">Position.</param>
	/// <param name="_normal">Normalized VecTor.</param>
	public void Launch(string _prefabName , Vector3 _pos , Vector3 _normal)
	{
		// Null なら処理を行わないよ.
		if ( string.IsNullOrEmpty(_prefabName) ) {
			return;
		}
		// Besides this assert, an unknown name makes the dictionary indexer below throw
		// KeyNotFoundException.
		CmnBase.Assert(m_prefabDict.ContainsKey(_prefabName), "Can't find Effect Prefab: " + _prefabName);

		// 生成数.
		m_particles[m_particleIndex] = Instantiate(m_prefabDict[_prefabName]);

		// PositionとLookAt情報.
		m_particles[m_particleIndex].transform.position = _pos;
		// Turns the prefab's +Z axis onto _normal.
		m_particles[m_particleIndex].transform.rotation = Quaternion.FromToRotation(Vector3.forward, _normal);

		// 統計です.
		m_particleIndex++;
		// After slot 999 the index returns to 0.
		if ( m_particleIndex >= PARTICLE_MAX ) 
		{
			m_particleIndex = 0;
		}
	}

	/// <summary>
	/// 指定ベクター方向にエフェクトを出す、光ったり使う予定.
	/// </summary>
	public void LaunchVect(string _prefabName , Vector3 _pos , Vector3 _vec)
	{
		// Null なら処理を行わないよ.
		if ( string.IsNullOrEmpty(_prefabName) ) {
			return;
		}

		// 生成数.
		m_particles[m_particleIndex] = Instantiate(m_prefabDict[_prefabName]);

		m_particles[m_particleIndex].transform.position = _pos;

		Vector3 pos = _pos + _vec; 
		// Aiming at _pos + _vec turns the effect's +Z axis along _vec.
		m_particles[m_particleIndex].transform.LookAt(pos);

		// 統計です.
		m_particleIndex++;
		if ( m_particleIndex >= PARTICLE_MAX ) 
		{
			m_particleIndex = 0;
		}
	}



	/// <summary>
	/// 全Effect読み込み
	/// 各所で呼ばれるので、一回のみの実行とする.
	/// </summary>
	public void LoadPrefabs()
	{
		// A non-null array marks a completed load, so repeat calls return at once.
		if ( m_particles != null ) {
			return;
		}
		m_particles = new GameObject[PARTICLE_MAX];
		m_prefabDict = new Dictionary<string, GameObject>();

		// 重い処理なので、不定期に読まないようにね.
		GameObject obj = null;
		for (int i = 0 ; i < prefabTbl.Length ; i++ ) 
		{
			// Entries spelled "null" are skipped; a duplicate name would make Add throw
			// ArgumentException.
			if ( prefabTbl[i] != "null" ) {
				// Each path is prefabPath plus the name, e.g. Prefabs/Effects/EffDashSmoke.
				obj = PrefabPoolManager.GetInstance().Load( prefabPath + prefabTbl[i]);
				CmnBase.Assert(obj != null, "Effect load failed :" + prefabTbl[i] );
				m_prefabDict.Add(prefabTbl[i] , obj);
			}
		}
		// Effect読み込み終わり.
		Log.Info("Preload effects");
	}



	/// <summary>
	/// Initialize this instance.
	/// </summary>
	private EffectManager()
	{
	}
}
