/*
 * Monster component that initializes itself with the road-crossing AI type every time it is
 * enabled.
 */
using UnityEngine;

public class CrossHen : RoadMonsterTypeBase
{
    void OnEnable()
    {
        Init(MonsterAIType.CORSSROAD);
    }
}
