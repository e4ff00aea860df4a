/*
 * Defines the purchasable item record and the base billing channel. PayItem holds one item's
 * index, store id, name, price and per-attempt order id. PayBase owns the item list, looks items
 * up by index, and provides default channel operations that do nothing or report billingSupported.
 * Its constructor calls the virtual InitData, so a subclass builds its list during construction.
 * PaySMSBase routes Buy to the Android object's Billing method with the item id and the user's
 * UID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 付费信息
/// </summary>
public class PayItem
{
    public int index = -1;              // 索引
    public string id = string.Empty;    // ID
    public string name = string.Empty;  // 名称
    public double cash = 0;             // 价格
    public int amount = 1;              // 数量
    public string orderId = string.Empty;   // 订单ID
	public int[] others;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_id"></param>
    /// <param name="_name"></param>
    /// <param name="_cash"></param>
	public PayItem(int _index, string _id, string _name, double _cash, params int[] _others)
    {
        index = _index;
        id = _id;
		cash = _cash;
        name = _name;
        amount = 1;
		others = _others;
    }

	/// <summary>
	/// 创建订单ID
	/// </summary>
	public void CreateOrderID()
	{
		// The order id is a yyyyMMddHHmmss timestamp, an underscore and a random number from 100
		// to 999999, since Unity's integer Random.Range excludes its upper bound.
		orderId = string.Empty
			+ System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_"
            + Random.Range(100, 1000000);
	}
    /// <summary>
    /// 描述
    /// </summary>
    public string Description()
    {
		return string.Format("<PayItem> id: {0}, name: {1}, cash: {2}, amount: {3}", id, name, cash, amount);
    }
}
/// <summary>
/// 付费基础类
/// </summary>
public class PayBase
{
	public List<PayItem> itemList;
    public bool billingSupported = false;
	public string channelName = "UnKnown";

	/// <summary>
	/// 构造函数
	/// </summary>
	public PayBase()
	{
		// Calls the virtual InitData before any subclass constructor body runs, so overrides must
		// not depend on state set there.
		InitData();
	}

	/// <summary>
	/// 通过付费类型获取对应付费对象
	/// </summary>
	/// <param name="_payType"></param>
	/// <returns></returns>
	public PayItem this[PayType _payType]
	{
		// Linear search on the index field, not list position; returns null when no item matches.
		get
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i].index == (int)_payType)
				{
					return itemList[i];
				}
			}
			return null;
		}
		private set { }
	}

	/// <summary>
	/// 通过付费类型Index获取对应付费对象
	/// </summary>
	/// <param name="_payType"></param>
	/// <returns></returns>
	public PayItem this[int _payTypeIndex]
	{
		// Same search with a raw int, used for indices coming back from the plugin; -1 matches
		// nothing.
		get
		{
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i].index == _payTypeIndex)
				{
					return itemList[i];
				}
			}
			return null;
		}
		private set { }
	}

	/// <summary>
	/// 子类初始化自身数据
	/// </summary>
	public virtual void InitData(){ }


	/// <summary>
	/// Store ids in list order, one per item.
	/// </summary>
	public string[] ProductSkus
	{
		get
		{
			string[] skus = new string[itemList.Count];
			for (int i = 0; i < itemList.Count; i++)
			{
				skus[i] = itemList[i].id;
			}
			return skus;
		}
	}

	/// <summary>
	/// 初始化支付插件函数
	/// </summary>
	public virtual void InitPlugin()
	{
		
	}

	/// <summary>
	/// 初始化支付插件函数
	/// </summary>
	public virtual void InitPlugin(string _receiverName, string _receiveMethod)
	{
		
	}

	/// <summary>
	/// 是否可以支付函数
	/// </summary>
	/// <returns></returns>
	public virtual bool canMakePayments()
	{
		// Returns the flag that PGIAPManager sets to true after InitPlugin.
		return billingSupported;
	}

	/// <summary>
	/// 查询商品详情，商品列表
	/// </summary>
	public virtual void QueryInventory()
	{
		
	}

	/// <summary>
	/// 支付函数
	/// </summary>
	/// <param name="_item"></param>
	public virtual void Buy(PayItem _item)
	{
		
	}

	/// <summary>
	/// 收集计费点信息以便返回充值结果
	/// </summary>
	public virtual void CollectInfoForPayment(string result, PayItem _payItem)
	{
		// Channels that must collect payment info for non-SUCCESS results override this; the base
		// only logs an error.
		Debug.LogError("PayChannel error!");
	}

}
public class PaySMSBase : PayBase
{
    protected string receiverName;
    protected string receiveMethod;

    private IAndroid androidObj;
    /// <summary>
    /// Fetched lazily from AndroidManager when InitPlugin has not set it.
    /// </summary>
    public IAndroid AndroidObj
    {
        get
        {
            if (androidObj == null)
            {
                androidObj = Singleton<AndroidManager>.Instance.CurAndroidObj;
            }
            return androidObj;
        }
    }

    public override void InitPlugin(string _receiverName, string _receiveMethod)
    {
        receiverName = _receiverName;
        receiveMethod = _receiveMethod;

        // The Android object is captured here; AndroidObj fetches it again only if it is still
        // null.
        androidObj = Singleton<AndroidManager>.Instance.CurAndroidObj;
    }

	public override void Buy(PayItem _item)
	{
        try
        {
            // Sends the item id, a flag of 1 and the user's UID. Any exception is swallowed, and
            // the log below runs either way.
            if (AndroidObj.Content != null)
            {
                AndroidObj.Content.Call("Billing", new object[] { 
																_item.id,   //計費點
																1,          // 非0即為呼叫8 碼計費
																UserAccount.Instance.UID
															  });
            }
        }
        catch {}
		
		Debug.Log("PaySMSBase Buy: itemID= " + _item.id);
	}
}
