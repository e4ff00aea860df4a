/*
 * Popup listing the daily VIP item awards; closing notifies PopPackageLogic and then hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VipDailyGetAwardTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    public UILabel[] DailyGetAwardNums_Text;

    public void Init( PopPackageLogic _popPackageLogic )
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_CloseDailyGetAwardPanel()
    {
        this.popPackageLogic.Invoke_CloseDailyGetAwardPanel();
        this.gameObject.SetActive(false);
    }

    public void ShowVipAward(IDictionary<ChipType, int> _map)
    {
        // Three counts go to labels 0–2 in a fixed order. This needs at least three labels and all
        // three keys, or an indexer throws.
        ExMethod.SetText(this.DailyGetAwardNums_Text[0], _map[ChipType.IBPlane]);
        ExMethod.SetText(this.DailyGetAwardNums_Text[1], _map[ChipType.IBMoreHP]);
        ExMethod.SetText(this.DailyGetAwardNums_Text[2], _map[ChipType.IBDash]);
        this.gameObject.SetActive(true);
    }
}
