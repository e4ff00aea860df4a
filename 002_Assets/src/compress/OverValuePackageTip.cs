/*
 * Package popup whose scale tween, on finishing, tells the PopPackageLogic passed to Init to
 * refresh the UI for this GameObject. Init has to run before the tween finishes, or no callback is
 * registered.
 */
using UnityEngine;

public class OverValuePackageTip : MonoBehaviour 
{
    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale overValuePackageTween;
    public GameObject[] OverValuePackageGet;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(overValuePackageTween.onFinished, new EventDelegate.Callback(() =>
        {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        }));
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            overValuePackageTween.ResetToBeginning();
            overValuePackageTween.PlayForward();
        }
    }

    public void ShowPackageGet(bool _state)
    {
        // Needs at least two entries; element 0 and element 1 are always put in opposite states.
        OverValuePackageGet[0].SetActive(_state);
        OverValuePackageGet[1].SetActive(!_state);
    }

    public void Invoke_CloseOverValuePackage()
    {
    }

    public void Invoke_BuyOverValuePackage()
    {
    }
}
