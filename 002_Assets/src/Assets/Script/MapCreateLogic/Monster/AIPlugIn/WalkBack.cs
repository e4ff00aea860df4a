/*
 * AI behaviour that turns a monster to face y = 180 degrees, loops Walk1 or Walk2 chosen at
 * random, and moves it toward -z at 3 units per second with no end condition.
 */
using UnityEngine;

public class AI_WALKBACK : AIBase
{
    private static readonly Vector3 ROADSIDE_ROT_WALKBACK = new Vector3(0, 180, 0);
    private static readonly float walkAnimSpeed = 1f;
    private static readonly float walkSpeed = 3f;
    private static readonly string animWalk = "Walk";
  
    public AI_WALKBACK(GameObject _monster)
        : base(MonsterAIType.WALKBACK, _monster)
    { }

    public override void PlayAnim()
    {
       
        int r = Random.Range(1, 3);
        string animName = animWalk + r;
        Monster.transform.eulerAngles = ROADSIDE_ROT_WALKBACK;
        m_Animation[animName].speed = walkAnimSpeed;
        m_Animation[animName].wrapMode = WrapMode.Loop;
        m_Animation.CrossFade(animName);
       
    }

    public override void DoAction()
    {
        Vector3 pos = Monster.transform.localPosition;
        Vector3 dir = new Vector3(0, 0, -1);

        pos += dir * Time.deltaTime * walkSpeed;
        Monster.transform.localPosition = pos;
    }

}
