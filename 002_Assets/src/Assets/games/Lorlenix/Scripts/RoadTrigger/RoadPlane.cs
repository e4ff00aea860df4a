/*
 * Toggles CurCollider on demand; re-enabling the component always re-enables it.
 */
using UnityEngine;

public class PlaneRoadLogic : MonoBehaviour {

	public Collider CurCollider;

	public void SetColliderDisable() {
		CurCollider.enabled = false;
	}

	void OnEnable() {
		CurCollider.enabled = true;
	}

	public void SetColliderEnable() {
		CurCollider.enabled = true;
	}
}
