/*
 * Plays the current hero's look-back clip once, on the animation component held by RoleLogic's
 * current anim event. It does nothing while the role is in a plane animation, a continuous attack
 * or a boss attack. Awake publishes the instance through the static m_pIns.
 */
using UnityEngine;

public class RoleLookBack : MonoBehaviour
{
	public static RoleLookBack m_pIns = null;
	public DynamicAnimControl4Hero m_animation;

	public CharacterState m_characterState = CharacterState.Running;

	private float m_lookBackAnimationSpeed = 1.0f;
    private float m_animSpeedRatio = 1.0f;

    void Awake ()
	{
		m_pIns = this;
	}

	public void LookBack()
	{
		if(RoleControl.m_pIns.PlaneAnimFlag)
			return;
		if(RoleControl.m_pIns.IsContinueAttack||RoleControl.m_pIns.attackBoss) {
			return;
		}
		// The animation is fetched again on each call, so it follows whichever model RoleLogic
		// holds at that moment.
		m_animation = RoleLogic.m_pIns.m_CurrentAnimEvent.CurAnimDynamic;
		string reverseAniName = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetLookBackAnimName();
        // Clip speed is the base speed times the ratio; both are 1 here, so the clip plays at
        // normal speed.
        m_animation[reverseAniName].speed = m_lookBackAnimationSpeed * m_animSpeedRatio;
		m_animation[reverseAniName].wrapMode = WrapMode.Once;
		m_animation.Play(reverseAniName);
	}

	private void playRunAnim()
	{
		m_characterState = CharacterState.Running;
		m_animation["run"].speed = RoleControl.m_pIns.m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["run"].wrapMode = WrapMode.Loop;
		m_animation.Play("run");
	}
}
