/*
 * Sends every ad request to the Android side by calling a named Java method on AndroidManager's
 * current Content object. Main-screen and pause-screen interstitials fire on every third call
 * through two separate counters. The banner, ShowMarsAdsInterstitial and ShowChapingAdv calls go
 * through a percentage roll, and the remaining calls are unconditional apart from a tutorial guard
 * on some. Each call skips a null Content and swallows any exception, so a missing Android object
 * just means no ad. isVideoRevive is the only call that reads a result back.
 */
using UnityEngine;

/*
 * 因目前广告种类、位置等不稳定
 * 广告调用的接口全部在该类实现
 */
public class ADStrategy
{
    public static ADStrategy Instance { get { return Singleton<ADStrategy>.Instance; } }
    private ADStrategy()
    { }
    /*
        * 取0~99随机数，不大于_proNum时返回true
        */
    public bool isEnabelInvoke(int _proNum)
    {
         // Random.Range with int arguments excludes the upper bound, so tRan is 0 to 99 and the
         // test passes for tRan from 0 up to _proNum: _proNum 30 gives 31 of 100 outcomes, 0 still
         // gives 1 in 100, 99 or more always passes and a negative value never does.
         int tRan = Random.Range(0,100);
        Debug.LogError("tRan:" + tRan);
        return (tRan <= _proNum);
    }

    private int tapTimesMain = 0;
    private int tapTimesPause = 0;

    /*
     * 按条件，是否可以播放插屏
     */ 
    private bool isEbableShowAdByTimesMian(){
        // The counter is incremented before the check, so calls 1 and 2 return false, call 3
        // returns true, then calls 6, 9 and so on; the pause screen keeps its own counter with the
        // same rhythm.
        tapTimesMain++;
        return (tapTimesMain % 3 == 0);
    }

    private bool isEbableShowAdByTimesPause(){
        tapTimesPause++;
        return (tapTimesPause % 3 == 0);
    }

    /*
     * 在Main界面调用的插屏接口
     */
    public void Invoke_ShowChapingMainByTimes()
    {

        Debug.LogError("Invoke_ShowChapingMainByTimes");

        // The Java call sits inside a catch-all, so any exception from AndroidManager or the call
        // is discarded and the method just returns; every other entry point here follows the same
        // pattern.
        try{
            //展示插屏广告
            if(isEbableShowAdByTimesMian()){
                if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                {
                    Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("ShowChapingAd");
                }
            }
        }
        catch
        {

        }

    }

    /*
     * 在PauseGame界面调用的插屏接口
     */ 
    public void Invoke_ShowChapingPuaseByTimes()
    {
        try
        {
            if (isEbableShowAdByTimesPause())
            {
                if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                {
                    Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("ShowChapingAd");
                }
            }
        }
        catch
        {

        }
    }

    /*
     * 在Main界面调用的横幅接口
     */
    public void Invoke_ShowHengpingAd(int _proNum)
    {
        Debug.LogError("Invoke_ShowHengpingAd!!");
        try
        {
            if (isEnabelInvoke(_proNum))
            {
                if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                {
                    Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("StartBannercode");
                }
            }
        }
        catch
        {

        }

    }

    /*
     * ShopPanel界面中，销毁横幅
     */
    public void Invoke_DisHengpingAd()
    {
        // Destroying the banner is unconditional: no percentage roll or tutorial check applies.
        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("DestroyBanner");
            }
        }
        catch
        {

        }

    }

    /*
    * 在Main界面调用的插屏接口
    */
    public void Invoke_ShowMarsAdsInterstitial(int _proNum)
    {
        try
        {
            
            //展示插屏广告
            if (isEnabelInvoke(_proNum))
            {
                if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                {
                    Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("ShowMarsAdsInterstitial");
                }
            }
        }
        catch
        {

        }

    }

    /*
     * ShopPanel界面中，广告调用方法
     */
    public void Invoke_ShowBanner()
    {
        // No ad is shown while the tutorial is enabled or the game UI is in its tutorial revive
        // state; the same guard precedes Invoke_ShowChapingAdv and Invoke_ShowIncentiveVideoAdv.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive)
        {
            return;
        }

        Debug.LogError("--------Invoke_ShowBanner ");
        try
        {
                if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                {
                    Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("ShowBanner");
                }
        }
        catch
        {

        }

    }

    /*
     * ShopPanel界面中，广告调用方法
     */ 
    public void Invoke_ShowChapingAdv(int _proNum)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive)
        {
            return;
        }

        Debug.LogError("--------Invoke_ShowChapingAdv :" + _proNum);
        try
        {
            if (isEnabelInvoke(_proNum))
            {
                if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
                {
                    Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("ShowChapingAdv");
                }
            }
        }
        catch
        {

        }
    }

    /*
     * isVideoRevive Invoke
     */
    public bool isVideoRevive()
    {
        // Defaults to true, so when Content is null or the Java call throws, callers such as
        // ItemInShopBase.Init behave as though video revive is available.
        bool isRevive = true;
        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                isRevive = Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call<bool>("isVideoRevive");
            }
        }
        catch
        { }
        Debug.LogError("isVideoRevive!! " + isRevive);
        return isRevive;
    }

    /*
     * closeBannerAdv Invoke
     */
    public void closeBannerAdv()
    {
        Debug.LogError("---------closeBannerAdv!! ");
        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("closeBannerAdv");
            }
        }
        catch
        { }
    }

    public void Invoke_ShowIncentiveVideoAdv()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable ||GameUIController.m_pIns.IsTutorialRevive)
        {
            Debug.LogError("--------Invoke_ShowIncentiveVideoAdv IsTutorial Enable or Revive");
            return;
        }
        Debug.LogError("--------Invoke_ShowIncentiveVideoAdv ");

        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                // The two extra strings are forwarded as arguments to the Java method;
                // PGIAPManager is the same class that BeginItemInShop uses to hand out
                // incentive-video rewards.
                Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("ShowIncentiveVideoAdv", "PGIAPManager", "SMSInVideoAdvResult");
            }
        }
        catch
        { }
    }
}
