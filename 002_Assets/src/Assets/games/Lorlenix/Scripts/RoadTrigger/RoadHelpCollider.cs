/*
 * Road helper collider whose hit flag, when set true, broadcasts this instance and lifeHit. Block
 * colliders that were hit are cleared and re-enabled while the role is dead. SceneBuilder's
 * help-state event enables ditch colliders with the state and block colliders with its inverse.
 * The subscription starts in OnEnable.
 */
using UnityEngine;

public class RoadHelpCollider : MonoBehaviour {
	
	public enum ColliderType {
		TYPE_DITCH = 0,	//沟
		TYPE_BLOCK = 1,	//阻碍物
	}
	public ColliderType m_Type = ColliderType.TYPE_DITCH;

	private Collider _mCollider = null;
	private Collider mCollider {
		get {
			if( null == _mCollider) {
				_mCollider = GetComponent<Collider>();
			}
			return _mCollider;
		}
	}

	[SerializeField]
	private bool bHit = false;
	private int lifeHit = 1;
	public bool m_bHit {
		get {
			return bHit;
		}
		private set {
			bHit = value;
			if (bHit) {
				Singleton<MessageBroadcast<RoadHelpCollider, int>>.Instance.BroadcastMessage(this, lifeHit);
			}
		}
	}
	public bool GetBeHit() {
		return m_bHit;
	}
	/// <summary>
	/// lifeHit is stored before the flag so the broadcast carries the new value.
	/// </summary>
	public void SetBeHit(bool bhit, int _lifeHit = 1)
	{
		lifeHit = _lifeHit;
		m_bHit = bhit;
	}

	void Update(){
		if (m_Type == ColliderType.TYPE_DITCH)
						return;
		
		if (!RoleControl.m_pIns.m_bDead)
						return;
		
		if (m_bHit == false)
						return;
		
		m_bHit = false;
		mCollider.enabled = true;
	}

	
	void OnEnable() {
		Reset();
		SceneBuilder.OnHelpColliderStateChangeEvent += onHelpColliderStateChangeHandler;
	}

	void OnDisable() {
		SceneBuilder.OnHelpColliderStateChangeEvent -= onHelpColliderStateChangeHandler;
	}

	void OnDestroy() {
		SceneBuilder.OnHelpColliderStateChangeEvent -= onHelpColliderStateChangeHandler;
	}

	private void onHelpColliderStateChangeHandler(bool _state) {
		
		if(null == mCollider)
			return;
		
		if(m_Type == ColliderType.TYPE_BLOCK) {
			_state = !_state;
		}
		mCollider.enabled = _state;
	}

	public void Reset() {
		m_bHit = false;
		mCollider.enabled = true;
	}
}
