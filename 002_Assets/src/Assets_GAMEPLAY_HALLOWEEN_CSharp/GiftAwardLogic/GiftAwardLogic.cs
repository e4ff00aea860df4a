/*
 * Lays out reward items in a row and sets the exchange or purchase caption. Bind places one
 * GiftAwardItem per award entry evenly between leftTrans and rightTrans. It reuses cached items,
 * which land in cacheLst when disabled, before instantiating new ones under root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftAwardLogic : MonoBehaviour 
{
	[SerializeField]
	private Transform leftTrans;
	[SerializeField]
	private Transform rightTrans;
	
    [SerializeField]
	private GiftAwardItem giftAwardItemPrefab;

    [SerializeField]
	private Transform root;

    /// <summary>
	/// 描述信息
	/// </summary>
    [SerializeField]
	protected UILabel descTxt;

	// 测试用：标题是图片
	protected UISprite titleSprite;

    private IList<GiftAwardItem> cacheLst = new List<GiftAwardItem> ();

	
	public virtual void Bind( IDictionary<ChipType,int> _awardMap )
    {
		// Dividing by Count + 1 leaves a gap at both ends. For example, 3 awards sit at 1/4, 2/4
		// and 3/4 of the span.
		Vector3 intervalV = ( rightTrans.localPosition - leftTrans.localPosition )/(_awardMap.Count+1);
		var index = 0;
		
        foreach( var kv in _awardMap)
        {
            index ++;

            GiftAwardItem item = null;
            if (cacheLst.Count > 0)
            {
                item = cacheLst[0];
                cacheLst.RemoveAt(0);
                item.gameObject.SetActive(true);
            }
            else
            {
                item = Instantiate(giftAwardItemPrefab) as GiftAwardItem;
                item.transform.parent = root;
                item.transform.localScale = Vector3.one;
            }
            item.transform.localPosition = leftTrans.localPosition + intervalV * index;
			item.Init( this, kv );
		}
        // Cached items not reused here stay hidden.
        for (var i = 0; i < cacheLst.Count; i++ )
        {
            cacheLst[i].gameObject.SetActive(false);
        }
    }

	public void Recycle( GiftAwardItem _item )
    {
        // The Contains check keeps an item from entering the cache twice if it is disabled more
        // than once.
        if (!cacheLst.Contains(_item))
        {
            cacheLst.Add(_item);
        }
    }

    /// <summary>
	/// 初始化
    /// 兑换成功！已领取到：
	/// 购买成功！额外获得：
	/// </summary>
	/// <param name="_flag">true:兑换   false：购买       </param>
	public virtual void InitShow( bool _flag)
    {
		if(_flag){
			descTxt.SetText("兑换成功！已领取到：");
		}else{
            descTxt.SetText("购买成功！额外获得：");
		}
	}
}
