/*
 * Describes a coin row: its id, type, count, and positions spaced 3 units apart along z from 0, so
 * 3 coins sit at z 0, 3 and 6.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinListInfo
{
	public CoinListID m_ID;
	public CoinListType m_Type;
	public int m_Num;

    private static float COIN_INTERVAL = 3;
	public List<Vector3> m_PosList;

	public CoinListInfo(CoinListID id, CoinListType type, int num)
	{
		m_ID = id;
		m_Type = type;
		m_Num = num;

		m_PosList = new List<Vector3>();
		for (int i = 0; i < m_Num; i ++)
		{
            m_PosList.Add(new Vector3(0, 0, i * COIN_INTERVAL));
		}
	}

	/// <summary>
	/// Overwrites heights index by index; _posY must not be longer than the position list.
	/// </summary>
	public void SetPosY (List<float> _posY)
	{
		int i = 0;
		int length = _posY.Count;
		for (; i < length; i++) {
			m_PosList[i] = m_PosList[i].SetY(_posY[i]);
		}
	}
}
