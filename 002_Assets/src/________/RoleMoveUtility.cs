/// <summary>
/// Factory that returns a new RoleMoveForward for Foward or a RoleMoveFollowPoint for FollowPoint,
/// already initialised with the given control and type; any other type returns null.
/// </summary>
public class RoleMoveUtility
{
    public RoleMoveUtility() { }
    public static RoleMoveBase CreateRoleMoveBehavior(RoleMoveType roleMoveType, RoleControl roleControl)
    {
        RoleMoveBase retMoveBehavior = null;
        if (roleMoveType == RoleMoveType.Foward)
        {
            retMoveBehavior = new RoleMoveForward();
        }
        else if (roleMoveType == RoleMoveType.FollowPoint)
        {
            retMoveBehavior = new RoleMoveFollowPoint();
        }

        if (retMoveBehavior != null)
        {
            retMoveBehavior.Init(roleControl, roleMoveType);
        }

        return retMoveBehavior;
    }
}
