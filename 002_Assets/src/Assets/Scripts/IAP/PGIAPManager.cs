/*
 * Runs in-app purchasing and rewarded video ads as a persistent singleton component. On Awake it
 * registers its callback with the Android object and builds a billing channel, either Google or a
 * PayBase SMS channel. BuyItemTrigger stores one success and failure callback pair and asks the
 * channel to buy. Results come back through SMSPurchaseResult, PurchaseSuccess or PurchaseFailed,
 * and each of these funnels into PurchaseResultProc, which fires the callbacks and then clears
 * currentPurchaseIndex and both callbacks. Rewarded ads go through DistributeIncentiveVideoAdv,
 * with daily caps on two rewards kept in LocalInfoLogic and reset when server time reports a new
 * day.
 */
using UnityEngine;

using System.Collections.Generic;

using Prime31;


public class PGIAPManager : PGIAPManagerBase
{
	/// <summary>
	/// Set in Awake to the most recent instance; other code reaches the manager through it.
	/// </summary>
	public static PGIAPManager sharedInstance;
	/// <summary>
	/// When true, canMakePayments always allows purchases and BuyItemTrigger skips the channel,
	/// resolving the purchase at once as success or, with debugIsFailed, as failure.
	/// </summary>
	public bool debugMode;
	public bool debugIsFailed;
	/// <summary>
	/// When set in the inspector, Awake wipes all LocalInfoLogic data before Init runs, which also
	/// removes the ad counters and cooldowns.
	/// </summary>
	public bool clearData;

	/// <summary>
	/// Static, so it is shared by all instances; keyed by product id, holding the callback fired
	/// when PurchaseResultProc sees a Restored transaction for that product.
	/// </summary>
	private static Dictionary<string, EventResultWithPayItem> restoreCallBackDict = null;//恢复消费回调

	/// <summary>
	/// Hold the callbacks of the single pending purchase; PurchaseResultProc invokes them and then
	/// sets both back to null.
	/// </summary>
	private EventResultWithPayItem successCallBack = null;
	private EventResultWithPayItem failedCallBack = null;
	public PayBase payInfo;

	/// <summary>
	/// Name handed to the payment plugin so it can call back into this object; it must match the
	/// SMSPurchaseResult method below.
	/// </summary>
	private string smsCallResultMethodName = "SMSPurchaseResult";//付费结果返回函数：名称获取,也可以直接写死，写死则需要注意同场景对象下不能有重名函数
	/// <summary>
	/// -1 means no purchase is pending; any other value keeps the Update timeout counting and
	/// selects the item a plugin result is applied to.
	/// </summary>
	private int currentPurchaseIndex = -1;	// 当前购买的道具Index
	/// <summary>
	/// Seconds accumulated by Update while a purchase is pending, compared against 600.
	/// </summary>
	private float currentBuyTime = 0.0f;	// 当前购买倒计时
	private string currentDayStr;
	private System.DateTime thisLoginDate;
	public int AdvIndex;


	/// <summary>
	/// Daily caps checked before showing a video and after granting one; the counts themselves live
	/// in LocalInfoLogic under Gold1000AdvTime and Gem5AdvTime.
	/// </summary>
	private int Gold1000timeMAX = 10;	//广告每日最大观看次数 10次，钱，重置	
	private int Gem5timeMAX = 10;	//广告每日最大观看次数 10次，钱，重置	

	private int allVideoAdvSuccessTime;   
	private bool initflag;

	#region IAP初始化

	public override void InitApplePayChannel()
	{ 
    }

	#endregion

	#region 恢复消费

	/// <summary>
	/// 恢复消费
	/// </summary>
	public void Restore()
	{
	
	}

	/// <summary>
	/// 恢复消费结果 ：并不会返回消费商品信息
	/// </summary>
	/// <param name="_isSuccess"></param>
	public void RestoreResult(bool _isSuccess)
	{
		// Clearing the index stops the Update timeout from counting.
		currentPurchaseIndex = -1;//重置
        Debug.Log("RestoreResult>>>>>>>>>>>>" + _isSuccess + ", " + Time.time);
		OptionPanelLogic.m_pIns.OnRestoreFinished(_isSuccess);
	}

