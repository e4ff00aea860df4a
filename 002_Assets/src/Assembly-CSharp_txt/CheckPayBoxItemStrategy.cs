/*
 * On every enable, sets the price label to 23 or 20 points and the buy button to 0.8 or full
 * scale, using the first value of each when EnableMM is on.
 */
using UnityEngine;

public class CheckPayBoxItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel textDescRmbNumber;

	[SerializeField]
	private GameObject buyBtn;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
		this.textDescRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 20 : 23);
		this.buyBtn.transform.localScale = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? Vector3.one : new Vector3(0.8f, 0.8f));
	}
}
