/*
 * Intro popup for a limited-time activity. It fills the multiplier labels and two weekly schedules
 * from an ActivityLogic, then opens with a scale tween. When that tween finishes, PopPackageLogic
 * is told to refresh the UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitActivityTip : MonoBehaviour {

	[SerializeField] private UILabel gemRateTxt;
	[SerializeField] private UILabel coinRateTxt;
	[SerializeField] private TweenScale limitActivityTween;
	[SerializeField] private UILabel weekContent1Txt;
	[SerializeField] private UILabel weekPeriod1Txt;
	[SerializeField] private UILabel weekContent2Txt;
	[SerializeField] private UILabel weekPeriod2Txt;
	[SerializeField] private UILabel weekContent3Txt;
	[SerializeField] private UILabel weekContent4Txt;

	public void Invoke_CloseLimitActivityIntro() {
		SoundController.m_pIns.PlaySoundByName ("Button");
		gameObject.SetActive (false);
	}

	private void Awake() {
		// Registered in Awake rather than in the open call, so the finish handler is added only
		// once for this component.
		EventDelegate.Add(limitActivityTween.onFinished, () => PopPackageLogic.m_pIns.CallBack_RefreshUI(gameObject));
	}

	public void OpenLimitActivityTip(ActivityLogic _activityLogic) {
		limitActivityTween.ResetToBeginning();
		limitActivityTween.PlayForward();
		SoundController.m_pIns.PlaySoundByName ("Button");
		gemRateTxt.SetText ("X" + _activityLogic.GemRate.ToString ());
		coinRateTxt.SetText ("X" + _activityLogic.CoinRate.ToString ());
		// Sorts the activity's own list in place; after sorting, the first and last entries define
		// the two schedule groups below.
		_activityLogic.WeeklyInfoLst.Sort ();

		// timeLst 1
		string timeContent1 = _activityLogic.WeeklyInfoLst [0].ActivityContent;
		string activityPeriod1 = string.Empty;
		int actCnt1 = 0;
		// timeLst 2
		string timeContent2 = _activityLogic.WeeklyInfoLst [_activityLogic.WeeklyInfoLst.Count - 1].ActivityContent;
		string activityPeriod2 = string.Empty;
		int actCnt2 = 0;
		
		// Entries matching the first group's content go to period 1, otherwise those matching the
		// last go to period 2, and any others are skipped. If the first and last entries share
		// content, everything lands in group 1. Two entries fit on each line: an odd count adds a
		// spacer and an even count adds a newline, so three entries give "A      B\nC      ".
		for (int i = 0; i < _activityLogic.WeeklyInfoLst.Count; ++i) {
			if (timeContent1.Equals (_activityLogic.WeeklyInfoLst [i].ActivityContent)) {
				++actCnt1;
				activityPeriod1 += _activityLogic.WeeklyInfoLst [i].WeekDayID.GetWeekDayDesc () + "：" + 
					_activityLogic.WeeklyInfoLst [i].StartTime.GetDayPeriod () + "-" +
						_activityLogic.WeeklyInfoLst [i].FinishTime.GetDayPeriod ();
				if (actCnt1 % 2 == 0) {
					activityPeriod1 += "\n";
				} else {
					activityPeriod1 += "      ";
				}
			} else if (timeContent2.Equals (_activityLogic.WeeklyInfoLst [i].ActivityContent)) {
				++actCnt2;
				activityPeriod2 += _activityLogic.WeeklyInfoLst [i].WeekDayID.GetWeekDayDesc () + "：" + 
					_activityLogic.WeeklyInfoLst [i].StartTime.GetDayPeriod () + "-" +
						_activityLogic.WeeklyInfoLst [i].FinishTime.GetDayPeriod ();
				if (actCnt2 % 2 == 0) {
					activityPeriod2 += "\n";
				} else {
					activityPeriod2 += "      ";
				}
			}
		}

		// These are NGUI colour tags: a hex code starts a colour and [-] ends it, so the rate
		// numbers show in the dark shade inside light text.
		string colorDarkOrgan = "[FD3D15]";
		string colorLightOrgan = "[B87859]";
		// Key fills the coin multiplier and Value the gem multiplier in the sentence below.
		KeyValuePair<float, float> ratePair = _activityLogic.GetCoinGemRatePair (timeContent1);
		weekContent1Txt.SetText (colorLightOrgan + "参与大奖赛获得的金币变为[-]" + colorDarkOrgan + ratePair.Key + "[-]" + colorLightOrgan +
		                         "倍，宝石变为[-]" + colorDarkOrgan + ratePair.Value + "[-]" + colorLightOrgan + "倍。[-]");
		weekPeriod1Txt.SetText (activityPeriod1);
		ratePair = _activityLogic.GetCoinGemRatePair (timeContent2);
		weekContent2Txt.SetText (colorLightOrgan + "参与大奖赛获得的金币变为[-]" + colorDarkOrgan + ratePair.Key + "[-]" + colorLightOrgan +
		                         "倍，宝石变为[-]" + colorDarkOrgan + ratePair.Value + "[-]" + colorLightOrgan + "倍。[-]");
		weekPeriod2Txt.SetText (activityPeriod2);
		// The festival line uses the first flash-award entry's content, so FlashAwardInfoLst also
		// needs at least one entry.
		ratePair = _activityLogic.GetCoinGemRatePair (_activityLogic.FlashAwardInfoLst [0].ActivityContent);
		weekContent3Txt.SetText (colorLightOrgan + "节日期间全天开放，奖励提升为：金币变为[-]" + colorDarkOrgan + ratePair.Key + "[-]" + colorLightOrgan +
		                         "倍，宝石变为[-]" + colorDarkOrgan + ratePair.Value + "[-]" + colorLightOrgan + "倍！[-]");
		weekContent4Txt.SetText (colorLightOrgan + "只有在活动时间内开始乐跑的玩家才可获得奖励哦。" + "[-]");

		gameObject.SetActive (true);
	}
}
