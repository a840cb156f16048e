// Prefabs that the battle loads by path: the actor base, a placeholder model of each actor with
// every clip its spec names, bullets, flashes and charges, and the effects. Blank art: objects, components, clips.
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// Builds every prefab from code with no art assets. Each factory returns a fresh root GameObject.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// Each name here is registered as "Prefabs/Effects/" + name with a life of 1.0. Adding a name
	/// is all it takes to make it loadable.
	/// </summary>
	public static readonly string[] EFFECTS = {
		"EffImpactRapidLandS", "EffImpactRapidLandN", "EffImpactRapidActor", "EffImpactGroundA", "EffImpactGrandBarrier",
		"EffImpactBeamActor", "EffImpactLaser", "EffImpactMissile", "EffImpactSwordLand", "EffImpactSwordActor",
		"EffImpactSwordActorSlash", "EffImpactBeamS", "EffImpactBeamN", "EffImpactBeamL", "EffImpactBeamLL",
		"EffImpactExpMetalSpark", "EffImpactSparkMetal", "EffExplosiveSmokeGroundBigAlt", "EffExplosionNuke", "EffDashSmoke",
		"EffDashRing", "EffDownGround", "EffImpactGuard",
	};

	// the special objects ActorController toggles, by model
	static readonly Dictionary<string, string[][]> SPECIAL_OBJECTS = new Dictionary<string, string[][]> {
		{ "Akatsubaki", new[] { ActorTbl.akatsubakiBeamWingTbl, ActorTbl.akatsubakiWeaponTbl } },
		{ "Shenlong", new[] { ActorTbl.shenlongSwordTbl, ActorTbl.shenlongSwordTwinLTbl, ActorTbl.shenlongSwordTwinRTbl } },
		{ "Uchigane", new[] { ActorTbl.uchiganeSwordTbl } },
	};

	public static void Register() {
		Engine.RegisterPrefab( "Prefabs/Actors/ActorBasePrefab", ActorBase );
		// Index 0 of prefabTbl is never registered. Each later index is cast straight to TYPE, so
		// the table order must follow the enum order.
		for ( int i = 1; i < ActorSpec.prefabTbl.Length; i++ ) {
			// type and path are declared inside the loop so each lambda captures its own pair.
			// Capturing i would give every lambda the last value.
			ActorSpec.TYPE type = ( ActorSpec.TYPE )i;
			string path = ActorSpec.prefabTbl[ i ];
			Engine.RegisterPrefab( path, () => Model( type, path ) );
		}
		foreach ( string kind in new[] { "Rapid", "Beam", "Missile", "Sword" } ) {
			// The local copy keeps each lambda bound to its own kind, whatever the compiler's
			// foreach capture rule is.
			string k = kind;
			Engine.RegisterPrefab( "Prefabs/Bullets/" + k, () => Bullet( k ) );
		}
		// Flash lives 0.2 and Charge 0.5, both shorter than the 1.0 of the effects below.
		Engine.RegisterPrefab( "Prefabs/flashes/Flash", () => Effect( "Flash", 0.2f ) );
		Engine.RegisterPrefab( "Prefabs/flashes/Charge", () => Effect( "Charge", 0.5f ) );
		foreach ( string e in EFFECTS ) {
			string name = e;
			Engine.RegisterPrefab( "Prefabs/Effects/" + name, () => Effect( name, 1.0f ) );
		}
	}

	/// <summary>ActorBase: the scripts wired on the root, the hit collider tagged Actor as a direct child</summary>
	public static GameObject ActorBase() {
		GameObject root = Go( "ActorBasePrefab" );
		root.tag = "Player";
		// ActorController goes on first. AddComponent on an active object runs Awake at once, and
		// ActorNetwork.Awake (added below) fetches the controller by GetComponent.
		ActorController ac = root.AddComponent<ActorController>();
		ac.m_anim = root.AddComponent<ActorAnimation>();
		ac.m_bulletLauncher = root.AddComponent<BulletLauncher>();
		ac.m_actorState = root.AddComponent<ActorState>();
		// ActorState and each of the four input scripts get their m_controller back-reference
		// here. A new input script needs the same wiring.
		ac.m_actorState.m_controller = ac;
		ac.m_inputByAi = root.AddComponent<InputByAi>();
		ac.m_inputByAi.m_controller = ac;
		ac.m_inputByUser = root.AddComponent<InputByUser>();
		ac.m_inputByUser.m_controller = ac;
		ac.m_inputByNetwork = root.AddComponent<InputByNetwork>();
		ac.m_inputByNetwork.m_controller = ac;
		ac.m_inputByReplay = root.AddComponent<InputByReplay>();
		ac.m_inputByReplay.m_controller = ac;
		root.AddComponent<PhotonView>();
		root.AddComponent<ActorNetwork>();

		// The hit collider is a child so it can carry the Actor tag while the root carries Player.
		GameObject hit = Go( "HitCollider", root.transform );
		hit.tag = "Actor";
		SphereCollider col = hit.AddComponent<SphereCollider>();
		col.radius = 1.2f;
		hit.AddComponent<ChildColliderTrigger>();
		return root;
	}

	/// <summary>a placeholder actor model: an Animation with every clip of its spec, launch points and special objects</summary>
	public static GameObject Model( ActorSpec.TYPE type, string path ) {
		// Every "Prefab" in the file name is removed, e.g. "Prefabs/Actors/ShenlongPrefab" gives
		// "Shenlong". The result must match a SPECIAL_OBJECTS key for the special objects to be
		// built.
		string name = System.IO.Path.GetFileName( path ).Replace( "Prefab", "" );
		GameObject root = Go( name );
		Animation anim = root.AddComponent<Animation>();
		anim.playAutomatically = false;
		ActorSpec.Spec spec = Singleton<CmnSpec>.GetInstance().GetActorSpec( type );
		foreach ( string clip in spec.anims ) {
			// Null entries are skipped and a repeated clip name is added once. Names starting with
			// "Atk" get 0.4 and all others 1.0.
			if ( clip != null && anim[ clip ] == null ) anim.AddClip( clip, clip.StartsWith( "Atk" ) ? 0.4f : 1.0f );
		}
		// Fixed local offsets stand in for the launch points.
		Go( "Muzzle", root.transform ).transform.localPosition = new Vector3( 0f, 1.2f, 1f );
		Go( "HandR", root.transform ).transform.localPosition = new Vector3( 0.5f, 1f, 0.5f );
		if ( SPECIAL_OBJECTS.TryGetValue( name, out string[][] lists ) ) {
			foreach ( string[] list in lists ) {
				// Drops the first six characters, expected to be "Actor/". An entry shorter than
				// that makes Substring throw.
				foreach ( string p in list ) Go( p.Substring( "Actor/".Length ), root.transform );
			}
		}
		return root;
	}

	/// <summary>a bullet: root tagged Bullet with its trigger collider and kinematic rigidbody</summary>
	public static GameObject Bullet( string kind ) {
		GameObject root = Go( kind );
		root.tag = "Bullet";
		root.AddComponent<BulletController>();
		SphereCollider col = root.AddComponent<SphereCollider>();
		col.isTrigger = true;
		// Sword bullets use radius 1.5, every other kind 0.5.
		col.radius = kind == "Sword" ? 1.5f : 0.5f;
		// The kinematic rigidbody lets the trigger report contacts while physics never moves the
		// bullet.
		root.AddComponent<Rigidbody>().isKinematic = true;
		return root;
	}

	/// <summary>a flash, charge or impact effect that detaches and destroys itself</summary>
	public static GameObject Effect( string name, float life ) {
		GameObject root = Go( name );
		root.AddComponent<DetachPrefabParticle>().m_destroyTime = life;
		return root;
	}

	/// <summary>the Photon debug actor: PhotonActorDebug and its PhotonView</summary>
	public static GameObject PhotonDebug() {
		GameObject root = Go( "PhotonDebugPrefab" );
		root.AddComponent<PhotonView>();
		root.AddComponent<PhotonActorDebug>();
		return root;
	}

	// NetworkControllerDebug's player, a scene reference of the debug scene
	public static GameObject NetworkDebug() {
		GameObject root = Go( "NetworkDebugPrefab" );
		root.AddComponent<NetworkView>();
		root.AddComponent<NetworkPlayerDebug>();
		return root;
	}
}
