/*
 * Passes colliders reported through OnRayEnter to the ActorController on the parent object, which
 * Start looks up once.
 */
using UnityEngine;

public class ChildColliderTrigger : CmnBase {
	private ActorController m_parentColliderTrigger;
	void Start() {
		GameObject parent = this.gameObject.transform.parent.gameObject;
		m_parentColliderTrigger = parent.GetSafeComponent<ActorController>();
	}
	public void OnRayEnter(Collider _collider) {
		m_parentColliderTrigger.RelayOnTriggerEnter(_collider);
	}
}
