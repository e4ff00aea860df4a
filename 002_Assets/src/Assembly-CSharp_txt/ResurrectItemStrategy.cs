/*
 * Holds serialized references to four labels for price and resurrect options, and runs
 * checkRMBSize each time the component is enabled.
 */
using UnityEngine;

public class ResurrectItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel textDescRmbNumber;

	[SerializeField]
	private UILabel giftDescRmbNumber;

	[SerializeField]
	private UILabel superResurrect;

	[SerializeField]
	private UILabel answerQuesResurrect;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
	}
}
