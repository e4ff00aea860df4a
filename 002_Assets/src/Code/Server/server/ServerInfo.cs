/*
 * Holds the server's control settings parsed from JSON. The ServerInfo constructor reads each
 * known key into a public field, and its flags are true only when the value is 1. It turns each
 * element of the PopStrategy array into a window with start, finish and billing type. A value that
 * int.Parse can't read throws out of the constructor.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public struct PopStrategy
{
    public System.DateTime StartTime;
    public System.DateTime FinishTime;
    public BILLING_TYPE BillingType;

    /// <summary>
    /// Init fills this copy and returns it, so new PopStrategy().Init(...) yields a filled struct
    /// in one expression. Dates go through DateTime.Parse with current-culture rules, and the
    /// billing type is cast from its number.
    /// </summary>
    public PopStrategy Init(string _startTime, string _finishTime, string _billingType)
    {
        StartTime = System.DateTime.Parse(_startTime);
        FinishTime = System.DateTime.Parse(_finishTime);
        BillingType = (BILLING_TYPE)int.Parse(_billingType);
        return this;
    }

    public override string ToString()
    {
        return StartTime + "\t\t" +FinishTime + "\t\t" + BillingType;
    }
}

public class ServerInfo
{
    public ServerInfo(string jsonData)
    {
        JsonData data = JsonMapper.ToObject(jsonData);

        // If ToObject yields null, every field keeps its initializer; for example, enableShare and
        // pgPayChannel stay "0".
        if (data != null)
        {
            versionCode = int.Parse(data["VERSION_CODE"].ToString());
            enableUpdate = data["ENABLE_UPDATE"].ToString();
            downloadURL = data["URL_DOWNLOAD"].ToString();
            enableShare = data["ENABLE_SHARE"].ToString();
            allowEnterLevelWhenFull = int.Parse(data["BOX_CHAPTER"].ToString()) == 1;
            allowPopGift = int.Parse(data["ENABLE_IAP_TIP"].ToString()) == 1;
            allowShowPayInPausePanel = int.Parse(data["PAUSE_SELL_VISIBLE"].ToString()) == 1;
            allowShowActivityCenter = int.Parse(data["ACTIVITY_CENTER"].ToString()) == 1;
            allowFingerGuide = int.Parse(data["ENABLE_FINGERGUIDE"].ToString()) == 1;
            allowComplain = int.Parse(data["ENABLE_COMPLAIN"].ToString()) == 1;
            pgPayChannel = data["PG_PAY_CHANNEL"].ToString();
            enableEntityExchangeShop = int.Parse(data["ENTITY_COLLECT"].ToString()) == 1;
            // PopStrategyLst is created by its field initializer before this body runs, so Add has
            // a list to fill, and entries keep the JSON array's order.
            JsonData PopElement = data["PopStrategy"];
            for (int i = 0; i < PopElement.Count; i++)
            {
                JsonData v = PopElement[i];
                PopStrategyLst.Add(new PopStrategy().Init(v["StartTime"].ToString(), v["FinishTime"].ToString(), v["BillingType"].ToString()));
            }
            allowShowPKLottery = int.Parse(data["ENABLE_PKLOTTERY"].ToString()) == 1;
            // ENABLE_MM is read only when VersionName is not "1.5"; otherwise enableMM stays false
            // and the key is never touched.
            if (Singleton<ProjectDataManager>.Instance.VersionName != "1.5")
            {
                enableMM = int.Parse(data["ENABLE_MM"].ToString()) == 1;
            }
            allowShowFloatGift = int.Parse(data["SUSPENDGIFT"].ToString()) == 1;
            enableBillingView = int.Parse(data["BILLING_VIEW"].ToString()) == 1;
            enableFilmADView = int.Parse(data["FILM_AD"].ToString()) == 1;
            // Stored as a plain number, not as a 1-means-true flag.
            vipFingerPro = int.Parse(data["VIP_FINGER_PRO"].ToString());

            baolichaping = int.Parse(data["ADV_INS"].ToString());

            startGameAdv = int.Parse(data["ADV_START_VIDEO"].ToString());
        }
    }

    public string enableUpdate;

    public int versionCode;
    public string downloadURL;

    public string enableShare = "0";
    public bool allowEnterLevelWhenFull;
    public bool allowPopGift;
    public bool allowShowPayInPausePanel;
    public bool allowShowActivityCenter;
    public bool allowFingerGuide;
    public bool allowComplain;
    public string pgPayChannel = "0";
    public bool enableEntityExchangeShop;

    public IList<PopStrategy> PopStrategyLst = new List<PopStrategy>();

    public bool allowShowPKLottery;

    public bool enableMM;

    public bool allowShowFloatGift;

    public bool enableBillingView;

    public bool enableFilmADView;

    public int vipFingerPro;

    public int baolichaping;

    public int startGameAdv;

}
