/*
 * Receives animation event callbacks from the model. The attack start and end events set and clear
 * a killing flag, and the animation end and hurt end events are passed on to the DeathControl
 * singleton.
 */
using UnityEngine;

public class DeathAnimEvent : MonoBehaviour
{
    public static DeathAnimEvent m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    public bool m_bKilling = false;
    public void _event_Attack_Start()
    {
        m_bKilling = true;
    }

    public void _event_Attack_End()
    {
        m_bKilling = false;
        
    }
    /// notify script when animation end in DeathControl.cs
    public void _event_Animation_End()
    {
        DeathControl.m_pIns._event_Animation_End();
    }

    public void _event_hurt_animation_End()
    {
        DeathControl.m_pIns.PlayRunAnim();
    }
}
