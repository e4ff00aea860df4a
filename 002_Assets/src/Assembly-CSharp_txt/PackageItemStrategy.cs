/*
 * On every enable, sets the price font to 26 with EnableMM on or to 23 otherwise. The caption and
 * button sprite are each resized only when assigned: the caption to 22 or 27, and the button to 80
 * by 35 or 100 by 44.
 */
using UnityEngine;

public class PackageItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel packageItemRmbNumber;

	[SerializeField]
	private UILabel buyPacWord;

	[SerializeField]
	private UISprite buyPacBtn;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
		this.packageItemRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 23 : 26);
		if (this.buyPacWord != null)
		{
			this.buyPacWord.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 27 : 22);
		}
		if (this.buyPacBtn != null)
		{
			this.buyPacBtn.width = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 100 : 80);
			this.buyPacBtn.height = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 44 : 35);
		}
	}
}
