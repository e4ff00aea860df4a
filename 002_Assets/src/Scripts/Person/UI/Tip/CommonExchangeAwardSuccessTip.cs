/*
 * Binds the award map through the base award logic and then shows the tip; Close hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 普通的奖励领取成功提示框
/// </summary>
public class CommonExchangeAwardSuccessTip : GiftAwardLogic
{
	public override void Bind(IDictionary<ChipType, int> _awardMap)
	{
		base.Bind(_awardMap);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 关闭该提示框
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
