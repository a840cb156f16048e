//=============================================================================
//
//	仕様を管理するマネージャ
//
//=============================================================================

// //-------------------------------------
//	コモンマネージャ
//-------------------------------------
public class CmnSpec : Singleton<CmnSpec> {
	// ========================================
	//	メンバ変数
	// ========================================
	private BulletSpec m_bullet;
	private ActorSpec m_actor;

	// ========================================
	//	メンバ関数
	// ========================================
	// コンストラクタ
	public CmnSpec(){
		// Builds both spec tables once. The getters repeat the null check and rebuild a table if
		// it is ever missing.
		if( m_bullet == null ){
			m_bullet = new BulletSpec();
		}
		if( m_actor == null ){
			m_actor = new ActorSpec();
		}
	}

	// バレット spec 取得
	public BulletSpec.Spec GetBulletSpec( BulletSpec.TYPE _type ){
		if( m_bullet == null ){
			m_bullet = new BulletSpec();
		}
		// The count check only logs through Log.Error. Execution still continues to the lookup
		// below with the same type.
		if( (int)_type >= m_bullet.m_specs.Count ){
			Log.Error( "Can't find bullet type: " + _type );
		}
		return m_bullet.m_specs[ _type ];
	}
	public int GetNbBulletSpecs(){
		// Unlike the getters, this reads m_bullet without a null check and relies on the
		// constructor having built it.
		return m_bullet.m_specs.Count;
	}

	// キャラクタ spec 取得
	public ActorSpec.Spec GetActorSpec( ActorSpec.TYPE _type ){
		if( m_actor == null ){
			m_actor = new ActorSpec();
		}
		if( (int)_type >= m_actor.specs.Count ){
			Log.Error( "Can't find actor type: " + _type );
		}
		return m_actor.specs[ _type ];
	}
	public int GetNbActorSpecs(){
		// Also relies on the constructor for m_actor, with no null check.
		return m_actor.specs.Count;
	}

	public void PreLoad(){
	}
}
