// The debug scene ("DebugTest"): each debug script on its own object, as a test scene of the project holds them.
// Opened by tests/Harness with its name; no start of play opens it. The moving objects stand above the test stage
// that StageControllerDebug loads, so that only their own colliders meet.
using UnityEngine;
using static Build;

public static class DebugScene
{
	public static void Load() {
		DebugInput input = Add<DebugInput>( "DebugInput" );
		input.m_input = Add<UIInput>( "Input", input.transform );

		// moved by the arrows: DebugInputMove walks into DebugInputMoveRot's box on Up
		Body<DebugInputMove>( "DebugInputMove", new Vector3( -10f, 10f, 0f ) );
		Body<DebugInputMoveRot>( "DebugInputMoveRot", new Vector3( -10f, 10f, 3f ) );

		BoxCollider floor = Add<BoxCollider>( "Floor" );
		floor.transform.position = new Vector3( 0f, 10f, 0f );
		floor.size = new Vector3( 4f, 1f, 4f );
		Body<FallTest>( "FallTest", new Vector3( 0f, 12f, 0f ) );

		// touched by a box, and by LaunchDebug's bullets, which set out from the origin (their prefab's place)
		SphereCollider trigger = Add<SphereCollider>( "DebugCollider" );
		trigger.isTrigger = true;
		trigger.transform.position = new Vector3( 0f, 0.55f, 1.5f );
		trigger.gameObject.AddComponent<Rigidbody>();
		trigger.gameObject.AddComponent<DebugCollider>();
		Add<BoxCollider>( "Hero" ).transform.position = new Vector3( 0.6f, 0.55f, 1.5f );

		Add<PauseTest>( "PauseTest" );
		LaunchDebug launcher = Add<LaunchDebug>( "LaunchDebug" );
		launcher.transform.position = new Vector3( 0f, 0f, -2f );
		launcher.m_bulletPrefab = Engine.GetPrefab( "Prefabs/Bullets/Missile" );
		launcher.m_type = BulletSpec.TYPE.BT_MISSILE;
		Add<SoundDebug>( "SoundDebug" );
		Add<StageControllerDebug>( "StageControllerDebug" );
		Add<WwwDebug>( "WwwDebug" );
		Add<PhotonControllerDebug>( "PhotonControllerDebug" );
		Add<NetworkControllerDebug>( "NetworkControllerDebug" ).m_prefab = Engine.GetPrefab( "Prefabs/Debug/NetworkDebugPrefab" );
		MenuLoopDebug loop = Add<MenuLoopDebug>( "MenuLoopDebug" );
		loop.m_trSubRoot = Go( "SubRoot", loop.transform ).transform;
		loop.m_subCursorPrefab = Engine.GetPrefab( "MenuSubCursor" );
	}

	static T Body<T>( string name, Vector3 position ) where T : Component {
		T t = Add<T>( name );
		t.transform.position = position;
		t.gameObject.AddComponent<BoxCollider>();
		t.gameObject.AddComponent<Rigidbody>();
		return t;
	}
}
