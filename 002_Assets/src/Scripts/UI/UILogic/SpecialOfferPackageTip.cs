/*
 * Runs the limited-time special offer package popup through two states: the offer, opened by
 * ShowSpecialOfferPackage, and the claimed state, opened by GetSpecialOfferPackage. Claiming
 * stores HaveBuySpecialOfferPackage as 1 locally, and auto-popped offers check that key so they
 * stay hidden afterwards. The close handler restores the offer state and runs any callback that
 * was given when claiming.
 */
using System;
using UnityEngine;

/// <summary>
/// 限时豪华大礼包
/// </summary>
public class SpecialOfferPackageTip : MonoBehaviour 
{
    public GameObject[] ReviveShow;
    public GameObject[] NormalShow;

    public TweenScale SpecialOfferTween;
    public GameObject[] SpecialOfferPackageGet;
    public Action callBack;

    [SerializeField]
    private GameObject refreshRoot;

    private SpecialStrategyView _curStrategyView;

    protected SpecialStrategyView curStrategyView
    {
        get
        {
            if (null == _curStrategyView)
            {
                _curStrategyView = GetComponent<SpecialStrategyView>();
            }
            return _curStrategyView;
        }
    }

    /// <summary>
    /// 购买了限时豪华大礼包
    /// </summary>
    /// <param name="_isReviver"></param>
    public void ShowSpecialOfferPackage(bool _isReviver,bool _autoPop=false)
    {
        // Only automatic pops are suppressed after a purchase; a call with _autoPop false still
        // shows the offer.
        if (_autoPop && LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0) != 0)
        {
            gameObject.SetActive(false);
            return;
        }

        // ReviveShow and NormalShow objects always end in opposite states, chosen by whether the
        // popup came from the revive flow.
        for (int i = 0; i < ReviveShow.Length; i++)
        {
            ReviveShow[i].SetActive(_isReviver);
        }

        for (int i = 0; i < NormalShow.Length; i++)
        {
            NormalShow[i].SetActive(!_isReviver);
        }
        
        gameObject.SetActive(true);
        // Resetting before PlayForward replays the scale-in from the start, even if the tween
        // already ran on an earlier showing.
        SpecialOfferTween.ResetToBeginning();
        SpecialOfferTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");

        //initView
        curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.EnableLoveGift
            , Singleton<RoleGiftManager>.Instance.EnableLoveFingerGuid,_autoPop);
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.SpecialOfferGift);

        Singleton<CollectManager>.Instance.IAPShow(TD_GIFT_TYPE.LOVE);
    }

    /// <summary>
    /// 领取限时豪华大礼包
    /// </summary>
    public void GetSpecialOfferPackage(Action _callBack=null)
    {
        // Hides every strategy panel and the finger animation before the claimed content is shown.
        // SpecialOfferPackageGet needs at least two entries: index 0 for the offer and index 1 for
        // the claimed view.
        curStrategyView.ShowGetPackage();
        callBack = _callBack;
        gameObject.SetActive(true);
        SpecialOfferPackageGet[0].SetActive(false);
        SpecialOfferPackageGet[1].SetActive(true);
        SpecialOfferTween.ResetToBeginning();
        SpecialOfferTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        PopPackageLogic.m_pIns.haveBuySpecialOfferPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuySpecialOfferPackage",1);
        CharacterPanelLogic.m_pIns.SpecialPackage.SetActive(false);
    }

    /// <summary>
    /// 关闭SpecialOfferPackage Tip
    /// </summary>
    public void Invoke_CloseSpecialOfferPackage()
    {
        // Puts the two entries back in the offer state so the next opening starts there.
        SpecialOfferPackageGet[0].SetActive(true);
        SpecialOfferPackageGet[1].SetActive(false);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        if(null!= callBack)
        {
            callBack();
            // The callback is cleared before the recursive call, so the second pass only repeats
            // the hide steps and sound, then stops.
            callBack = null;
            Invoke_CloseSpecialOfferPackage();
        }
    }
    public void Invoke_BuySpecialOfferPackage()
    {
        PayManager.m_pIns.Invoke_BuySpecialOfferPackage(null);
    }

    public void Invoke_Refresh()
    {
        PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
    }
}
