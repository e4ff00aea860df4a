/*
 * Moves the role along a path of curve points from RoadFollowPointManager's current follow point.
 * Each frame UpdateHorizontalMove first refreshes Last/Cur/Next positions, offset 2 units sideways
 * for side lanes on ALL curves. It advances to the next point once the current one is passed, then
 * builds a velocity from forward, lane-change and vertical parts and returns that frame's step.
 * Update applies the step and eases rotation toward the path direction or RotatePos. The follow
 * type (AUTO, CONTROL or JUMP_ONLY) selects the advance test, the vertical part and the rotation
 * rule.
 */
using UnityEngine;

public class RoleMoveFollowPoint : RoleMoveBase
{
    /// <summary>
    /// Smoothed look rotation kept across AUTO frames; each frame it moves 10% toward the new look
    /// rotation.
    /// </summary>
    private Quaternion lastQua;

    /// <summary>
    /// Set only in SetFollowPoint; while null, rotation follows CurDirFront.
    /// </summary>
    private Transform rotateTrans;

    private float horizonLength;

    /// <summary>
    /// Refreshed by correctCurverPos; LastCurvePos to CurCurvePos is the segment being walked.
    /// </summary>
    public Vector3 LastCurvePos;
    public Vector3 CurCurvePos;
    public Vector3 NextCurvePos;

    /// <summary>
    /// Sideways distance covered during a lane change; it is reset to 0 when the change completes.
    /// </summary>
    private float hLengthCounter;

    /// <summary>
    /// If the look direction's z is smaller than this, AUTO rotation is left unchanged for the
    /// frame.
    /// </summary>
    private float criticalValue = 0.05f;
    
    /// <summary>
    /// Lane width, and also the length of the +z segments used when curve points are missing.
    /// </summary>
    private readonly float deltaWidth = 2.0f;
    

    public RoleMoveFollowPoint() { }
    public override void Init(RoleControl _roleControl, RoleMoveType _roleMoveType)
    {
        base.Init(_roleControl, _roleMoveType);
    }

    private void calcRotatePos()
    {
        // RotatePos lies 2.5 units to the side of rotateTrans, perpendicular to the line from the
        // current curve point to it. Euler(0, 90, 0) turns (0,0,1) into (1,0,0) for the right
        // lane, and -90 gives (-1,0,0) for the left. In the middle lane dirHorizon stays zero, so
        // RotatePos equals rotateTrans.position.
        Vector3 dirFront = (rotateTrans.position - Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurCurvePoint.position).normalized;
        Vector3 dirHorizon = Vector3.zero;
        if (roleControl.CurRowType == ROW_TYPE.RIGHT)
        {
            dirHorizon = Quaternion.Euler(new Vector3(0f, 90f, 0f)) * dirFront;
        }
        else if (roleControl.CurRowType == ROW_TYPE.LEFT)
        {
            dirHorizon = Quaternion.Euler(new Vector3(0f, -90f, 0f)) * dirFront;
        }

        RotatePos = rotateTrans.position + 2.5f * dirHorizon;
    }

