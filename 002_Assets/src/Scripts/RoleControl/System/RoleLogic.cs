/*
 * Thin facade, registered in Awake as m_pIns, that forwards role actions to RoleRunLogic.m_pIns:
 * being hit, dying, adding items and item-creation checks. LogicInfoInit should run first. It has
 * RoleRunLogic fill the position transform and anim event by ref, and it keeps the returned attack
 * id that GetAttackAnim later passes back.
 */
using UnityEngine;

public class RoleLogic : MonoBehaviour
{
    public static RoleLogic m_pIns = null;

    //攻击状态游戏表现id
    private int m_Attack;
    //角色的一些变量
    [HideInInspector]
    public Transform m_CurrentRolePosTransform;
    [HideInInspector]
    public RoleAnimEvent m_CurrentAnimEvent;
    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>  
    /// 角色Init信息
    /// </summary>  
    public void LogicInfoInit()
    {
        // Both ref fields are written by RoleRunLogic; RoleLookBack reads m_CurrentAnimEvent
        // through this class.
        m_Attack = RoleRunLogic.m_pIns.LogicInfoInit(ref m_CurrentRolePosTransform, ref m_CurrentAnimEvent);
    }
    /// <summary>  
    /// 角色受击
    /// </summary>  
    public void BeAttack(DEATH_TYPE inDeathType, int _hitHP = 1, bool _isNpc = false)
    {
        RoleRunLogic.m_pIns.BeAttack(inDeathType, _hitHP, _isNpc);
    }

    public void EnterDeath()
    {
        RoleRunLogic.m_pIns.EnterDeath();
    }
    /// <summary>  
    /// 获取角色攻击动作
    /// </summary>  
    public string GetAttackAnim()
    {
        return RoleRunLogic.m_pIns.GetAttackAnimName(m_Attack);
    }

    public void AddItem(int type)
    {
        RoleRunLogic.m_pIns.AddItem(type);
    }

    /// <summary>  
    /// 角色当前是否可以造具
    /// </summary>  
    public bool BeCanCreateItem(int roadID)
    {
        return RoleRunLogic.m_pIns.BeCanCreateItem(roadID);
    }
}
