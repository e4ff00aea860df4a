using UnityEngine;

/// <summary>
/// Start calls StartEffect once, Update adds frame time then calls UpdateEffect, and Remove routes
/// to EndEffect.
/// </summary>
public class EffectBase : MonoBehaviour
{
	public EFFECT_TYPE m_EffectType;
    protected string m_EffectName = "EffectBase";
	protected float m_CurrentEffectTime;	// 特效时间

	// Use this for initialization
	void Start () {
		StartEffect();
	}

	// Update is called once per frame
	void Update () {
		// Added before UpdateEffect so subclasses see time including this frame.
		m_CurrentEffectTime += Time.deltaTime;	//计算时间参数
		UpdateEffect();
	}

	public void Remove()
	{
		EndEffect();
	}

	public virtual void StartEffect()
	{
		return;
	}

    public virtual void UpdateEffect()
	{
		return;
	}

    public virtual void EndEffect()
	{
		return;
	}

	public virtual void ProcessAnimEvent()
	{
	}
}
