/*
 * A pickup on the run track. Each unpaused frame it measures its distance to the player and,
 * depending on the game mode, to a chest monster or a PK NPC. Whichever is closer takes it once
 * inside useDis plus that collector's radius. A player pickup goes through roleGetThisStudyItem,
 * which may pause for a one-time tutorial dialog before callBack runs Use. A rival pickup runs
 * Use4Rival or the chest monster's buff and collection calls directly. After every pickup
 * RootTrans is moved to InitPos and deactivated, and OnEnable/OnDisable keep RootTrans in
 * DeathControl's obstacle list while it is enabled.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

//StudyItem:学习道具和零食
public class StudyItem : MonoBehaviour {

    //目标名字键值对
    public static IDictionary<StudyItemType, LEVEL_GOAL_TYPE> targetNameMap = new Dictionary<StudyItemType, LEVEL_GOAL_TYPE>()
    {
        { StudyItemType.ONE,LEVEL_GOAL_TYPE.COLLECT_ONE},
        { StudyItemType.TWO,LEVEL_GOAL_TYPE.COLLECT_TWO},
        { StudyItemType.THREE,LEVEL_GOAL_TYPE.COLLECT_THREE},
        { StudyItemType.FOUR,LEVEL_GOAL_TYPE.COLLECT_FOUR},
        { StudyItemType.FIVE,LEVEL_GOAL_TYPE.COLLECT_FIVE},
        { StudyItemType.SIX,LEVEL_GOAL_TYPE.COLLECT_SIX },
        { StudyItemType.SEVEN ,LEVEL_GOAL_TYPE.COLLECT_SEVEN},
        { StudyItemType.EIGHT, LEVEL_GOAL_TYPE.COLLECT_EIGHT},
        { StudyItemType.NINE, LEVEL_GOAL_TYPE.COLLECT_NINE},
        { StudyItemType.TEN,LEVEL_GOAL_TYPE.COLLECT_TEN},
        { StudyItemType.Veget,LEVEL_GOAL_TYPE.COLLECT_VEGET},
        { StudyItemType.Meat,LEVEL_GOAL_TYPE.COLLECT_MEAT },
        { StudyItemType.Egg ,LEVEL_GOAL_TYPE.COLLECT_EGG},
        { StudyItemType.Milk, LEVEL_GOAL_TYPE.COLLECT_MILK},
        { StudyItemType.Chicken, LEVEL_GOAL_TYPE.COLLECT_CHICKEN},
        { StudyItemType.Fruit,LEVEL_GOAL_TYPE.COLLECT_FRUIT},
        { StudyItemType.Fish,LEVEL_GOAL_TYPE.COLLECT_FISH },
        { StudyItemType.Lobster ,LEVEL_GOAL_TYPE.COLLECT_LOBSTER},
        { StudyItemType.Turkey, LEVEL_GOAL_TYPE.COLLECT_TURKEY},
        { StudyItemType.Beef, LEVEL_GOAL_TYPE.COLLECT_BEEF},
        { StudyItemType.YellowStar,LEVEL_GOAL_TYPE.COLLECT_YELLOWSTAR},
        { StudyItemType.RainbowStar,LEVEL_GOAL_TYPE.COLLECT_RAINBOWSTAR },
        { StudyItemType.LANTERN ,LEVEL_GOAL_TYPE.COLLECT_LANTERN},


    };

    /// <summary>
    /// Raised at the end of roleGetThisStudyItem with this item's type, only for player pickups;
    /// rival and chest pickups do not raise it.
    /// </summary>
    public static event Action<StudyItemType> OnStudyItemEvent;

    public StudyItemType SIType;

    /// <summary>
    /// Amount credited to the chest monster's collection when it takes this item; the player and PK
    /// rival paths record a fixed 1 instead. Changed through SetItemValue.
    /// </summary>
    [SerializeField]
    protected int eachItemValue = 1;

    /// <summary>
    /// Only the clip at index 1 is ever played, on a random roll in Use and Use4Rival, and only
    /// when the list holds at least two clips.
    /// </summary>
    public List<AudioClip> AudioLst;
    /// <summary>
    /// Selects both the pickup sound (prop vs fruit) and the effect spawned on use.
    /// </summary>
    public EFFECT_TYPE EffectType;
    /// <summary>
    /// Object that is moved and deactivated on pickup and kept in DeathControl's obstacle list
    /// while this component is enabled; the distance checks measure from centerRoot instead.
    /// </summary>
    public Transform RootTrans;

    /// <summary>
    /// Position RootTrans is moved to just before it is deactivated after any pickup.
    /// </summary>
    public readonly Vector3 InitPos = new Vector3(1000, 1000, 1000);

    [SerializeField]
    private Transform centerRoot;
    /// <summary>
    /// Reach added to the collector's radius: with the default 0.8 and a radius r, a collector at
    /// distance d takes the item when d &lt; 0.8 + r.
    /// </summary>
    [SerializeField]
    private float useDis = 0.8f;

    //巫毒假包提示
    protected static int fruitEatTutorialState = -1;
    /// <summary>
    /// Both tutorial fields use -1 to mean not yet read, so their properties go to local storage
    /// only while the cached value is -1.
    /// </summary>
    protected static int numberEatTutorialState = -1;

    /// <summary>
    /// Reads the "EatFruit" key (default 0) on first access and writes back only when the value
    /// actually changes; roleGetThisStudyItem shows the fruit dialog while this is not 1.
    /// </summary>
    public static int FruitEatTutorialState
    {
        get
        {
            if (fruitEatTutorialState == -1)
            {
                fruitEatTutorialState = LocalInfoLogic.m_pIns.GetInt("EatFruit", 0);
            }
            return fruitEatTutorialState;
        }
        set
        {
            if (fruitEatTutorialState != value)
            {
                fruitEatTutorialState = value;
                LocalInfoLogic.m_pIns.SetInt("EatFruit", fruitEatTutorialState);
            }
        }
    }

    /// <summary>
    /// Same lazy read and change-only write as FruitEatTutorialState, on the "EatNumber" key,
    /// gating the number-item dialog.
    /// </summary>
    public static int NumberEatTutorialState
    {
        get
        {
            if (numberEatTutorialState == -1)
            {
                numberEatTutorialState = LocalInfoLogic.m_pIns.GetInt("EatNumber", 0);
            }
            return numberEatTutorialState;
        }
        set
        {
            if (numberEatTutorialState != value)
            {
                numberEatTutorialState = value;
                LocalInfoLogic.m_pIns.SetInt("EatNumber", numberEatTutorialState);
            }
        }
    }

    /// <summary>
    /// Clips kept from the first PlaySoundByName call so later pickups by this instance replay the
    /// returned clip instead of looking it up by name.
    /// </summary>
    protected AudioClip getFruitClip = null;
    protected AudioClip getPropClip = null;

    /// <summary>
    /// Calling it without an argument sets the chest monster's per-pickup amount back to 1.
    /// </summary>
    public void SetItemValue(int _eachItemValue = 1)
    {
        this.eachItemValue = _eachItemValue;
    }

    /// <summary>
    /// Init and Reset are empty here and exist for subclasses to override.
    /// </summary>
    public virtual void Init()
    { }

    public virtual void Reset()
    { }

    /// <summary>
    /// Registering on enable and removing on disable keeps the obstacle list in step with this
    /// component's active state.
    /// </summary>
    protected virtual void OnEnable()
    {
        DeathControl.m_pIns.ObstacleLst.Add(RootTrans.gameObject);
    }

    protected virtual void OnDisable()
    {
        DeathControl.m_pIns.ObstacleLst.Remove(RootTrans.gameObject);
    }

    /// <summary>
    /// First call plays by name and keeps the returned clip; later calls play the kept clip.
    /// playGetProp below works the same way with "GetProp".
    /// </summary>
    protected void playGetFruit()
    {
        if (null == this.getFruitClip)
        {
            this.getFruitClip = SoundController.m_pIns.PlaySoundByName("GetFruit");
        }
        else
        {
            SoundController.m_pIns.PlaySound(this.getFruitClip);
        }
    }

    /// <summary>
    /// Credits food materials to CookRunDataManager and the achievement monitor, converting SIType
    /// through ExMethods.ExchangeType; skipped in PK mode. Called only for food-material types,
    /// before callBack.
    /// </summary>
    protected void onCollectFoodMaterial(int num = 1)
    {
        if (!GameModeControl.Instance.IsInPKMode())
        {
            Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(ExMethods.ExchangeType(SIType), num);
            AchieveCollectManager.Instance.MonitorFoodMaterial(ExMethods.ExchangeType(SIType), num);
        }
    }

    protected void playGetProp()
    {
        if (null == this.getPropClip)
        {
            this.getPropClip = SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            SoundController.m_pIns.PlaySound(this.getPropClip);
        }
    }

    /// <summary>
    /// Player side of a pickup: sound, optional second clip, effect, hero buff from the config row,
    /// collection count, star achievement, level goal, lantern animation and rank count. It does
    /// not hide the item; callBack does that afterwards.
    /// </summary>
    public virtual void Use(Vector3 _pos, Quaternion _rot)
    {
        //音效
        if (this.EffectType == EFFECT_TYPE.EFFECT_GET_ITEM)
        {
            this.playGetProp();
        }
        else
        {
            this.playGetFruit();
        }

        // Integer Random.Range excludes the upper bound, so values 0..2 give a one-in-three chance
        // of the extra clip.
        if (UnityEngine.Random.Range(0, 3) == 0 && this.AudioLst.Count >= 2)
        {
            SoundController.m_pIns.PlaySound(AudioLst[1], ExMethods.IsFruit(SIType));
        }

        //捡道具的特殊特效
        if (EffectType == EFFECT_TYPE.EFFECT_GET_COIN)
        {
            // Coin effects ignore _pos and spawn at (0, 1, 0) with no rotation, then go back to
            // the factory after 0.2 seconds; every other effect spawns at the pickup point and
            // rotation.
            GameObject _effectObj = EffectFactory.m_pInstance.CreateEffect(EffectType, new Vector3(0, 1.0f, 0), Quaternion.identity);
            EffectFactory.m_pInstance.RecycleEffectObj(_effectObj, 0.2f);
        }
        else
        {
            GameObject _effectObj = EffectFactory.m_pInstance.CreateEffect(EffectType, _pos, _rot);
        }

        //道具加Buff
        StudyItems _sc = SIInfoManager.m_pIns.GetStudyItemConfigInfo(SIType);
        // Types without a config row give no buff but still count toward collection, achievements
        // and goals below.
        if (null != _sc)
        {
            SI4HeroManager.m_pIns.GiveHeroBuff(_sc);
        }

        //男主相关
        GameRunningData.m_pIns.CollectionManager.CollectItem(SIType, 1);

        //成就相关
        AchieveCollectManager.Instance.MonitorCollectStar(SIType);

        //目标相关
        if (GameModeControl.Instance.IsInLevelMode() && targetNameMap.ContainsKey(SIType))
        {
            // Only level mode with a type present in targetNameMap advances a level target; a type
            // missing from the map counts toward no goal.
            LevelStatistic.m_pIns.UpdateCurLevelTarget(targetNameMap[SIType]);
        }

        //收集到灯笼，触发活动
        if (SIType == StudyItemType.LANTERN)
        {
            MainPanelLogic.m_pIns.PlayLanternAnim();
        }

        FunnyRankData.Instance.CollectStudyItem(SIType);
    }

    /// <summary>
    /// Shared finish for player pickups: runs Use at centerRoot, then moves and deactivates
    /// RootTrans. roleGetThisStudyItem either calls it at once or passes it as the tutorial
    /// dialog's close action.
    /// </summary>
    void callBack()
    {
        Use(centerRoot.position, this.transform.rotation);
        RootTrans.position = InitPos;
        RootTrans.gameObject.SetActive(false);
    }

    //与AI交互
    public virtual void Use4Rival(PKNPCType _npcType, Vector3 _pos, Quaternion _rot)
    {
        //音效
        if (this.EffectType == EFFECT_TYPE.EFFECT_GET_FRUIT)
        {
            // Only fruit, star and item effect types play a sound for a rival, so other effect
            // types stay silent here unlike in Use.
            this.playGetFruit();
        }
        else if (this.EffectType == EFFECT_TYPE.EFFECT_GET_STAR)
        {
            this.playGetFruit();
        }
        else if (this.EffectType == EFFECT_TYPE.EFFECT_GET_ITEM)
        {
            this.playGetProp();
        }


        // Range(0, 4) gives a one-in-four chance, lower than the player's one-in-three.
        if (UnityEngine.Random.Range(0, 4) == 0 && this.AudioLst.Count >= 2)
        {
            SoundController.m_pIns.PlaySound(AudioLst[1], ExMethods.IsFruit(SIType));
        }

        //捡道具的特殊特效
        if (EffectType == EFFECT_TYPE.EFFECT_GET_COIN)
        {
            GameObject _effectObj = EffectFactory.m_pInstance.CreateEffect(EffectType, new Vector3(0, 1.0f, 0), Quaternion.identity);
            EffectFactory.m_pInstance.RecycleEffectObj(_effectObj, 0.2f);
        }
        else
        {
            GameObject _effectObj = EffectFactory.m_pInstance.CreateEffect(EffectType, _pos, _rot);
        }

        //道具加Buff
        StudyItems _sc = SIInfoManager.m_pIns.GetStudyItemConfigInfo(SIType);
        if (null != _sc)
        {
            // Buff and collection both go to the CurNPCMap entry keyed by _npcType; this path
            // updates no hero buff, goal, achievement or rank data.
            PKLogic.m_pIns.SI4NPCManager.GiveNPCBuff(PKLogic.m_pIns.CurNPCMap[_npcType], _sc);
        }
        //PK动机相关
        PKLogic.m_pIns.CurNPCMap[_npcType].CurCollectionInfo.CollectItem(SIType, 1);
    }

    /// <summary>
    /// Chooses a collector by mode. QinZi, rank and endless race the player against the chest
    /// monster, and PK races the player against the nearest active NPC. Level mode with an NPC goal
    /// races the player against that level NPC, and plain level mode checks only the player.
    /// Nothing runs while the game is paused.
    /// </summary>
    private void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        //设置检测的圆心，默认为人物半径
        float _flagRadius = RoleControl.NormalRadius;

        if (GameModeControl.Instance.IsInQinZiMode()  || GameModeControl.Instance.IsInRankMode() || GameModeControl.Instance.IsInEndlessMode())
        {
            //Chest AI情况
            float _chestDis = int.MaxValue;
            // The chest monster competes only while it wants coins and is neither dismissed nor
            // dead; otherwise _chestDis stays at int.MaxValue and the player counts as closer.
            if (null != ChestMonsterLogicManager.m_pIns && null != ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic)
            {
                if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.DestCollectTypeHasCoin() &&
                    (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState != ChestMonsterState.Dismiss &&
                    ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState != ChestMonsterState.Dead))
                {
                    float _chestCollectDis = 0;
                    // Chest distance is taken from the manager's transform raised by NormalRadius.
                    _chestCollectDis = Vector3.Distance(ChestMonsterLogicManager.m_pIns.transform.position + new Vector3(0, RoleControl.NormalRadius, 0), centerRoot.position);
                    if (_chestCollectDis < _chestDis)
                    {
                        _chestDis = _chestCollectDis;
                    }
                }
            }

            //判断学习道具是否被Role吃到



            float _playerDis = Vector3.Distance(RoleControl.m_pIns.CenterPostion, centerRoot.position);

            //Player距离更近
            if (_playerDis < _chestDis)
            {
                //修正_flagRadius
                if (RoleRunLogic.m_pIns.BeInTitan)
                {
                    // Titan form widens the player's reach, so the test becomes distance < useDis
                    // + TitanRadius.
                    _flagRadius = RoleControl.TitanRadius;
                }
                //判断是否被吃掉
                if (_playerDis < useDis + _flagRadius)
                {
                    roleGetThisStudyItem();
                }
            }
            else
            {
                // Reached when the chest is as close or closer, so ties land here. The chest must
                // also be in reach and want this SIType; otherwise nobody takes the item this
                // frame.
                if (_chestDis < useDis + _flagRadius && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.DestCollectTyoeHasStudyItemType(SIType))
                {
                    StudyItems _sc = SIInfoManager.m_pIns.GetStudyItemConfigInfo(SIType);
                    if (null != _sc)
                    {
                        ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.SI4ChestManager.GiveChestMonsterBuff(_sc);
                    }
                    //Chest动机相关
                    ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurCollectionInfo.CollectionItem(SIType, eachItemValue);
                    // Chest pickups skip Use entirely: no sound, effect or player statistics, only
                    // the monster's buff and collection by eachItemValue.
                    RootTrans.position = InitPos;
                    RootTrans.gameObject.SetActive(false);
                }
            }
        }
        else if (GameModeControl.Instance.IsInPKMode())
        {
            //PK AI情况
            float _npcDis = int.MaxValue;
            PKControl _pkNPC = null;
            // Keeps the nearest NPC whose NPC4ThisTurn object exists and is active, with
            // _flagRadius following that NPC's Titan state. If none qualifies, _npcDis stays
            // int.MaxValue and the player branch is taken.
            for (int i = 0; i < PKLogic.m_pIns.NPCLst.Count; i++)
            {
                PKCurNPC _curNPC = PKLogic.m_pIns.NPCLst[i];
                if (_curNPC.NPC4ThisTurn == null || !_curNPC.NPC4ThisTurn.activeSelf)
                {
                    continue;
                }

                // Requires each active NPC object to carry a PKControl component.
                PKControl _curPK = _curNPC.NPC4ThisTurn.GetComponent<PKControl>();
                float _dis = Vector3.Distance(_curPK.CenterPostion, centerRoot.position);
                if (_curPK.BeInTitan)
                {
                    if (_dis < _npcDis)
                    {
                        _npcDis = _dis;
                        _pkNPC = _curPK;
                        _flagRadius = RoleControl.TitanRadius;
                    }

                }
                else
                {
                    if (_dis < _npcDis)
                    {
                        _npcDis = _dis;
                        _pkNPC = _curPK;
                        _flagRadius = RoleControl.NormalRadius;
                    }
                }
            }



            //判断学习道具是否被Role吃到
            float _playerDis = Vector3.Distance(RoleControl.m_pIns.CenterPostion, centerRoot.position);

            //Player距离更近
            if (_playerDis <= _npcDis)
            {
                //修正_flagRadius
                if (RoleRunLogic.m_pIns.BeInTitan)
                {
                    // Here ties go to the player, since the comparison above is <=.
                    _flagRadius = RoleControl.TitanRadius;
                }
                //判断是否被吃掉
                if (_playerDis < useDis + _flagRadius)
                {
                    roleGetThisStudyItem();
                }
            }
            else
            {
                if (_npcDis < useDis + _flagRadius)
                {
                    // NPC pickups run Use4Rival with that NPC's type, then the item is moved and
                    // hidden like other pickups.
                    Use4Rival(_pkNPC.CurNPCType, centerRoot.position, this.transform.rotation);
                    RootTrans.position = InitPos;
                    RootTrans.gameObject.SetActive(false);
                }
            }
        }
        else if (GameModeControl.Instance.IsInLevelMode() && ExLevelGoalType.IsNpc(Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).MajorGoal))
        {
            //PK AI情况
            float _npcDis = int.MaxValue;
            // A single rival: the current level NPC, whose NPC4ThisTurn object must carry a
            // PKControl. Since _npcDis starts at int.MaxValue, the comparisons below always take
            // _dis.
            PKControl _pkNPC = LevelNPCLogic.Instance.CurNPCObj.NPC4ThisTurn.GetComponent<PKControl>();
            float _dis = Vector3.Distance(_pkNPC.CenterPostion, centerRoot.position);
            if (_pkNPC.BeInTitan)
            {
                if (_dis < _npcDis)
                {
                    _npcDis = _dis;
                    _flagRadius = RoleControl.TitanRadius;
                }

            }
            else
            {
                if (_dis < _npcDis)
                {
                    _npcDis = _dis;
                    _flagRadius = RoleControl.NormalRadius;
                }
            }



            //判断学习道具是否被Role吃到
            float _playerDis = Vector3.Distance(RoleControl.m_pIns.CenterPostion, centerRoot.position);

            //Player距离更近
            if (_playerDis <= _npcDis)
            {
                //修正_flagRadius
                if (RoleRunLogic.m_pIns.BeInTitan)
                {
                    _flagRadius = RoleControl.TitanRadius;
                }
                //判断是否被吃掉
                if (_playerDis < useDis + _flagRadius)
                {
                    roleGetThisStudyItem();
                }
            }
            else
            {
                if (_npcDis < useDis + _flagRadius)
                {
                    // The level NPC's type selects the PKLogic entry that Use4Rival buffs and
                    // credits.
                    Use4Rival(_pkNPC.CurNPCType, centerRoot.position, this.transform.rotation);
                    RootTrans.position = InitPos;
                    RootTrans.gameObject.SetActive(false);
                }
            }
        }
        else if (GameModeControl.Instance.IsInLevelMode())
        {
            // No rival in plain level mode, only the player's reach test.
            float _playerDis = Vector3.Distance(RoleControl.m_pIns.CenterPostion, centerRoot.position);
            //修正_flagRadius
            if (RoleRunLogic.m_pIns.BeInTitan)
            {
                _flagRadius = RoleControl.TitanRadius;
            }
            //判断是否被吃掉
            if (_playerDis < useDis + _flagRadius)
            {
                roleGetThisStudyItem();
            }
        }
    }

    /// <summary>
    /// Decides how a player pickup completes. A fruit or number item while its tutorial flag is not
    /// 1 pauses the game and opens a dialog whose close action runs callBack. Otherwise food
    /// materials are credited first, and everything else goes straight to callBack.
    /// </summary>
    void roleGetThisStudyItem()
    {
        //巫毒水果提示
        if (FruitEatTutorialState != 1 && ExMethods.IsFruit(this.SIType))
        {
            //暂停游戏
            GameUIController.m_pIns.PauseGame(true);
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(4, () => { callBack(); });
        }
        else if (NumberEatTutorialState != 1 && ExMethods.IsNumer(this.SIType))
        {
            //暂停游戏
            GameUIController.m_pIns.PauseGame(true);
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(5, () => { callBack(); });
        }
        else
        {
            if (ExMethods.IsFoodMaterial(this.SIType))
            {
                // Materials are credited before callBack, so this update precedes Use's collection
                // and goal updates.
                onCollectFoodMaterial();
                callBack();
            }
            else
            {
                callBack();
            }
        }

        // The event fires right away, even when a tutorial dialog is still holding back callBack.
        if (null != OnStudyItemEvent)
        {
            OnStudyItemEvent(this.SIType);
        }
        
    }

}
