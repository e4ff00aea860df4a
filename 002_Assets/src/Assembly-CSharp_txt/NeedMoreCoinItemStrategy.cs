/*
 * On every enable, resizes the price description, the amount label, the yes button and its caption
 * by EnableMM. With it on, the fonts become 29, 30 and 17 and the button shrinks to 0.8. With it
 * off, they are 24, 20 and 20 at full scale.
 */
using UnityEngine;

public class NeedMoreCoinItemStrategy : MonoBehaviour
{
	[SerializeField]
	private UILabel textDescRmbNumber;

	[SerializeField]
	private UILabel rmbNumber;

	[SerializeField]
	private GameObject yesBtn;

	[SerializeField]
	private UILabel yesBtnWord;

	private void OnEnable()
	{
		this.checkRMBSize();
	}

	private void checkRMBSize()
	{
		this.textDescRmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 24 : 29);
		this.rmbNumber.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 20 : 30);
		this.yesBtn.transform.localScale = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? Vector3.one : new Vector3(0.8f, 0.8f));
		this.yesBtnWord.fontSize = ((!Singleton<GameRunningInfo>.Instance.EnableMM) ? 20 : 17);
	}
}
