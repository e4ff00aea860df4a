/*
 * Holds serialized references to two price labels and a cost background, and runs checkRMBSize
 * each time the object is enabled.
 */
using UnityEngine;

public class PowerupsItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel candyItemRmb;

	[SerializeField]
	private UILabel candyItemRmbNumber;

	[SerializeField]
	private UISprite costBG;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
	}
}
