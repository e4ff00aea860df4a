/*
 * Holds the PopPackageLogic passed to Init and shows or hides itself. Its close action forwards to
 * that logic, so Init must run before Invoke_CloseSuccessBuyAllHeroPop is used.
 */
using UnityEngine;
using DG.Tweening;

public class AllHeroPackageTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic = null;


    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }


    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }


    public void Invoke_BuyAllHeroPackage()
    {
    }

    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }
}
