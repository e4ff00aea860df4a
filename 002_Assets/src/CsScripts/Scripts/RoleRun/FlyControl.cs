/*
 * Runs the role's flight phase, with a static m_pIns set in Awake. FlyUpToPos sets a rise speed,
 * and each unpaused Update lifts the role until it reaches the plane road's height. Landing begins
 * once a distance or time condition set beforehand is met; LandFinish ends the in-air state. The
 * flag setters push state to CameraFocus, RoleControl, Shadow and the plane scene builder.
 */
using UnityEngine;

public class FlyControl : MonoBehaviour {
	public static FlyControl m_pIns = null;

	private bool beFlying = false;
	private bool beInAir = false;
	private float skyHeight;
	private bool beLanding = false;
	private bool distanceFlag = false;
	private float distnaceCondition = 0.0f;
	private bool timeFlag = false; 
	private float timeCondition = 0.0f;
	
	void Awake() {
		m_pIns = this;
	}

	public void Init() {
		BeFlying = false;
		BeInAir = false;
		BeLanding = false;
		CameraFocus.m_pIns.BeLanding = false;
		RoleControl.m_pIns.BeLanding = false;
		RoleRunLogic.m_pIns.IBPaperPlane = false;
		RoleControl.m_pIns.PlaneAnim(false);
		RoleControl.m_pIns.PlaneAnim_Paper(false);
		SceneBuilder.m_pIns.PlaneSceneBuilder.Reset();
		SceneBuilder.m_pIns.PlaneSceneBuilder.ClearAllRoads();
		RoleControl.m_pIns.ResetDataInAir();
	}

	/// <summary>
	/// Marks the role as already in the air without rising or landing.
	/// </summary>
	public void SetBeginItemConf() {
		BeFlying = false;
		BeInAir = true;
		BeLanding = false;
		CameraFocus.m_pIns.BeLanding = false;
		RoleControl.m_pIns.BeLanding = false;
	}

	// Use this for initialization
	void Start () {
		Init();
	}

	public bool BeFlying {
		get {
			return beFlying;
		}
		// Plane-road colliders stay off while rising and are reactivated when flying ends.
		private set {
			beFlying = value;
			CameraFocus.m_pIns.BeFlying = value;
			RoleControl.m_pIns.BeFlying = value;
			if(beFlying) {
				SceneBuilder.m_pIns.PlaneSceneBuilder.DeactiveCollider();
			} else {
				SceneBuilder.m_pIns.PlaneSceneBuilder.ActiveCollider();
			}
		}
	}

	public bool BeInAir {
		get {
			return beInAir;
		}
		private set {
			beInAir = value;
			RoleControl.m_pIns.BeInAir = beInAir;
			// The shadow is hidden whenever the role is in the air.
			Shadow.m_pIns.SetRenderEnable(!beInAir);
		}
	}

	public void LandFinish() {
		BeInAir = false;
		BeLanding = false;
		CameraFocus.m_pIns.BeLanding = false;
		RoleControl.m_pIns.BeLanding = false;
        RoleRunLogic.m_pIns.IBPaperPlane = false;
	}

	// Update is called once per frame
	void Update () {
		if (GameUIController.m_pIns.m_PauseGame)
			return;

		if(BeFlying) {
			RoleControl.m_pIns.TakeOffLerpSpeed();
			fly2UpPos();
		} 
		// Distance wins when both conditions are set, because time is checked only without one.
		// beginLand clears both flags.
		if (distanceFlag) {
			if(distnaceCondition <= RoleControl.m_pIns.DistanceInAir) {
				beginLand();
			}
		} else if(timeFlag) {
			if(timeCondition <= RoleControl.m_pIns.TimeCounterInAir) {
				beginLand();
			}
		}
	}
	
	private void fly2UpPos() {
		if(RoleControl.m_pIns.transform.position.y < skyHeight) {
			// The step is not clamped, so the last frame can put the role slightly above
			// skyHeight.
			RoleControl.m_pIns.transform.position += DeltaPos * Time.deltaTime;
		} else {
			BeFlying = false;
			RoleControl.m_pIns.ModifyFlySpeed();
		}
	}

	public void FlyUpToPos(Vector3 _planeRoadPos, float _flyTime) {
		skyHeight = _planeRoadPos.y;
		// Example: road y 20, role y 5 and _flyTime 3 give 5 units per second upward. _flyTime
		// must be nonzero.
		float deltaY = (_planeRoadPos.y - RoleControl.m_pIns.transform.position.y) / _flyTime;
		DeltaPos = new Vector3(0.0f, deltaY, 0.0f);
		BeFlying = true;
		BeInAir = true;
		RoleControl.m_pIns.TakeOffSpeed();
		RoleControl.m_pIns.PlaneAnim_Paper(true);
	}

	public Vector3 DeltaPos {
		get;
		private set;
	}

	/// <summary>
	/// Zeroing DeltaPos and both condition flags keeps landing from retriggering on later frames.
	/// </summary>
	private void beginLand() {
		DeltaPos = Vector3.zero;
		BeLanding = true;
		CameraFocus.m_pIns.BeLanding = true;
		RoleControl.m_pIns.BeLanding = true;
		RoleControl.m_pIns.ResetDataInAir();
		SceneBuilder.m_pIns.PlaneSceneBuilder.DeactiveCollider();
		SceneBuilder.m_pIns.PlaneSceneBuilder.ClearAllRoads();
		distanceFlag = false;
		timeFlag = false;
		RoleControl.m_pIns.RestoreSpeed();
		RoleControl.m_pIns.PlaneAnim(false);
		RoleRunLogic.m_pIns.UseInvincibleState();
	}

	public bool BeLanding {
		get {
			return beLanding;
		}
		set {
			beLanding = value;
		}
	}

	public void SetConditionFlyDistance(float _distance) {
		distanceFlag = true;
		distnaceCondition = _distance;
	}

	public void SetConditionFlyTime(float _time) {
		timeFlag = true;
		timeCondition = _time;
	}
}
