/*
 * Hands out items in random order with no repeats within a pass. Each pass reshuffles the array
 * and walks it to the end, and ShuffleBagManager keeps bags by name.
 */
using System;
public class ShuffleBag<T>
{
	private T[] m_ItemList;
	private int m_Num,m_UseIndex;
    private Random rand;
	//構造函數，初始化物品
	public ShuffleBag(params T[] items)
	{
		// The array is shuffled in place, so an array passed straight to the params argument is
		// reordered for the caller too. An empty bag throws on the first draw.
		m_ItemList = items;
		m_Num = m_ItemList.Length;
		m_UseIndex = 0;
        rand = new Random();
		shuffleItem();
	}

	//抽取Item
	public T GetShuffleItem()
	{
		T item;
		item = m_ItemList[m_UseIndex];
		m_UseIndex++;
		if(m_UseIndex >= m_Num)
		{
			shuffleItem();
			m_UseIndex = 0;
		}
		return item;
	}

	//重新洗牌並從頭開始抽取
	public void ForceShuffle()
	{
		shuffleItem();
		m_UseIndex = 0;
	}

	//洗牌，以交換的方式
	private void shuffleItem()
	{
		for(int i = 0; i < m_Num; ++i)
		{
			// Fisher-Yates: step i swaps a random slot from 0 to m_Num-i-1 into position
			// m_Num-i-1, fixing the array from the back.
			int rIndex = rand.Next(0, m_Num - i);
			T temp = m_ItemList[m_Num - i - 1];
			m_ItemList[m_Num - i - 1] = m_ItemList[rIndex];
			m_ItemList[rIndex] = temp;
		}
	}
};

public class ShuffleBagManager<T>
{
    private System.Collections.Generic.Dictionary<string, ShuffleBag<T>> m_ShuffleBagMap;
	public ShuffleBagManager()
	{
		m_ShuffleBagMap = new System.Collections.Generic.Dictionary<string, ShuffleBag<T>>();
	}
	/* 創建將bag放置到map裡
	* 如果name不存在，創建   存在，返回false
	*/
	public bool CreateShuffleBag(string name, params T[] items)
	{
		if (m_ShuffleBagMap.ContainsKey(name))
			return false;
		ShuffleBag<T> bag = new ShuffleBag<T>(items);
		m_ShuffleBagMap.Add(name, bag);
		return true;
	}

	//根據名字從字典裡查找對應的bag，抽取
	public T GetShuffle(string name)
	{
		if(m_ShuffleBagMap.ContainsKey(name) == false)
			return default(T);
		return m_ShuffleBagMap[name].GetShuffleItem();
	}

	//強制洗牌歸零
	public void ForceShuffle(string name)
	{
		if(m_ShuffleBagMap.ContainsKey(name) == false)
			return ;
		m_ShuffleBagMap[name].ForceShuffle();
	}
}
