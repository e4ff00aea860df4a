/*
 * Handles the super package popup. Its scale tween replays on each showing, and when it finishes
 * PopPackageLogic refreshes this object, so Init must run before the first showing.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class SuperPackageTip : MonoBehaviour 
{
    /// <summary>
    /// 引用PopPackageLogic
    /// </summary>
    private PopPackageLogic popPackageLogic;
    /// <summary>
    /// 至尊礼包动画
    /// </summary>
    [SerializeField]
    private TweenScale superPackageTween;
    /// <summary>
    /// 购买了至尊礼包和已购资金礼包
    /// </summary>
    public GameObject[] SuperPackageGet;
    public UILabel RMBNumber;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;

        EventDelegate.Set(superPackageTween.onFinished, delegate 
        {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        });
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            superPackageTween.ResetToBeginning();
            superPackageTween.PlayForward();
        }
    }


    /// <summary>
    /// The two SuperPackageGet entries are always set to opposite states, so the array needs at
    /// least two entries.
    /// </summary>
    public void ShowPackageGet(bool _state)
    {
        SuperPackageGet[0].SetActive(_state);
        SuperPackageGet[1].SetActive(!_state);
    }
    
    public void Invoke_CloseSuperPackage()
    {
    }


    public void Invoke_BuySuperPackage()
    {
    }

    private void Start()
    {
        judgmentSystemAndUpdateShow();
    }

    private void judgmentSystemAndUpdateShow()
    {

    }
}
