/*
 * On every enable, sets both price labels to 35 and the buy-now caption to 30 when EnableMM is on.
 * Otherwise the prices are set to 29 and the caption to 41.
 */
using UnityEngine;

public class SummerItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel proRmbNumber;

	[SerializeField]
	private UILabel presentRmbNumber;

	[SerializeField]
	private UILabel buyNowText;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
		this.proRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 29 : 35);
		this.presentRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 29 : 35);
		this.buyNowText.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 41 : 30);
	}
}
