/*
 * Moves the role straight ahead between three fixed lanes at world x = -2, 0 and 2.
 * UpdateHorizontalMove shifts the frame's step sideways toward the target lane, clamps the last
 * shift to the lane edge and then marks the lane reached. It does this by setting CurRowType and
 * clearing MoveAction. Update then applies the step through CharacterController.Move and keeps the
 * returned collision flags.
 */
using UnityEngine;

public class RoleMoveForward : RoleMoveBase {
    /// <summary>
    /// Lane centres are compared against transform.position.x, so they are world-space x values.
    /// </summary>
    private static float MIDDLE_POSITION = 0f;
    private static float LEFT_POSITION = -2f;
    private static float RIGHT_POSITION = 2f;
    /// <summary>
    /// Only x is blended: Lerp(move, aa, 0.8).x = move.x + 0.8 * shift, so a 0.5 shift moves x by
    /// 0.4, while y and z take aa unchanged.
    /// </summary>
    public float MoveLerp = 0.8f;
    private float criticalValue = 0.005f;

    public RoleMoveForward() {

    }

    public override void Init (RoleControl _roleControl ,RoleMoveType _roleMoveType){
        base.Init (_roleControl,_roleMoveType);
    }
    public override void Update(Vector3 moveStep) {
        base.Update(moveStep);
        collisionFlags = characterControl.Move(moveStep);
    }

    public override void CalRotateLogic() {
        base.CalRotateLogic();
    }

    public override Vector3 UpdateHorizontalMove(Vector3 move) {
        // The step passes through unchanged when the role is already in the target lane, when
        // horizontal movement is off, or when it is currently not allowed.
        if (roleControl.TargetRowType == roleControl.CurRowType) {
            return move;
        }
        if (!roleControl.m_bHorizontalMove) {
            return move;
        }
        if (!roleControl.CanHorizontalMove) {
            return move;
        }

        Transform trans = roleControl.transform;
        switch (roleControl.TargetRowType) {
            case ROW_TYPE.LEFT:
                if (trans.position.x > LEFT_POSITION)
                {
                    // Sideways distance for this frame along the role's right axis, e.g.
                    // HorizontalSpeed 10 at deltaTime 0.02 gives 0.2 units.
                    var moveValue = trans.right * roleControl.HorizontalSpeed * Time.deltaTime;
                    // If this step would pass -2, it is cut to the remaining distance: at x = -1.9
                    // moveValue.x becomes 0.1. The lane is marked reached in the same frame.
                    if (trans.position.x - moveValue.x < LEFT_POSITION)
                    {
                        moveValue.x = -LEFT_POSITION + trans.position.x;
                        roleControl.CurRowType = ROW_TYPE.LEFT;
                        roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                    }
                    var aa = move - moveValue;
                    move = new Vector3(Vector3.Lerp(move, aa, MoveLerp).x, aa.y, aa.z);

                }
                else
                {
                    // Already at or beyond the left lane, so the lane is marked reached with no
                    // sideways shift.
                    roleControl.CurRowType = ROW_TYPE.LEFT;
                    roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                }
                break;
            case ROW_TYPE.RIGHT:
                // Mirror of the left case: the shift is added, and it is cut to RIGHT_POSITION - x
                // when it would overshoot 2.
                if (trans.position.x < RIGHT_POSITION) {
                    var moveValue = trans.right * roleControl.HorizontalSpeed * Time.deltaTime;
                    if (trans.position.x + moveValue.x > RIGHT_POSITION) {
                      moveValue.x = RIGHT_POSITION - trans.position.x;
                      roleControl.CurRowType = ROW_TYPE.RIGHT;
                      roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                    }
                    var aa = move + moveValue;
                    move = new Vector3(Vector3.Lerp(move, aa, MoveLerp).x, aa.y, aa.z);
            } else {
                  roleControl.CurRowType = ROW_TYPE.RIGHT;
                  roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                }
                break;
            case ROW_TYPE.MIDDLE:
                // The middle lane is approached from the right only while CurRowType is RIGHT and
                // x > 0, and from the left only while CurRowType is LEFT and x < 0. Any other
                // state snaps straight to MIDDLE with no shift.
                if (trans.position.x > MIDDLE_POSITION && roleControl.CurRowType == ROW_TYPE.RIGHT) {
                    var moveValue = trans.right * roleControl.HorizontalSpeed * Time.deltaTime;
                    if (trans.position.x - moveValue.x < MIDDLE_POSITION) {
                      moveValue.x = -MIDDLE_POSITION + trans.position.x;
                      roleControl.CurRowType = ROW_TYPE.MIDDLE;
                      roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                    }

                    var aa = move - moveValue;
                    move = new Vector3(Vector3.Lerp(move, aa, MoveLerp).x, aa.y, aa.z);
                }
                else if (trans.position.x < MIDDLE_POSITION && roleControl.CurRowType == ROW_TYPE.LEFT)
                {
                    var moveValue = trans.right * roleControl.HorizontalSpeed * Time.deltaTime;
                    if (trans.position.x + moveValue.x > MIDDLE_POSITION)
                    {
                        moveValue.x = MIDDLE_POSITION - trans.position.x;
                        roleControl.CurRowType = ROW_TYPE.MIDDLE;
                        roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                    }

                    var aa = move + moveValue;
                    move = new Vector3(Vector3.Lerp(move, aa, MoveLerp).x, aa.y, aa.z);
                }
                else
                {
                    roleControl.CurRowType = ROW_TYPE.MIDDLE;
                    roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                }
                break;
        }

        return move;
    }
}
