/*
 * Serves the lantern gift table to callers, loading it from the CSV/LanternShop resource on first
 * access and answering every query with a linear scan. Lookups by index, by first gift type and by
 * gift map all read the same cached list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 灯笼商店数据表类
/// </summary>
public class LanternShopInfo {

	private IList<LanternShop> _lanternShopInfoLst;

	private LanternShopInfo() {
		
	}

	private IList<LanternShop> lanternShopInfoLst {
		get {
			if (_lanternShopInfoLst == null) {
				_lanternShopInfoLst = CSVTools.LoadAndAnalyse<LanternShop>("CSV/LanternShop");
			}
			return _lanternShopInfoLst;
		}
	}
	
	/// <summary>
	/// Returns a new list on each call, so callers can add or remove entries without changing the
	/// cache. The LanternShop objects in it are still shared with the cache.
	/// </summary>
	public IList<LanternShop> GetLanternShopLst ()
	{
		IList<LanternShop> lst = new List<LanternShop> ();
		for (int i=0; i < lanternShopInfoLst.Count; i++) {
			lst.Add (lanternShopInfoLst [i]);
		}
		return lst;
	}
	
	public IList<LanternShop> GetLanternShopClothLst ()
	{
		IList<LanternShop> lst = new List<LanternShop> ();
		for (int i=0; i < lanternShopInfoLst.Count; i++) {
			if(lanternShopInfoLst[i].IsCloth){
				lst.Add (lanternShopInfoLst [i]);
			}
		}
		return lst;
	}
	
	/// <summary>
	/// The first row whose Index matches wins, and null comes back when no row matches.
	/// </summary>
	public LanternShop GetLanternShopInfo (int _index)
	{
		for (int i=0; i < lanternShopInfoLst.Count; i++) {
			if (lanternShopInfoLst[i].Index == _index) {
				return lanternShopInfoLst [i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Only the first gift slot is compared, and the first match wins. A result of -1 means no row
	/// has that type in its first slot.
	/// </summary>
	public int GetSuitNeedLantern(ChipType _chip){
		for(int i=0;i<lanternShopInfoLst.Count;i++){
			if(lanternShopInfoLst[i].GiftContent1 == _chip){
				return lanternShopInfoLst[i].LanternNum;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Each used slot in a row must hold a distinct type, since Dictionary.Add throws
	/// ArgumentException on a repeated key. For example, slots (A,5), (None,0), (B,2) give {A:5,
	/// B:2}.
	/// </summary>
	public IDictionary<ChipType,int> GetGiftMap(int _index){
		LanternShop lanternShopInfo = GetLanternShopInfo(_index);
		IDictionary<ChipType,int> giftMap = new Dictionary<ChipType, int>();
		if(lanternShopInfo.GiftContent1 != ChipType.None){
			giftMap.Add(lanternShopInfo.GiftContent1,lanternShopInfo.ContentNum1);
		}
		if(lanternShopInfo.GiftContent2 != ChipType.None){
			giftMap.Add(lanternShopInfo.GiftContent2,lanternShopInfo.ContentNum2);
		}
		if(lanternShopInfo.GiftContent3 != ChipType.None){
			giftMap.Add(lanternShopInfo.GiftContent3,lanternShopInfo.ContentNum3);
		}
		return giftMap;
	}
}
