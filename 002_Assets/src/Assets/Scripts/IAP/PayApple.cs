/*
 * Supplies the Apple channel's catalogue. InitData is run by the PayBase constructor and fills
 * itemList with 21 PayItems whose index runs from 1 to 21 in list order. Each item carries a store
 * product id, a display name and a cash price, and the channel is named Apple. No purchase methods
 * are overridden, so buying, inventory queries and payment info collection keep PayBase's
 * behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 苹果支付
/// </summary>
public class PayApple : PayBase
{
    /// <summary>
    /// Relies on the base constructor, which calls InitData before this body runs.
    /// </summary>
    public PayApple()
        : base()
    {
    }
	public override void InitData()
	{
        channelName = "Apple";

        List<PayItem> item = new List<PayItem>();
		// The index is what PGIAPManager passes to BuyItemTrigger and reads back from plugin
		// results; keeping it equal to list position plus one is what GetPayItem assumes.
		item.Add(new PayItem(1, "com.SolreMex.TuTuRun.PackageLove", "爱心大礼包", 1));
        item.Add(new PayItem(2, "com.SolreMex.TuTuRun.Revive", "复活", 1));
        item.Add(new PayItem(3, "com.SolreMex.TuTuRun.SuperRevive", "超级复活", 3));
        item.Add(new PayItem(4, "com.SolreMex.TuTuRun.OneToFull", "一键满级", 18));
        item.Add(new PayItem(5, "com.SolreMex.TuTuRun.ImmediatelyToFull", "立即满级", 12));
        item.Add(new PayItem(6, "com.SolreMex.TuTuRun.Gem20", "20宝石", 3));
		item.Add(new PayItem(7, "com.SolreMex.TuTuRun.Gem100", "100宝石", 12));
		item.Add(new PayItem(8, "com.SolreMex.TuTuRun.Gem150", "150宝石", 18));
		item.Add(new PayItem(9, "com.SolreMex.TuTuRun.Gem250", "250宝石", 30));

		item.Add(new PayItem(10, "com.SolreMex.TuTuRun.Package.Spy", "名侦探礼包", 12));
		item.Add(new PayItem(11, "com.SolreMex.TuTuRun.Package.Goddess", "女神大礼包", 18));
		item.Add(new PayItem(12, "com.SolreMex.TuTuRun.Package.Gods", "男神大礼包", 18));
		item.Add(new PayItem(13, "com.SolreMex.TuTuRun.Package.Summer", "盛夏特惠", 3));

		item.Add(new PayItem(14, "com.SolreMex.TuTuRun.VIPGold", "黄金VIP", 8));
		item.Add(new PayItem(15, "com.SolreMex.TuTuRun.VIPPlatinum", "白金VIP", 8));
		item.Add(new PayItem(16, "com.SolreMex.TuTuRun.VIPDiamond", "钻石VIP", 8));

		item.Add(new PayItem(17, "com.SolreMex.TuTuRun.Package.Bili", "电玩小子礼包", 12));
		item.Add(new PayItem(18, "com.SolreMex.TuTuRun.Package.Joker", "王牌小丑礼包", 18));
		item.Add(new PayItem(19, "com.SolreMex.TuTuRun.Package.Mars", "刑天战神礼包", 18));
		item.Add(new PayItem(20, "com.SolreMex.TuTuRun.Package.Magic", "魔法礼服礼包", 18));

		item.Add(new PayItem(21, "com.SolreMex.TuTuRun.Package.Winter", "圣诞特惠", 3));

		base.itemList = item;
		Debug.Log("PayApple Init Data END!");
	}
}
