/*
 * Shows a tip label with a scale tween, then passes its GameObject to the PopPackageLogic set in
 * Init once the tween ends.
 */
using UnityEngine;

public class CommonTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    [SerializeField] private UILabel tipTxt;
    [SerializeField] private TweenScale tweenScale;

    public CommonTip()
    {

    }

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;

        // Set replaces earlier callbacks, so calling Init again leaves one handler.
        EventDelegate.Set(tweenScale.onFinished, () =>
        {
            popPackageLogic.CallBack_RefreshUI(this.gameObject);
        });
    }

    public void Show(bool _state, string _str = "")
    {
        this.gameObject.SetActive(_state);

        if (_state)
        {
            tipTxt.SetText(_str);
            // Rewinding first makes the tween replay from its start on every show.
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }
    }

    public void Invoke_Close()
    {
        this.gameObject.SetActive(false);
    }
}
