/*
 * Builds and drives one chest monster at a time. SomeInit reduces the shared chest monster
 * configuration to the requested ids and resets the selection state and the backup prefab list.
 * initChestMonster then instantiates the first backup prefab under this transform, and in level
 * mode it calls ChanageChestMonsterInfo once per configured id. ChanageChestMonsterInfo picks an
 * id, passes its config to the spawned ChestMonsterLogic and the sibling ChestMonsterControl,
 * restarts the appearance and clears statistics and collection. DriveUpdateDistance, PauseGame and
 * CallUpdate do nothing until a ChestMonsterLogic exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝箱怪控制的管理类 尽量逻辑方法写在ChestMonsterControl里 该类作为逻辑总入口
/// </summary>
public class ChestMonsterLogicManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static ChestMonsterLogicManager m_pIns = null;
    [HideInInspector]
    public ChestMonsterControl CurChestMonsterControl;//当前继承于ChestMonsterControl父类的ChestMonsterControl

    public List<GameObject> ChestMonsterPrefabLst;//宝箱怪预制代替的GameObject列表

    /// <summary>
    /// Refilled from ChestMonsterPrefabLst by reset; getChestMonster only ever reads index 0 of
    /// this copy.
    /// </summary>
    private List<GameObject> chestMonsterPrefabLstBak = new List<GameObject>();//与ChestMonsterPrefabLst功能相同 每次都使用备份的ChestMonsterPrefabLst列表中的元素 以防一个元素怪id失效

    public List<DropItemAnim> ExRewardPrefabLst;

    [HideInInspector]
    public GameObject CurChestMonsterObj;//当前宝箱怪的GameObject

    #region 宝箱怪的逻辑移到这来
    [HideInInspector]
    public ChestMonsterLogic CurChestMonsterLogic;

    private Dictionary<int, ChestMonsterInfo> _chestMonsterInfoMap;
    /// <summary>
    /// Created on first read and filled only by SomeInit, keyed by the config's Id.
    /// </summary>
    private Dictionary<int, ChestMonsterInfo> chestMonsterInfoMap
    {
        get 
        {
            if (_chestMonsterInfoMap == null)
            {
                _chestMonsterInfoMap = new Dictionary<int, ChestMonsterInfo>();
            }
            return _chestMonsterInfoMap;
        }
    }//id 宝箱怪配置属性map项

    /// <summary>
    /// 0 means nothing has been selected yet. selectChestMonster advances it from 1 to the map's
    /// count and wraps, and ChanageChestMonsterInfo checks it against the map keys.
    /// </summary>
    private int chestMonsterId = 0;

    /// <summary>
    /// Maps each StudyItemType to a fixed index from 0 to 20.
    /// </summary>
    public IDictionary<StudyItemType, int> SITypePreMap = new Dictionary<StudyItemType, int>()
    {
        {StudyItemType.ONE,0},
        {StudyItemType.TWO,1},
        {StudyItemType.THREE,2},
        {StudyItemType.FOUR,3},
        {StudyItemType.FIVE,4},
        {StudyItemType.SIX,5},
        {StudyItemType.SEVEN,6},
        {StudyItemType.EIGHT,7},
        {StudyItemType.NINE,8},
        {StudyItemType.TEN,9},
        {StudyItemType.APPLE_GREEN,10},
        {StudyItemType.APPLE_GOLDEN,11},
        {StudyItemType.APPLE_RED,12},
        {StudyItemType.BANARA,13},
        {StudyItemType.CHERRY,14},
        {StudyItemType.PEAR,15},
        {StudyItemType.WATERMELON,16},
        {StudyItemType.WATERMELON_HALF,17},
        {StudyItemType.Coin,18},
        {StudyItemType.Gem,19},
        {StudyItemType.YellowStar,20}
    };

    private void Awake()
    {
        m_pIns = this;
        // Taken from the same GameObject. Reset, ChanageChestMonsterInfo, PauseGame and CallUpdate
        // use it without a null check.
        CurChestMonsterControl = GetComponent<ChestMonsterControl>();
    }

    private void reset()
    {
        chestMonsterId = 0;
        // Also clears the static flag on ChestMonsterLogic, so the next run starts outside chest
        // monster time.
        ChestMonsterLogic.IsChestMonsterTime = false;
        chestMonsterPrefabLstBak.Clear();
        chestMonsterPrefabLstBak.AddRange(ChestMonsterPrefabLst);
    }

    private GameObject getChestMonster()
    {
        GameObject chestMonst = null;
        if (chestMonsterPrefabLstBak.Count > 0)
        {
            chestMonst = chestMonsterPrefabLstBak[0];
        }
        return chestMonst;
    }

    /// <summary>
    /// 第一次进入程序外部调用该方法初始化某些数据
    /// </summary>
    public void Reset()
    {
        //重置宝箱怪位置到远处 隐藏状态
        CurChestMonsterControl.MoveToFarAway();
        // The logic is reset before its reference is dropped, and the null reference then makes
        // the per-frame entry points return early.
        if (CurChestMonsterLogic != null)
        {
            CurChestMonsterLogic.Reset();
            CurChestMonsterLogic = null;
        }

        if (CurChestMonsterObj != null)
            GameObject.Destroy(CurChestMonsterObj);
    }

    private void initChestMonster()
    {
        GameObject chestMonst = getChestMonster();
        // An empty backup list spawns nothing and leaves any earlier logic reference in place.
        if (null == chestMonst) return;

        //置空
        if (CurChestMonsterObj != null)
            GameObject.Destroy(CurChestMonsterObj);

        //加载怪并配置
        CurChestMonsterObj = (GameObject)GameObject.Instantiate(chestMonst);
        // Parenting comes first because the scale and position set next are local to this
        // transform.
        CurChestMonsterObj.transform.parent = this.transform;
        CurChestMonsterLogic = CurChestMonsterObj.GetComponent<ChestMonsterLogic>();

        //缩放 位置
        CurChestMonsterObj.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        CurChestMonsterObj.transform.localPosition = new Vector3(0, -0.4f, 0);

        // 在关卡模式下刷新宝箱怪掉落信息
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            // Each call re-initialises the same spawned monster, so only the config from the last
            // call remains active.
            foreach (var item in chestMonsterInfoMap)
            {
                ChanageChestMonsterInfo(item.Key);
            }
        }
    }

    /// <summary>
    /// 传入指定id的已经在宝箱怪配置文件里配置完成的宝箱怪 大于一个id的话之后会有调用ChanageCM的能力设置下一个出现的怪
    /// </summary>
    /// <param name="monstIds">怪的Id</param>
    public void SomeInit(List<int> monstIds)
    {
        // Ids in monstIds that have no config entry are silently skipped.
        chestMonsterInfoMap.Clear();
        foreach (var item in Singleton<ChestMonsterManager>.Instance.ChestMonsterConfig.ChestMonsterInfoMap)
        {
            if (monstIds.Contains(item.Value.Id))
            {
                chestMonsterInfoMap.Add(item.Value.Id, item.Value);
            }
        }
        // If no requested id was found, nothing is reset or spawned.
        if (chestMonsterInfoMap.Count != 0)
        {
            reset();
            initChestMonster();
        }
    }

    private int selectChestMonster()
    {
        chestMonsterId++;
        // With 3 configs the sequence runs 0→1→2→3→1.
        if (chestMonsterId > chestMonsterInfoMap.Count)
        {
            chestMonsterId = 1;
        }
        return chestMonsterId;
    }

    /// <summary>
    /// 改变怪的状态信息 如果monstId = -1 则按顺序选择下一个怪 否则传入的怪的Id选中该怪
    /// </summary>
    public void ChanageChestMonsterInfo(int monstId = 0)
    {
        //monstId = -1 内部选择怪
        //传入怪的总数大于1时会不停改变怪
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            // The default argument 0 selects id 0 here, and that continues only if the map has
            // that key.
            if (monstId == -1)
                selectChestMonster();
            else
                chestMonsterId = monstId;
        }
        else
        {
            // Outside level mode the argument is ignored and selection is always sequential.
            selectChestMonster();
        }

        // chestMonsterId has already changed at this point, but the current monster keeps its old
        // config.
        if (!chestMonsterInfoMap.ContainsKey(chestMonsterId))
        {
            return;
        }

        //将配置信息记录到怪的控制类里
        CurChestMonsterLogic.Init(this, chestMonsterInfoMap[chestMonsterId]);
        //初始化逻辑控制类 加载动画 传送带等
        CurChestMonsterControl.Init(this);
        //开启动画
        CurChestMonsterLogic.PrepareChestMonsterStart();
        //重置统计信息
        CurChestMonsterLogic.CurStatisticsInfo.Reset();
        //重置掉落包 将里面的int数据清零
        CurChestMonsterLogic.CurCollectionInfo.Reset();
    }

    /// <summary>
    /// 更新距离 当前 驱动状态
    /// </summary>
    /// <param name="_deltaDistance">跑的了相对于上次更新状态的距离 传入0时不增加距离 正数表示相对主角的位置会更远</param>
    public void DriveUpdateDistance(float _deltaDistance)
    {
        // The appear check runs before the per-frame drive, which receives the role's and the
        // monster's world positions.
        if (CurChestMonsterLogic == null) return;

        CurChestMonsterLogic.DriveStartAppear(_deltaDistance);
        CurChestMonsterLogic.DriveUpdate(RoleControl.m_pIns.transform.position, CurChestMonsterLogic.transform.position);
    }

    public void PauseGame(bool _state)
    {
        if (CurChestMonsterLogic == null) return;

        // The logic and the control are both paused so that animation and movement stay in step.
        CurChestMonsterLogic.PauseGame(_state);
        CurChestMonsterControl.PauseGame(_state);
    }

    public void CallUpdate()
    {
        if (CurChestMonsterLogic == null) return;

        CurChestMonsterControl.CallUpdate();
    }
    #endregion
}
