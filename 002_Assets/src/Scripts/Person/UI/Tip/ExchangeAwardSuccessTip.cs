/*
 * Award tip for the lantern shop: Bind fills it through the base logic and shows it, and the close
 * button notifies the shop before hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 兑换奖励成功提示框
/// </summary>
public class ExchangeAwardSuccessTip : GiftAwardLogic
{
	private LanternShopPanelLogic lanternShopPanelLogic;

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="_lanternShopPanelLogic"></param>
	public void Init(LanternShopPanelLogic _lanternShopPanelLogic)
	{
		lanternShopPanelLogic = _lanternShopPanelLogic;
	}

    /// <summary>
    /// Empty override, so InitShow on this tip does nothing and the base version is not run.
    /// </summary>
    public override void InitShow(bool _flag)
    {

    }

    public override void Bind(IDictionary<ChipType, int> _awardMap)
    {
        base.Bind(_awardMap);
        gameObject.SetActive(true);
    }

	/// <summary>
	/// 关闭提示
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 按钮关闭提示
	/// </summary>
	public void Invoke_CloseExPanel()
	{
		// Init must have run first.
		lanternShopPanelLogic.Invoke_CloseExPanel();
		Close();
	}
}
