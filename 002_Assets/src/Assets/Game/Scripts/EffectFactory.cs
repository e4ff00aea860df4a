/*
 * Creates effect objects by EFFECT_TYPE from a single instance that survives scene loads. Types
 * with an entry in the map built at Awake come from inspector prefabs: a recycled inactive object
 * of the same name is reused if one exists, otherwise the prefab is cloned. Pool requests and
 * unmapped types are borrowed from PoolManager under a path built from the enum name and set up
 * through FxBase. RecycleEffectObj deactivates an object after a delay and files it by name for
 * the next CreateEffect; objects named CoinEffect are capped at five outstanding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;


public class EffectFactory : MonoBehaviour {

	/// <summary>
	/// Cap on CoinEffect objects handed out; CreateEffect raises CoinEffectNumber and only
	/// recycleEffect lowers it, so a coin effect destroyed without recycling keeps its slot.
	/// </summary>
	private static int maxCoinEffectNum = 5;
	private int CoinEffectNumber;

    /// <summary>
    /// Inactive recycled objects keyed by prefab name without the clone suffix; lists may hold
    /// entries Unity has since destroyed.
    /// </summary>
    private IDictionary<string, IList<GameObject>> effectMap = new Dictionary<string, IList<GameObject>>();

	/// <summary>
	/// Set in Awake; null until this component has awoken.
	/// </summary>
	public static EffectFactory m_pInstance;
	public GameObject EffectPick;
	public GameObject EffectHIT;
	public GameObject EffectRevive;
	public GameObject EffectDeathHurt;
	public GameObject EffectDeathDie;

	public GameObject EffectMagicianFire;
	public GameObject EffectMagicianIce;
	public GameObject EffectMagicianHoly;

	public GameObject EffectDoorBroken;
	public GameObject EffectGetCoin;

	public GameObject EffectHitMonster;
	public GameObject EffectHitObstacle;
	public GameObject EffectHitBoss;
	public GameObject EffectShield;

	public GameObject EffectHealHP;
	public GameObject EffectJumpShoe;
    public GameObject EffectJumpShoeAlways;
	public GameObject EffectGetItem;
	public GameObject EffectGetFruit;
	public GameObject EffectHitCar;
	public GameObject EffectPaperPlaneTakeOff;
	public GameObject EffectPaperPlaneInAir;
	public GameObject EffectPaperPlaneLand;
	public GameObject EffectSettle;
	public GameObject EffectSettleSmall;
	public GameObject MysteriousBox;
	public GameObject RoleLevelUp;
	public GameObject RoleLevelUp2;
	public GameObject Lottory;
	public GameObject Daily;
	public GameObject BossDie;
	public GameObject DropDieReward;
	public GameObject DropNormalReward;
	public GameObject SkillDodge;
	public GameObject SkillHurt;
	public GameObject BombExplode;
	public GameObject BombBeHit;
	public GameObject IntoDoor;
	public GameObject PowerUp;
	public GameObject EffectQinZi;
    public GameObject PKDash;
    public GameObject PKHP;
	public GameObject EffectMagic;
	public GameObject LightBefore;
	public GameObject LightAfter;
	public GameObject LightOnHead;
    public GameObject MudFinish;
	public GameObject JuRen;
    public GameObject BossCoin;
    public GameObject LevelUp3;
    public GameObject SkillRevive;

    public GameObject DiamondBoxEffect;
	public GameObject GoldBoxEffect;
	public GameObject SilverBoxEffect;
	public GameObject BoxAwardGet;
    public GameObject LevelFinishStar;
    public GameObject BoxAwardGet_Big;

    public GameObject LevelBigButton;
    public GameObject LevelLittleButton;
    public GameObject LevelButtonStar;
	public GameObject LevelModelShow;
	public GameObject BossCarHit;
	public GameObject TwoJump;
	public GameObject OpenBox_Card;
	public GameObject OpenBox_Cloth;
	public GameObject LevelThreeStar;

	public GameObject LevelFinish;

	/// <summary>
	/// Built in Awake from the inspector fields, so a field left unset maps its type to null.
	/// </summary>
	private Dictionary<EFFECT_TYPE, GameObject> EffectTypeObjMap;

	void Awake()
	{
		m_pInstance = this;
		// Keeps the instance and its recycled objects across scene loads; another copy awaking in
		// a later scene would replace m_pInstance.
		DontDestroyOnLoad (gameObject);
		initEffectTypeObjMap ();
	}

    // 生成effect实体
	public GameObject CreateEffect(EFFECT_TYPE EffectType,bool pool = false)
	{
		// Only this overload reports to the profiler; callers of the positional overload are not
		// counted.
		if (ProfilerEffectTest.Instance != null)
		{
			ProfilerEffectTest.Instance.AddCount(EffectType);
		}
		// Places the effect at the world origin with identity rotation.
		return CreateEffect(EffectType,Vector3.zero,Quaternion.identity,pool);
	}

	private void initEffectTypeObjMap(){
		// Types missing here, such as those in Preload, fall through to the PoolManager path in
		// CreateEffect.
		EffectTypeObjMap = new Dictionary<EFFECT_TYPE, GameObject> {
			{EFFECT_TYPE.EFFECT_PICK, EffectPick},
			{EFFECT_TYPE.EFFECT_HIT, EffectHIT},
			{EFFECT_TYPE.EFFECT_REVIVE, EffectRevive},
			{EFFECT_TYPE.EFFECT_DEATH_HURT, EffectDeathHurt},
			{EFFECT_TYPE.EFFECT_DEATH_DIE, EffectDeathDie},

			{EFFECT_TYPE.EFFECT_MAGICIAN_FIRE, EffectMagicianFire},
			{EFFECT_TYPE.EFFECT_MAGICIAN_ICE, EffectMagicianIce},
			{EFFECT_TYPE.EFFECT_MAGICIAN_HOLY, EffectMagicianHoly},

			{EFFECT_TYPE.EFFECT_DOOR_BROKEN, EffectDoorBroken},
			{EFFECT_TYPE.EFFECT_GET_COIN, EffectGetCoin},

			{EFFECT_TYPE.EFFECT_HIT_MONSTER, EffectHitMonster},
			{EFFECT_TYPE.EFFECT_HIT_OBSTACLE, EffectHitObstacle},
			{EFFECT_TYPE.EFFECT_HIT_BOSS, EffectHitBoss},
			{EFFECT_TYPE.EFFECT_SHIELD, EffectShield},

			{EFFECT_TYPE.EFFECT_HEALHP, EffectHealHP},
			{EFFECT_TYPE.EFFECT_JUMPSHOE, EffectJumpShoe},
            {EFFECT_TYPE.EFFECT_JUMPSHOE_ALWAYS, EffectJumpShoeAlways},
			{EFFECT_TYPE.EFFECT_GET_ITEM, EffectGetItem},
			{EFFECT_TYPE.EFFECT_GET_FRUIT, EffectGetFruit},
			{EFFECT_TYPE.EFFECT_HIT_CAR, EffectHitCar},
			{EFFECT_TYPE.EFFECT_PAPERPLANE_TAKEOFF, EffectPaperPlaneTakeOff},
			{EFFECT_TYPE.EFFECT_PAPERPLANE_INAIR, EffectPaperPlaneInAir},
			{EFFECT_TYPE.EFFECT_PAPERPLANE_LAND, EffectPaperPlaneLand},
			{EFFECT_TYPE.EFFECT_SETTLE, EffectSettle},
			{EFFECT_TYPE.EFFECT_SETTLE_SMALL,EffectSettleSmall},

			{EFFECT_TYPE.EFFECT_MYSTERIOUSBOX, MysteriousBox},
			{EFFECT_TYPE.EFFECT_ROLELEVELUP, RoleLevelUp},
			{EFFECT_TYPE.EFFECT_ROLELEVELUP2, RoleLevelUp2},
			{EFFECT_TYPE.EFFECT_LOTTORY, Lottory},
			{EFFECT_TYPE.EFFECT_DAILY, Daily},
			{EFFECT_TYPE.EFFECT_BOSS_DIE, BossDie},
			{EFFECT_TYPE.EFFECT_BOSS_DROPDIEREWARD, DropDieReward},
			{EFFECT_TYPE.EFFECT_BOSS_DROPNORMALREWARD,DropNormalReward},
			{EFFECT_TYPE.EFFECT_BOSS_SKILLDODGE, SkillDodge},
			{EFFECT_TYPE.EFFECT_BOSS_SKILLHURT, SkillHurt},
			{EFFECT_TYPE.EFFECT_BOMB_EXPLODE, BombExplode},
			{EFFECT_TYPE.EFFECT_BOMB_BEHIT, BombBeHit },
			{EFFECT_TYPE.EFFECT_INTO_DOOR, IntoDoor },
			{EFFECT_TYPE.EFFECT_POWERUP, PowerUp },
			{EFFECT_TYPE.EFFECT_QINZI, EffectQinZi },
            {EFFECT_TYPE.EFFECT_PKDASH, PKDash },
            {EFFECT_TYPE.EFFECT_PKHP, PKHP },
			{EFFECT_TYPE.EFFECT_MAGIC, EffectMagic},

			{EFFECT_TYPE.EFFECT_LIGHTBEFORE, LightBefore},
			{EFFECT_TYPE.EFFECT_LIGHTAFTER, LightAfter},
			{EFFECT_TYPE.EFFECT_LIGHTONHEAD, LightOnHead},
			{EFFECT_TYPE.EFFECT_MUDFINISH,MudFinish},
			{EFFECT_TYPE.EFFECT_JUREN,JuRen},
			{EFFECT_TYPE.EFFECT_BOSSCOIN,BossCoin},
			{EFFECT_TYPE.EFFECT_LEVELUP3,LevelUp3},
			{EFFECT_TYPE.EFFECT_SKILLREVIVE, SkillRevive},

            {EFFECT_TYPE.EFFECT_DIAMONDBOX, DiamondBoxEffect},
            {EFFECT_TYPE.EFFECT_GOLDBOX, GoldBoxEffect},
            {EFFECT_TYPE.EFFECT_SILVERBOX, SilverBoxEffect},
            {EFFECT_TYPE.EFFECT_BOXAWARDGET, BoxAwardGet},
            {EFFECT_TYPE.EFFECT_LEVELFINISHSTAR, LevelFinishStar},
            {EFFECT_TYPE.EFFECT_BOXAWARDGETBIG, BoxAwardGet_Big},

			{EFFECT_TYPE.EFFECT_LEVELBIGBUTTON,LevelBigButton},
			{EFFECT_TYPE.EFFECT_LEVELLITTLEBUTTON,LevelLittleButton},
			{EFFECT_TYPE.EFFECT_LEVELBUTTONSTAR,LevelButtonStar},
            {EFFECT_TYPE.EFFECT_LEVELMODELSHOW, LevelModelShow},
			{EFFECT_TYPE.BOSSCARHIT, BossCarHit},
			{EFFECT_TYPE.TWOJUMP, TwoJump},
			{EFFECT_TYPE.OPENBOX_CARD, OpenBox_Card},
			{EFFECT_TYPE.OPENBOX_CLOTH, OpenBox_Cloth},
			{EFFECT_TYPE.LEVELTHREESTAR, LevelThreeStar},

			{EFFECT_TYPE.LEVELFINISH, LevelFinish}
		};
	}
		
	// 生成effect实体
	public GameObject CreateEffect(EFFECT_TYPE EffectType, Vector3 position, Quaternion rotation,bool pool = false)
	{
	    // Mapped types use the prefab path; everything else goes to PoolManager at the end.
	    if (EffectTypeObjMap.ContainsKey(EffectType))
	    {
	        string name = string.Empty;
	        // The prefab's name becomes the key shared with recycleEffect; a null prefab leaves it
	        // empty.
	        if (EffectTypeObjMap[EffectType] != null)
	            name = EffectTypeObjMap[EffectType].name;

	        if (name.Equals("CoinEffect"))
	        {
	            // With five coin effects out, the sixth request returns null, so callers must
	            // allow for a null result until one is recycled.
	            if (CoinEffectNumber >= maxCoinEffectNum)
	            {
	                return null;
	            }
	            CoinEffectNumber++;
	        }

            GameObject effectObj;
	        // Pooled requests bypass effectMap and use the same path and FxBase setup as unmapped
	        // types.
	        if (pool)
	        {
	            // The path is Prefabs/Fx/FxOld/ plus the enum name, so EFFECT_PICK gives
	            // Prefabs/Fx/FxOld/EFFECT_PICK; the pose is applied as local values.
	            effectObj = PoolManager.Instance.BorrowResource("Prefabs/Fx/FxOld/" + EffectType.ToString(), true);
	            effectObj.transform.localPosition = position;
	            effectObj.transform.localRotation = rotation;

	            FxBase fx = effectObj.GetComponent<FxBase>();
	            fx.Init(null, "Prefabs/Fx/FxOld/" + EffectType.ToString());

	            return effectObj;
            }


	        if (effectMap.ContainsKey(name))
	        {
	            // Drops leading entries that Unity reports as destroyed, since a recycled object
	            // may be destroyed while waiting in the list.
	            while (effectMap[name].Count > 0 && effectMap[name][0] == null)
	                effectMap[name].RemoveAt(0);
	            if (effectMap[name].Count > 0)
	            {
	                 // Reuses the oldest recycled object, reactivating it and applying the
	                 // requested pose as local values.
	                 effectObj = effectMap[name][0];
	                effectMap[name].RemoveAt(0);
	                effectObj.SetActive(true);
	                effectObj.transform.localPosition = position;
	                effectObj.transform.localRotation = rotation;
                }
	            else
	            {
	                 // Instantiate names the clone with a (Clone) suffix, which recycleEffect
	                 // strips to find this same key.
	                 effectObj = (GameObject) Instantiate(EffectTypeObjMap[EffectType], position, rotation);
                }
               
                
	        }
	        else
	        {
	             effectObj = (GameObject) Instantiate(EffectTypeObjMap[EffectType], position, rotation);
            }
	            

	        return effectObj;
        }
	    // Unmapped types are always borrowed from PoolManager, whatever the pool flag says.
	    GameObject effectObj1 = PoolManager.Instance.BorrowResource("Prefabs/Fx/FxOld/" + EffectType.ToString(), true);
	    effectObj1.transform.localPosition = position;
	    effectObj1.transform.localRotation = rotation;

	    FxBase fx1 = effectObj1.GetComponent<FxBase>();
	    fx1.Init(null, "Prefabs/Fx/FxOld/" + EffectType.ToString());
        return effectObj1;

    }

    public void RecycleEffectObj(GameObject _effectObj, float _delayTime = 0)
    {
        // Hands recycling to InvokeManager after _delayTime; the object may be destroyed by then,
        // hence the null check in recycleEffect.
        Singleton<InvokeManager>.Instance.Invoke(_delayTime, () =>
        recycleEffect(_effectObj));
    }

    private void recycleEffect(GameObject _effectObj)
    {
        if (_effectObj != null)
        {
            // Text before the first '(' is the key: CoinEffect(Clone) becomes CoinEffect, matching
            // the prefab name used in CreateEffect.
            string name = _effectObj.name.Split('(')[0];
            if (name == "CoinEffect")
            {
                // Frees a coin slot taken in CreateEffect.
                CoinEffectNumber--;
            }

            if (effectMap.ContainsKey(name))
            {
                effectMap[name].Add(_effectObj);
            }
            else
            {
                // The first recycle of a name creates its list.
                IList<GameObject> list = new List<GameObject>();
                list.Add(_effectObj);
                effectMap.Add(name, list);
            }

            // Deactivated after filing so the next CreateEffect for this name can reactivate it.
            _effectObj.SetActive(false);
        }
        
    }

    public void Preload()
    {
        // None of these types is in EffectTypeObjMap, so CreateEffect serves them from PoolManager
        // using the same paths built here.
        List<EFFECT_TYPE> list = new List<EFFECT_TYPE>();
        list.Add(EFFECT_TYPE.EFFECT_BLOOD);
        list.Add(EFFECT_TYPE.EFFECT_BOSS_BEATTACK);
        list.Add(EFFECT_TYPE.EFFECT_CASHENERGUO);
        list.Add(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
        list.Add(EFFECT_TYPE.EFFECT_MULTIPLE1);
        list.Add(EFFECT_TYPE.EFFECT_MULTIPLE2);
        list.Add(EFFECT_TYPE.EFFECT_MULTIPLE3);

        string path = string.Empty;
        foreach (EFFECT_TYPE type in list)
        {
            path = "Prefabs/Fx/FxOld/" + type.ToString();
            // Passes each path to PoolManager.InitResource ahead of first use.
            PoolManager.Instance.InitResource(path);
        }
    }





}
