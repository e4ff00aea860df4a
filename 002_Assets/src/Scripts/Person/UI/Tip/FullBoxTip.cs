/*
 * Confirmation tip for the level-choice panel. Show stores a yes-callback and resets the mask
 * scale, OK runs the callback, and both answers hide the tip and the finger hint. Init must run
 * before Show.
 */
using System;
using UnityEngine;

/// <summary>
/// 全部开宝箱提示
/// </summary>
public class FullBoxTip : MonoBehaviour
{
	private LevelChoicePanelLogic curLevelChoicePanelLogic;
	private Action yesCallBack;
	[SerializeField]
	private GameObject mask;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_levelChoicePanelLogic">Level choice panel logic.</param>
	public void Init(LevelChoicePanelLogic _levelChoicePanelLogic)
	{
		curLevelChoicePanelLogic = _levelChoicePanelLogic;
	}

	/// <summary>
	/// 显示该提示
	/// </summary>
	/// <param name="_callback">Callback.</param>
	public void Show(Action _callback)
	{
		yesCallBack = _callback;
		gameObject.SetActive(true);
		resetMaskScale();
	}

	/// <summary>
	/// 关闭该提示
	/// </summary>
	public void Invoke_OK()
	{
		gameObject.SetActive(false);
		// The callback runs after the tip is hidden, and only on OK.
		if (yesCallBack != null)
		{
			yesCallBack();
		}
		curLevelChoicePanelLogic.HideFingerTip();
	}

	public void Invoke_NO()
	{
		gameObject.SetActive(false);
		curLevelChoicePanelLogic.HideFingerTip();
	}

	/// <summary>
	/// 改变遮罩的scale
	/// </summary>
	public void ChangeMaskScale()
	{
		// Scales the mask to 10 in X and Y, and Show sets it back to one.
		curLevelChoicePanelLogic.ChangeTipMaskScale(mask, new Vector3(10, 10, 0));
	}

	private void resetMaskScale()
	{
		curLevelChoicePanelLogic.ChangeTipMaskScale(mask, Vector3.one);
	}
}
