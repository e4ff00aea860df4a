using Object = System.Object;

public enum ROAD_ROW_TYPE
{
    NONE = 0,
    /// <summary>
    /// Every CoinGroup name shares the value 1, so they cannot be told apart at run time. A switch
    /// may list only one of them, and ToString on 1 may return any of these names.
    /// </summary>
    CoinGroup = 01, //金币组
    CoinGroup_1 = 01,    //金币组
    CoinGroup_2 = 01,    //金币组
    CoinGroup_3 = 01,    //金币组
    CoinGroup_4 = 01,    //金币组
    CoinGroup_5 = 01,    //金币组
    CoinGroup_6 = 01,    //金币组
    CoinGroup_7 = 01,    //金币组
    CoinGroup_8 = 01,    //金币组
    CoinGroup_9 = 01,    //金币组
    CoinGroup_10 = 01,   //金币组
    CoinGroup_11 = 01,   //金币组
    CoinGroup_12 = 01,   //金币组
    CoinGroup_13 = 01,   //金币组
    CoinGroup_14 = 01,   //金币组
    CoinGroup_15 = 01,   //金币组
    CoinGroup_16 = 01,   //金币组
    CoinGroup_17 = 01,   //金币组
    CoinGroup_18 = 01,   //金币组
    CoinGroup_19 = 01,   //金币组
    CoinGroup_20 = 01,   //金币组
    CoinGroup_21 = 01,   //金币组
    CoinGroup_22 = 01,   //金币组
    CoinGroup_23 = 01,   //金币组
    CoinGroup_24 = 01,   //金币组
    CoinGroup_25 = 01,   //金币组
    CoinGroup_26 = 01,   //金币组
    Obstacle = 02,  //障碍物
    Monster = 03,   //怪物
    StudyItem = 04, //学习物品
    Item = 05,      //道具
    Accelerate = 06, //加速器
    Bounce = 07,    //弹射器
    Mud = 08,       //泥地
    Decelerate = 09,//减速
    BlockList = 10, //障碍物阵列
    Ornament=11,    //仅装饰作用，没有障碍，没有道具，没有金币
    MultiRoadSection=12,//多路段物件，只用于表现，跟障碍物差不多
    BendRoadSection =13,//弯路,只用于表现，跟障碍物差不多

}