	/// <summary>
	/// 添加指定商品的回调，用于Restore 恢复消费
	/// </summary>
	/// <param name="productId"></param>
	/// <param name="callback"></param>
	public void AddRestoreProductCallback(string productId, EventResultWithPayItem callback)
	{
		// Empty ids and null callbacks are ignored without adding anything.
		if (productId == string.Empty || callback == null)
		{
			Debug.Log("AddRestoreProductCallback:productId or callback is null.");
			return;
		}

		if (restoreCallBackDict == null)
		{
			restoreCallBackDict = new Dictionary<string, EventResultWithPayItem>();
		}
		
		// The first callback registered for an id wins; later ones for the same id are dropped
		// until ClearRestoreCallback runs.
		if (!restoreCallBackDict.ContainsKey(productId))
		{
			restoreCallBackDict.Add(productId, callback);
			Debug.Log("Add Restore Product Callback :" + productId);
		}
	}

	/// <summary>
	/// 清除回调
	/// </summary>
	public void ClearRestoreCallback()
	{
		if (restoreCallBackDict != null)
		{
			restoreCallBackDict.Clear();
			// Setting it to null lets AddRestoreProductCallback build a fresh dictionary on its
			// next call.
			restoreCallBackDict = null;
		}
	}

	#endregion

	#region SMS 付费初始化
	public override void InitSMSPayChannel()
	{
		// Only the three-network and Apple channels build a PayBase here; for any other channel
		// payInfo keeps its current value and the plugin setup below is skipped when it is null.
		switch (Singleton<ProjectDataManager>.Instance.PayChannel)
		{
			case PAY_CHANNEL.PC_THREENET:
			{
				payInfo = new PayThreeNet (); 
				break;
			}

			case PAY_CHANNEL.PC_APPLE:
			{
				payInfo = new PayApple();
				break;
			}
		}
		if (payInfo != null)
		{	
			// The plugin receives this game object's name and the callback method name so it can
			// send results to SMSPurchaseResult; billing is marked supported only after that.
			payInfo.InitPlugin(this.gameObject.name, smsCallResultMethodName);
			SetBillingSupported(true);
		}
	}
	/// <summary>
	/// Result string from the Android plugin, split on ';'. Field 2 is the purchase point index and
	/// field 3, when present, an order id, e.g. "SUCCESS;a;3;b" selects item index 3 with order id
	/// b. A result ending in Replenish is delivered through PayManager.BuySuccessByBudan and does
	/// not reach PurchaseResultProc, so the stored callbacks stay set.
	/// </summary>
	public void SMSPurchaseResult(string result)
	{
		Debug.Log("Unity PurchaseResult:" + result + ",currentPurchaseIndex:" + currentPurchaseIndex);
		
		if (payInfo == null || result == null || result == string.Empty)
		{
			Debug.Log("SMSPurchaseResult  payInfo is null.");
			// Null or empty input, or no channel, is reported as a failure with a null product,
			// which fires only the failure callback.
			PurchaseResultProc(false, null, true);
		}
		else
		{
			// The result must carry at least three fields with a number in the third, because
			// int.Parse throws otherwise.
			currentPurchaseIndex = int.Parse(result.Split(';')[2]);//发回来计费点，不是商品id，与int.tryparse区别

			if (result.EndsWith("Replenish"))
			{
				PayManager.m_pIns.BuySuccessByBudan(payInfo[currentPurchaseIndex]);
			}
			else
			{
				// 正常处理
				if (!result.StartsWith("SUCCESS"))
				{
					// 需要收集金流
					payInfo.CollectInfoForPayment(result, payInfo[currentPurchaseIndex]);
				}
				else
				{
					// 直接成功
					IAPSuccess(result); 	
				}

				// The success flag is recomputed from the prefix, so a non-SUCCESS result is
				// reported as a failure after its payment info has been collected.
				PurchaseResultProc (result.StartsWith ("SUCCESS"), payInfo [currentPurchaseIndex]);
			}
		}
	}  
	#endregion

