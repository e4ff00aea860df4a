using UnityEngine;
/// <summary>
/// Values are explicit from 0 to 3, so an unset field reads as LEFT_ONLY.
/// </summary>
public enum CURVE_TYPE
{
    /* DA 구간 (가장 왼쪽)*/
    LEFT_ONLY = 0,
    /* BA 구간 (가운데) */
    MIDDLE_ONLY = 1,
    /* BE 구간 (가장 오른쪽) */
    RIGHT_ONLY = 2,
    /* DE 구간 (곡선 위 구간) */
    ALL = 3,
};
