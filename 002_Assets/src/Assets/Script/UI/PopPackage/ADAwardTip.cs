/*
 * Shows a single reward or notice popup after an ad, for one of six kinds: daily coin/gem reward,
 * double food, new cooking recipe, answer finished, level-finish coins or free gems. Every Show
 * method calls init to hide all sections, turns on only its own section and then activates the
 * popup. Only ShowDailyAD and ShowDoubleFoodAD keep a callback. The other Show methods clear it.
 * Invoke_OK runs the stored callback and then hides the popup.
 */
using UnityEngine;
using System;

/// <summary>
/// 宝箱奖励、双倍食物、烹饪配方 的提示
/// </summary>
public class ADAwardTip : MonoBehaviour
{
    [SerializeField]
    private GameObject dailyObj = null;
    [SerializeField]
    private UISprite coin = null;
    [SerializeField]
    private UISprite gem = null;
    [SerializeField]
    private UILabel num = null;

    [SerializeField]
    private GameObject foodObj = null;
    [SerializeField]
    private UILabel foodLabel = null;

    [SerializeField]
    private GameObject cookObj = null;

    [SerializeField]
    private GameObject answerObj = null;

    [SerializeField]
    private GameObject lvFinishCoinObj = null;
    [SerializeField]
    private UILabel lvFinishCoinNum = null;

    [SerializeField]
    private GameObject freeGemObj = null;
    [SerializeField]
    private UILabel freeGemNum = null;


    /// <summary>
    /// Pending action for Invoke_OK. ShowDailyAD and ShowDoubleFoodAD set it, the other Show
    /// methods clear it, and Invoke_OK clears it after running it, so it runs at most once per
    /// show.
    /// </summary>
    private Action callBack = null;

    /// <summary>
    /// Hides all six content sections so that whichever Show method runs next leaves only its own
    /// section visible. A new section added to this tip must also be hidden here, or it can stay on
    /// under another one.
    /// </summary>
    private void init()
    {
        foodObj.SetActive(false);
        cookObj.SetActive(false);
        dailyObj.SetActive(false);
        answerObj.SetActive(false);
        lvFinishCoinObj.SetActive(false);
        freeGemObj.SetActive(false);
    }


    /// <summary>
    /// 广告后获得的奖励
    /// </summary>
    /// <param name="_num"></param>
    /// <param name="_coin">是否是金币  false:是钻石</param>
    /// <param name="_callBack"></param>
    public void ShowDailyAD(int _num, bool _coin, Action _callBack = null)
    {
        callBack = _callBack;
        init();
        dailyObj.SetActive(true);
        // The coin and gem icons are set as opposites, so exactly one shows: _coin true shows the
        // coin and false shows the gem.
        coin.gameObject.SetActive(_coin);
        gem.gameObject.SetActive(!_coin);
        num.text = _num.ToString();

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 使用双倍食物的提示
    /// </summary>
    /// <param name="_str"></param>
    /// <param name="_callBack"></param>
    public void ShowDoubleFoodAD(string _str, Action _callBack = null)
    {
        callBack = _callBack;
        init();
        foodObj.SetActive(true);
        foodLabel.text = _str;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 解锁1个新的烹饪配方的提示
    /// </summary>
    public void ShowCookAD()
    {
        // Cleared so that a callback left over from an earlier ShowDailyAD or ShowDoubleFoodAD
        // does not run when this notice is confirmed.
        callBack = null;
        init();
        cookObj.SetActive(true);
        this.gameObject.SetActive(true);
    }

    public void Invoke_OK()
    {
        // With no stored callback this only hides the popup. Otherwise the action runs first and
        // is then cleared, so a later confirm cannot repeat it.
        if(callBack != null)
        {
            callBack();
            callBack = null;
        }

        this.gameObject.SetActive(false);
    }


    public void ShowAnswerFinishAD()
    {
        callBack = null;
        init();
        answerObj.SetActive(true);
        this.gameObject.SetActive(true);
    }

    public void ShowLvFinishCoinAD(int _num)
    {
        callBack = null;
        init();
        lvFinishCoinObj.SetActive(true);
        lvFinishCoinNum.text = _num.ToString();
        this.gameObject.SetActive(true);
    }

    public void ShowFreeGemAD(int _num)
    {
        callBack = null;
        init();
        freeGemObj.SetActive(true);
        freeGemNum.text = _num.ToString();
        this.gameObject.SetActive(true);
    }
}
