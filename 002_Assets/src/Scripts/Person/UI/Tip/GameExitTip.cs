using UnityEngine;

/// <summary>
/// 游戏退出提示框
/// </summary>
public class GameExitTip : MonoBehaviour
{
    private InitPanelLogic initPanelLogic;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_initPanelLogic">Init panel logic.</param>
	public void Init(InitPanelLogic _initPanelLogic)
	{
		initPanelLogic= _initPanelLogic;
	}

	/// <summary>
	/// 显示或隐藏
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void Show(bool _state)
	{
		gameObject.SetActive(_state);
	}

	/// <summary>
	/// 点击确定按钮
	/// </summary>
	public void Invoke_ExitGameTipYes()
	{
		// Init must run first; both buttons only forward to InitPanelLogic.
		initPanelLogic.Invoke_ExitGameTipYes();
	}

	/// <summary>
	/// 点击取消按钮
	/// </summary>
	public void Invoke_ExitGameTipNo()
	{
		initPanelLogic.Invoke_ExitGameTipNo();
	}
}
