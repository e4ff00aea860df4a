using Object = System.Object;

public enum RoadCurveType
{
    /// <summary>
    /// None is 0, so it is also the default of an unset field.
    /// </summary>
    None =0,        //无弯曲
    Normal =  1,//普通弯曲
}