    public override void Update(Vector3 _moveStep)
    {
        base.Update(_moveStep);
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.AUTO)
        {
            // In AUTO, CharacterController.Move is used only while the last flags are None. After
            // any contact, position is changed directly and the flags stay CollidedBelow. That
            // also zeroes the vertical speed in UpdateHorizontalMove until a CONTROL or JUMP_ONLY
            // frame reassigns the flags from Move.
            if (collisionFlags == CollisionFlags.None)
            {
                collisionFlags = characterControl.Move(_moveStep);
            }
            else
            {
                roleControl.transform.position += _moveStep;
                collisionFlags = CollisionFlags.CollidedBelow;
            }
            
            if (rotateTrans != null)
            {
                Vector3 dir = (rotateTrans.position - roleControl.transform.position).normalized;
                if (Mathf.Abs(dir.z) < criticalValue)
                {
                    //不需要改变
                }
                else if (dir.z > 0f)
                {
                    // Rotation is smoothed twice: lastQua moves 10% toward the target, then the
                    // transform moves deltaTime × 1 of the way, about 2% per frame at 50 fps. For
                    // targets facing -z the up vector is flipped.
                    Quaternion q = Quaternion.LookRotation(dir, Vector3.up);
                    q = lastQua = Quaternion.Lerp(lastQua, q, 0.1f);
                    characterControl.transform.rotation = Quaternion.Lerp(characterControl.transform.rotation, q, Time.deltaTime * 1f);
                }
                else if (dir.z < 0f)
                {
                    Quaternion q = Quaternion.LookRotation(dir, -Vector3.up);
                    q = lastQua = Quaternion.Lerp(lastQua, q, 0.1f);
                    characterControl.transform.rotation = Quaternion.Lerp(characterControl.transform.rotation, q, Time.deltaTime * 1f);
                }
            }
            else
            {
                // With no rotateTrans, the role turns toward the segment direction at deltaTime ×
                // 2.
                characterControl.transform.rotation = Quaternion.Lerp(characterControl.transform.rotation, Quaternion.LookRotation(CurDirFront), Time.deltaTime * 2f);
            }
        }
        else if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.CONTROL)
        {
            // In CONTROL the step always goes through the controller, and rotation turns toward
            // RotatePos at deltaTime × 5, faster than the other modes.
            collisionFlags = characterControl.Move(_moveStep);
            //走控制的话。。。观察角度要改动一下
            Quaternion _q = Quaternion.LookRotation(CurDirFront);
            if (rotateTrans != null)
            {
                calcRotatePos();
                
                _q = Quaternion.LookRotation(RotatePos - characterControl.transform.position, Vector3.up);
            }
            characterControl.transform.rotation = Quaternion.Lerp(characterControl.transform.rotation, _q, Time.deltaTime * 5f);
        }
        else if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.JUMP_ONLY)
        {
            collisionFlags = characterControl.Move(_moveStep);
            Quaternion _q = Quaternion.LookRotation(CurDirFront);
            if (rotateTrans != null)
            {
                calcRotatePos();
                // JUMP_ONLY works like CONTROL, but it applies SetY(0f) to the offset before
                // LookRotation and turns at deltaTime × 2.
                _q = Quaternion.LookRotation((RotatePos - characterControl.transform.position).SetY(0f), Vector3.up);
            }
            characterControl.transform.rotation = Quaternion.Lerp(characterControl.transform.rotation, _q, Time.deltaTime * 2f);
        }
    }

    public override void CalRotateLogic()
    {
        base.CalRotateLogic();
        // Publishes the current segment direction as the role's move direction.
        roleControl.MoveDirection = CurDirFront;
    }
    public void SetFollowPoint(Transform _pointTrans)
    {
        //随时找那个attachPoint
        rotateTrans = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.RotateCurveRoot;
    }

    public Vector3 RotatePos { get; private set; } //持续更新

    public override Vector3 UpdateHorizontalMove(Vector3 _move)
    {
        RoadFollowPoint curFollowPoint4Role = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role;
        // False means there is no follow point or no LastCurvePoint; the incoming step is then
        // returned unchanged.
        if (!correctCurverPos())
        {
            return _move;
        }

        float CurLength = 0f;
        float MovedLength = 0f;

        // The direction is set toward the current target point before any advance in this frame.
        roleControl.MoveDirection = (CurCurvePos - roleControl.transform.position).normalized;
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.AUTO)
        {
            // AUTO advances once the distance from LastCurvePos reaches 99.9% of the segment
            // length; on a 10-unit segment that happens at 9.99 units.
            CurLength = (CurCurvePos - LastCurvePos).magnitude;
            MovedLength = (roleControl.transform.position - LastCurvePos).magnitude;
            if (MovedLength / CurLength >= 0.999f)
            {
                // After advancing, positions are read again; if the new point has no
                // LastCurvePoint, the step passes through unchanged.
                curFollowPoint4Role.CurFollowPoint4Role.ChangeCurvePoint();
                if (!correctCurverPos())
                {
                    return _move;
                }
            }    
        }
        else
        {
            // These are squared distances. The && binds before the ||: advance when both points
            // lie within 90° of each other as seen from the role and the role is farther from Last
            // than from Cur, or when it is within 0.05 of Cur horizontally.
            CurLength = (CurCurvePos - roleControl.transform.position).sqrMagnitude;
            MovedLength = (LastCurvePos - roleControl.transform.position).sqrMagnitude;
            float dotValue = Vector3.Dot(CurCurvePos - roleControl.transform.position, LastCurvePos - roleControl.transform.position);
            if (dotValue >= 0f && MovedLength > CurLength || (CurCurvePos.SetY(0f) - roleControl.transform.position.SetY(0f)).magnitude < 0.05f)
            {
                curFollowPoint4Role.CurFollowPoint4Role.ChangeCurvePoint();
                if (!correctCurverPos())
                {
                    return _move;
                }
            }
        }

        //切换路线，如果正在切换路线则不取改变
        Vector3 hDir = getHDir();

        // VerticalSpeed becomes the y part of the velocity; in AUTO it drops to 0 once any
        // collision flag is set.
        float newRight = roleControl.VerticalSpeed;
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.AUTO && collisionFlags != CollisionFlags.None)
        {
            newRight = 0f;
        }
        Vector3 m;
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.AUTO)
        {
            Vector3 d = (CurCurvePos - roleControl.transform.position).normalized;
            // AUTO takes y halfway between the direction to the point and the segment slope, e.g.
            // 0.2 and 0 give 0.1, and then renormalises.
            Vector3 frontDir = d.SetY(Mathf.Lerp(d.y, CurDirFront.y, 0.5f)).normalized;
            m = hDir * roleControl.HorizontalSpeed +
                       frontDir * roleControl.getRoleSpeed() +
                       new Vector3(0f, newRight, 0f);
        }
        else
        {
            // The other modes take y from the segment slope alone.
            m = hDir * roleControl.HorizontalSpeed +
                       (CurCurvePos - roleControl.transform.position).normalized.SetY(CurDirFront.y).normalized * roleControl.getRoleSpeed() +
                       new Vector3(0f, newRight, 0f);
        }

        // The step is velocity × deltaTime; moveValue2 is what is returned and may be trimmed
        // below.
        Vector3 moveValue = m * Time.deltaTime;
        var moveValue2 = moveValue;
        //增加水平修正
        if (roleControl.TargetRowType != roleControl.CurRowType)
        {
            // HorizontalSpeed / |m| × |step| gives this frame's sideways distance, since hDir is
            // unit length. With HorizontalSpeed 8 at deltaTime 0.02 that is 0.16, so a 2-unit
            // change takes about 13 frames.
            float horizonMagValue = roleControl.HorizontalSpeed / m.magnitude;
            var moveValueMag = moveValue.magnitude;
            hLengthCounter += (moveValueMag * horizonMagValue);
            if (hLengthCounter >= deltaWidth)
            {
                roleControl.CurRowType = roleControl.TargetRowType;
                roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                
                //取改变过行的地方
                moveValue2 = moveValue*(1- (hLengthCounter - deltaWidth)/ (moveValueMag * horizonMagValue));

                hLengthCounter = 0;
            }

            //不处理交叉切换的情况
            if (roleControl.CurRowType != roleControl.TargetRowType)
            {
                // The role's distance from the line through Last and Cur is found as
                // sin(acos(cos)) × MovedLength. Within 0.05 of that line, the change is marked
                // complete and this frame returns a zero step.
                CurLength = (CurCurvePos - LastCurvePos).magnitude;
                MovedLength = (roleControl.transform.position - LastCurvePos).magnitude;
                float cosDelta = Vector3.Dot(CurCurvePos - LastCurvePos, roleControl.transform.position - LastCurvePos) / CurLength / MovedLength;
                float curDis = Mathf.Sin(Mathf.Acos(cosDelta)) * MovedLength;
                if (curDis <= 0.05f)
                {
                    roleControl.CurRowType = roleControl.TargetRowType;
                    roleControl.MoveAction = ROLE_ACTION.ACTION_NONE;
                    moveValue2 = Vector3.zero;

                    hLengthCounter = 0;
                }
            }
        }

        return moveValue2;
    }

    //return false表示 路线有问题了
    private bool correctCurverPos()
    {
        RoadFollowPoint currentFollowPoint = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role;

        if (currentFollowPoint == null || currentFollowPoint.LastCurvePoint == null)
        {
            return false;
        }

        // On curves that are not ALL, every lane uses the raw points. A missing Cur or Next point
        // is placed 2 units along +z from the one before.
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurveType != CURVE_TYPE.ALL)
        {
            LastCurvePos = currentFollowPoint.LastCurvePoint.position;
            CurCurvePos = currentFollowPoint.CurCurvePoint != null
                ? currentFollowPoint.CurCurvePoint.position
                : LastCurvePos + new Vector3(0f, 0f, deltaWidth);
            NextCurvePos = currentFollowPoint.NextCurvePoint != null
                ? currentFollowPoint.NextCurvePoint.position
                : CurCurvePos + new Vector3(0f, 0f, deltaWidth);
        }
        else
        {
            // On ALL curves the middle lane uses the raw points, and the side lanes shift each
            // point 2 units perpendicular to its own segment. For a segment along +z, the left
            // lane shifts by (-2, 0, 0).
            if (roleControl.CurRowType == ROW_TYPE.MIDDLE)
            {
                LastCurvePos = currentFollowPoint.LastCurvePoint.position;
                CurCurvePos = currentFollowPoint.CurCurvePoint != null
                    ? currentFollowPoint.CurCurvePoint.position
                    : LastCurvePos + new Vector3(0f, 0f, deltaWidth);
                NextCurvePos = currentFollowPoint.NextCurvePoint != null
                    ? currentFollowPoint.NextCurvePoint.position
                    : CurCurvePos + new Vector3(0f, 0f, deltaWidth);
            }
            else if (roleControl.CurRowType == ROW_TYPE.LEFT)
            {
                Vector3 curDirFront = currentFollowPoint.CurCurvePoint != null
                    ? (currentFollowPoint.CurCurvePoint.position - currentFollowPoint.LastCurvePoint.position).normalized
                    : new Vector3(0f, 0f, 1f);
                Vector3 curDirLeft = Quaternion.Euler(new Vector3(0f, -90f, 0f)) * curDirFront;
                LastCurvePos = currentFollowPoint.LastCurvePoint.position + deltaWidth * curDirLeft;
                CurCurvePos = currentFollowPoint.CurCurvePoint != null
                    ? currentFollowPoint.CurCurvePoint.position + deltaWidth * curDirLeft
                    : LastCurvePos + new Vector3(0f, 0f, deltaWidth);
                if (currentFollowPoint.NextCurvePoint != null)
                {
                    // The Next point is offset along the Next minus Cur direction, so a bend gets
                    // its own perpendicular.
                    Vector3 nextDirFront = (currentFollowPoint.NextCurvePoint.position - currentFollowPoint.CurCurvePoint.position).normalized;
                    Vector3 nextDirLeft = Quaternion.Euler(new Vector3(0f, -90f, 0f)) * nextDirFront;
                    NextCurvePos = currentFollowPoint.NextCurvePoint.position + deltaWidth * nextDirLeft;
                }
                else
                {
                    NextCurvePos = CurCurvePos + new Vector3(0f, 0f, deltaWidth);
                }
            }
            else
            {
                Vector3 curDirFront = currentFollowPoint.CurCurvePoint != null
                    ? (currentFollowPoint.CurCurvePoint.position - currentFollowPoint.LastCurvePoint.position).normalized
                    : new Vector3(0f, 0f, 1f);
                Vector3 curDirRight = Quaternion.Euler(new Vector3(0f, 90f, 0f)) * curDirFront;
                LastCurvePos = currentFollowPoint.LastCurvePoint.position + deltaWidth * curDirRight;
                CurCurvePos = currentFollowPoint.CurCurvePoint != null
                    ? currentFollowPoint.CurCurvePoint.position + deltaWidth * curDirRight
                    : LastCurvePos + new Vector3(0f, 0f, deltaWidth);
                if (currentFollowPoint.NextCurvePoint != null)
                {
                    Vector3 nextDirFront = (currentFollowPoint.NextCurvePoint.position - currentFollowPoint.CurCurvePoint.position).normalized;
                    Vector3 nextDirRight = Quaternion.Euler(new Vector3(0f, 90f, 0f)) * nextDirFront;
                    NextCurvePos = currentFollowPoint.NextCurvePoint.position + deltaWidth * nextDirRight;
                }
                else
                {
                    NextCurvePos = CurCurvePos + new Vector3(0f, 0f, deltaWidth);
                }
            }
        }

        return true;
    }

    public Vector3 CurDirFront
    {
        // Unit vector of the current segment; Unity's normalized gives zero when Last and Cur
        // coincide.
        get { return (CurCurvePos - LastCurvePos).normalized; }
    }

    public Vector3 CurDirLeft
    {
        // A -90° turn about y, e.g. (0,0,1) becomes (-1,0,0); CurDirRight uses +90°.
        get { return Quaternion.Euler(new Vector3(0f, -90f, 0f)) * CurDirFront; }
    }

    public Vector3 CurDirRight
    {
        get { return Quaternion.Euler(new Vector3(0f, 90f, 0f)) * CurDirFront; }
    }

    private Vector3 getHDir()
    {
        // Zero unless a lane change is pending. Toward the middle lane, the role goes right from
        // the left lane and left from any other lane.
        Vector3 hDir = Vector3.zero;
        if (roleControl.TargetRowType != roleControl.CurRowType)
        {
            if (roleControl.TargetRowType == ROW_TYPE.LEFT)
            {
                hDir = CurDirLeft;
            }
            else if (roleControl.TargetRowType == ROW_TYPE.RIGHT)
            {
                hDir = CurDirRight;
            }
            else
            {
                if (roleControl.CurRowType == ROW_TYPE.LEFT)
                {
                    hDir = CurDirRight;
                }
                else
                {
                    hDir = CurDirLeft;
                }
            }
        }

        return hDir;
    }
}
