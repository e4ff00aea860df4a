/*
 * Holds shared game constants and small lookups used by road, coin, camera and jump code. Layer
 * numbers, start and off-map positions, and coin attraction distances and speeds are public static
 * fields, so any script can read them and also change them at runtime. Two private maps give
 * per-road-shape height offsets, one for the ground and one for coin roots, and are read through
 * CorrectHeight and GetCoinrootHeight. GetSectionShapeType reduces a section type to a shape, and
 * GetSectionCameraHeight then branches on that shape.
 */
using System.Collections.Generic;
using UnityEngine;
//==================================================================
//  filename:it_Common            
//  描述:公共数据
//
//==================================================================

public class Common
{
    /// <summary>
    /// These fields are static but neither readonly nor const, so an assignment anywhere changes
    /// the value for every later reader.
    /// </summary>
    public static Vector3 START_POS = new Vector3(0, 15, -76.5f);   // 游戏內Car初始位置

    /// <summary>
    /// Unity layer indexes run from 0 to 31 and must match the layers configured in the project;
    /// the 0 in DEFAULT_LAYER is Unity's built-in Default layer.
    /// </summary>
    public static int COIN_LAYER = 9;               // 金币layer值

    /// <summary>
    /// 停止加速度值提示
    /// </summary>
    public static float DASH_STOP_TIP = 1f;

    /// <summary>
    /// 停止加速距离
    /// </summary>
    public static float DASH_STOP_DIS_TIP = 50;

    /// <summary>
    /// 路面碰撞layer值
    /// </summary>
    public static int ROAD_BLOCK_COLLIDER = 10;

    /// <summary>
    /// 路面触发器layer
    /// </summary>
    public static int ROAD_TRIGGER = 13;

    /// <summary>
    /// 非路面建筑layer值
    /// </summary>
    public static int OFF_ROAD_BUILDING_COLLIDER = 12;

    public static int DEFAULT_LAYER = 0;

    /// <summary>
    /// A point far below and far to the side of the start position.
    /// </summary>
    public static Vector3 ROLE_DEAD_POS = new Vector3(100000, -1000, 100000);

    public static float COIN_SORB_DIS = 12f;                              // 金币吸附距离

    public static float COIN_SORB_SPEED = 25f;

    public static float CHEST_COIN_SORB_SPEED = 45f;                      // 箱子钱币吸附速度

    #region ROAD_LOW_Y_OFFSET    计算道路地面偏移高度
    /// <summary>
    /// The keys cover the three road shapes, and CorrectHeight passes 0 as the fallback argument
    /// for any other key.
    /// </summary>
    private static readonly IDictionary<RoadShapeType, float> correctHeightMap = new Dictionary<RoadShapeType, float> 
    {
        {RoadShapeType.ROAD_LOW,-0.2f},
        {RoadShapeType.ROAD_WALL,0},
        {RoadShapeType.ROAD_HIGH,0},
    };

    /// <summary>
    /// Uses the kinematics formula v = sqrt(2gh), with gravity given as a positive magnitude. A
    /// height of 2 with gravity 9.8 gives sqrt(39.2), about 6.26. A negative product makes
    /// Mathf.Sqrt return NaN.
    /// </summary>
    public static float CalculateJumpVerticalSpeed(float height, float gravity)
    {
        return Mathf.Sqrt(2f * height * gravity);
    }

    /// <summary>
    /// Only the three *_COMPLETE section types map to distinct shapes, and every other section type
    /// falls back to WALL.
    /// </summary>
    public static SectionShapeType GetSectionShapeType(SectionType type)
    {
        if (type == SectionType.SECTION_NORMAL_COMPLETE)
            return SectionShapeType.WALL;

        if (type == SectionType.SECTION_HIGH_COMPLETE)
            return SectionShapeType.HIGH;

        if (type == SectionType.SECTION_LOW_COMPLETE)
            return SectionShapeType.LOW;

        return SectionShapeType.WALL;
    }

    /// <summary>
    /// 修正高度
    /// </summary>
    /// <param name="_shapeType"></param>
    /// <returns></returns> 
    public static float CorrectHeight(RoadShapeType _shapeType)
    {
        return correctHeightMap.GetValueByKey(_shapeType, 0);
    }
    #endregion

    #region COINROOT_OFFSET      计算道路钱币所在高度
    /// <summary>
    /// Coins sit 0.9 below the road on low roads and 2.5 above it on high roads, while wall roads
    /// get no offset.
    /// </summary>
    private static readonly IDictionary<RoadShapeType, float> coinrootHeightMap = new Dictionary<RoadShapeType, float> 
    {
        {RoadShapeType.ROAD_LOW,-0.9f },
        {RoadShapeType.ROAD_WALL,0},
        {RoadShapeType.ROAD_HIGH,2.5f},
    };

    public static float Coins_Low_Road_Y_Adjust = -0.2f;
    public static float Coins_Normal_Road_Y_Adjust = 0f;
    public static float Coins_High_Road_Y_Adjust = 2.05f;

    public static float GetCoinrootHeight(RoadShapeType _shapeType)
    {
        return coinrootHeightMap.GetValueByKey(_shapeType, 0);
    }
    #endregion

    /// <summary>
    /// Every branch, including the fallback, returns CameraFocus.HeightOnLand, so the result does
    /// not depend on the type.
    /// </summary>
    public static float GetSectionCameraHeight(SectionType type)
    {
        SectionShapeType shapeType = Common.GetSectionShapeType(type);
        if (shapeType == SectionShapeType.WALL)
            return CameraFocus.HeightOnLand;
        else if (shapeType == SectionShapeType.HIGH)
            return CameraFocus.HeightOnLand;
        else if (shapeType == SectionShapeType.LOW)
            return CameraFocus.HeightOnLand;

        return CameraFocus.HeightOnLand;
    }
}
