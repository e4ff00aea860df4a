/*
 * Five difficulty levels numbered 1 to 5, with tutorial at 4, before very hard at 5.
 */
using Object = System.Object;

public enum RoadHardLevel
{
    ROAD_SIMPLE =1,
    ROAD_NORMAL =2,
    ROAD_HARD   =3,
    ROAD_TUTORIAL=4,
    ROAD_VERYHARD=5,
}