	/// <summary>
	/// Reports a completed payment to PGCollectClient: the order id is field 3 of the result when
	/// it has four or more fields, otherwise one built by getDefaultOrderId. The amount is cash
	/// times 100, e.g. cash 12 is sent as "1200".
	/// </summary>
	public void IAPSuccess(string result, bool isDebugPay = false)
	{
		string orderID = string.Empty;
		string[] resultSplitArr = result.Split(';');
		if (result != null && !string.IsNullOrEmpty(result) && resultSplitArr.Length >= 4)
		{
			orderID =  result.Split(';')[3];
		}

		if (orderID == null || string.IsNullOrEmpty(orderID))
		{
			// Uses currentPurchaseIndex, so it must still point at the bought item when this runs.
			orderID = getDefaultOrderId(payInfo[currentPurchaseIndex].id.ToString(), isDebugPay);

		}
		
		PGCollectClient.Instance.IAPSuccess(orderID,((payInfo[currentPurchaseIndex].cash * 100d).ToString()),payInfo[currentPurchaseIndex].id);

	}

	/// <summary>
	/// Builds a fallback order id: a yyyyMMddHHmmss timestamp, a random number from 100 to 998
	/// (Next(899) yields 0 to 898), the product id, then _debug or _android.
	/// </summary>
	public string getDefaultOrderId(string pid, bool isDebugPay = false)
	{
		string curTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		string randomCode = (new System.Random ().Next (899) + 100).ToString ();
		string result = curTime + randomCode + pid;
		if (isDebugPay)
		{
			result += "_debug";
		}
		else
		{
			result += "_android";
		}

		return result;
	}

	/// <summary>
	/// OnCannotPay is raised by canMakePayments when payment is refused, OnBillingTimeOut by Update
	/// after 600 seconds of a pending purchase.
	/// </summary>
	public static event EventResultWithPayItem OnCannotPay;//无法付费
	public static event EventResultNoParam OnBillingTimeOut;//超时
	public static event EventResult OnRestoreFinished;//恢复消费回调

	void Awake()
	{
		sharedInstance = this;

		// Kept across scene loads so plugin callbacks addressed to this object's name still find
		// it.
		DontDestroyOnLoad(gameObject);

		if (clearData)
		{
			LocalInfoLogic.m_pIns.DeleteAll();
		}
		Init();
	}

	/// <summary>
	/// Tells the Android object which object and method to call back with purchase results, then
	/// builds the billing channel for the configured PayChannel.
	/// </summary>
	private void Init()
	{
		try
		{
			//公用回调名称初始化,上面IAP回调名称
			IAndroid curAndroidObj = Singleton<AndroidManager>.Instance.CurAndroidObj;
			if (curAndroidObj.Content != null)
			{
				curAndroidObj.Content.Call("Init2", new object[] { 
																"PGIAPManager", 
																"SMSPurchaseResult" 
																});
			}
		}
		catch {}

		// Any exception from the Android call above is swallowed so that channel setup still runs,
		// for example when CurAndroidObj is null.
		if (Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_GOOGLE)
		{
			InitGooglePayChannel ();
		}
		else
		{	
			InitSMSPayChannel ();
		}
	}

	#region 商品信息

	/// <summary>
	/// 查询商品详情
	/// </summary>
	public void QueryInventory()
	{
		if (payInfo != null)
			payInfo.QueryInventory();
		else
			Debug.Log(this.gameObject.name + ">>>>> payInfo is null!");
	}

	public void SetBillingSupported(bool _support)
	{
		// Requires payInfo to be set, since it is dereferenced directly.
		payInfo.billingSupported = _support;
	}

	public bool canMakePayments(PayItem product)
	{
		// Debug mode allows every purchase and never raises OnCannotPay.
		if (debugMode)
		{
			return true;
		}

		bool result = false;
		if (payInfo != null)
		{
			result = payInfo.canMakePayments();
		}
		else
		{
			Debug.Log("payInfo is null    ++++++++++++++++++++++++++++++++++++");
		}
		
		// Listeners are told about the refused product before the caller receives false.
		if (!result && OnCannotPay != null)
		{
			OnCannotPay(product);
		}
		return result;
	}

