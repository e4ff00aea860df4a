/*
 * Base for shop items: runs the virtual checkRMBSize each time the object is enabled, and the base
 * version does nothing.
 */
using UnityEngine;

public class MainPanelShopItemStrategy : MonoBehaviour
{
	[SerializeField]
	protected UILabel textDescRmbNumber;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	protected virtual void checkRMBSize()
	{
	}
}
