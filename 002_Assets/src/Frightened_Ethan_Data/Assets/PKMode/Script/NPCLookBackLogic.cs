/*
 * Plays an NPC's look-back clip once, then schedules a return to the looping run clip, whose speed
 * follows the player role's run animation speed.
 */
using UnityEngine;

public class NPCLookBack : MonoBehaviour {

    public DynamicAnimControl4Hero m_animation;

    private float m_lookBackAnimationSpeed = 1;//回头动画速度

    private float m_animSpeedRatio = 1;//npc动画速度不一定，
    private string lookbackAnimName = "LookBackAnim";

    void Awake()
    {
        if (null == m_animation)
        {
            m_animation = GetComponent<DynamicAnimControl4Hero>();
        }
    }

    public void LookBack(PKNPCType _npcType)
    {
		string _lookbackAnimName = lookbackAnimName;
		m_animation[_lookbackAnimName].speed = m_lookBackAnimationSpeed * m_animSpeedRatio;
		m_animation[_lookbackAnimName].wrapMode = WrapMode.Once;
		m_animation.Play(_lookbackAnimName);
		// Clip length divided by playback speed gives seconds: a 1.2 s clip at speed 2 switches
		// back after 0.6 s.
		Invoke("playRunAnim", m_animation[_lookbackAnimName].clip.length / m_animation[_lookbackAnimName].speed);
    }

    private void playRunAnim()
    {
        m_animation["run"].speed = RoleControl.m_pIns.m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].wrapMode = WrapMode.Loop;
        m_animation.Play("run");
    }
}
