/*
 * Revive effect that records its type and name on start, then destroys its object once the base
 * timer passes three seconds.
 */
using UnityEngine;

public class EffectRevive : EffectBase
{
    private float m_EffectLastingTime = 3.0f;   // 特效存在时间

    public override void StartEffect()
	{
		m_EffectType = EFFECT_TYPE.EFFECT_REVIVE;
        m_EffectName = "EffectRevive";
	}

    public override void UpdateEffect()
	{
		//判断时间到了之后销毁实例
		if (m_EffectLastingTime < m_CurrentEffectTime) {
			Remove ();
		}
	}

    public override void EndEffect()
	{
		Destroy(gameObject);
	}

	public override void ProcessAnimEvent()
	{
	}
}
