/*
 * Builds a fixed lookup table of scene decoration layouts keyed by SceneObj_ID, where each layout
 * is a set of parallel arrays giving the base types, scales and positions of its parts.
 * SceneObjManager is a lazily created singleton whose constructor fills the table once through
 * init, and callers read entries with GetSceneObj. Every entry registered here has one part with
 * unit scale at the layout origin.
 */
using UnityEngine;
using System.Collections.Generic;

/// 场景装饰物管理类
/// 用途： 存储所有装饰物
public class SceneObj
{
    //-------------------构造函数
    public SceneObj( SceneObj_ID id, int num )
    {
        m_ID = id;
        m_Num = num;

        // All three arrays are sized to num, so index i in m_TypeArray, m_ScaleArray and
        // m_PosArray describes the same part; a negative num makes array creation throw.
        m_TypeArray = new SceneObj_Base_Type[num];
        m_ScaleArray = new Vector3[num];
        m_PosArray = new Vector3[num];
    }
    //-------------------数据
    public SceneObj_ID m_ID;    /// 物品ID
    public int m_Num;           /// 基础类型数量

    public SceneObj_Base_Type[] m_TypeArray;  /// 类型数组
    public Vector3[] m_ScaleArray;      /// 缩放属性
    public Vector3[] m_PosArray;        /// 坐标属性
};

/// <summary>
/// Reached only through GetSingleTon; the private constructor makes sure the map exists before init
/// fills it.
/// </summary>
public class SceneObjManager
{//-------------------------单例
    private static SceneObjManager m_pIns = null;

    private SceneObjManager()
    {
        m_ObjMap = new Dictionary<SceneObj_ID, SceneObj>();
        // init must run after the dictionary is created, since every block in it adds to m_ObjMap.
        init();
    }

    public static SceneObjManager GetSingleTon()
    {
        // Created on the first request, so the table is built the first time any caller asks for
        // the manager and reused after that.
        if( m_pIns == null )
        {
            m_pIns = new SceneObjManager();
        }
        return m_pIns;
    }
    /// 场景末尾物体列表
    public int[] ROAD_END_OBJ = new int[] { 3, 4, 5, 8, 13 };

    /// 制定id装饰物
    public SceneObj GetSceneObj( SceneObj_ID id )
    {
        // Returns null for an ID with no entry instead of throwing, so callers must check the
        // result; only the twelve IDs added in init resolve.
        if( !m_ObjMap.ContainsKey( id ) )
        {
            return null;
        }
        return m_ObjMap[id];
    }
    //-------------------内部函数
    private Dictionary<SceneObj_ID, SceneObj> m_ObjMap;
    /// <summary>
    /// Registers twelve layouts, one per block; Dictionary.Add throws on a repeated ID, so each
    /// block must use a distinct SceneObj_ID. Several IDs share a base type: OBJ_STONE1 serves
    /// TREE_LARGE_1, STONE_LARGE_1 and STONE_LARGE_2, OBJ_STONE2 serves TREE_LARGE_2 and
    /// TORCH_SMALL_1, and OBJ_PIRATEBOAT serves STONE_MIDDLE_1 and CRYSTAL_1.
    /// </summary>
    private void init()
    {
        {//大灯笼1
            // Every block follows the same pattern: a one-part layout whose part 0 gets a base
            // type, scale (1,1,1) and offset (0,0,0), so that part sits exactly at the layout's
            // own position at unscaled size.
            SceneObj obj = new SceneObj( SceneObj_ID.BUILDING_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_TORCH;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            // The key comes from obj.m_ID, so the ID given to the constructor is the one lookups
            // use.
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//陨石
            SceneObj obj = new SceneObj( SceneObj_ID.BUILDING_2, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_BIRD;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//石头
            SceneObj obj = new SceneObj( SceneObj_ID.TREE_LARGE_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_STONE1;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//钢琴
            SceneObj obj = new SceneObj( SceneObj_ID.TREE_LARGE_2, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_STONE2;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//树
            SceneObj obj = new SceneObj( SceneObj_ID.TREE_LARGE_3, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_TREE;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//金币
            SceneObj obj = new SceneObj( SceneObj_ID.STONE_SMALL_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_CRYSTAL;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//码头木船
            SceneObj obj = new SceneObj( SceneObj_ID.STONE_MIDDLE_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_PIRATEBOAT;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//数字空缺
            SceneObj obj = new SceneObj( SceneObj_ID.STONE_LARGE_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_STONE1;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//音符空缺
            SceneObj obj = new SceneObj( SceneObj_ID.STONE_LARGE_2, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_STONE1;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//小灯笼
            SceneObj obj = new SceneObj( SceneObj_ID.TORCH_SMALL_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_STONE2;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//骑鹅的兔子
            SceneObj obj = new SceneObj( SceneObj_ID.BIRD_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_CARROUSEL;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
        {//水晶
            SceneObj obj = new SceneObj( SceneObj_ID.CRYSTAL_1, 1 );
            obj.m_TypeArray[0] = SceneObj_Base_Type.OBJ_PIRATEBOAT;
            obj.m_ScaleArray[0] = new Vector3( 1.0f, 1.0f, 1.0f );
            obj.m_PosArray[0] = new Vector3( 0.0f, 0.0f, 0.0f );
            m_ObjMap.Add( obj.m_ID, obj );
        }
    }
};
