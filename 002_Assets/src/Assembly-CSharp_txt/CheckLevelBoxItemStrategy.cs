/*
 * Sets the price label's font size each time the object is enabled: 21 when EnableMM is on, 15
 * otherwise.
 */
using UnityEngine;

public class CheckLevelBoxItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel textDescRmbNumber;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
		this.textDescRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 15 : 21);
	}
}
