/*
 * Plain popup shown or hidden on request; its close button only hides it.
 */
using UnityEngine;

public class VipGoldEXAwardTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;


    public void Init(PopPackageLogic _popPackageLogic)
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
}
