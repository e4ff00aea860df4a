/*
 * AI behaviour that walks a monster back and forth across the road along local x at 3 units per
 * second, facing its heading and looping a walk animation.
 */
using UnityEngine;

/// <summary>
/// 横穿马路.
/// </summary>
public class AI_CORSSROAD : AIBase
{
    private static readonly Vector3 ROADSIDE_ROT_CROSS = new Vector3(0, 90, 0);
    private static readonly float crossRoadAnimSpeed = 1f;
    private static readonly string animCorss = "Walk";
    private static readonly float crossRoadSpeed = 3f;
    private float rightOfRoad = 2.3f;
    private bool leftToRight = true;

    public AI_CORSSROAD(GameObject _monster)
        : base(MonsterAIType.CORSSROAD, _monster)
    { }


    public override void PlayAnim()
    {
       // Integer Random.Range excludes 3, so the clip is Walk1 or Walk2.
       int r = Random.Range(1, 3);
       string animName = animCorss + r;

       m_Animation[animName].speed = crossRoadAnimSpeed;
       m_Animation[animName].wrapMode = WrapMode.Loop;
       m_Animation.CrossFade(animName); 
    }
        
    public override void DoAction()
    {
        Vector3 pos = Monster.transform.localPosition;
        Vector3 dir;

        // Moving toward +x faces y = 90 degrees; moving toward -x faces -90.
        if (leftToRight)
        {
            Monster.transform.eulerAngles = ROADSIDE_ROT_CROSS;
            dir = new Vector3(1, 0, 0);
        }
        else
        {
            dir = new Vector3(-1, 0, 0);
            Monster.transform.eulerAngles = -ROADSIDE_ROT_CROSS;
        }

        pos += dir * Time.deltaTime * crossRoadSpeed;
        Monster.transform.localPosition = pos;

        // Direction flips only after the monster passes ±2.3, so it can overshoot by one frame's
        // step.
        if (Monster.transform.localPosition.x > rightOfRoad)
        { 
            leftToRight = false;
        }
        else if (Monster.transform.localPosition.x < -rightOfRoad)
        { 
            leftToRight = true;
        }
    }

}
