/*
 * An SMS pay channel that defines its priced item list and forwards billing, login, share, exit
 * and loading requests to a native Android object reached through AndroidObj.Content. Every bridge
 * method checks that Content is not null and catches any exception, so when the native side is
 * absent or fails, the call does nothing and value-returning methods fall back to a default.
 * InitData must fill itemList before items are bought. InitPlugin calls the base setup first and
 * then the native Init with the receiver name and method. Exit, YDExit and SetPayChannelID return
 * early when GameRunningInfo reports IsUnityVersion.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class PayThreeNet : PaySMSBase
{
	public PayThreeNet()
	{
	}
	/// <summary>
	/// True only for Item6 through Item9.
	/// </summary>
	public static bool IsPay4Gem(PayType _payType)
	{
		return PayType.Item6 == _payType || PayType.Item7 == _payType || PayType.Item8 == _payType || PayType.Item9 == _payType;
	}
	/// <summary>
	/// Strictly greater than 20, so a need of 20 returns false and 21 returns true.
	/// </summary>
	public static bool ShouldPigGift(int _geemNeed)
	{
		return _geemNeed > 20;
	}
	/// <summary>
	/// Covers Item7 through Item9, which are the IsPay4Gem types minus Item6.
	/// </summary>
	public static bool ShouldPigGift(PayType _payType)
	{
		return PayType.Item7 == _payType || PayType.Item8 == _payType || PayType.Item9 == _payType;
	}
	public override void InitData()
	{
		channelName = "ThreeNet";
		// Each entry repeats its number 1 to 21 as text and carries a display name and a price.
		itemList = new List<PayItem> { 
			new PayItem(1, "1", "爱心大礼包", 0.1f),
			new PayItem(2, "2", "复活", 2d),
			new PayItem(3, "3", "超级复活", 4d),
			new PayItem(4, "4", "一键满级", 18d),
			new PayItem(5, "5", "立即满级", 12d), 
			
			new PayItem(6, "6", "20宝石", 5d), 
			new PayItem(7, "7", "100宝石", 15d), 
			new PayItem(8, "8", "150宝石", 20d), 
			new PayItem(9, "9", "250宝石", 30d), 
			new PayItem(10, "10", "名侦探礼包", 15d),
			
			new PayItem(11, "11", "女神大礼包", 18d), 
			new PayItem(12, "12", "男神大礼包", 20d), 
			new PayItem(13, "13", "盛夏特惠", 2d), 
			
			new PayItem(14, "14", "黄金VIP", 8d), 
			new PayItem(15, "15", "白金VIP", 8d),
			new PayItem(16, "16", "钻石VIP", 8d),
			
			new PayItem(17, "17", "电玩小子礼包", 15d),
			new PayItem(18, "18", "王牌小丑礼包", 20d),
			new PayItem(19, "19", "魔法礼服礼包", 18d),
			new PayItem(20, "20", "刑天战神礼包", 20d),
			
			new PayItem(21, "21", "圣诞特惠", 2d)
		};
	}
	public override void InitPlugin(string _receiverName, string _receiveMethod)
	{
		// The base setup runs before the native Init, and billingSupported becomes true only when
		// Content exists and the native call does not throw; otherwise the flag is left as it was.
		base.InitPlugin(_receiverName, _receiveMethod);
		try
		{
            if (AndroidObj.Content != null)
            {
                Debug.Log("Content.Call Init--------------------");
                AndroidObj.Content.Call("Init", _receiverName, _receiveMethod);
                billingSupported = true;
            }
        }
		catch (Exception)
		{
		}
	}

	public void ReplenishPay()
	{
		try
		{
			if (AndroidObj.Content != null)
			{
				AndroidObj.Content.Call("replenishPay");
			}
		}
		catch (Exception)
		{
		}
	}
	
    public override void Buy(PayItem _item)
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                // Only the item's id crosses to the native side; any result goes back through the
                // receiver and method given in InitPlugin.
                AndroidObj.Content.Call("Billing", _item.id);
            }
        }
        catch (Exception)
        {
        }
    }
    public void More()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("More");
            }
        }
        catch (Exception)
        {
        }
    }
    public void Exit()
    {
        // Returns without calling native code when IsUnityVersion is set.
        if (Singleton<GameRunningInfo>.Instance.IsUnityVersion)
        {
            return;
        }
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("Exit");
            }
        }
        catch (Exception)
        {
        }
    }
	public void YDExit()
	{
		if (Singleton<GameRunningInfo>.Instance.IsUnityVersion)
		{
			return;
		}
		try
		{
			if (AndroidObj.Content != null)
			{
				AndroidObj.Content.Call("YDExit");
			}
		}
		catch (Exception)
		{
		}
	}
    /// <summary>
    /// Forwards the channel number to the native SetPgPayChannel method unless IsUnityVersion is
    /// set.
    /// </summary>
    public void SetPayChannelID(int _Paychannel)
    {
        if (Singleton<GameRunningInfo>.Instance.IsUnityVersion)
        {
            return;
        }
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("SetPgPayChannel", _Paychannel);
            }
        }
        catch (Exception)
        {
        }
    }
    public bool ShowAllShareBtn()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                // Returns the native answer, or false when Content is null or the call throws.
                return AndroidObj.Content.Call<bool>("ShowAllShare");
            }
        }
        catch (Exception)
        {
        }
        return false;
    }
	public void ShowBaiduPause()
	{
		try
		{
			if (AndroidObj.Content != null)
			{
				AndroidObj.Content.Call ("ShowBaiduPause");
			}
		}
		catch (Exception)
		{
		}
	}
    public void BZLoading()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("BZLoading");
            }
        }
        catch (Exception)
        {
        }
    }
    public void YKLoading()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("YKLoading");
            }
        }
        catch (Exception)
        {
        }
    }
    public void ChangeNum()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("ChangeNum");
            }
        }
        catch (Exception)
        {
        }
    }
    public void ShareWeixinCIRCLE()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("ShareWeixinCIRCLE");
            }
        }
        catch (Exception)
        {
        }
    }
    public void ShareWeixin()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("ShareWeixin");
            }
        }
        catch (Exception)
        {
        }
    }
    public void ShareQQZone()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("ShareQQZone");
            }
        }
        catch (Exception)
        {
        }
    }
    public void ShareSina()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("ShareSina");
            }
        }
        catch (Exception)
        {
        }
    }
    public void ShareTencentWB()
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("ShareTencentWB");
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The three login methods pass the callback object and method names through to the native
    /// side, which reports the result back through them.
    /// </summary>
    public void QQLogin(string _backObj, string _backMethod)
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("QQLogin", _backObj, _backMethod);
            }
        }
        catch (Exception)
        {
        }
    }
    public void WXLogin(string _backObj, string _backMethod)
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("WXLogin", _backObj, _backMethod);
            }
        }
        catch (Exception)
        {
        }
    }
    public void YKLogin(string _backObj, string _backMethod)
    {
        try
        {
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("YKLogin", _backObj, _backMethod);
            }
        }
        catch (Exception)
        {
        }
    }
    public string GetVersionNameForSetting()
    {
        // "1.0" is returned whenever Content is null or the native call throws.
        string _str = "1.0";
        try
        {
            if (AndroidObj.Content != null)
            {
                _str = AndroidObj.Content.Call<string>("GetVersionNameForSetting");
                return _str;
            }
        }
        catch (Exception)
        {
        }
        return _str;
    }
}
