/*
 * One HUD bar whose slider drains as progress rises: SetValue(0.25) shows 0.75.
 */
using UnityEngine;

public class ProgressItem : MonoBehaviour
{
	public ProgressType PT;

	public GameObject ItemRoot;

	public UISprite Icon;

	public NGUISlider SliderObj;

	public void SetValue(float _value)
	{
		SliderObj.SetValue(1f - _value);
	}
}
