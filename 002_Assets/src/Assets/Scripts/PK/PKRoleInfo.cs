/*
 * Value structs carrying one racer's type, position and PK status; since they are structs,
 * PKProgressbar's Update methods change its own fields and its events pass copies.
 */
using UnityEngine;

public struct PKNPCInfo
{
    public PKNPCType NPCType;
    public Vector3 CurPos;
    public PKStatus CurStatus;

    public PKNPCInfo(PKNPCType _type, Vector3 _pos, PKStatus _status)
    {
        NPCType = _type;
        CurPos = _pos;
        CurStatus = _status;
    }
}

public struct PKRoleInfo
{
    public int RoleType;
    public Vector3 CurPos;
    public PKStatus CurStatus;

    public PKRoleInfo(int _type, Vector3 _pos, PKStatus _status)
    {
        RoleType = _type;
        CurPos = _pos;
        CurStatus = _status;
    }
}
