/*
 * Handles a dropped gem that spins while on screen and is collected by proximity once the player
 * is less than 10 units above it. SetState with Gem_Sorb reparents it under the player, so
 * LateUpdate then steers it in the player's local space with a wider pickup radius. Pick credits
 * m_Value unless the role is dead, and destroys the gem either way.
 */
using DG.Tweening;
using UnityEngine;
using LitJson;

public class DropGem : MonoBehaviour {

	/// <summary>
	/// Degrees per second; 180 gives half a turn each second.
	/// </summary>
	private float m_RotateSpeed = 180f;
	private float m_AngleY;
	private GameObject m_pPlayer;

    public int m_Value;

    /// <summary>
    /// Set only by the visibility callbacks; while false, LateUpdate skips spinning, steering and
    /// pickup.
    /// </summary>
    private bool activeState;
    private bool needRecycleState;

    private Quaternion m_BaseRotate = Quaternion.identity;

    private DropGemState m_State = DropGemState.Gem_Wait;

    void Start()
    {
        m_BaseRotate = transform.localRotation;
        m_pPlayer = RoleControl.m_pIns.gameObject;
    }

	public void SetState(DropGemState state)
	{
		m_State = state;
		if (m_State == DropGemState.Gem_Sorb && ConditionY()) {
			gameObject.transform.parent = m_pPlayer.transform;
            needRecycleState = true;
		}
	}
    void LateUpdate()
    {
        if (activeState == false)
            return;

        //旋转
        float speed =  m_RotateSpeed * Time.deltaTime;
        m_AngleY += speed;

        Quaternion rot = Quaternion.AngleAxis(m_AngleY, Vector3.up);
        transform.localRotation = rot * m_BaseRotate;

        if (!ConditionY())
            return;

        if (m_State == DropGemState.Gem_Sorb)
        {
            Vector3 pos = transform.localPosition;
            // After reparenting, this is one unit up in the player's local space, and the gem
            // moves toward it at a fixed speed each frame.
            Vector3 dest = Vector3.up;
            Vector3 newDest = dest - pos;
            Vector3 dir = newDest.normalized;
            pos = transform.localPosition + dir * Time.deltaTime * Common.COIN_SORB_SPEED;
            transform.localPosition = pos;
        }

        //吸收硬币
        if (m_pPlayer != null)
        {
            if (RoleRunLogic.m_pIns.BeInTitan)
            {
                // Titan mode ignores height: the gem is taken when within 0.7 on z and 0.8 on x.
                if (Mathf.Abs(m_pPlayer.transform.position.z - transform.position.z) < 0.7f)
                    if (Mathf.Abs(m_pPlayer.transform.position.x - transform.position.x) < 0.8f)
                    {
                        Pick();
                        return;
                    }
            }
            else
            {
                // Otherwise the distance is measured from half a unit above the player: radius 2
                // while sorbing, 1 otherwise, so a gem 1.5 away is taken only in Gem_Sorb.
                float distance = 1f;
                if (m_State == DropGemState.Gem_Sorb)
                {
                    distance = 2f;
                }
                else
                {
                    distance = 1f;
                }

                if (Vector3.Distance(m_pPlayer.transform.position + Vector3.up * 0.5f, transform.position) < distance)
                {
                    Pick();
                    return;
                }
            }
        }
    }

	public void SetAngle(float angle)
	{
		m_AngleY = angle % 360;
	}

    bool ConditionY()
    {
        if (m_pPlayer.transform.position.y - gameObject.transform.position.y < 10f)
        {
            return true;
        }
        return false;
    }

    void Pick()
    {

        if (!RoleControl.m_pIns.m_bDead)
        {
            RoleRunLogic.m_pIns.AddGem(m_Value);
            SoundController.m_pIns.PlaySoundByName("GetProp", false);

            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_ITEM, transform.position + new Vector3(0,-1,3), transform.rotation);
        }
        Destroy(gameObject);

    }

    void OnBecameInvisible()
    {
        activeState = false;
        if (needRecycleState)
        {
            needRecycleState = false;
            Destroy(gameObject);
        }
    }

    void OnBecameVisible()
    {
        activeState = true;
    }
}
