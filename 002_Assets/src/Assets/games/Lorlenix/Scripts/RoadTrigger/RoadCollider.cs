/*
 * Marks a road box as triggered the first frame its collider bounds overlap the role's CurBounds,
 * and stops checking after that. Every change of the flag, including Init clearing it, replaces
 * the BoxCollider with a new one. The new collider copies the center and size saved in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class RoadCollider : MonoBehaviour {
	protected Vector3 centerBak;
	protected Vector3 sizeBak;
	protected BoxCollider roadCollider;
	protected bool isTriggered = false;

	void Awake() {
		roadCollider = GetComponent<BoxCollider>();
		centerBak = roadCollider.center;
		sizeBak = roadCollider.size;
	}

	public void Init() {
		IsTriggered = false;
	}

	protected bool IsTriggered {
		get {
			return isTriggered;
		}
		set {
			if(isTriggered != value) {
				isTriggered = value;
				BoxCollider newCollider = gameObject.AddComponent<BoxCollider>();
				newCollider.center = centerBak;
				newCollider.size = sizeBak;
				// DestroyImmediate removes the old collider at once, so only the new one remains
				// for the next bounds check.
				DestroyImmediate(roadCollider);
				roadCollider = newCollider;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(IsTriggered)
			return;
		IsTriggered = roadCollider.bounds.Intersects(RoleControl.m_pIns.CurBounds);
	}
}
