/*
 * Base class for a movement strategy of a RoleControl. Init caches the control, the move type and
 * its CharacterController, and must run before Update, which subclasses use to move that
 * controller. UpdateHorizontalMove turns the frame's step into a lane-adjusted step.
 */
using UnityEngine;

public abstract class RoleMoveBase {
	protected RoleControl roleControl;
	protected CharacterController characterControl;
	public CollisionFlags CollisionFlags {
		get {
			return collisionFlags;
		}
	}
	protected CollisionFlags collisionFlags; // CollisionFlags :CharacterController returns CollisionFlags bitmask from last Move call.

	protected RoleMoveType roleMoveType;
	public RoleMoveType RoleMoveType {
		get {
			return roleMoveType;
		}
	}

	public virtual void Init (RoleControl _roleControl ,RoleMoveType _roleMoveType) {
		roleControl = _roleControl;
		roleMoveType = _roleMoveType;
		characterControl = roleControl.GetComponent<CharacterController>();
	}
	public virtual void Update(Vector3 moveStep) {
	}
	public abstract Vector3 UpdateHorizontalMove (Vector3 _move);
	public virtual void CalRotateLogic() {

	} 
}
