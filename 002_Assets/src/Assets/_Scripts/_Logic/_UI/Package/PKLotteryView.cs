/*
 * Drives a lottery wheel: Init lays out one pooled award item per wheel award, then LotteryBegin,
 * LotteryUniform and LotteryOnce chain three rotation tweens on the pointer: speed up, loop at
 * constant speed, then slow down onto the chosen award's sector. When the slow-down finishes, a
 * sound and an effect play, and 1.3 seconds later the win tip shows the stored award and the
 * stored callback runs. Failure calls stop tweens and show the fail tip; both tips are created
 * lazily on first use. Invoke_GotoMail closes the tips and hands off to EnterMailLogic, which
 * fetches the mail list from the server.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PKLotteryView : MonoBehaviour
{
	[SerializeField]
	protected Transform pointTrans;
	[SerializeField]
	protected Transform center;
	[Range (120, 200), SerializeField]
	protected float radius;
	[Range (50, 100), SerializeField]
	float countRadius = 70;
	[SerializeField]
	protected PKLotteryAward awardPrefab;

	/// <summary>
	/// Pool of award items returned through Recycle; Init takes from here before instantiating new
	/// ones from awardPrefab.
	/// </summary>
	protected IList<PKLotteryAward> cachedAwardLst = new List<PKLotteryAward> ();
	protected IList<PKLotteryAward> curAwardLst = new List<PKLotteryAward> ();

	protected Wheel item;

	/// <summary>
	/// Indexed by AwardID, so IDs must be 0 to 11; components are written on a 0–255 scale and Init
	/// divides by 255 to get Unity's 0–1 range.
	/// </summary>
	List<Color> awardColorLst = new List<Color> () {
		new Color (81, 141, 28, 255),
		new Color (21, 126, 0, 255),
		new Color (19, 95, 0, 255),
		new Color (0, 136, 122, 255),
		new Color (19, 122, 169, 255),
		new Color (66, 66, 149, 255),
		new Color (109, 46, 167, 255),
		new Color (152, 39, 125, 255),
		new Color (149, 40, 40, 255),
		new Color (192, 67, 33, 255),
		new Color (178, 98, 8, 255),
		new Color (177, 59, 1, 255),
	};

	/// <summary>
	/// Per-AwardID z rotation handed to each award item; the six values repeat, so IDs six apart
	/// get the same rotation.
	/// </summary>
	List<float> awardRotLst = new List<float> () {
		-15,
		-15 - 30,
		-15 - 30 - 30,
		15 + 30 + 30,
		15 + 30,
		15,
		-15,
		-15 - 30,
		-15 - 30 - 30,
		15 + 30 + 30,
		15 + 30,
		15
	};

	public virtual void Init (Wheel _item)
	{
		item = _item;

		// Hides the items of the previous wheel before the new one is laid out.
		for (int i = curAwardLst.Count - 1; i >= 0; i--) {
			curAwardLst [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < _item.AwardLst.Count; i++) {
			PKLotteryAward tempAward = null;
			if (cachedAwardLst.Count > 0) {
				tempAward = cachedAwardLst [0];
				tempAward.gameObject.SetActive (true);
				cachedAwardLst.RemoveAt (0);
			} else {
				tempAward = Instantiate (awardPrefab) as PKLotteryAward;
			}
			tempAward.Init (this, center, radius, countRadius, _item.AwardLst [i], awardColorLst [_item.AwardLst [i].AwardID] / 255, new Vector3 (0, 0, awardRotLst [_item.AwardLst [i].AwardID]));
			curAwardLst.Add (tempAward);
		}

		// Turns the pointer back to zero rotation for the new wheel.
		pointTrans.localRotation = Quaternion.identity;
	}

	public virtual void Recycle (PKLotteryAward _pkLotteryAward)
	{
		curAwardLst.Remove (_pkLotteryAward);
		cachedAwardLst.Add (_pkLotteryAward);
	}

	public TweenRotation PointRootTweenSpeedUp;
	public TweenRotation PointRootTweenUniform;
	public TweenRotation PointRootTweenSlowDown;
	PKLotteryWinTip _pkLotteryWinTipObj;
	PKLotteryWinTip pkLotteryWinTipObj {
		get {
			if (null == _pkLotteryWinTipObj) {
				_pkLotteryWinTipObj = PopPackageLogic.m_pIns.RegistTip<PKLotteryWinTip> ("WinAPriceTip");
				_pkLotteryWinTipObj.InitCurLotteryView (this);
			}
			return _pkLotteryWinTipObj;
		}
	}
	PKLotteryFailTip _pkLotteryFailTipObj;
	PKLotteryFailTip pkLotteryFailTipObj {
		get {
			if (null == _pkLotteryFailTipObj) {
				_pkLotteryFailTipObj = PopPackageLogic.m_pIns.RegistTip<PKLotteryFailTip> ("NotWinAPriceTip");
			}
			return _pkLotteryFailTipObj;
		}
	}

	public virtual void LotteryBegin ()
	{
		PointRootTweenSpeedUp.enabled = true;
		PointRootTweenSpeedUp.ResetToBeginning ();
		PointRootTweenSpeedUp.PlayForward ();
		PointRootTweenSpeedUp.SetOnFinished (LotteryUniform);
	}

	public virtual void LotteryUniform ()
	{
		PointRootTweenSpeedUp.enabled = false;
		PointRootTweenUniform.enabled = true;
		// Starts the loop from wherever the speed-up left the pointer, so the spin has no visible
		// jump.
		PointRootTweenUniform.from = PointRootTweenSpeedUp.transform.localEulerAngles;
		PointRootTweenUniform.to = new Vector3 (0, 0, -360);
		PointRootTweenUniform.style = UITweener.Style.Loop;
		PointRootTweenUniform.ResetToBeginning ();
		PointRootTweenUniform.PlayForward ();
	}

	public virtual void LotteryFailNet ()
	{
		pkLotteryFailTipObj.LotteryFailNet ();

		PointRootTweenUniform.enabled = false;
		PointRootTweenSpeedUp.enabled = false;
		PointRootTweenSlowDown.enabled = false;
	}

	public virtual void LotteryFailNum ()
	{
		pkLotteryFailTipObj.LotteryFailNum ();

		// Only the slow-down tween is disabled here, while LotteryFailNet stops all three.
		PointRootTweenSlowDown.enabled = false;
	}

	WheelAward curWheelAward;
	System.Action callback;

	public virtual void LotteryOnce (int _awardID, WheelAward _award, System.Action _callback)
	{
		curWheelAward = _award;
		callback = _callback;

		// Each award owns a 30-degree sector; the target is picked at random inside it, 3 degrees
		// in from each edge, plus one extra turn. Example: award 2 gives -60 and -90, narrowed to
		// -63 and -87, so the end angle lies between -447 and -423.
		float fromResult = _awardID * -30;
		float toResult = fromResult - 30;

		fromResult -= 3;
		toResult += 3;

		PointRootTweenUniform.enabled = false;
		PointRootTweenSlowDown.enabled = true;

		PointRootTweenSlowDown.from = PointRootTweenUniform.transform.localEulerAngles;
		PointRootTweenSlowDown.to = new Vector3 (0, 0, UnityEngine.Random.Range (toResult, fromResult) - 360);
		PointRootTweenSlowDown.style = UITweener.Style.Once;
		PointRootTweenSlowDown.ResetToBeginning ();
		PointRootTweenSlowDown.PlayForward ();
		PointRootTweenSlowDown.SetOnFinished (poinStopPrepareShowAward);
	}

	void poinStopPrepareShowAward ()
	{
		PKLotteryPanel.m_pIns.PlayLotterySound ();
		SoundController.m_pIns.PlaySoundByName ("Pumping", false);

		GameObject obj = EffectFactory.m_pInstance.CreateEffect (EFFECT_TYPE.EFFECT_LOTTORY, false);
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		GameObject.Destroy (obj, 1);

		// The effect is destroyed after 1 second, and the win tip follows at 1.3 seconds.
		Invoke ("showAwardPop", 1.3f);
	}

	void showAwardPop ()
	{
		pkLotteryWinTipObj.InitShow (curWheelAward);
		callback.Invoke ();
	}

	public void Invoke_GotoMail ()
	{
		// Reading both tip properties creates any tip not yet registered before it is closed.
		pkLotteryWinTipObj.Invoke_ClosePop ();
		pkLotteryFailTipObj.Invoke_ClosePop ();

		curMailLogic.EnterMail (true, PANEL_NAME.PKLOTTERY_PANEL);
	}

	IMail curMailLogic {
		get {
			if (_curMailLogic == null) {
				_curMailLogic = new EnterMailLogic ();
			}
			return _curMailLogic;
		}
	}

	IMail _curMailLogic;
}

public class EnterMailLogic : IMail
{
	public EnterMailLogic ()
	{
	}

	public void EnterMail (bool _openMailPanel = false, PANEL_NAME _pushPanel = PANEL_NAME.INIT_PANEL)
	{
		if (_openMailPanel) {
			UILogic.m_pIns.BringIn (PANEL_NAME.MAIL_PANEL);
			UILogic.m_pIns.PushPanel (_pushPanel);
		}
		// The request animation stays on until one of the two callbacks hides it.
		PopPackageLogic.m_pIns.ShowRequestCacheAnim (true, false);
		Singleton<ServerLogic>.Instance.GetMailLst (UserAccount.Instance.UID, refreshMailLstSuccess, refreshMailLstFail);
	}

	void refreshMailLstSuccess (string _mailJson)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim (false, false);
		// The response is split on '|' and its second part is parsed as JSON; that part's "mail"
		// field feeds MailManager, with ShowMailInfo as the callback.
		Singleton<MailManager>.Instance.Init (JsonMapper.ToObject (_mailJson.Split ('|') [1]) ["mail"], MailViewManager.m_pIns.ShowMailInfo);
	}

	void refreshMailLstFail (string _err)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim (false, false);
		PopPackageLogic.m_pIns.ShowRequestFail ("您的网络连接有问题，请稍后重试！");
	}
}
