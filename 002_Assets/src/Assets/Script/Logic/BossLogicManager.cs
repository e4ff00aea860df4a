/*
 * Chooses and runs the current boss. Each draw picks a boss type not yet used, loads its prefab
 * outside level mode, and fits the shared CharacterController to it. After a delay it sets
 * isBossTime and shows the boss icon. Init resets the used types and spawns the first boss.
 * ChangeBoss draws the next type, and when every type has been used it removes the boss and hides
 * the icons. Health and distance display are passed on to BossViewLogic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*Boss 逻辑入口*/
public class BossLogicManager : MonoBehaviour
{
    /// <summary>
    /// The cached controller is resized for each boss in initBossInfo.
    /// </summary>
    void Awake() { m_pIns = this; bossController = GetComponent<CharacterController>(); }
    public int Index { get; private set; }

    private void InitIndex()
    {
        // Clearing the used list makes every boss type available again before the first draw.
        indexLst.Clear();
        Index = 0;
        DataIndex = 0;
        RandomIndex();
        RandomDataIndex();
    }

    /// <summary>
    /// Counts plays per boss type, storing 1 on the first call. initBossInfo passes the count to
    /// InitFirstStart.
    /// </summary>
    public void AddPlayCount(BossType _bossType)
    {
        if (playShowAnimBossMap.ContainsKey(_bossType))
        {
            playShowAnimBossMap[_bossType]++;
        }
        else
        {
            playShowAnimBossMap[_bossType] = 1;
        }
    }

    /// <summary>
    /// 配置表中boss需要的数据。用于对照表现对象与数表现对象。
    /// </summary>
    public int DataIndex { get; private set; }

    public static BossLogicManager m_pIns = null;
    private CharacterController bossController;
    /// <summary>
    /// These lists are read at Index, the 0-based boss type, and each holds three entries.
    /// </summary>
    private IList<float> bossCharacterHeightLst = new List<float> { 1.42f, 1.6f, 1.8f }; // 小猪, 大猪, 毒脸
    private IList<float> bossCharacterCenterLst = new List<float> { -0.15f, -0.1f, 0 }; // 小猪, 大猪, 毒脸
    private IList<float> bossLocalPosYLst = new List<float> { -0.85f, -0.8f, -0.8f }; // 小猪, 大猪, 毒脸
    public List<GameObject> RewardPrefabLst;
    public BossLogic CurBossLogic;
    public Character CurLevelBossLogic;
    public GameObject CurBossObj;
    /// <summary>
    /// Holds the 1-based type numbers drawn since Init. Its count is also the number of bosses
    /// drawn so far.
    /// </summary>
    private IList<int> indexLst = new List<int>();
    private IDictionary<BossType, int> playShowAnimBossMap = new Dictionary<BossType, int>();

    public int GetBossLst()
    {
        return indexLst.Count;
    }

    /// <summary>
    /// 采用 Dictionary 而不是 array是为了可拓展性
    /// </summary>
	private IDictionary<BossType, IList<int>> map = null;

    private void RandomIndex()
    {
        IList<int> tmpLst = new List<int>();
        string[] bossType = System.Enum.GetNames(typeof(BossType));
        // Candidates run from 1 to the number of BossType names, skipping types already drawn.
        for (int i = 1; i <= bossType.Length; i++)
        {
            if (!indexLst.Contains(i))
            {
                tmpLst.Add(i);
            }
        }
        if (tmpLst.Count > 0)
        {
            int randomNum = Random.Range(0, tmpLst.Count);
            // Index is stored 0-based and the list 1-based. For example, drawing 2 sets Index to 1
            // and records 2.
            Index = tmpLst[randomNum] - 1;
            indexLst.Add(Index + 1);
        }
        else
        {
            // -1 means every type has been drawn; ChangeBoss then removes the boss.
            Index = -1;
        }
    }
    private void RandomDataIndex()
    {
        if (null == map)
        {
            map = new Dictionary<BossType, IList<int>>()
            {
                { BossType.Wolf, new List<int>() {1, 2, 3 } },
                { BossType.Bald, new List<int>() {1, 2, 3 } },
                { BossType.Snake, new List<int>() {1, 2, 3 } },
            };
        }
        if (Index != -1)
        {
            // The config entry follows the draw count. The first boss reads entry 0 of its type's
            // list, the second entry 1, and the third and every later boss entry 2. For example,
            // on the second draw the count is 2, giving [1], which is 2.
            if (indexLst.Count < 4)
            {
                // The lookup needs the drawn type to be one of the keys in map.
                DataIndex = map[(BossType)(Index + 1)][indexLst.Count - 1];
            }
            else
            {
                DataIndex = map[(BossType)(Index + 1)][2];
            }
        }
        else
        {
            DataIndex = Index;
        }
    }
    public void Init()
    {
        Init(transform);
    }
    public void Init(Transform _trans)
    {
        // 首次 初始化不出boss
        m_pIns.isBossTime = false;

        InitIndex();
        if (CurBossObj != null)
        {
            // Destroying the previous boss first keeps a repeated Init from leaving two boss
            // objects.
            Destroy(CurBossObj);
        }
        //根据当前index。读取相应的Boss
        initBossInfo(_trans);

        //选择第一个Boss后需再次调用 HideAllBossIcon 函数
        BossViewLogic.m_pIns.HideAllBossIcon();

        // The order matters: the timer and flag are cleared first, then the flag is set, so the
        // delay starts from zero.
        initDelayRandBoss();
        SwitchBossIcon();
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
            return;

        if (Singleton<GameModeControl>.Instance.IsInLevelMode() && !LevelHaveBoss)
            return;

        updateSwitch();
    }

    public void CountStart()
    {
        CurBossLogic.FirstStart();
    }

