public enum RoadGullyType
{
    /// <summary>
    /// -0100 is decimal -100. The gullies run from -100 to -94, so value + 100 gives the lane
    /// index; for example, RoadGully_3 is -97, which gives 3.
    /// </summary>
    RoadGully_0 = -0100,//最左边安全区,同时代表角色在赛道的索引；随地图消亡
    RoadGully_1 = -0099, //左边第一道赛道（雷区）
    RoadGully_2 = -0098, //左边第二道赛道（空白区）
    RoadGully_3 = -0097, //中间赛道（空白区）
    RoadGully_4 = -0096, //中间赛道（空白区）
    RoadGully_5 = -0095, //右边赛道（空白区）
    RoadGully_6 = -0094, //右边赛道（雷区）
}
