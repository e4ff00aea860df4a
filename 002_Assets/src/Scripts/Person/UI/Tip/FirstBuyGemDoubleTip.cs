using UnityEngine;

/// <summary>
/// 首充双倍提示
/// </summary>
public class FirstBuyGemDoubleTip : MonoBehaviour
{
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void Invoke_CloseFisrtBuyGemPanel()
	{
		gameObject.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// 初始化是否显示
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void Show(bool _state)
	{
        gameObject.SetActive(_state);
	}

	/// <summary>
	/// 调用购买水晶500块
	/// </summary>
	public void Invoke_BuyCandy4()
	{
		// Buying does not close this tip. Only Invoke_CloseFisrtBuyGemPanel hides it.
		PayManager.m_pIns.Invoke_BuyCandy4();
	}
}