    private void randomNextBoss()
    {
        RandomIndex();
        RandomDataIndex();
    }
    public void ChangeBoss()
    {
        randomNextBoss();
        if (Index != -1)
        {
            if (CurBossObj != null)
            {
                // The parent is kept so the next boss spawns under the same transform. In level
                // mode CurBossObj is null, so no prefab is loaded, but the icon switch is still
                // scheduled.
                Transform parentTrans = CurBossObj.transform.parent;
                Destroy(CurBossObj);
                initBossInfo(parentTrans);
            }
            DeathControl.m_pIns.InitAnim();
            SwitchBossIcon();
        }
        else
        {
            Destroy(CurBossObj);
            BossViewLogic.m_pIns.HideAllBossIcon();
        }
    }

    private void initBossInfo(Transform _trans)
    {
        // level 的boss由level的prefab产生
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            // The prefab path uses the 0-based Index, so Index 1 loads Prefabs/Boss/Boss1. The
            // boss is then scaled to 0.85 and lowered by its type's offset.
            CurBossObj = Instantiate(Resources.Load<GameObject>("Prefabs/Boss/Boss" + Index)) as GameObject;
            CurBossLogic = CurBossObj.GetComponent<BossLogic>();
            CurBossObj.transform.parent = _trans;
            CurBossObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            CurBossObj.transform.localPosition = new Vector3(0, bossLocalPosYLst[Index], 0);
        }
        else
        {
            CurBossObj = null;
            CurBossLogic = null;
        }

        // The controller is resized in both modes, which needs Index from 0 to 2.
        bossController.height = bossCharacterHeightLst[Index];
        bossController.center = new Vector3(0, bossCharacterCenterLst[Index], 0);

        BossType bossType = (BossType)(Index + 1);
        if (CurBossLogic != null)
        {
            // The show-animation count is 0 for a type that has never been counted.
            CurBossLogic.InitFirstStart((ConfigBossType)DataIndex, (BossType)(Index + 1), playShowAnimBossMap.ContainsKey(bossType) ? playShowAnimBossMap[bossType] : 0);
        }
        if (CurBossObj != null)
        {
            // The prefab must contain an HPRoot child, whose position later anchors the health
            // bar.
            HPRoot = CurBossObj.transform.FindChild("HPRoot").gameObject;
        }

        if (CurBossLogic != null)
        {
            Anim = CurBossLogic.Anim;
        }
        //根据类型配置新boss的攻击逻辑。
        BossAttackInfoManager.m_pIns.ChangeBoss(DataIndex);
    }
    #region boss状态相关
    public GameObject HPRoot;
    public Animation Anim;
    private void setHPos()
    {
        BossViewLogic.m_pIns.SetHPPos(HPRoot.transform.position);
    }

    /// <param name="_scale">血条缩放。0 胜利时收缩。1 普通</param>
    public void ShowHP(float _scale)
    {
        // With no current boss logic this overload does nothing. The two-argument overload skips
        // that check but still needs HPRoot.
        if (CurBossLogic != null)
        {
            setHPos();
            BossViewLogic.m_pIns.ShowHP(CurBossLogic.CurHP / CurBossLogic.AllHP, _scale);
        }
    }
    public void ShowHP(float _hpRate, float _scale)
    {
        setHPos();
        BossViewLogic.m_pIns.ShowHP(_hpRate, _scale);
    }
    public void UpdateDistanceShow(float _deltaDistance)
    {
        if (CurBossLogic == null)
            return;
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
            return;
        // The distance counter advances by the delta on every call. The view gets Condition minus
        // CounterObj only while the boss is dismissed or dead, and 0 otherwise.
        CurBossLogic.Distancer.Update(_deltaDistance);
        if (CurBossLogic.BStatus == BossLogic.BossStatus.Dismiss ||
            CurBossLogic.BStatus == BossLogic.BossStatus.Dead)
        {
            BossViewLogic.m_pIns.OnDistanceChange(CurBossLogic.Distancer.Condition - CurBossLogic.Distancer.CounterObj);
        }
        else
        {
            BossViewLogic.m_pIns.OnDistanceChange(0);
        }
    }
    #endregion

    #region 随机出boss 功能

    private bool delayRandomBossFlag = false;
    /// <summary>
    /// The delay in seconds before a scheduled boss becomes active.
    /// </summary>
    private readonly float defTimerLength = 6;
    private float timer = 0;
    public bool isBossTime = false;
    public bool LevelHaveBoss;

    public void SwitchBossIcon()
    {
        delayRandomBossFlag = true;
    }

    /// <summary>
    /// update里调用，idel时分配boss
    /// </summary>
    private void updateSwitch()
    {
        if (delayRandomBossFlag)
        {
            // While a chest monster is present the timer keeps growing past 6. The boss therefore
            // appears on the first frame after the chest monster is gone.
            if (timer >= defTimerLength && !ChestMonsterLogic.IsChestMonsterTime)// 宝箱怪出现时不出boss
            {
                timer = 0;
                delayRandomBossFlag = false;
                isBossTime = true;
                if (CurBossLogic  != null)
                {
                    BossViewLogic.m_pIns.SwitchBossIcon(Index, CurBossLogic.GetSegmentPosLst());
                }
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }

    private void initDelayRandBoss()
    {
        timer = 0;
        delayRandomBossFlag = false;
    }

    #endregion

    public void CloseBossModel()
    {
        // After clearing, ShowHP(float) and UpdateDistanceShow do nothing because of their null
        // checks.
        Destroy(CurBossObj);
        BossViewLogic.m_pIns.HideAllBossIcon();
        CurBossObj = null;
        CurBossLogic = null;
        HPRoot = null;
        Anim = null;
    }
}
