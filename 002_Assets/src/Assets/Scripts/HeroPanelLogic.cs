/*
 * Button handlers that forward a role type to GameRunningData to activate or unlock a hero. The
 * component also stores itself in a static instance during Awake.
 */
using UnityEngine;

public class HeroPanelLogic : MonoBehaviour 
{
    public int CurRoleType;

    public void Invoke_HeroSkillPanel()
    {
    }

    public void Invoke_HeroItemPanel()
    {
    }

    #region 激活 解锁

    public void Invoke_ActiveHero(int _curRoleType)
    {
        GameRunningData.m_pIns.ActiveHero(_curRoleType);
    }

    public void Invoke_UnlockHero(int _curRoleType)
    {
        GameRunningData.m_pIns.UnlockHero(_curRoleType);
    }

    #endregion

    void Awake()
    {
        m_pIns = this;
    }

    // Use this for initialization
    void Start () 
    {
        init();
    }

    void init()
    {
        // At Start, subscribes an empty handler to the current-hero change event.
        GameRunningData.m_pIns.OnChangeCurHeroEvent += (_curRoleType) => 
        {
        };
    }

    public static HeroPanelLogic m_pIns = null;
}
