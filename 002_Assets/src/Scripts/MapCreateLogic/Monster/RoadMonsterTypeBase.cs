/*
 * Base component for roadside monsters. Init creates the AI behaviour through AILogicManager,
 * hands it the animation control and starts its animation. Update then forwards to CallUpdate,
 * which moves a knocked monster and runs the AI while the monster is alive and the game unpaused.
 * OnTriggerEnter reacts to the player, its weapon, rivals and rival weapons by knocking the
 * monster away or letting a skill convert it, and updates goals and statistics. A knocked monster
 * flies up and forward until it passes y = 30, then is deactivated and marked DEAD.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public abstract class RoadMonsterTypeBase : MonoBehaviour
{
    /// <summary>
    /// The fly-away clip plays in a loop at four times normal speed.
    /// </summary>
    private static readonly float flyAwayAnimSpeed = 4f;
    private static readonly string animFlyAway = "Fly";
    private static readonly float beAttackAwayDistance = 2.8f;
    public RoadSideMonsterType MonsterType;
    public AIBase AIObj;
    /// <summary>
    /// Set while the monster is knocked away; it drives flayAway and blocks further hits.
    /// </summary>
    public bool isFlayAway;
    private static readonly float flyAwaySpeed = 10f;
    private static readonly float rollSpeed = 10f;
    public MonsterState m_monsterState = MonsterState.ALIVE;

    /// <summary>
    /// Maps each monster type to the level goal credited when the player side hits it; a type
    /// missing here throws in OnTriggerEnter.
    /// </summary>
    private static Dictionary<RoadSideMonsterType, LEVEL_GOAL_TYPE> targetNameMap = new Dictionary<RoadSideMonsterType, LEVEL_GOAL_TYPE>()
    {
        { RoadSideMonsterType.HEN,      LEVEL_GOAL_TYPE.ATTACK_HEN },  
        { RoadSideMonsterType.RABBIT,   LEVEL_GOAL_TYPE.ATTACK_RABBIT },
		{ RoadSideMonsterType.SeaHorse, LEVEL_GOAL_TYPE.ATTACK_SEAHORSE },
		{ RoadSideMonsterType.Starfish, LEVEL_GOAL_TYPE.ATTACK_STARFISH },
		{ RoadSideMonsterType.JellyFish, LEVEL_GOAL_TYPE.ATTACK_JELLYFISH },
		{ RoadSideMonsterType.LadyBird, LEVEL_GOAL_TYPE.ATTACK_LADYBIRD },
    };

    protected RoadMonsterTypeBase()
    { 
    }

    void Awake()
    {
        m_monsterState = MonsterState.ALIVE;
		isFlayAway = false;
    }


    /// <summary>
    /// Adds this object to the obstacle list.
    /// </summary>
    protected virtual void OnEnable()
    {
        DeathControl.m_pIns.ObstacleLst.Add(gameObject);
    }

    /// <summary>
    /// Removes this object from the obstacle list.
    /// </summary>
    protected virtual void OnDisable()
    {
        DeathControl.m_pIns.ObstacleLst.Remove(gameObject);
    }
    	
	/// <summary>
	/// Can be called again on a reused monster: it clears the flight flag, builds a fresh AI and
	/// restores ALIVE. The animation control must be set before AIObj.Init and PlayAnim, which play
	/// clips through it.
	/// </summary>
	public virtual void Init (MonsterAIType _monsterAIType)
	{
		if ( AIObj != null )
		{
			AIObj = null;
		}
		isFlayAway = false;

		AIObj = AILogicManager.m_pIns.CreateAIBehaviour ( gameObject,_monsterAIType);
		if(null == this.m_Animation)
		{
			this.m_Animation = this.GetComponent<DynamicAnimControl4Monster>();
		}

		AIObj.Init ( this.m_Animation);
        
        AIObj.PlayAnim();
        m_monsterState = MonsterState.ALIVE;
	}

	void Update ()
	{
		if ( AIObj == null )
		{
			return;
		}

		CallUpdate ();
	}

	public virtual void CallUpdate ()
	{
		// Once DEAD, the monster no longer moves or acts.
		if ( GameUIController.m_pIns.m_PauseGame || m_monsterState != MonsterState.ALIVE )
		{
			return;
		}
        
		if ( isFlayAway )
		{
			flayAway ();
		}

		// beAttack clears StartAction, so the AI's own movement stops during the flight.
		if ( AIObj.StartAction )	
		{
			AIObj.DoAction ();
		}
	}

    #region AI行为

    #region behávior action

    /// <summary>
    /// Plays the looping Fly clip and registers with RoadSideMonsterManager so pausing can freeze
    /// it. It also starts the flight and spawns a hit effect 0.5 units up and 2 ahead, which is
    /// destroyed after 2 seconds.
    /// </summary>
    private void beAttack()
    {
        int r = Random.Range(1, 3);
        m_Animation[animFlyAway].speed = flyAwayAnimSpeed;
        m_Animation[animFlyAway].wrapMode = WrapMode.Loop;
        m_Animation.CrossFade(animFlyAway);

        RoadSideMonsterManager.m_pIns.Add(this);
        isFlayAway = true;
        AIObj.StartAction = false;
        SoundController.m_pIns.PlaySoundByName("Hit", false);
        GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER,
                                            transform.position + new Vector3(0, 0.5f, 2f),
                                            Quaternion.identity, false);
        
        Destroy(obj, 2);
    }
	#endregion

	/// <summary>
	/// Moves along (0, 1, 4) at a speed factor of 10, that is 10 up and 40 forward per second; from
	/// y = 0 it passes 30 after about 3 seconds. It is then disabled, which also drops it from the
	/// obstacle list through OnDisable.
	/// </summary>
	void flayAway ()
	{
        Vector3 pos = transform.localPosition;
        Vector3 dir = new Vector3(0, 1, 4);
        pos += dir * Time.deltaTime * flyAwaySpeed;
        transform.localPosition = pos;

        if (transform.localPosition.y > 30f)
        {
            isFlayAway = false;
			m_monsterState = MonsterState.DEAD;
            gameObject.SetActive(false);
            RoadSideMonsterManager.m_pIns.Remove(this);
        }
    }
    #endregion

	protected  DynamicAnimControl4Monster m_Animation;
    void OnTriggerEnter(Collider other)
    {
        // Handles hits from the player or its weapon.
        if (!isFlayAway && (other.gameObject.CompareTag(CommonStr.Instance.PlayerStr)
            || other.gameObject.CompareTag(CommonStr.Instance.WeaponStr)))
        {
            // A weapon hit while the player has Anim2Fruit hands the monster to that skill instead
            // of knocking it away.
            if (other.gameObject.CompareTag(CommonStr.Instance.WeaponStr)
                && RoleRunLogic.m_pIns.IsContainSkillType(SkillType.Anim2Fruit))
            {
                ((SkillAnim2Fruit)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.Anim2Fruit)).UseAnim2FruitSkill(transform);
            }
            else
            {
                if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ExCoin))
                {
                    ((SkillExCoin)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.ExCoin)).UseExCoinSkill();
                }

                beAttack();
            }

			// The level goal, kill count, rank data and achievements are updated whichever way the
			// hit was handled.
			if( targetNameMap.ContainsKey( this.MonsterType ) )
				LevelStatistic.m_pIns.UpdateCurLevelTarget( targetNameMap[ MonsterType ], 1 );
			else
			{
				throw new System.Exception( this.MonsterType + " NOT IN THE LEVEL COLLECT GOAL TYPE!!!" );
			}
            
			RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill++;

            Singleton<FunnyRankData>.Instance.CollectMonster(MonsterType);

            Singleton<AchieveCollectManager>.Instance.MonitorKillMonster(MonsterType);
            // Counts toward the multiplier only when the player is not dashing.
            if (!RoleControl.m_pIns.m_bDash)
                Singleton<MultipleSystem>.Instance.AttackOne();

            SoundController.m_pIns.PlaySoundByName("FlyingMonster", false);
            SoundController.m_pIns.PlaySoundByName("Hit", false);
		}
		else if ( !isFlayAway && other.gameObject.CompareTag( CommonStr.Instance.RivalStr )  )
		{
			// A rival's body always knocks the monster away, after triggering the rival's ExCoin
			// skill if that is its current skill.
			PKControl pc = (PKControl)other.GetComponent ( typeof (PKControl));
			PKNPCType npcID = pc.CurNPCType;
			if ( pc.CurSkill.CurSkillType.Equals ( SkillType.ExCoin ) )
			{
				((NPCSkillExCoin)pc.CurSkill).UseExCoinSkill ( pc );
			}

			beAttack ();
			
			PKLogic.m_pIns.MultiCompute ( npcID );

            SoundController.m_pIns.PlaySoundByName("FlyingMonster", false);
            SoundController.m_pIns.PlaySoundByName("Hit", false);

		}

		else if (  !isFlayAway && other.gameObject.CompareTag( "RivalWeapon" ) )
		{
			NPCWeapon nw = (NPCWeapon)other.GetComponent ( typeof (NPCWeapon));

			// The weapon's owner is found by its CurNPCType so that NPC's current skill can be
			// checked.
			PKControl pkc = (PKControl)PKLogic.m_pIns.CurNPCMap[ nw.CurNPCType ].NPC4ThisTurn.GetComponent ( typeof (PKControl));

			if (pkc.CurSkill.CurSkillType.Equals ( SkillType.Anim2Fruit ) )
			{
				((NPCSkillAnim2Fruit)pkc.CurSkill).UseAnim2FruitSkill ( transform,pkc);
			}
			else
			{
				beAttack ();
			}
			
			PKLogic.m_pIns.MultiCompute ( nw.CurNPCType );

            SoundController.m_pIns.PlaySoundByName("FlyingMonster", false);
            SoundController.m_pIns.PlaySoundByName("Hit", false);
		}
		else if ( other.gameObject.tag.StartsWith("TriggerEnter"))
		{
			other.transform.localPosition += new Vector3(0,0,50);
		}

    }
}

/// <summary>
/// The empty subclasses only supply distinct component types over the shared base.
/// </summary>
public class RoadMonsterType1 : RoadMonsterTypeBase
{
}

public class RoadMonsterType2 : RoadMonsterTypeBase
{
}

public class RoadMonsterType3 : RoadMonsterTypeBase
{
}

public class RoadMonsterType4 : RoadMonsterTypeBase
{
}

public class RoadMonsterType5 : RoadMonsterTypeBase
{
}

public class RoadMonsterType6 : RoadMonsterTypeBase
{
}

public class RoadMonsterType7 : RoadMonsterTypeBase
{
}

public class RoadMonsterType8 : RoadMonsterTypeBase
{
}
