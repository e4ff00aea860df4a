/*
 * Supplies the base animation control's key from the monster type of the RoadMonsterTypeBase on
 * the same object.
 */
using UnityEngine;

[RequireComponent (typeof(RoadMonsterTypeBase))]
public class DynamicAnimControl4Monster : DynamicAnimControl
{
    private RoadMonsterTypeBase _curMonster;
    private RoadMonsterTypeBase curMonster
    {
        get
        {
            if (null == _curMonster)
            {
                _curMonster = GetComponent<RoadMonsterTypeBase>();
            }
            return _curMonster;
        }
    }

    private string _curKey;
    protected override string curKey
    {
        get
        {
            // Computed once and cached, so a later change of MonsterType does not change the key.
            if (null == _curKey)
            {
                _curKey = curMonster.MonsterType.ToString();
            }
            return _curKey;
        }
    }
}