	/// <summary>
	/// 取消付费
	/// </summary>
	public void CancelBuy()
	{
		// Only the index is cleared; the stored callbacks stay until the next PurchaseResultProc
		// or BuyItemTrigger.
		currentPurchaseIndex = -1;//重置
	}

	/// <summary>
	/// 触发付费支付
	/// </summary>
	/// <param name="typeIndex"></param>
	/// <param name="success"></param>
	/// <param name="failed"></param>
	public void BuyItemTrigger(int typeIndex, EventResultWithPayItem success = null, EventResultWithPayItem failed = null, System.Action<PayItem> _collectCallback=null)
	{
		currentPurchaseIndex = typeIndex;

		// Each of the three rejection paths below calls failed with null and returns before the
		// callbacks are stored, so PurchaseResultProc is not reached.
		if (payInfo == null)
		{
			Debug.Log("payInfo is null");
			if (failed != null)
			{
				failed(null);
			}
			return;
		}

		PayItem product = payInfo[typeIndex];
		if (product == null)
		{
			Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex + ", product is null.");
			if (failed != null)
			{
				failed(null);
			}
			return;
		}
		if (!canMakePayments(product))
		{
			Debug.Log("BuyItemTrigger : can't payment!");
			if (failed != null)
			{
				failed(null);
			}
			return;
		}
		
		// A fresh order id is made per attempt; PurchaseResultProc clears it again once a result
		// arrives.
		product.CreateOrderID();
		currentPurchaseIndex = typeIndex;

		// Callbacks must be stored before the buy starts, because the result may come back later
		// through SMSPurchaseResult, PurchaseSuccess or PurchaseFailed.
		successCallBack = success;
		failedCallBack = failed;

		if (_collectCallback != null)
		{
			_collectCallback(product);	// 各渠道独立收集自己的信息
		}

