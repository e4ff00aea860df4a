using Object = System.Object;
/// <summary>
/// 行类型,每行三个位置哪一个
/// </summary>
public enum ROW_TYPE
{
    /// <summary>
    /// LEFT to RIGHT (0 to 2) index the three slots of a row, and OLD is 3, outside that range.
    /// </summary>
    LEFT = 0,
    MIDDLE = 01,
    RIGHT = 02,
    OLD= 03,//刷新前的旧对象
}
