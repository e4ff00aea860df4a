/*
 * Monster behaviours: AIBase keeps the AI type, the monster object and an animation controller,
 * and subclasses override PlayAnim to pick an animation and DoAction to move the monster. Init has
 * to be called with the controller before PlayAnim, which reads m_Animation.
 */
using System;
using UnityEngine;

public class AIBase
{
    public MonsterAIType AIType;
    public GameObject Monster;
    public bool StartAction = true;
    protected DynamicAnimControl4Monster m_Animation;

    public AIBase(MonsterAIType _aiType, GameObject _monster)
    {
        AIType = _aiType;
        Monster = _monster;
    }

    public virtual void PlayAnim()
    {
    }

    public virtual void DoAction()
    {
    }

    public void Init(DynamicAnimControl4Monster _dynamixAnim)
    {
        m_Animation = _dynamixAnim;
    }
}

public class AI_STAND : AIBase
{
    private static readonly Vector3 ROADSIDE_ROT_STAND = new Vector3(0.0f, 180.0f, 0.0f);
    private static readonly float standAnimSpeed = 1.0f;
    private static readonly string animStand = "Stand";
    public AI_STAND(GameObject _monster) : base(MonsterAIType.STAND, _monster)
    { 

    }

    public override void PlayAnim()
    {
        // Integer Random.Range excludes its maximum, so this is 1 or 2 and the clip is "Stand1" or
        // "Stand2".
        int boat = UnityEngine.Random.Range(1, 3);

        string animName = animStand + boat.ToString();

        Monster.transform.eulerAngles = ROADSIDE_ROT_STAND;
        // A missing clip is logged, and the rotation set above stays in place.
        if (m_Animation[animName] == null)
        {
            Debug.Log("Object Name=============> " + m_Animation.name + "Anim Name is=========> " + animName);
            return;
        }
        m_Animation[animName].speed = standAnimSpeed;
        m_Animation[animName].wrapMode = WrapMode.PingPong;
        m_Animation.CrossFade(animName);
    }

    public override void DoAction()
    {
    }
}

public class AI_WALK : AIBase
{
    private static readonly Vector3 ROADSIDE_ROT_WALK = new Vector3(0.0f, 0.0f, 0.0f);
    private static readonly float walkAnimSpeed = 1.0f;
    private static readonly float walkSpeed = 3.0f;
    private static readonly string animWalk = "Walk";

    public AI_WALK(GameObject _monster)
        : base(MonsterAIType.WALK, _monster)
    {

    }

    public override void PlayAnim()
    {
        // Picks "Walk1" or "Walk2", since Range excludes its integer maximum.
        int boat = UnityEngine.Random.Range(1, 3);

        string animName = animWalk + boat.ToString();

        Monster.transform.eulerAngles = ROADSIDE_ROT_WALK;
        m_Animation[animName].speed = walkAnimSpeed;
        m_Animation[animName].wrapMode = WrapMode.PingPong;
        m_Animation.CrossFade(animName);
    }

    /// <summary>
    /// Moves the monster along +z of its parent space at walkSpeed units per second; at 60 fps that
    /// is 0.05 per frame.
    /// </summary>
    public override void DoAction()
    {
        Vector3 tempPos = Monster.transform.localPosition;

        Vector3 forward = new Vector3(0.0f, 0.0f, 1.0f);
        tempPos += forward * Time.deltaTime * walkSpeed;

        Monster.transform.localPosition = tempPos;
    }
}
