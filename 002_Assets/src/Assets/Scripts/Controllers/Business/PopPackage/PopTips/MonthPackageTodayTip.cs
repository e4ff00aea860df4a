/*
 * Monthly-package status popup: ConfigCurMonthPackage writes four counters to labels, and Show
 * toggles visibility, replaying the scale tween from its start each time the popup opens.
 */
using UnityEngine;

public class MonthPackageTodayTip : MonoBehaviour {

	private PopPackageLogic popPackageLogic;
	[SerializeField] private TweenScale monthPackageTween;
	public UILabel text_hadGetMonthPackageDays;
	public UILabel text_remainderDays;
	public UILabel text_remainderCandys;
	public UILabel text_remainderCoins;
	
	public void Init(PopPackageLogic _popPackageLogic) {
		popPackageLogic = _popPackageLogic;
	}
	
	public void Show(bool _state)
	{
		gameObject.SetActive(_state);
		if(_state)
		{
			// Reset first, so a repeated open animates from the beginning instead of staying at
			// the tween's end state.
			monthPackageTween.ResetToBeginning();
			monthPackageTween.PlayForward();
		}
	}

	public void ConfigCurMonthPackage(int _hadGetMonthPackageDays,int _remainderDays,int _remainderCandys, int _remainderCoins)
	{
		text_hadGetMonthPackageDays.SetText(_hadGetMonthPackageDays);
		text_remainderDays.SetText(_remainderDays);
		text_remainderCandys.SetText(_remainderCandys);
		text_remainderCoins.SetText(_remainderCoins);
	}
}
