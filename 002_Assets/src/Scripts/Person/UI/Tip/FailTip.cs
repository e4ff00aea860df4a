using System;
using UnityEngine;

/// <summary>
/// 通用的提示框
/// </summary>
public class FailTip : MonoBehaviour
{
	private PopPackageLogic popPackageLogic;
	private Action btn1CallBack;
	private Action btn2CallBack;
	private FullBoxWarningTip fullBoxWarningTip;
	[SerializeField]
	private UILabel requestFailTipTxt;		//提示类型
	[SerializeField]
	private UILabel requestFailContentTxt;	//具体提示内容
	[SerializeField]
	private UILabel btn1Content;			//左边按钮的文字
	[SerializeField]
	private UILabel btn1Tip;				//左边按钮下的提示
	[SerializeField]
	private NGUIButton btn1;				//左边按钮
	[SerializeField]
	private UILabel btn2Content;			//右边按钮的文字
	[SerializeField]
	private UILabel btn2Tip;				//右边按钮下的提示
	[SerializeField]
	private NGUIButton btn2;				//右边按钮
	[SerializeField]
	private TweenScale requestFailTween;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_popPackageLogic">Pop package logic.</param>
	public void Init(PopPackageLogic _popPackageLogic)
	{
		popPackageLogic = _popPackageLogic;
		// Set replaces any earlier handler, so calling Init again does not stack refresh
		// callbacks.
		EventDelegate.Set(requestFailTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
	}

	/// <summary>
	/// Failtip显示
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void Show(bool _state)
	{
		gameObject.SetActive(_state);
		if (_state)
		{
			// The tween is rewound so that the scale-in plays from the start every time the tip is
			// shown.
			requestFailTween.ResetToBeginning();
			requestFailTween.PlayForward();
		}
	}

	/// <summary>
	/// 初始化AlertBox内容
	/// </summary>
	/// <param name="_tip">Tip.</param>
	/// <param name="_content">Content.</param>
	/// <param name="_btn1Content">Btn1 content.</param>
	/// <param name="_btn2Content">Btn2 content.</param>
	/// <param name="_btn1Tip">Btn1 tip.</param>
	/// <param name="_btn2Tip">Btn2 tip.</param>
	public void InitContent(string _tip, string _content, string _btn1Content, string _btn2Content, string _btn1Tip, string _btn2Tip, Action _btn1CallBack = null, Action _btn2CallBack = null, FullBoxWarningTip _fullBoxWarningTip = null)
	{
		// Both callbacks are replaced on every call; a null leaves that button with no action.
		btn1CallBack = _btn1CallBack;
		btn2CallBack = _btn2CallBack;
		requestFailTipTxt.SetText(_tip);
		requestFailContentTxt.SetText(_content);
		btn1Content.SetText(_btn1Content);
		btn1Tip.SetText(_btn1Tip);
		btn2Content.SetText(_btn2Content);
		btn2Tip.SetText(_btn2Tip);
		// The warning tip is only replaced when a non-null one is passed, so an earlier one stays
		// set across later calls that omit it.
		if (_fullBoxWarningTip != null)
		{
			fullBoxWarningTip = _fullBoxWarningTip;
		}
	}

	/// <summary>
	/// 左边按钮回调
	/// </summary>
	public void Invoke_FailTipBtn1()
	{
		// The tip closes before the callback runs, so a callback that shows this tip again leaves
		// it visible.
		closeFailTip();
		// Only the left button also hides the stored warning tip.
		if (fullBoxWarningTip != null)
		{
			fullBoxWarningTip.gameObject.SetActive(false);
		}
		if (btn1CallBack != null)
		{
			btn1CallBack();
		}
	}

	/// <summary>
	/// 右键按钮回调
	/// </summary>
	public void Invoke_FailTipBtn2()
	{
		closeFailTip();
		if (btn2CallBack != null)
		{
			btn2CallBack();
		}
	}

	private void closeFailTip()
	{
		Show(false);
		SoundController.m_pIns.PlaySoundByName("Button");
	}
}
