/*
 * Multiplies localScale by new over applied scale, so going from 1 to 2 doubles it; an applied
 * scale of 0 stops all updates.
 */
using UnityEngine;

// 服装特效缩放：particleScale 改变时按比例缩放特效
public class ParticleScaler_cloth : MonoBehaviour
{
	public float particleScale = 1f;

	private float appliedScale = 1f;

	void Update()
	{
		if (particleScale == appliedScale || appliedScale == 0f)
			return;
		transform.localScale = transform.localScale * (particleScale / appliedScale);
		appliedScale = particleScale;
	}
}
