/*
 * Popup offering extra answer chances; both buttons hide it and pass the choice to
 * QuestionPanelLogic.
 */
using UnityEngine;

public class MoreAnswerChanceTip : MonoBehaviour {

	[SerializeField] private GameObject iapInfoObj;
	[SerializeField] private GameObject quesBtnParObj;
	[SerializeField] private TweenScale moreAnswerChanceTween;

    public void Invoke_MoreAnswerChancNo()
	{
		gameObject.SetActive(false);
		QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChancNo();
	}

    public void Invoke_MoreAnswerChanceYes()
	{
		gameObject.SetActive(false);
		QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
	}

    public void Show(int _gem)
	{
		// Hidden up front, so the purchase info appears only when _gem is zero or below.
		iapInfoObj.SetActive(false);
		gameObject.SetActive(true);

		if(_gem<=0)
		{
			iapInfoObj.SetActive(true);
			// Records the gem need using the Value of the Item6 shop entry.
			CollectManager.Instance.GemNeedShow(
				PayManager.m_pIns.ShopItemMap[PayType.Item6].Value );
		}

		moreAnswerChanceTween.PlayForward();
	}

	private void iapPos() {
		quesBtnParObj.transform.localPosition = new Vector3 (0f, -78f, 0f);
	}

	private void originalPos() {
		quesBtnParObj.transform.localPosition = Vector3.zero;
	}
}
