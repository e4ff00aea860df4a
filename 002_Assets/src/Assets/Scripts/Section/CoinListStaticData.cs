/*
 * Holds the static catalogue of coin-row patterns keyed by CoinListID, plus a placement struct
 * that binds a position, rotation and scale to one of those patterns. The catalogue is a lazily
 * created singleton whose constructor registers seven straight rows and seventeen curved rows, and
 * each curved row gets a list of twelve Y values passed to SetPosY. CoinListPosInfo looks up its
 * pattern in its constructor, so creating the first placement also builds the whole catalogue.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A value type: copying it copies the position, rotation and scale, but m_Info is a reference
/// returned by the catalogue, so all copies share one catalogue entry.
/// </summary>
public struct CoinListPosInfo
{
    public Vector3 m_Pos;
    public Vector3 Rot;
    public Vector3 Scale;
    public int m_Type;

    public CoinListInfo m_Info;

    /// 传入ID
    public CoinListPosInfo( CoinListID id, Vector3 pos, Vector3 _rot, Vector3 _scale )
    {
        m_Pos = pos;
        Rot = _rot;
        Scale = _scale;

        m_Type = 1;
        // m_Info is null when the ID has no catalogue entry, because getCoinList returns null
        // rather than throwing.
        m_Info = CoinListStaticData.GetSingleTon().getCoinList( id ); ///< 传入coin id
    }
}

/// 金币队列数据类
public class CoinListStaticData
{//------------------------------------------------------------------单例
    private static CoinListStaticData m_pInstance = null;
    public static CoinListStaticData GetSingleTon()
    {
        // Built on first use, and building it runs the whole registration table in the
        // constructor.
        if ( m_pInstance == null )
        {
            m_pInstance = new CoinListStaticData();
        }
        return m_pInstance;
    }
    private CoinListStaticData() 
    {
        // Every Add below throws on a repeated CoinListID, so each registration needs a distinct
        // ID.
        m_CoinListMap = new Dictionary<CoinListID, CoinListInfo>();

        //////////////////////////////////////////////直线编号1-10////////////////////////////////////////////////

        CoinListInfo coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_01
            ,CoinListType.COINLIST_STRAIGHT
            ,1 );
        // Straight rows carry only an ID, the straight type and a number: 1, 2, 3, 4, 5, 8 and 10
        // for IDs 01 to 07. No Y list is set for them.
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_02
            ,CoinListType.COINLIST_STRAIGHT
            ,2 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_03
            ,CoinListType.COINLIST_STRAIGHT
            ,3 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_04
            ,CoinListType.COINLIST_STRAIGHT
            ,4 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_05
            ,CoinListType.COINLIST_STRAIGHT
            ,5 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // From here the number no longer follows the ID: ID 06 gets 8 and ID 07 gets 10.
        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_06
            ,CoinListType.COINLIST_STRAIGHT
            ,8 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_07
            ,CoinListType.COINLIST_STRAIGHT
            ,10 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        //////////////////////////////////////////////曲线编号11-20////////////////////////////////////////////////
        List<float> curveList = new List<float>();
        curveList.Add( 0.0f );
        curveList.Add( 1.17f );
        curveList.Add( 1.8f );
        curveList.Add( 2.2f );
        curveList.Add( 1.8f );
        curveList.Add( 0.6f );
        curveList.Add( 0.26f );
        curveList.Add( 0.0f );
        curveList.Add( -2.0f );
        curveList.Add( -2.0f );
        curveList.Add( -2.0f );
        curveList.Add( -2.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_11
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // Used for ID 10, which gets a curve here; no straight row uses that ID. It has the same
        // arc shape but starts at -2.0, peaks at 2.0 in the fourth slot and holds -2.0 from the
        // eighth slot on.
        List<float> curveList2 = new List<float>();
        curveList2.Add( -2.0f );
        curveList2.Add( 1.17f );
        curveList2.Add( 1.76f );
        curveList2.Add( 2.0f );
        curveList2.Add( 1.6f );
        curveList2.Add( 0.6f );
        curveList2.Add( 0.26f );
        curveList2.Add( -2.0f );
        curveList2.Add( -2.0f );
        curveList2.Add( -2.0f );
        curveList2.Add( -2.0f );
        curveList2.Add( -2.0f );
        
        // The third argument reads curveList.Count, the first list's length of 12, which equals
        // this list's length. The curves that follow do the same up to ID 25, so a list edited to
        // another length would still be registered with 12.
        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_10
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList2 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // A taller version of the first arc for ID 12: it climbs from 0.0 to 4.1 in the fourth
        // slot, drops back to 0.0 in the eighth and ends with four -2.0 entries.
        List<float> curveList3 = new List<float>();
        curveList3.Add( 0.0f );
        curveList3.Add( 2.0f );
        curveList3.Add( 3.2f );
        curveList3.Add( 4.1f );
        curveList3.Add( 2.3f );
        curveList3.Add( 0.5f );
        curveList3.Add( 0.2f );
        curveList3.Add( 0.0f );
        curveList3.Add( -2.0f );
        curveList3.Add( -2.0f );
        curveList3.Add( -2.0f );
        curveList3.Add( -2.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_12
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList3 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 13 the values go 0.0, 2.0 and 3.5, then -2.0 in the fourth slot, then 2.5, 0.5,
        // 0.2 and 0.0, followed by four -2.0 entries.
        List<float> curveList4 = new List<float>();
        curveList4.Add( 0.0f );
        curveList4.Add( 2.0f );
        curveList4.Add( 3.5f );
        curveList4.Add( -2.0f );
        curveList4.Add( 2.5f );
        curveList4.Add( 0.5f );
        curveList4.Add( 0.2f );
        curveList4.Add( 0.0f );
        curveList4.Add( -2.0f );
        curveList4.Add( -2.0f );
        curveList4.Add( -2.0f );
        curveList4.Add( -2.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_13
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList4 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 14 the values match the first list, except that -1000.0 replaces the 2.2 in the
        // fourth slot and the -2.0 in the last four slots.
        List<float> curveList5 = new List<float>();
        curveList5.Add( 0.0f );
        curveList5.Add( 1.17f );
        curveList5.Add( 1.8f );
        curveList5.Add( -1000.0f );
        curveList5.Add( 1.8f );
        curveList5.Add( 0.6f );
        curveList5.Add( 0.26f );
        curveList5.Add( 0.0f );
        curveList5.Add( -1000.0f );
        curveList5.Add( -1000.0f );
        curveList5.Add( -1000.0f );
        curveList5.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_14
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList5 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 15 the list starts with -1000.0, then forms an arch from 2.5 up to 5.98 in the
        // fifth slot and down to 1.16 in the ninth, and ends with three -1000.0 entries.
        List<float> curveList6 = new List<float>();
        curveList6.Add( -1000.0f ); //1
        curveList6.Add( 2.5f );
        curveList6.Add( 4.34f );
        curveList6.Add( 5.5f ); //4
        curveList6.Add( 5.98f );
        curveList6.Add( 5.79f );
        curveList6.Add( 4.92f ); //7
        curveList6.Add( 3.38f );
        curveList6.Add( 1.16f ); //9
        curveList6.Add( -1000.0f );
        curveList6.Add( -1000.0f );
        curveList6.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_15
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList6 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // Registered as ID 18, this is ID 15's list with its fifth-slot peak replaced by -1000.0.
        List<float> curveList7 = new List<float>();
        curveList7.Add( -1000.0f ); //1
        curveList7.Add( 2.5f );
        curveList7.Add( 4.34f );
        curveList7.Add( 5.5f ); //4
        curveList7.Add( -1000.0f );
        curveList7.Add( 5.79f );
        curveList7.Add( 4.92f ); //7
        curveList7.Add( 3.38f );
        curveList7.Add( 1.16f ); //9
        curveList7.Add( -1000.0f );
        curveList7.Add( -1000.0f );
        curveList7.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_18
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList7 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // A higher arch for ID 16: after -1000.0 it rises from 2.94 to 8.0 in the sixth slot,
        // falls to 2.23 in the tenth and ends with two -1000.0 entries.
        List<float> curveList8 = new List<float>();
        curveList8.Add( -1000.0f ); //1
        curveList8.Add( 2.94f );
        curveList8.Add( 5.22f );
        curveList8.Add( 6.82f ); //4
        curveList8.Add( 7.74f );
        curveList8.Add( 8.0f );
        curveList8.Add( 7.56f ); //7
        curveList8.Add( 6.46f );
        curveList8.Add( 4.69f ); //9
        curveList8.Add( 2.23f );
        curveList8.Add( -1000.0f );
        curveList8.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_16
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList8 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 17 this is ID 16's list with the 8.0 peak in the sixth slot replaced by -1000.0.
        List<float> curveList9 = new List<float>();
        curveList9.Add( -1000.0f ); //1
        curveList9.Add( 2.94f );
        curveList9.Add( 5.22f );
        curveList9.Add( 6.82f ); //4
        curveList9.Add( 7.74f );
        curveList9.Add( -1000.0f );
        curveList9.Add( 7.56f ); //7
        curveList9.Add( 6.46f );
        curveList9.Add( 4.69f ); //9
        curveList9.Add( 2.23f );
        curveList9.Add( -1000.0f );
        curveList9.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_17
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList9 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 19, after a leading -1000.0 the values climb from 1.21 and level off at 4.99 in
        // the ninth slot, with 4.86 in the tenth and two -1000.0 entries after it.
        List<float> curveList10 = new List<float>();
        curveList10.Add( -1000.0f ); //1
        curveList10.Add( 1.21f );
        curveList10.Add( 2.26f );
        curveList10.Add( 3.14f ); //4
        curveList10.Add( 3.85f );
        curveList10.Add( 4.39f );
        curveList10.Add( 4.76f );
        curveList10.Add( 4.96f );
        curveList10.Add( 4.99f );
        curveList10.Add( 4.86f );
        curveList10.Add( -1000.0f );
        curveList10.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_19
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList10 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 20 the values fall from 4.55 to 1.65 over the first five slots, and the remaining
        // seven slots hold -1000.0.
        List<float> curveList11 = new List<float>();
        curveList11.Add( 4.55f ); //1
        curveList11.Add( 4.08f );
        curveList11.Add( 3.44f );
        curveList11.Add( 2.63f ); //4
        curveList11.Add( 1.65f );
        curveList11.Add( -1000.0f );
        curveList11.Add( -1000.0f ); //7
        curveList11.Add( -1000.0f );
        curveList11.Add( -1000.0f ); //9
        curveList11.Add( -1000.0f );
        curveList11.Add( -1000.0f );
        curveList11.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_20
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList11 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 21 this is ID 19's list with the 4.99 in the ninth slot replaced by -1000.0.
        List<float> curveList12 = new List<float>();
        curveList12.Add( -1000.0f ); //1
        curveList12.Add( 1.21f );
        curveList12.Add( 2.26f );
        curveList12.Add( 3.14f ); //4
        curveList12.Add( 3.85f );
        curveList12.Add( 4.39f );
        curveList12.Add( 4.76f );
        curveList12.Add( 4.96f );
        curveList12.Add( -1000.0f );
        curveList12.Add( 4.86f );
        curveList12.Add( -1000.0f );
        curveList12.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_21
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList12 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // Holds the same values as ID 20's list but is registered separately, under ID 22.
        List<float> curveList13 = new List<float>();
        curveList13.Add( 4.55f ); //1
        curveList13.Add( 4.08f );
        curveList13.Add( 3.44f );
        curveList13.Add( 2.63f ); //4
        curveList13.Add( 1.65f );
        curveList13.Add( -1000.0f );
        curveList13.Add( -1000.0f ); //7
        curveList13.Add( -1000.0f );
        curveList13.Add( -1000.0f ); //9
        curveList13.Add( -1000.0f );
        curveList13.Add( -1000.0f );
        curveList13.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_22
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList13 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 23 the list starts with -1000.0, forms an arch from 2.06 up to 5.98 in the sixth
        // slot and down to 1.16 in the eleventh, and has one trailing -1000.0.
        List<float> curveList14 = new List<float>();
        curveList14.Add( -1000.0f ); //1
        curveList14.Add( 2.06f );
        curveList14.Add( 3.68f );
        curveList14.Add( 4.88f ); //4
        curveList14.Add( 5.65f );
        curveList14.Add( 5.98f );
        curveList14.Add( 5.88f ); //7
        curveList14.Add( 5.35f );
        curveList14.Add( 4.39f ); //9
        curveList14.Add( 2.99f );
        curveList14.Add( 1.16f );
        curveList14.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_23
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList14 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 24 this is ID 23's list with the 5.98 peak in the sixth slot replaced by -1000.0.
        List<float> curveList15 = new List<float>();
        curveList15.Add( -1000.0f ); //1
        curveList15.Add( 2.06f );
        curveList15.Add( 3.68f );
        curveList15.Add( 4.88f ); //4
        curveList15.Add( 5.65f );
        curveList15.Add( -1000.0f );
        curveList15.Add( 5.88f ); //7
        curveList15.Add( 5.35f );
        curveList15.Add( 4.39f ); //9
        curveList15.Add( 2.99f );
        curveList15.Add( 1.16f );
        curveList15.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_24
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList15 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 25, only the second and third slots, 2.67 and 2.65, hold values other than
        // -1000.0.
        List<float> curveList16 = new List<float>();
        curveList16.Add( -1000.0f ); //1
        curveList16.Add( 2.67f );
        curveList16.Add( 2.65f );
        curveList16.Add( -1000.0f ); //4
        curveList16.Add( -1000.0f );
        curveList16.Add( -1000.0f );
        curveList16.Add( -1000.0f ); //7
        curveList16.Add( -1000.0f );
        curveList16.Add( -1000.0f ); //9
        curveList16.Add( -1000.0f );
        curveList16.Add( -1000.0f );
        curveList16.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_25
            ,CoinListType.COINLIST_CURVE
            ,curveList.Count );
        coinListInfo.SetPosY( curveList16 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );

        // For ID 26, after -1000.0 the list forms an arch from 0.95 up to 2.0 in the fifth slot
        // and down to 0.32 in the eighth, followed by four -1000.0 entries.
        List<float> curveList17 = new List<float>();
        curveList17.Add( -1000.0f );
        curveList17.Add( 0.95f );
        curveList17.Add( 1.59f );
        curveList17.Add( 1.94f );
        curveList17.Add( 2.0f );
        curveList17.Add( 1.73f );
        curveList17.Add( 1.17f );
        curveList17.Add( 0.32f );
        curveList17.Add( -1000.0f );
        curveList17.Add( -1000.0f );
        curveList17.Add( -1000.0f );
        curveList17.Add( -1000.0f );

        coinListInfo = new CoinListInfo( 
            CoinListID.COINLIST_ID_26
            ,CoinListType.COINLIST_CURVE
            ,curveList17.Count );
        coinListInfo.SetPosY( curveList17 );
        m_CoinListMap.Add( coinListInfo.m_ID, coinListInfo );
    }

    /// <summary>
    /// 获取coin队列
    /// </summary>
    public CoinListInfo getCoinList( CoinListID id )
    {
        // Returns null for any ID not registered in the constructor instead of throwing, and
        // CoinListPosInfo stores that null as it is.
        if ( m_CoinListMap.ContainsKey( id ) )
        {
            return m_CoinListMap[id];
        }
        return null;
    }

    /// <summary>
    /// Filled once in the constructor and not changed afterwards by this class, so every lookup for
    /// an ID returns the same shared CoinListInfo instance.
    /// </summary>
    private Dictionary<CoinListID, CoinListInfo> m_CoinListMap;
}
