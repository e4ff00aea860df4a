/*
 * Declares its own OnEnable, which runs the inherited checkRMBSize each time the object is
 * enabled.
 */
using UnityEngine;

public class PopHandNewItemStrategy : MainPanelShopItemStrategy
{
	private void OnEnable()
	{
		this.checkRMBSize();
	}
}