		// In debug mode the channel is skipped and the result is resolved synchronously, so
		// success or failed runs before this method returns.
		if (debugMode)
		{
			if (debugIsFailed)
			{
				PurchaseResultProc(false, product);
			}
			else
			{
				PurchaseResultProc(true, product);
			}
		}
		else
		{
			payInfo.Buy(product);
		}
	}

	/// <summary>
	/// 商品购买成功
	/// </summary>
	/// <param name="productId"></param>
	public void PurchaseSuccess(string productId, StoreKitTransactionState _transactionState)
	{
		// Called with a store product id rather than an index; an empty id or missing channel is
		// reported as a failure with a null product.
		if (productId == string.Empty || payInfo == null)
		{
			Debug.Log("PurchaseSuccess productId:" + productId + ", payInfo:" + payInfo);
			PurchaseResultProc(false, null);	
            return;
		}

		PayItem product = null;
        // Linear search by product id; the first match wins.
        for (int i = 0; i < payInfo.itemList.Count; i++)
        {
            if (payInfo.itemList[i].id.Equals(productId))
            {
                product = payInfo.itemList[i];
                break;
            }  
        }
		if (product != null)
        {
            PurchaseResultProc(true, product, true, null, _transactionState);
        }
        else
        {
            // An unknown id falls back to PurchaseFailed, which reports the item at
            // currentPurchaseIndex, not the id that came in.
            PurchaseFailed();
            return;
        }
	}
	/// <summary>
	/// 购买失败
	/// </summary>
	public void PurchaseFailed()
	{
		if (payInfo == null)
		{
			Debug.Log("PurchaseFailed  payInfo is null.");
            PurchaseResultProc(false, null);
			return;
		}

		// The indexer returns null when currentPurchaseIndex matches no item, e.g. -1 after a
		// reset, and PurchaseResultProc then takes its null-product branch.
		PayItem product = payInfo[currentPurchaseIndex];
		
		Debug.Log("PurchaseFailed: currentPurchaseIndex:" + currentPurchaseIndex);
        PurchaseResultProc(false, product);
	}

	/// <summary>
	/// 付费结果过程处理
	/// </summary>
	/// <param name="result"></param>
	/// <param name="product"></param>
	public void PurchaseResultProc(bool result, PayItem product, bool _needCallback = true, System.Action<PayItem, bool> _collectCallback = null, StoreKitTransactionState _transactionState = StoreKitTransactionState.Failed)
	{
		// Central result handler. A non-null product takes one of two routes by transaction state:
		// anything but Restored fires the stored success or failure callback and, unless
		// _needCallback is false, the collect callback, which defaults to
		// CollectInfoKernel.FinishIAP; Restored fires only the callback registered for product.id
		// in restoreCallBackDict. The default state is Failed, so callers that omit it take the
		// normal route.
		if (product != null)
        {
            if (_transactionState != StoreKitTransactionState.Restored)
            {
                // Both callbacks must be set for either to fire; a BuyItemTrigger call given only
                // one of them gets no callback here.
                if (successCallBack != null && failedCallBack != null)
                {//买了每一个都直接调用，不用getpurchase
                    if (result)
                    {
                        successCallBack(product);
                    }
                    else
                    {
                        failedCallBack(product);
                    }
                }

                if (_needCallback)
                {
                    if (_collectCallback == null)
                    {
                        _collectCallback = (payItem, success) =>
                        {
                            Singleton<CollectInfoKernel>.Instance.FinishIAP(payItem, success);
                        };
                    }

                    _collectCallback(product, result);
                }
            }
            
            if (_transactionState == StoreKitTransactionState.Restored && restoreCallBackDict != null && restoreCallBackDict.ContainsKey(product.id))
            {
                Debug.Log(">>>>>>PurchaseResultProc restoreCallBackDict:" + result + ",product:" + product.id);
                EventResultWithPayItem callback = restoreCallBackDict[product.id];
                if (callback != null)
                {
                    callback(product);
                }
            } 
			// The order id is cleared so the next BuyItemTrigger must create a new one.
			product.orderId = string.Empty;
        }
        else
        {
            // With no product only the failure callback runs, receiving null.
            if (failedCallBack != null)
            {//买了每一个都直接调用，不用getpurchase
                failedCallBack(product);
            }

            Debug.Log("Unity PurchaseResult:" + result + ",product is null!");
        }
        //重置
		currentPurchaseIndex = -1;
		// Clearing the callbacks means a second result for the same purchase finds nothing to
		// call.
		successCallBack = null;
		failedCallBack = null;            
	} 

	#endregion

	/// <summary>
	/// Counts time while a purchase is pending and raises OnBillingTimeOut every 600 seconds of it,
	/// restarting the count each time.
	/// </summary>
	void Update()
	{
		if (currentPurchaseIndex != -1)
		{
			currentBuyTime += Time.deltaTime;
			if (currentBuyTime >= 600f)
			{
				if (OnBillingTimeOut != null)
				{
					OnBillingTimeOut(); //购买超时
				}
				currentBuyTime = 0f;
			}
	   }
	}


	/// <summary>
	/// 获取付费对象
	/// </summary>
	/// <param name="_payType"></param>
	/// <returns></returns>
	public PayItem GetPayItem(PayType _payType)
	{
		// Indexes the list by position, not by the index field, so it relies on the item with
		// index n sitting at position n-1, as in PayApple's list; a PayType of 0 or past the end
		// of the list throws.
		return payInfo.itemList[(int)_payType - 1];
	}

	/// <summary>
	/// Subscribed only while enabled, so server time results are not received while the component
	/// is disabled.
	/// </summary>
	void OnEnable()
	{
		ServerTime.OnGetServerTimeSuccess += HandleOnGetServerTimeSuccess;
	}
	
	void OnDisable()
	{
		ServerTime.OnGetServerTimeSuccess -= HandleOnGetServerTimeSuccess;
	}
	
	/// <summary>
	/// strs[0] is the server time string. If it cannot be parsed, TryParse leaves thisLoginDate as
	/// DateTime.MinValue, whose day is 1, and IsNewDay compares that.
	/// </summary>
	public void HandleOnGetServerTimeSuccess(string[] strs)
	{
		currentDayStr = strs[0];//yyyy/MM/dd hh:mm:ss
		thisLoginDate = default(System.DateTime);
		System.DateTime.TryParse(strs[0], out thisLoginDate);//转换成时间类型		
		Debug.LogError ("HandleOnGetServerTimeSuccess:" + currentDayStr);
		//检测是不是新的一天，是的话，重置状态
		if (IsNewDay())  
		{
			Debug.LogError ("IsNewDay clear adv time");
			// On a new day both daily ad counters are set to 0, which also makes them non-negative
			// for the pre-ad cap checks, and both countdown panels are flagged to refresh.
			LocalInfoLogic.m_pIns.SetInt("Gold1000AdvTime", 0);
			LocalInfoLogic.m_pIns.SetInt("Gem5AdvTime", 0);
			InitPanelLogic.m_pIns.CountDownIng1 = true;
			InitPanelLogic.m_pIns.CountDownIng2 = true;
		}

		// Set on every server time result, new day or not.
		Singleton<DailyLogLogic>.Instance.NeedPopup = true;  
	}	

	/// <summary>
	/// 检测是不是新的一天
	/// </summary>
	public bool IsNewDay()
	{
		// Only the day-of-month number is stored and compared; -1 is read when nothing is stored,
		// so the first check always counts as a new day. A changed day is saved before returning
		// true, so a second call with the same date returns false.
		int day = LocalInfoLogic.m_pIns.GetInt("advloginDays", -1);
		if (thisLoginDate.Day != day)
		{
			LocalInfoLogic.m_pIns.SetInt("advloginDays", thisLoginDate.Day);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 领取激励视频奖励，100_金币；101_钻石
	/// </summary>
	/// <param name="id"></param>
	public void DistributeIncentiveVideoAdv(int id)
	{
		// During the tutorial or a tutorial revive the reward is granted at once without showing
		// an ad.
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive)
		{
			DistributeIncentiveVideoAdvSuccess(id);
			Debug.LogError("--------IsTutorial Enable or Revive");
			return;
		}
		// Remembered so SMSInVideoAdvResult knows which reward to grant when the ad reports back.
		AdvIndex = id;
		switch(id)
		{
		case 1://金币，1000，做成广告
			InVideoAdvForGold1000();
			break;
		case 2://钻石，5，
			InVideoAdvForGem5();
			break;
		// Every id other than 1 and 2 shows an ad with no daily cap.
		default:
			SMSJavaVideoAdvStart();
			break;
		}
	}

	private void SMSJavaVideoAdvStart()
	{
		Singleton<ADStrategy>.Instance.Invoke_ShowIncentiveVideoAdv();
	}

	public void InVideoAdvForGold1000()
	{
		// A missing counter reads as -1 and blocks the ad, so the counter must first be written,
		// as HandleOnGetServerTimeSuccess does on a new day. With the cap of 10, a count of 9
		// still shows an ad and 10 does not.
		int timenow = LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", -1);
		Debug.LogError("InVideoAdvForGold1000 timenow:" + timenow);	
		if (timenow < 0)
			return;
		
		if (timenow >= Gold1000timeMAX)
			return;
		SMSJavaVideoAdvStart();
	}
	public void InVideoAdvForGem5()
	{
		// Same gating as the gold ad, against Gem5AdvTime and Gem5timeMAX.
		int timenow = LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", -1);
		Debug.LogError("InVideoAdvForGem5 timenow:" + timenow);	

		if (timenow < 0)
			return;

		if (timenow >= Gem5timeMAX)
			return;

		SMSJavaVideoAdvStart();
	}


	/// <summary>
	///  Java callback广告观看结果
	/// </summary>
	/// <param name="advresult"></param>
	public void SMSInVideoAdvResult(string advresult)
	{
		// Ad result from the Java side; only a result starting with SUCCESS grants the reward for
		// AdvIndex, anything else is just logged.
		if (advresult == null || advresult == string.Empty)
		{
			Debug.Log("SMSInVideoAdv Result is null.");
			return;
		}
		Debug.LogError("SMSInVideoAdvResult：" + advresult);
		if (advresult.StartsWith("SUCCESS"))
		{
			DistributeIncentiveVideoAdvSuccess(AdvIndex);
		}
	}
	private void IncentiveVideoError()
    {
		Debug.LogError("IncentiveVideoError");
    }

	/// <summary>
	/// Maps a reward id to its grant; ids not listed grant nothing, yet every call, including
	/// those, adds one to AllVideoAdvSuccessTime.
	/// </summary>
	public void DistributeIncentiveVideoAdvSuccess(int id)
	{		
		switch(id)
		{
		case 1://金币，1000，做成广告
			InVideoAdvForGold1000Success();
			break;
		case 2://钻石，5，
			InVideoAdvForGem5Success();
			break;
		case 3:  //免费双倍Dash

			InVideoAdvForIPDashSuccess();
			break;
		
		case 5:  //免费10分钟护盾
			InVideoAdvForIPShieldSuccess();
			break;
		case 6:  //免费加血满
			InVideoAdvForIPHealSuccess();
			break;
		case 4:  //复活
			InVideoAdvForReviveSuccess();
			break;
		case 7:  //每日登录领取奖励双倍奖励
			DailyLogPanel.m_pIns.DoubleTodayAward();
			break;
		case 17:  //每日宝箱双倍奖励
			DailyBoxAdv.instance.GetAwad();
			break;
		case 13:  //开局加血满
			LevelBeginItem.instance_hp.GetAdvAwad();
			break;
		case 15:  //开局双倍积分
			LevelBeginItem.instance_score.GetAdvAwad();
			break;
		case 14:  //开局一袋金币
			LevelBeginItem.instance_coin.GetAdvAwad();
			break;
		case 10:  //幸运星
			// Ids 10 to 12 each give one of item 102, 101 or 100 through ItemClassManager.
			ItemClassManager.m_pIns.GetItem(102,1,false);
			break;
		case 11:  //极光星
			ItemClassManager.m_pIns.GetItem(101,1,false);
			break;
		case 12:  //超能星
			ItemClassManager.m_pIns.GetItem(100,1,false);
			break;
		case 16:
			QuestionPanelLogic.m_pIns.StartAnswer();
			break;
		default:
			break;
		} 

		// Reads the stored total through the getter, adds one and writes it back through the
		// setter.
		AllVideoAdvSuccessTime++;
	}

	private void InVideoAdvForGold1000Success()
	{
		// A missing counter counts as 0 here, unlike the -1 used by the pre-ad check.
		int timenow = LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", 0);
		LocalInfoLogic.m_pIns.SetInt("Gold1000AdvTime", timenow + 1);
		Debug.LogError("InVideoAdvForGold1000Success:" + (timenow + 1));			
		
		//领取奖励，弹出描述
		PopPackageLogic.m_pIns.ShowSuccessInVideoAdv(CURRENCY_TYPE.GOLD, 1000, 1);

		GameRunningData.m_pIns.UpdateGold(1000);
		
		// While views remain, a cooldown end time two minutes from now is stored with
		// DateTime.ToString(), so its format follows the current culture; at the cap the key is
		// set to empty. With the cap of 10, a new count of 9 stores a cooldown and 10 stores
		// empty.
		if (timenow+1 < Gold1000timeMAX)
		{
			System.DateTime thistime = System.DateTime.Now;
			System.DateTime endtime = thistime.AddMinutes(2);
			LocalInfoLogic.m_pIns.SetString("Gold1000_CD_EndTime", endtime.ToString());
		}
		else
		{
			LocalInfoLogic.m_pIns.SetString("Gold1000_CD_EndTime", string.Empty);
		}
		InitPanelLogic.m_pIns.CountDownIng1 = true;
	}
	private void InVideoAdvForGem5Success()
	{
		int timenow = LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", 0);
		LocalInfoLogic.m_pIns.SetInt("Gem5AdvTime", timenow + 1);
		Debug.LogError("InVideoAdvForGem5Success:" + (timenow + 1));			
		
		//领取奖励，弹出描述
		PopPackageLogic.m_pIns.ShowSuccessInVideoAdv(CURRENCY_TYPE.GEM, 5, 1);

		GameRunningData.m_pIns.UpdateGem(5);

		// Same cooldown rule as the gold reward, stored under Gem5_CD_EndTime.
		if (timenow+1 < Gem5timeMAX)
		{
			
			System.DateTime thistime = System.DateTime.Now;
			System.DateTime endtime = thistime.AddMinutes(2);
			LocalInfoLogic.m_pIns.SetString("Gem5_CD_EndTime", endtime.ToString());
		}
		else
		{
			LocalInfoLogic.m_pIns.SetString("Gem5_CD_EndTime", string.Empty);
		}
		InitPanelLogic.m_pIns.CountDownIng2 = true;
	}

	private void InVideoAdvForIPDashSuccess()
	{
		MainPanelLogic.m_pIns.Invoke_BuyIPDash_Adv_Success();
	}

	private void InVideoAdvForIPShieldSuccess()
	{
		MainPanelLogic.m_pIns.Invoke_BuyIPShield_Adv_Success(); 
	}

	private void InVideoAdvForIPHealSuccess()
	{
		MainPanelLogic.m_pIns.Invoke_BuyIPHeal_Adv_Success();
	}
	private void InVideoAdvForReviveSuccess()
	{
		// The revive is handed to PayManager with an empty string.
		PayManager.m_pIns.VideoReviveCallBack(string.Empty);
	}
	/// <summary>
	/// 获得看视频的次数
	/// </summary>
	/// <param name="id"></param>
	public int GetAdvTime(IncentiveVideoAdvId id)
	{
		// Stored view count for the two capped rewards; every other id gives 0.
		int time = 0;
		switch(id)
		{
		case IncentiveVideoAdvId.AdvGold1000:
			time = LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", 0);
			break;
		case IncentiveVideoAdvId.AdvGem5:
			time = LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", 0);
			break;		
		default:
			break;
		}
		return time;
	}

	/// <summary>
	/// 获得看视频次数文字,有多少次观看机会
	/// </summary>
	/// <returns>The advtime and max.</returns>
	/// <param name="id">Identifier.</param>
	public string GetAdvTimeAndMax(IncentiveVideoAdvId id)
	{
		int time = GetAdvTime(id);
		// Text is remaining over maximum with the count clamped to the cap, e.g. 3 views gives "7
		// / 10" and 12 gives "0 / 10"; other ids keep "0/0".
		string advmes = "0/0";
		switch(id)
		{
		case IncentiveVideoAdvId.AdvGold1000:
			if (Gold1000timeMAX < time)
				time = Gold1000timeMAX;
			advmes = Gold1000timeMAX - time + " / " + Gold1000timeMAX;
			break;
		case IncentiveVideoAdvId.AdvGem5:
			if (Gem5timeMAX < time)
				time = Gem5timeMAX;
			advmes = Gem5timeMAX - time + " / " + Gem5timeMAX;
			break;		
		default:
			break;
		}
		return advmes;
	}

	//所有视频总次数
	public int AllVideoAdvSuccessTime
	{
		get
		{
			// The getter always rereads storage, so the field is only a copy of the last value
			// read or written.
			this.allVideoAdvSuccessTime= LocalInfoLogic.m_pIns.GetInt("AllVideoAdvSuccessTime",0);
			return this.allVideoAdvSuccessTime;
		}
		set
		{
			allVideoAdvSuccessTime=value;
			LocalInfoLogic.m_pIns.SetInt("AllVideoAdvSuccessTime",allVideoAdvSuccessTime);
		}
	}

	public void AdEvent(string results)
	{
		// Forwards the ad event string unchanged to PGCollectClient.
		PGCollectClient.Instance.AdEvent (results);
	}
}
