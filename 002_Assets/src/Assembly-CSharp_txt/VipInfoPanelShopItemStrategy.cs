/*
 * On every enable, sets the price description font to 30 when EnableMM is on and to 20 otherwise.
 */
using UnityEngine;

public class VipInfoPanelShopItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel textDescRmbNumber;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
		this.textDescRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 20 : 30);
	}
}
