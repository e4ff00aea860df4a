/*
 * Drives one computer-controlled PK opponent on a runner track whose lanes sit at x = -2, 0 and 2.
 * Each unpaused frame, Update calls CallUpdate, which moves the NPC forward with a
 * CharacterController, applies gravity, jumps or changes lanes around obstacles, follows or dodges
 * the player, attacks on a cooldown and feeds progress and HP to the UI. After the real start,
 * whenever no collider lies within 10 units below the NPC, its HP, item pickups, gold, kills and
 * dash item are simulated with timed dice rolls instead. Init must run before Start so that
 * CurSkill is set, and Reset and Reset4Level rebuild the NPC from the backed-up setting, property
 * and AI. Shield, titan growth and the lightning strike are states held in properties, each with
 * its own per-frame step and effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;

public class PKControl : MonoBehaviour
{
    public bool BeCovered = false;

    /// <summary>
    /// Seconds between dash rolls in simulateDashUpdate; InitDashInfo replaces it.
    /// </summary>
    private float dashCountTime = 0.5f;
    /// <summary>
    /// Maps the gap to the player (deltaDis) to a percent chance of a dash item per roll.
    /// simulateDashUpdate takes the first enumerated key not below the gap, so if entries enumerate
    /// as written, a 15 m gap gives 5 and a 60 m gap gives 100.
    /// </summary>
    private IDictionary<float, int> dashSimulateConfigInfoMap = new Dictionary<float, int>() { { 11, 0 }, { 21, 5 }, { 31, 10 }, { 50, 100 } };

    private float dashCountTimer = 0f;
    /// <summary>
    /// Last downward raycast result from simulateUpdate; only changed through the BInRoadTogger
    /// setter, which times each stretch with nothing below.
    /// </summary>
    private bool bInRoadTogger = true;
    [SerializeField]
    private float hpParam = 120f;//120s内掉血完
    [SerializeField]
    private float lowerLimitHPParam = .2f;//掉血下限
    [SerializeField]
    private float upperLimitHPParam = 1f;//加血上限
    /// <summary>
    /// Time spent with nothing below the NPC, and the HP recorded when that stretch began; both are
    /// cleared on return.
    /// </summary>
    private float hpTimer = 0f;
    private int hpWhenOutRoad = 0;

    /// <summary>
    /// Per-theme roll timers for simulateUpdate; each restarts at zero after its roll and in both
    /// resets.
    /// </summary>
    private float numTimer = 0;
    private float fruitTimer = 0;
    private float coinTimer = 0;
    private float monsterTimer = 0;

    public NPCSpeedManager CurSpeedManager;
    public CharacterController Controller;
    public CollisionFlags CollisionFlag;
    public DynamicAnimControl4Hero Anim;
    /// <summary>
    /// Filled lazily by CurHeroInfo from the NPCHero on the same object.
    /// </summary>
    protected NPCHero curHeroInfo = null;

    //加速逻辑
    public NPCAccelerateTrickLogic CurAccLogic;
    public NPCBounceTrickLogic CurBounceLogic;

    public NPCRoleAnimEvent CurAnimEvent;

    public RoleTexture CurRoleTexture;
    public NPCSwitchRoleTextureLogic CurRoleTextureLogic;

    /// <summary>
    /// init overwrites this with NPCRunSpeed, and CallUpdate sets it to 14 once more than two
    /// seconds of unpaused run time have passed after AccelerationReset.
    /// </summary>
    public float RunSpeed = 14.0f;                  //角色跑动速度
    /// <summary>
    /// init overwrites these three from the NPCAI.
    /// </summary>
    public float TimeLength4Switch = 5f;            //间隔时间
    public int SwitchPro = 35;                        //左右换道概率
    public float AttackCD = 1.5f;                   //近多久攻击一次

    /// <summary>
    /// Units per second squared that applyGravity subtracts from VerticalSpeed; it also turns jump
    /// heights into launch speeds.
    /// </summary>
    public float Gravity = 30;

    public GameObject HPRoot;                        //血条的根节点

    public NPCShadow CurShadow;
    public NPCProperty CurPropety;                 //属性

    /// <summary>
    /// Playback speeds applied by SwitchAnimPlay; the titan logic swaps runAnimSpeed while the NPC
    /// is enlarged.
    /// </summary>
    private float runAnimSpeed = 1.0f;
    private float jumpAnimSpeed = 1.0f;
    private float attackAnimSpeed = 1.8f;
    private float beAttackAnimSpeed = 1.0f;
    private float dieAnimSpeed = 1.0f;

    private PKNPCType curNPCType;

    /// <summary>
    /// Vertical velocity added to every Controller.Move. Jump sets it, and it is cleared below y =
    /// 0, by the resets and by Revive.
    /// </summary>
    public float VerticalSpeed = 0.0f;
    public CharacterState CurCharacterState = CharacterState.Running;             //当前状态

    public NPCSkillBase CurSkill = null;
    /// <summary>
    /// Defaults in use until Init calls backUp; Reset and Reset4Level re-run init from these.
    /// </summary>
    public NPCAI CurNPCAIBak = default(NPCAI);
    public NPCSetting CurSettingBak = new NPCSetting(SkillType.None);
    public NPCProperty CurPropetyBak = new NPCProperty(5, 35, 20, 14, 0.002f, 5, 4, new KeyValuePair<float, int>(0.5f, 30), new KeyValuePair<float, int>(0.5f, 30), new KeyValuePair<float, int>(0.5f, 30), new KeyValuePair<float, int>(0.5f, 30));
    /// <summary>
    /// Length of the window after AccelerationReset; once m_fTimer passes it while m_bChangeSpeed
    /// is set, RunSpeed becomes 14.
    /// </summary>
    private float m_fAccelerationTime = 0.0f;           //起跑加速
    private float m_fTimer = 0.0f;
    private bool m_bChangeSpeed = false;
    /// <summary>
    /// False until the first unpaused frame after CameraFocus.GameStartTruly, which does the
    /// one-time start work in CallUpdate.
    /// </summary>
    private bool beginRun = false;

    /// <summary>
    /// Guards PlayStartPaperAnim so that the NPC attaches to the plane only once per game.
    /// </summary>
    private bool startAnimPlay = false;
    private float jokeAnimationSpeed = 1.0f;
    /// <summary>
    /// Idle clips that playAnimBeforeStart cycles through before the run starts.
    /// </summary>
    private string[] BeforeAnimLit = new string[] { "Joke1", "Joke2" };

    /// <summary>
    /// Level goals credited once when the run begins; a PKNPCType without an entry throws
    /// KeyNotFoundException at that point.
    /// </summary>
    private IDictionary<PKNPCType, LEVEL_GOAL_TYPE> npcDefeatGoalMap = new Dictionary<PKNPCType, LEVEL_GOAL_TYPE>()
    {
        {PKNPCType.Role1, LEVEL_GOAL_TYPE.DEFEAT_NPC_SON},
        {PKNPCType.Role2, LEVEL_GOAL_TYPE.DEFEAT_NPC_DAD},
        {PKNPCType.Role3, LEVEL_GOAL_TYPE.DEFEAT_NPC_MUM},
        {PKNPCType.Role4, LEVEL_GOAL_TYPE.DEFEAT_NPC_XIAOMING},
        {PKNPCType.Role5, LEVEL_GOAL_TYPE.DEFEAT_NPC_SUGAR},
        {PKNPCType.Role6, LEVEL_GOAL_TYPE.DEFEAT_NPC_MEIXIAN},
        {PKNPCType.Role7, LEVEL_GOAL_TYPE.DEFEAT_NPC_IRONMAN},
        {PKNPCType.Role8, LEVEL_GOAL_TYPE.DEFEAT_NPC_PANDA}
    };

    private IDictionary<PKNPCType, LEVEL_GOAL_TYPE> npcGoalMap = new Dictionary<PKNPCType, LEVEL_GOAL_TYPE>()
    {
        {PKNPCType.Role1, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_SON},
        {PKNPCType.Role2, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_DAD},
        {PKNPCType.Role3, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_MUM},
        {PKNPCType.Role4, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_XIAOMING},
        {PKNPCType.Role5, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_SUGAR},
        {PKNPCType.Role6, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_MEIXIAN},
        {PKNPCType.Role7, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_IRONMAN},
        {PKNPCType.Role8, LEVEL_GOAL_TYPE.REACH_DEST_BEFORE_NPC_PANDA}
    };


    /// <summary>
    /// Distance from a lane centre at which correct() stops easing and snaps.
    /// </summary>
    private float deltaCondition = 0.00001f;
    /// <summary>
    /// Re-rolled 50/50 by SwitchAnimPlay("Attack") just before Attack passes it to NPCHero.Attack.
    /// </summary>
    private bool isAttack1 = true;                    //当前是否播放攻击动画1，否为攻击动画2
    private float attackCDTimer = 0;
    /// <summary>
    /// Static, so every instance shares one look-back interval.
    /// </summary>
    private static float lookBackCD = 5.0f;
    private float lookBackTimer = 0f;
    //是否死亡标志
    private bool beDead = false;

    /// <summary>
    /// correct(), updateSwitch and UpdatePKWarningPos map LEFT, MIDDLE and RIGHT to x = -2, 0 and
    /// 2.
    /// </summary>
    public ROW_TYPE CurRunWay = ROW_TYPE.MIDDLE;       //当前所在跑道 0 1 2
    /// <summary>
    /// callSwitch counts this up to TimeLength4Switch; Jump sets it straight to the interval to
    /// force an immediate roll.
    /// </summary>
    private float timeCounter4SwitchWay = 0;          //计时器 (换道) 
    /// <summary>
    /// init overwrites it with the AI's FarDis; aiFunc acts only when the gap lies strictly between
    /// nearDis and farDis.
    /// </summary>
    private float farDis = 45f;                        //超过45m开始拉拢
    private float nearDis = 0f;                     //2台成一行
    private float time4Follow = 0.8f;
    private float timeCounter4Follow = 0;           //计时器(跟随)
    /// <summary>
    /// Pending lane move: 0 none, 1 middle to left, 2 middle to right, 3 left to middle, 4 right to
    /// middle. switchRunWay sets it and updateSwitch reads it every frame.
    /// </summary>
    private int switchFlag = 0;
    /// <summary>
    /// Read only when leaving the middle lane; each arrival in the middle re-rolls it to 0 or 1.
    /// </summary>
    private int Pro = 1;                            //换道方向相对于主角概率（0偏右 1偏左）
    /// <summary>
    /// Within this x distance of 0, commonSwitchMiddle ends the move.
    /// </summary>
    private float tFactor = 0.1f;

    /// <summary>
    /// True while easing between lanes; it blocks correct() and aiLogic, and arrival or
    /// SwitchAnimPlay("Run") clears it.
    /// </summary>
    private bool inSwitchWay = false;
    private string lastTag;

    /// <summary>
    /// ActiveJump and GetTimeLength set these, and the next Jump consumes them.
    /// </summary>
    private bool bounceFlag = false;
    private float bounceHieght = 0.0f;

    private static readonly float normalJumpHeight = 2.5f;
    /// <summary>
    /// Minimum clearance height for obstacle jumps; ActiveJumpItem and RestoreJump change it.
    /// </summary>
    private float m_jumpHeight = normalJumpHeight;

    public bool IsJumpShoeTime = false;

    public bool BeInDash = false;

    public bool BInBounceState = false;
    public bool BInAccelerateState = false;

    private NPCItemModuleManager itemModuleManager = new NPCItemModuleManager();

    private float lastPosZ;                                 //确保玩家不卡住的代码
    /// <summary>
    /// checkRoleIsStuck samples z this often, in seconds.
    /// </summary>
    private float checkTime = 0.1f;
    private float currentTime = 0.0f;


    /// <summary>
    /// Controller shape used while the skill is SkillNew; Start saves the Inspector shape into
    /// oriRadius and oriHeight.
    /// </summary>
    [SerializeField]
    private float passFactorRadius = 0.35f;
    [SerializeField]
    private float passFactorHeight = 2.8f;
    private float oriRadius = 0f;
    private float oriHeight = 0f;


    private GameObject shieldEffect;
    private bool beInShield = false;

    /// <summary>
    /// Shared titan tuning: target scale rate, growth rate and run-animation speeds.
    /// </summary>
    private TitanRunningData titanRunningData = Singleton<TitanRunningData>.Instance;
    /// <summary>
    /// While true, the BeInTitan setter restores size at once instead of starting the shrink.
    /// </summary>
    private bool isResetTitan = false;
    private bool beInTitan = false;

    /// <summary>
    /// Scale, controller radius and run-animation speed saved when titan starts, and restored when
    /// it ends.
    /// </summary>
    private Vector3 oriScale = Vector3.one;
    private float radiusBak = 0.2f;
    private float oriRunAnimSpeed = 1.0f;

    /// <summary>
    /// BeTitaning is true while growing and BeDeTitaning while shrinking; titaning and deTitaning
    /// run only while their flag is set.
    /// </summary>
    public bool BeTitaning = false;
    public bool BeDeTitaning = false;

    private bool beInLightning = false;
    private GameObject lightningEffectBefore;
    private GameObject lightningEffect;
    private GameObject lightningEffectAfter;
    /// <summary>
    /// True during the warning countdown started by PreLightning; lightningTimer accumulates toward
    /// RoleRunLogic.LightningTime.
    /// </summary>
    private bool enableLightning = false;
    private float lightningTimer = 0f;

    private GameObject attackWarning;
    /// <summary>
    /// Backing field of BeInBeattack; the warning marker is created lazily.
    /// </summary>
    private bool beInBeattack = false;

    /// <summary>
    /// Caches sibling components and links them back to this control. Anim is fetched only if the
    /// Inspector left it empty. CurShadow is dereferenced without being fetched, so it must be
    /// assigned in the Inspector.
    /// </summary>
    private void Awake()
    {
        Controller = (CharacterController)GetComponent(typeof(CharacterController));
        CurSpeedManager = (NPCSpeedManager)GetComponent(typeof(NPCSpeedManager));
        if (null == Anim)
            Anim = GetComponent<DynamicAnimControl4Hero>();

        CollisionFlag = (CollisionFlags)0;

        CurAccLogic = (NPCAccelerateTrickLogic)GetComponent(typeof(NPCAccelerateTrickLogic));
        CurBounceLogic = (NPCBounceTrickLogic)GetComponent(typeof(NPCBounceTrickLogic));
        CurAnimEvent = (NPCRoleAnimEvent)GetComponent(typeof(NPCRoleAnimEvent));

        CurRoleTexture = (RoleTexture)GetComponent(typeof(RoleTexture));

        CurShadow.CurCtrl = this;

        //other
        CurSpeedManager.ThisNPCControl = this;
        CurAccLogic.CurCtrl = this;
        CurBounceLogic.CurCtrl = this;
        CurRoleTextureLogic = new NPCSwitchRoleTextureLogic(this);
    }

    /// <summary>
    /// Runs the frame's steps in a fixed order, and each step skips itself when the UI pauses the
    /// game. The off-road simulations wait for CameraFocus.GameStartTruly, and the stuck check also
    /// stops once the level is won.
    /// </summary>
    void Update()
    {
        CallUpdate(GameUIController.m_pIns.m_PauseGame);
        itemLogicUpdate(GameUIController.m_pIns.m_PauseGame);
        if (CameraFocus.GameStartTruly)
        {
            simulateUpdate(GameUIController.m_pIns.m_PauseGame);
            simulateDashUpdate(GameUIController.m_pIns.m_PauseGame);
        }
        checkRoleIsStuck(GameUIController.m_pIns.m_PauseGame || Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN);

        lightningCount(GameUIController.m_pIns.m_PauseGame);
        titaning(GameUIController.m_pIns.m_PauseGame);
        deTitaning(GameUIController.m_pIns.m_PauseGame);
    }

    /// <summary>
    /// Replaces the dash roll interval and table; the map reference is stored, not copied.
    /// </summary>
    public void InitDashInfo(IDictionary<float, int> _dashMap, float _dashTime)
    {
        dashCountTime = _dashTime;
        dashSimulateConfigInfoMap = _dashMap;
    }

    /// <summary>
    /// Every dashCountTime seconds, rolls for a dash item while the NPC is not dashing and not
    /// ahead of the player (deltaDis ≥ 0). Random.Range(0, 100) yields 0..99, so a factor of 10
    /// succeeds on 10 of 100 draws, 100 always succeeds and 0 never does.
    /// </summary>
    private void simulateDashUpdate(bool _pause)
    {
        if (_pause)
            return;

        if (BeInDash)
            return;

        if (deltaDis < 0)
            return;

        dashCountTimer += Time.deltaTime;
        if (dashCountTimer >= dashCountTime)
        {
            int _dashFactor = -1;
            foreach (KeyValuePair<float, int> kvp in dashSimulateConfigInfoMap)
            {
                if (deltaDis <= kvp.Key)
                {
                    _dashFactor = kvp.Value;
                    break;
                }
            }

            // No key reached the gap, for example 70 m with the default map, so the roll always
            // succeeds.
            if (_dashFactor == -1)
                _dashFactor = 100;

            if (UnityEngine.Random.Range(0, 100) < _dashFactor)
                AddItem((int)ItemType.ICPDash);

            dashCountTimer = 0f;
        }
    }

    /// <summary>
    /// simulateUpdate writes this every unpaused frame. True to false starts the timer and records
    /// HP, false to false keeps adding frame time, and false to true replaces HP with
    /// simulateNPCHP's result and clears both values. True to true does nothing.
    /// </summary>
    public bool BInRoadTogger{
        get{
            return bInRoadTogger;
        }
        private set{
            if (bInRoadTogger && !value)
            {
                hpTimer += Time.deltaTime;
                hpWhenOutRoad = CurPropety.NPCHP;
                bInRoadTogger = value;
            }
            else if (!bInRoadTogger && value)
            {
                CurPropety.NPCHP = simulateNPCHP(hpWhenOutRoad, hpTimer, CurPropetyBak.NPCHP);
                hpTimer = 0f;
                hpWhenOutRoad = 0;
                bInRoadTogger = value;
            }
            else if (!bInRoadTogger)
                hpTimer += Time.deltaTime;
            else
            { }
        }
    }

    /// <summary>
    /// Picks a random HP within ±(time / hpParam × initial HP) of the HP when the stretch began,
    /// clamped to the lower and upper fractions of initial HP. With the defaults, initial 100, 30 s
    /// away and 60 before: the change is (int)(30/120×100) = 25, so the range is 35..85. The int
    /// overload's maximum is exclusive, hence the +1.
    /// </summary>
    private int simulateNPCHP(int _hpBefore, float _dismissTime, int _initHP)
    {
        int _hpShouldBeChange = (int)(_dismissTime / hpParam * _initHP);
        int _hpMin = _hpBefore - _hpShouldBeChange;
        int _lowLimitHp = (int)(lowerLimitHPParam * _initHP);
        if (_hpMin <= _lowLimitHp)
            _hpMin = _lowLimitHp;

        int _hpMax = _hpBefore + _hpShouldBeChange;
        _lowLimitHp = (int)(upperLimitHPParam * _initHP);
        if (_hpMax >= _lowLimitHp)
            _hpMax = _lowLimitHp;

        return UnityEngine.Random.Range(_hpMin, _hpMax + 1);
    }


    /// <summary>
    /// Casts 10 units straight down; a hit counts as being on the road, and nothing is simulated.
    /// Otherwise the branch for the current ThemeID runs a timer against the Key of the matching
    /// NPCProperty factor, then rolls against its Value to grant an item, gold or a kill through
    /// PKLogic. Other theme IDs simulate nothing.
    /// </summary>
    private void simulateUpdate(bool _pause)
    {
        if (_pause)
            return;

        Ray ray = new Ray(transform.position, new Vector3(0, -1, 0));
        RaycastHit hit;
        BInRoadTogger = Physics.Raycast(ray, out hit, 10.0F);

        if (BInRoadTogger)
            return;

        if (PKRunningLogic.m_pIns.ThemeID == 4)
        {
            numTimer += Time.deltaTime;
            if (numTimer >= CurPropety.NumFactor.Key)
            {
                // The roll yields 0..99 and is compared with <=, so a Value of 30 passes on 31 of
                // 100 draws.
                if (UnityEngine.Random.Range(0, 100) <= CurPropety.NumFactor.Value)
                {
                    StudyItemType _curNumItem = StudyItemTool.RndOneNumer();
                    StudyItems _tmpItem = SIInfoManager.m_pIns.GetStudyItemConfigInfo(_curNumItem);
                    // Applies the item's buff and records it in the NPC's collection, both looked
                    // up by CurNPCType in PKLogic's NPC map.
                    PKLogic.m_pIns.SI4NPCManager.GiveNPCBuff(PKLogic.m_pIns.CurNPCMap[CurNPCType], _tmpItem);
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurCollectionInfo.CollectItem(_curNumItem, 1);
                }

                numTimer = 0f;
            }
        }
        else if (PKRunningLogic.m_pIns.ThemeID == 3)
        {
            fruitTimer += Time.deltaTime;
            if (fruitTimer >= CurPropety.FruitFactor.Key)
            {
                if (UnityEngine.Random.Range(0, 100) <= CurPropety.FruitFactor.Value)
                {
                    StudyItemType _curFruitItem = StudyItemTool.RndOneFruit();
                    StudyItems _tmpItem = SIInfoManager.m_pIns.GetStudyItemConfigInfo(_curFruitItem);
                    PKLogic.m_pIns.SI4NPCManager.GiveNPCBuff(PKLogic.m_pIns.CurNPCMap[CurNPCType], _tmpItem);
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurCollectionInfo.CollectItem(_curFruitItem, 1);
                }

                fruitTimer = 0f;
            }
        }
        else if (PKRunningLogic.m_pIns.ThemeID == 2)
        {
            coinTimer += Time.deltaTime;
            if (coinTimer >= CurPropety.CoinFactor.Key)
            {
                if (UnityEngine.Random.Range(0, 100) <= CurPropety.CoinFactor.Value)
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurStatisticsInfo.Gold += 1;

                coinTimer = 0f;
            }
        }
        else if (PKRunningLogic.m_pIns.ThemeID == 5)
        {
            monsterTimer += Time.deltaTime;
            if (monsterTimer >= CurPropety.MonsterFactor.Key)
            {
                if (UnityEngine.Random.Range(0, 100) <= CurPropety.MonsterFactor.Value)
                    PKLogic.m_pIns.CurNPCMap[CurNPCType].CurStatisticsInfo.MonsterKill += 1;

                monsterTimer = 0f;
            }
        }
    }

    /// <summary>
    /// Requires an NPCHero on the same object; the first read caches it.
    /// </summary>
    public NPCHero CurHeroInfo
    {
        get
        {
            if (null == curHeroInfo)
                curHeroInfo = GetComponent<NPCHero>();
            return curHeroInfo;
        }
    }

    /// <summary>
    /// The setter also mirrors the type onto NPCHero.
    /// </summary>
    public PKNPCType CurNPCType
    {
        get
        {
            return curNPCType;
        }
        set
        {
            curNPCType = value;
            CurHeroInfo.CurNPCType = value;
        }
    }

    //每一关开始前重置，避免创建新的
    public void Reset4Level()
    {
        // Mirrors Reset but passes the backed-up NPCAI to init, so it pairs with the Init overload
        // that takes one. It ends titan transitions, re-applies the backed-up setup, resets the
        // trick, speed and item helpers and every simulation timer, and restores the controller
        // shape.
        resetTitan();
        CollisionFlag = (CollisionFlags)0;
        VerticalSpeed = 0.0f;
        CurCharacterState = CharacterState.Running;
        playRunAnim();

        bounceFlag = false;
        bounceHieght = 0.0f;

        init(CurSettingBak, CurPropetyBak, CurNPCAIBak);

        CurAccLogic.Reset();
        CurBounceLogic.Reset();
        CurSpeedManager.Reset();

        timeCounter4SwitchWay = 0;
        attackCDTimer = 0;

        beDead = false;
        RoleControl.m_pIns.NPCIsDead = false;

        ResetItemManager();

        numTimer = 0f;
        fruitTimer = 0f;
        coinTimer = 0f;
        monsterTimer = 0f;

        dashCountTimer = 0f;
        // Writes the field, not the property, so no HP re-simulation runs.
        bInRoadTogger = true;
        hpTimer = 0f;
        hpWhenOutRoad = 0;

        beginRun = false;
        initPassLogic();
        NPCViewLogic.m_pIns.HideHP();

        if (enableLightning)
        {
            enableLightning = false;
            lightningTimer = 0f;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
        startAnimPlay = false;
    }

    /// <summary>
    /// Saves what Reset4Level later hands back to init.
    /// </summary>
    private void backUp(NPCSetting _setting, NPCProperty _property, NPCAI _ai)
    {
        CurSettingBak = _setting;
        CurPropetyBak = _property;
        CurNPCAIBak = _ai;
    }

    /// <summary>
    /// Sets up the NPC with an explicit AI, records the inputs for Reset4Level, starts running in
    /// _rowType's lane and, in level mode, shows this NPC's icon.
    /// </summary>
    public void Init(PKNPCType _npcType, NPCSetting _setting, NPCProperty _property, NPCAI _ai, ROW_TYPE _rowType)
    {
        init(_setting, _property, _ai);
        backUp(_setting, _property, _ai);
        CurNPCType = _npcType;
        CurCharacterState = CharacterState.Running;
        playRunAnim();

        bounceFlag = false;
        bounceHieght = 0.0f;
        CurRunWay = _rowType;

        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            MainPanelLogic.m_pIns.SetLevelNpcIcon((int)CurNPCType);
        }
    }

    /// <summary>
    /// Copies run speed and the lane-switch, attack and follow tuning from the AI and property,
    /// fetches the skill, and clears the shield, titan, lightning and warning states.
    /// </summary>
    private void init(NPCSetting _setting, NPCProperty _property, NPCAI _ai)
    {
        AccelerationReset();

        RunSpeed = _property.NPCRunSpeed;
        NPCAI _curAI = _ai;

        TimeLength4Switch = _curAI.SwitchCD;
        SwitchPro = _curAI.SwitchPro;
        AttackCD = _curAI.AtkCD;
        farDis = _curAI.FarDis;
        time4Follow = _curAI.FollowCD;

        ///<Plus>设置技能
        CurSkill = null;
        CurSkill = NPCSkillLogicManager.m_pIns.GetSkill(_setting.CurSkillType);
        ///</Plus>

        CurPropety = _property;
        // Static field, so the last NPC initialised sets it for every NPCSpeedManager.
        NPCSpeedManager.m_spDelta = _property.NPCDeltaSpeed;

        BeInShield = false;
        // With isResetTitan set, the BeInTitan setter restores scale, radius and run-animation
        // speed immediately instead of starting the shrink.
        if (BeInTitan)
        {
            isResetTitan = true;
            BeInTitan = false;
            isResetTitan = false;
        }
        enableLightning = false;
        lightningTimer = 0f;
        BeInLightning = false;

        BeInBeattack = false;

        CurRoleTextureLogic.Reset();
    }

    /// <summary>
    /// Init for callers without an NPCAI. The AI comes from the property's AILevel, and only the
    /// setting and property are backed up. It also initialises the level-finish logic and
    /// re-enables the controller that death disables.
    /// </summary>
    public void Init(PKNPCType _npcType, NPCSetting _setting, NPCProperty _property, ROW_TYPE _rowType)
    {
        init(_setting, _property);
        backUp(_setting, _property);
        CurNPCType = _npcType;
        CurCharacterState = CharacterState.Running;
        playRunAnim();

        bounceFlag = false;
        bounceHieght = 0.0f;
        CurRunWay = _rowType;

        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();

        Controller.enabled = true;

    }

    private void init(NPCSetting _setting, NPCProperty _property)
    {
        AccelerationReset();

        RunSpeed = _property.NPCRunSpeed;
        // A missing AILevel key in AIMap throws here.
        NPCAI _curAI = PKLogic.m_pIns.NPCConfigInfo.AIMap[_property.AILevel];

        TimeLength4Switch = _curAI.SwitchCD;
        SwitchPro = _curAI.SwitchPro;
        AttackCD = _curAI.AtkCD;
        farDis = _curAI.FarDis;
        time4Follow = _curAI.FollowCD;

        ///<Plus>设置技能
        CurSkill = null;
        CurSkill = NPCSkillLogicManager.m_pIns.GetSkill(_setting.CurSkillType);
        ///</Plus>

        CurPropety = _property;
        NPCSpeedManager.m_spDelta = _property.NPCDeltaSpeed;

        BeInShield = false;
        if (BeInTitan)
        {
            isResetTitan = true;
            BeInTitan = false;
            isResetTitan = false;
        }
        enableLightning = false;
        lightningTimer = 0f;
        BeInLightning = false;

        BeInBeattack = false;

        CurRoleTextureLogic.Reset();
    }

    private void backUp(NPCSetting _setting, NPCProperty _property)
    {
        CurSettingBak = _setting;
        CurPropetyBak = _property;
    }

    //每一局新游戏时重置调用
    public void Reset()
    {
        resetTitan();
        CollisionFlag = (CollisionFlags)0;
        VerticalSpeed = 0.0f;
        CurCharacterState = CharacterState.Running;
        playRunAnim();

        bounceFlag = false;
        bounceHieght = 0.0f;

        init(CurSettingBak, CurPropetyBak);

        CurAccLogic.Reset();
        CurBounceLogic.Reset();
        CurSpeedManager.Reset();

        timeCounter4SwitchWay = 0;
        attackCDTimer = 0;

        beDead = false;
        RoleControl.m_pIns.NPCIsDead = false;

        ResetItemManager();

        numTimer = 0f;
        fruitTimer = 0f;
        coinTimer = 0f;
        monsterTimer = 0f;


        dashCountTimer = 0f;
        bInRoadTogger = true;
        hpTimer = 0f;
        hpWhenOutRoad = 0;
        beginRun = false;

        initPassLogic();
        NPCViewLogic.m_pIns.HideHP();
        if (enableLightning)
        {
            enableLightning = false;
            lightningTimer = 0f;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
        startAnimPlay = false;
    }

    /// <summary>
    /// Puts back the scale, radius and run-animation speed saved when titan started.
    /// </summary>
    private void resetTitaning()
    {
        transform.localScale = oriScale;
        Controller.radius = radiusBak;
        runAnimSpeed = oriRunAnimSpeed;
    }

    /// <summary>
    /// Ends any grow or shrink transition at once and hides all three lightning effects; beInTitan
    /// itself is left unchanged.
    /// </summary>
    private void resetTitan()
    {
        if (BeTitaning)
        {
            BeTitaning = false;
            resetTitaning();
        }
        if (BeDeTitaning)
        {
            BeDeTitaning = false;
            resetTitaning();
        }
        resetLightningEffectBefore();
        resetLightningEffect();
        resetLightningEffectAfter();
    }

    /// <summary>
    /// Saves the controller's Inspector shape before initPassLogic may replace it. initPassLogic
    /// reads CurSkill, so Init must already have run.
    /// </summary>
    void Start()
    {
        oriHeight = Controller.height;
        oriRadius = Controller.radius;
        initPassLogic();
    }

    /// <summary>
    /// With SkillNew, the controller uses the pass shape that passCheck toggles; otherwise it uses
    /// the shape saved in Start.
    /// </summary>
    private void initPassLogic()
    {
        if (CurSkill.CurSkillType.Equals(SkillType.SkillNew))
        {
            Controller.height = passFactorHeight;
            Controller.radius = passFactorRadius;
        }
        else
        {
            Controller.height = oriHeight;
            Controller.radius = oriRadius;
        }
    }

    /// <summary>
    /// Called every CallUpdate. A pending bounce launches first, even in the air. A grounded NPC
    /// then looks 5 units ahead: a Tuteng, or an obstacle taller than 3.5, forces a lane-change
    /// roll, and a lower obstacle is jumped to clear max(its height, m_jumpHeight) + 0.3. For
    /// example, an obstacle 1.2 tall with the normal 2.5 height gives 2.8.
    /// </summary>
    public void Jump()
    {
        if (BeInTitan)
            return;

        if (bounceFlag)
        {
            VerticalSpeed = Common.CalculateJumpVerticalSpeed(bounceHieght, (float)Gravity);
            bounceFlag = false;
            bounceHieght = 0;
        }

        if (!IsGrounded())
            return;

        Ray ray = new Ray(transform.position, new Vector3(0, 0, 1));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 5.0f))
        {
            if (hit.collider.gameObject.CompareTag("Tuteng"))
            {
                // Setting the counter to the interval makes callSwitch roll at once, still subject
                // to SwitchPro.
                timeCounter4SwitchWay = TimeLength4Switch;
                callSwitch();
            }
            else
            {
                string _tag = hit.collider.gameObject.tag;
                // && binds tighter than ||, so this matches registered obstacle tags except
                // bridges, or any car or flower-car tag.
                if (Singleton<GameRunningInfo>.Instance.Contains(_tag) && !_tag.Contains(CommonStr.Instance.BridgeStr)
                    || _tag.StartsWith(CommonStr.Instance.CarStr) || _tag.StartsWith(CommonStr.Instance.FlowerCarStr))
                {
                    Bounds _curBound = hit.collider.bounds;
                    float _upWard = _curBound.size.y;
                    if (_upWard > 3.5f)
                    {
                        timeCounter4SwitchWay = TimeLength4Switch;
                        callSwitch();
                    }
                    else
                    {
                        if (m_jumpHeight > _upWard)
                            _upWard = m_jumpHeight;

                        VerticalSpeed = Common.CalculateJumpVerticalSpeed(_upWard + 0.3f, (float)Gravity);
                        SwitchAnimPlay("Jump");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only CallUpdate calls this, and only with no collision flags, so it normally subtracts
    /// Gravity × deltaTime.
    /// </summary>
    private void applyGravity()
    {
        VerticalSpeed = IsGrounded() ? 0 : VerticalSpeed - Gravity * Time.deltaTime;
    }

    /// <summary>
    /// Starts the two-second window after which CallUpdate sets RunSpeed to 14. init overwrites the
    /// 22 set here with NPCRunSpeed right away.
    /// </summary>
    private void AccelerationReset()
    {
        m_fAccelerationTime = 2.0f;
        m_fTimer = 0;
        RunSpeed = 22.0f;
        m_bChangeSpeed = true;
    }


    /// <summary>
    /// Once per game, parents the NPC to the player's paper plane at a fixed local offset and yaw,
    /// puts it in the right lane, and detaches it after 3.1 s via playIdle.
    /// </summary>
    public void PlayStartPaperAnim()
    {
        if (!startAnimPlay)
        {
            transform.parent = RoleControl.m_pIns.PaperPlaneObj.transform;
            transform.localPosition = new Vector3(1.6f, 1.8f, 0.6f);
            transform.localEulerAngles = new Vector3(0, -90, 0);
            startAnimPlay = true;
            CurRunWay = ROW_TYPE.RIGHT;
            Singleton<InvokeManager>.Instance.Invoke(3.1f, playIdle);
        }

    }

    /// <summary>
    /// After detaching, localEulerAngles is the world rotation, so the NPC faces world forward
    /// again.
    /// </summary>
    private void playIdle()
    {
        transform.parent = null;
        transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Called every paused frame on the main panel before the real start. When the playing Joke
    /// clip has under 0.1 s left, it crossfades to the next one, wrapping from the last to the
    /// first. If neither clip plays, it starts Joke2.
    /// </summary>
    private void playAnimBeforeStart()
    {
        bool _animPlaying = false;
        for (int i = 0; i < BeforeAnimLit.Length; i++)
        {
            if (Anim.IsPlaying(BeforeAnimLit[i]))
            {
                _animPlaying = true;
                if (Anim[BeforeAnimLit[i]].length - Anim[BeforeAnimLit[i]].time < 0.1)
                    playJokeAnim(BeforeAnimLit[i == BeforeAnimLit.Length - 1 ? 0 : i + 1]);

                break;
            }
        }

        if (!_animPlaying)
            playJokeAnim(BeforeAnimLit[1]);

        PlayStartPaperAnim();
    }

    /// <summary>
    /// Clips play once, so the cycle relies on playAnimBeforeStart's 0.1 s check.
    /// </summary>
    private void playJokeAnim(string _animName)
    {
        Anim[_animName].speed = jokeAnimationSpeed;
        Anim[_animName].wrapMode = WrapMode.Once;
        Anim.CrossFade(_animName);
    }

    /// <summary>
    /// Positive when the player is ahead. Outside level mode the progress bar supplies the value;
    /// in level mode it is player z minus NPC z, so a player at 120 and NPC at 100 gives 20.
    /// </summary>
    private float deltaDis
    {
        get
        {
            if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
                return PKProgressbar.m_pIns.DeltaDis;
            return RoleControl.m_pIns.transform.position.z - transform.position.z;
        }
    }

    /// <summary>
    /// Per-frame movement and AI. It stops after a win, runs only the pre-start idle while paused,
    /// and freezes while the NPC or the player is dead. Otherwise it jumps, moves, updates
    /// statistics and UI, advances lane changes, then runs follow AI, lane correction, attack,
    /// look-back and warning in that order.
    /// </summary>
    public void CallUpdate(bool _pause = false)
    {
        if (Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN)
            return;

        if (_pause)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL && !CameraFocus.GameStartTruly)
            {
                playAnimBeforeStart();
            }

            return;
        }

        // Nothing moves while either side is dead; the warning marker is hidden.
        if (beDead || RoleControl.m_pIns.m_bDead)
        {
            if (BeInBeattack)
                BeInBeattack = false;
            return;
        }

        // One-time start work: plays the run clip, shows HP and credits both level goals for this
        // NPC type.
        if (!beginRun && CameraFocus.GameStartTruly)
        {
            beginRun = true;
            playRunAnim();

            NPCViewLogic.m_pIns.ShowHP(1f);
            if (PKProgressbar.m_pIns != null && !PKProgressbar.m_pIns.CouldShowPKHP)
            {
                PKProgressbar.m_pIns.CouldShowPKHP = true;
                NPCViewLogic.m_pIns.ShowHPObj();
            }

            LevelStatistic.m_pIns.UpdateCurLevelTarget(npcDefeatGoalMap[CurNPCType], 1);
            LevelStatistic.m_pIns.UpdateCurLevelTarget(npcGoalMap[CurNPCType], 1);
        }

        m_fTimer += Time.deltaTime;

        if (m_fTimer > m_fAccelerationTime && m_bChangeSpeed)
        {
            RunSpeed = 14.0f;
            m_bChangeSpeed = false;
        }
        Jump();

        // 超过地图了
        if (transform.position.y < 0)
        {
            // Below y = 0 the vertical speed is cleared so the NPC stops sinking.
            VerticalSpeed = 0f;
        }

        Vector3 moveDirection = transform.forward;
        // Forward motion is scaled by the speed manager's multiplier; RunSpeed 14 with speed 1.5
        // gives 21 units per second before deltaTime.
        Vector3 delta = (moveDirection * RunSpeed * CurSpeedManager.speed + new Vector3(0, VerticalSpeed, 0));
        delta *= Time.deltaTime;
        CollisionFlag = Controller.Move(delta);

        ///<Plus>记录
        Vector3 _deltaWithoutY = delta;
        _deltaWithoutY.y = 0;
        // Derived from the player's run length plus the z gap scaled by 1.05, so an NPC 10 units
        // ahead reads 10.5 more than the player.
        PKLogic.m_pIns.CurNPCMap[CurNPCType].CurStatisticsInfo.Length = RoleRunLogic.m_pIns.CurStatisticsInfo.Length + (transform.position.z - RoleControl.m_pIns.transform.position.z) * 1.05f;
        ///</Plus>

        callSwitch();

        ///<Plus>
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            PKProgressbar.m_pIns.UpdateNPCPos(transform.position);

            // Mirrors the dash state to the progress bar, and switches back to Running only when
            // the bar currently shows Dashing.
            if (BeInDash)
            {
                PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Dashing);
            }
            if (PKProgressbar.m_pIns.NPCInfo.CurStatus == PKStatus.Dashing && !BeInDash)
            {
                PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Running);
            }
        }
        else
        {
            MainPanelLogic.m_pIns.UpdateNPCProgressBar(transform.position.z);
        }
        ///</Plus>

        if (CollisionFlag == CollisionFlags.None)
        {
            // Gravity applies only while the last Move reported no contact and the NPC is above y
            // = 0.
            if (transform.position.y > 0)
            {
                // 模拟下降
                applyGravity();
            }
        }
        // The pending lane move advances before aiLogic and correct, which both skip while
        // inSwitchWay is set.
        updateSwitch();

        // ai
        aiLogic();
        correct();
        // 攻击CD
        if (AttackCD > 0)
        {
            // AttackCD ≤ 0 disables attacks. Otherwise the timer counts up to the cooldown and
            // Attack resets it. While titan, Attack returns without resetting, so it retries every
            // frame.
            if (attackCDTimer >= AttackCD)
            {
                Attack();
            }
            else
            {
                attackCDTimer += Time.deltaTime;
            }
        }

        // NPC 回头
        float _dis = deltaDis;
        // The NPC looks back when it is between 1 and 50 units ahead of the player (negative
        // deltaDis), at most once per lookBackCD.
        if (_dis < -1.0f && _dis > -50)
        {
            if (lookBackTimer >= lookBackCD)
            {
                this.NPCLookBack();
            }
            else
            {
                lookBackTimer += Time.deltaTime;
            }
        }

        // Warning marker while the player is 3 to 100 units ahead. The first frame turns it on,
        // which places it, and later frames move it with the lane.
        if (_dis > 3f && _dis < 100f)
        {
            if (!BeInBeattack)
                BeInBeattack = true;
            else
                UpdatePKWarningPos(CurRunWay);
        }
        else if (BeInBeattack)
        {
            BeInBeattack = false;
        }

        // The HP bar is placed from the NPC's z distance to the camera.
        float _disInScreen = transform.position.z - CameraController.m_pIns.transform.position.z;
        NPCViewLogic.m_pIns.UpdateNPCHP(_disInScreen, HPRoot.transform.position);
    }
    /// <summary>
    /// Outside lane changes, eases x toward the current lane's centre with smothMove and snaps once
    /// within deltaCondition.
    /// </summary>
    private void correct()
    {
        if (inSwitchWay)
            return;

        if (CurRunWay == ROW_TYPE.LEFT)
        {
            //修正x
            if (Mathf.Abs(transform.position.x + 2) > deltaCondition)
            {
                smothMove(-2);
            }
            else
            {
                transform.position = transform.position.SetX(-2);
            }
        }
        else if (CurRunWay == ROW_TYPE.RIGHT)
        {
            //修正x
            if (Mathf.Abs(transform.position.x - 2) > deltaCondition)
            {
                smothMove(2);
            }
            else
            {
                transform.position = transform.position.SetX(2);
            }
        }
        else
        {
            //修正x
            if (Mathf.Abs(transform.position.x) > deltaCondition)
            {
                smothMove(0);
            }
            else
            {
                transform.position = transform.position.SetX(0);
            }
        }

    }

    /// <summary>
    /// Plays the attack clip first, which re-rolls isAttack1, then deals NPCAtk through NPCHero.
    /// </summary>
    public void Attack()
    {
        if (BeInTitan)
            return;

        attackCDTimer = 0;

        SwitchAnimPlay("Attack");
        CurHeroInfo.Attack(CurPropety.NPCAtk, isAttack1);
    }

    /// <summary>
    /// Resets the look-back timer and asks the NPCLookBack component on the same object to play for
    /// this NPC type.
    /// </summary>
    private void NPCLookBack()
    {
        lookBackTimer = 0;
        gameObject.GetComponent<NPCLookBack>().LookBack(CurNPCType);

        int _backRandom = 0;
        if (CurNPCType == PKNPCType.Role1 || CurNPCType == PKNPCType.Role2 || CurNPCType == PKNPCType.Role3)
        {
            _backRandom = Random.Range(1, 3);
        }
        else
        {
            _backRandom = 1;
        }
    }
    /// <summary>
    /// SlideLeft passes Pro 1 and SlideRight passes Pro 0. The value matters only from the middle
    /// lane, since side lanes always move toward the middle.
    /// </summary>
    public void SlideLeft()
    {
        switchRunWay(1);
    }
    public void SlideRight()
    {
        switchRunWay(0);
    }

    //被攻击(角色)
    public void BeAttack(int _hitPoint, bool _isPlayer)
    {
        // Titan ignores hits, and an active shield absorbs exactly one hit and is removed. Any
        // other hit goes through beAttack as a non-lightning hit.
        if (BeInTitan)
            return;

        if (BeInShield)
        {
            BeInShield = false;
            return;
        }

        beAttack(_hitPoint, false);
    }

    /// <summary>
    /// Shows the hurt state and clip, then subtracts HP while it stays positive; a hit equal to or
    /// above current HP (50 on 50) zeroes it. At zero, a Revive skill may take over and stop here.
    /// Otherwise the NPC is marked dead, its controller disabled, the death clip played and the PK
    /// and level end logic run.
    /// </summary>
    private void beAttack(int _hitPoint, bool _isLight = false)
    {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.BeAttack);
        }
        else
        {
            MainPanelLogic.m_pIns.LevelProgressHurtAnim(false, _isLight);
        }
        SwitchAnimPlay("BeAttack");

        if (CurPropety.NPCHP > _hitPoint)
        {
            CurPropety.NPCHP -= _hitPoint;
            // HP ratio against the backed-up maximum; 30 of 120 shows 0.25.
            NPCViewLogic.m_pIns.ShowHP(CurPropety.NPCHP * 1.0f / CurPropetyBak.NPCHP);
        }
        else
        {
            CurPropety.NPCHP = 0;

            if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Dead);
            }

            // Short-circuit evaluation means the cast to NPCSkillRevive happens only when the
            // skill type is Revive.
            if (CurSkill.CurSkillType.Equals(SkillType.Revive) && ((NPCSkillRevive)CurSkill).UseReviveSkill(this))
            {
                return;
            }

            if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                PKProgressbar.m_pIns.UpdateNPCState(PKStatus.RealDead);
            }

            LevelStatistic.m_pIns.StopTimingBeat();
            beDead = true;
            Controller.enabled = false;
            RoleControl.m_pIns.NPCIsDead = true;
            SwitchAnimPlay("Dead");
            PKLogic.m_pIns.Accounts(CurNPCType);
            GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BURN, PKEND_TYPE.NPCDeath);

            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_PK_Enemy_Death);
            Singleton<LevelFinishLogic>.Instance.RoleNPCDeadLogic(false);
        }
    }

    /// <summary>
    /// Adds HP capped at the backed-up maximum; 90 + 50 with a maximum of 120 gives 120.
    /// </summary>
    public void HealHP(int _deltaHP)
    {
        if (CurPropety.NPCHP + _deltaHP > CurPropetyBak.NPCHP)
            CurPropety.NPCHP = CurPropetyBak.NPCHP;
        else
            CurPropety.NPCHP += _deltaHP;
    }

    /// <summary>
    /// Sets HP to a fraction of the maximum (rate 0.5 on 120 gives 60), moves the NPC to the middle
    /// lane, and clears motion, tricks, cooldowns, shield, titan and lightning.
    /// </summary>
    public void Revive(float _rate)
    {
        if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Revive);
        }

        CurPropety.NPCHP = (int)(CurPropetyBak.NPCHP * _rate);
        transform.position = transform.position.SetX(0);
        CurRunWay = ROW_TYPE.MIDDLE;
        CollisionFlag = (CollisionFlags)0;
        VerticalSpeed = 0.0f;
        CurCharacterState = CharacterState.Running;
        bounceFlag = false;
        bounceHieght = 0.0f;
        CurAccLogic.Reset();
        CurBounceLogic.Reset();

        timeCounter4SwitchWay = 0;
        attackCDTimer = 0;

        BeInShield = false;
        BeInTitan = false;

        BeInLightning = false;
        if (enableLightning)
        {
            enableLightning = false;
            lightningTimer = 0f;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
    }

    /// <summary>
    /// Reads the flags from the last Controller.Move in CallUpdate.
    /// </summary>
    public bool IsGrounded()
    {
        return ((CollisionFlag & CollisionFlags.Below) != 0);
    }



    /// <summary>
    /// Counts up to TimeLength4Switch, then rolls 0..99 against SwitchPro (35 passes on 36 of 100)
    /// for a lane change, restarting the count either way.
    /// </summary>
    private void callSwitch()
    {
        if (timeCounter4SwitchWay >= TimeLength4Switch)
        {
            if (UnityEngine.Random.Range(0, 100) <= SwitchPro)
            {
                switchRunWay(-1);
            }
            timeCounter4SwitchWay = 0;
        }
        else
        {
            timeCounter4SwitchWay += Time.deltaTime;
        }
    }

    /// <summary>
    /// Once time4Follow has passed outside a lane change, aiFunc runs every frame until one of its
    /// branches resets the timer.
    /// </summary>
    private void aiLogic()
    {
        //防止和main角色距离过远导致压线
        if (!inSwitchWay)
        {

            if (timeCounter4Follow <= time4Follow)
            {
                timeCounter4Follow += Time.deltaTime;
            }
            else
            {
                aiFunc();
            }
        }
    }

    /// <summary>
    /// In the player's lane with the NPC ahead within (nearDis, farDis), the NPC moves away. In
    /// another lane with the player ahead within that range, it heads toward the player's lane,
    /// though from a side lane switchRunWay only reaches the middle first.
    /// </summary>
    private void aiFunc()
    {
        if (CurRunWay == RoleControl.m_pIns.CurRowType)
        {
            float _deltaPosZ = transform.position.z - RoleControl.m_pIns.transform.position.z;
            //当前同道
            if (_deltaPosZ > nearDis && _deltaPosZ < farDis)
            {
                //换道
                switchRunWay(-1);
                timeCounter4Follow = 0;
            }
        }
        else
        {
            //角色的后方
            float _deltaPosZ = RoleControl.m_pIns.transform.position.z - transform.position.z;
            if (_deltaPosZ > nearDis && _deltaPosZ < farDis)
            {
                //需要跟随换道
                if (RoleControl.m_pIns.CurRowType == ROW_TYPE.RIGHT)
                {
                    //right
                    switchRunWay(0);
                }
                else if (RoleControl.m_pIns.CurRowType == ROW_TYPE.LEFT)
                {
                    switchRunWay(1);
                    //left
                }
                else
                {
                    switchRunWay(-1);
                    //middle
                }
                timeCounter4Follow = 0;
            }
        }
    }

    /// <summary>
    /// Advances the pending lane move each frame. For codes 1 and 2 the first argument tells
    /// whether x has not yet reached the target; for 3 and 4 it tells whether x is still on the
    /// starting side of 0. switchFlag stays set after arrival, so later frames just snap to the
    /// same x again.
    /// </summary>
    private void updateSwitch()
    {
        if (switchFlag == 1)
        {
            commonSwitchSide(transform.position.x > -2, -2, ROW_TYPE.LEFT);
        }

        if (switchFlag == 2)
        {
            commonSwitchSide(transform.position.x < 2, 2, ROW_TYPE.RIGHT);
        }

        if (switchFlag == 3)
        {
            commonSwitchMiddle(transform.position.x < 0, tFactor);
        }

        if (switchFlag == 4)
        {
            commonSwitchMiddle(transform.position.x > 0, tFactor);
        }else
        {

        }
    }

    /// <summary>
    /// Chooses the move code from the current lane. From the middle, Pro (1 left, 0 right,
    /// overridden when _pro is not -1) picks the side; a side lane always targets the middle. If
    /// canSlider refuses, no move is set. The switch timer restarts regardless.
    /// </summary>
    private void switchRunWay(int _pro = -1)
    {
        switchFlag = 0;

        //多于 + 不能太靠近最侧边 + 障碍物距离（射线）
        //当前位置 0 1 2
        if (CurRunWay == ROW_TYPE.MIDDLE)
        {
            //当前位置 0
            if (_pro != -1)
                Pro = _pro;

            if (Pro == 1)
            {
                if (canSlider(new Vector3(-1, 0, 0)))
                {
                    switchFlag = 1;
                }
            }
            else if (Pro == 0)
            {
                if (canSlider(new Vector3(1, 0, 0)))
                {
                    switchFlag = 2;
                }
            }
        }
        else if (CurRunWay == ROW_TYPE.LEFT)
        {
            if (canSlider(new Vector3(1, 0, 0)))
            {
                switchFlag = 3;
            }
        }
        else if (CurRunWay == ROW_TYPE.RIGHT)
        {
            if (canSlider(new Vector3(-1, 0, 0)))
            {
                switchFlag = 4;
            }
        }

        timeCounter4SwitchWay = 0;
    }

    /// <summary>
    /// While x is still on the starting side and farther than _factor from 0, keeps easing;
    /// otherwise it snaps to 0, takes the middle lane and re-rolls Pro.
    /// </summary>
    private void commonSwitchMiddle(bool _state, float _factor)
    {
        if (_state)
        {
            if (Mathf.Abs(transform.position.x) > _factor)
            {
                inSwitchWay = true;
                smothMove(0);
            }
            else
            {
                inSwitchWay = false;
                CurRunWay = ROW_TYPE.MIDDLE;
                transform.position = transform.position.SetX(0);
                Pro = Random.Range(0, 2);
            }
        }
        else
        {
            inSwitchWay = false;
            CurRunWay = ROW_TYPE.MIDDLE;
            transform.position = transform.position.SetX(0);
            Pro = Random.Range(0, 2);
        }
    }

    /// <summary>
    /// While x is short of the target and more than 0.1 away, keeps easing with inSwitchWay set;
    /// otherwise it snaps to the target and adopts the new lane.
    /// </summary>
    private void commonSwitchSide(bool _state, float _condition, ROW_TYPE _rowType)
    {
        float _factor = 0.1f;
        if (_state)
        {
            if (Mathf.Abs(transform.position.x - _condition) > _factor)
            {
                inSwitchWay = true;
                smothMove(_condition);
            }
            else
            {
                inSwitchWay = false;
                CurRunWay = _rowType;
                transform.position = transform.position.SetX(_condition);
            }
        }
        else
        {
            inSwitchWay = false;
            CurRunWay = _rowType;
            transform.position = transform.position.SetX(_condition);
        }
    }

    /// <summary>
    /// Each frame covers Time.deltaTime × 5 of the remaining x gap. At 60 fps that is about 8%, so
    /// a 2-unit gap shrinks by about 0.17 in the first frame.
    /// </summary>
    private void smothMove(float _x)
    {
        float _speed = 5f;
        Vector3 _xVec3 = new Vector3(_x, transform.position.y, transform.position.z);
        transform.position = Vector3.Lerp(transform.position, _xVec3, Time.deltaTime * _speed);
    }

    /// <summary>
    /// Refuses the move only when a collider within 2 units in that direction has a tag for which
    /// RoleControl.CanSlider returns true; no hit, or any other tag, allows it.
    /// </summary>
    private bool canSlider(Vector3 _direction)
    {
        Ray ray = new Ray(transform.position, _direction);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 2.0f) && RoleControl.m_pIns.CanSlider(hit.collider.gameObject.tag))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The cast applies before the integer division, so damage steps by 5 every 1000 units of |z|.
    /// At z = 2500, 2500 / 1000 = 2 gives 20, below 1000 it is 10, and the 1000 cap starts at
    /// 198000.
    /// </summary>
    private int computeHitHP(string _tag)
    {
        float _curZ = Mathf.Abs(transform.position.z);

        int _curHurtHp = (int)_curZ / 1000 * 5 + 10;

        if (_curHurtHp > 1000)
            _curHurtHp = 1000;

        return _curHurtHp;
    }

    /// <summary>
    /// While titan, the NPC hides any obstacle it touches. Otherwise, while dashing it ignores
    /// obstacles and the player. An obstacle with RoadHelpCollider deals damage once unless
    /// passCheck lets the NPC through. Touching the player restores the player's speed tricks and
    /// nudges the player's speed briefly.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit clder)
    {
        string _colliderTag = clder.gameObject.tag;
        if (BeInTitan)
        {
            if (Singleton<GameRunningInfo>.Instance.Contains(_colliderTag) || _colliderTag.StartsWith(CommonStr.Instance.CarStr) || _colliderTag.StartsWith(CommonStr.Instance.FlowerCarStr))
            {
                ExMethod.HideWholeGameobject(clder.gameObject);
                RoleControl.m_pIns.CreateHitEffect(transform);
            }
            return;
        }

        if (!clder.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
        {

            if (Singleton<GameRunningInfo>.Instance.Contains(_colliderTag) && !_colliderTag.Contains(CommonStr.Instance.BridgeStr)
                || _colliderTag.StartsWith(CommonStr.Instance.CarStr) || _colliderTag.StartsWith(CommonStr.Instance.FlowerCarStr))
            {
                ///<Plus>
                if (BeInDash)
                {
                    Physics.IgnoreCollision(Controller.Collider(), clder.collider);
                    return;
                }
                //NPCControl撞击
                RoadHelpCollider _helper = (RoadHelpCollider)clder.collider.gameObject.GetComponent(typeof(RoadHelpCollider));
                if (_helper != null)
                {
                    if (passCheck())
                        return;

                    if (!_helper.GetBeHit())
                    {
                        // Marking the helper as hit makes later contacts with the same obstacle
                        // skip the damage.
                        _helper.SetBeHit(true, int.MaxValue);
                        int _hp = this.computeHitHP(_colliderTag);
                        BeAttack(_hp, true);
                    }
                }

            }
        }
        else if (clder.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
        {
            ///<Plus>
            if (BeInDash)
            {
                Physics.IgnoreCollision(Controller.Collider(), clder.collider);
                return;
            }

            AccelerateTrickLogic.m_pIns.RestoreSpeed();
            BounceTrickLogic.m_pIns.RestoreSpeed();

            // When the player is level or ahead, the player runs 2 faster for 0.3 s; when behind,
            // 2 slower. delayTest undoes the change, and a titan player is unaffected.
            if (clder.gameObject.transform.position.z >= transform.position.z)
            {
                if (!RoleRunLogic.m_pIns.BeInTitan)
                {
                    RoleControl.m_pIns.m_runSpeed += 2f;
                    StartCoroutine(delayTest(-2f));
                }

            }
            else
            {
                if (!RoleRunLogic.m_pIns.BeInTitan)
                {
                    RoleControl.m_pIns.m_runSpeed -= 2f;
                    StartCoroutine(delayTest(2f));
                }

            }
        }
    }

    /// <summary>
    /// After 0.3 s, restores the tricks again and reverses the earlier speed change by _delta.
    /// </summary>
    private IEnumerator delayTest(float _delta)
    {
        yield return new WaitForSeconds(0.3f);
        AccelerateTrickLogic.m_pIns.RestoreSpeed();
        BounceTrickLogic.m_pIns.RestoreSpeed();
        RoleControl.m_pIns.m_runSpeed += _delta;
    }

    /// <summary>
    /// Maps the logical names to clips and sets speed and wrap mode. Each one-shot clip schedules
    /// playRunAnim after clip length / speed, so a 0.9 s attack clip at speed 1.8 returns to run
    /// after 0.5 s. Dead schedules nothing, and unknown names do nothing.
    /// </summary>
    public void SwitchAnimPlay(string _animName)
    {
        if (_animName.Equals("Run"))
        {
            _animName = "run";
            Anim[_animName].speed = runAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Loop;
            Anim.CrossFade(_animName);
            CurCharacterState = CharacterState.Running;
            inSwitchWay = false;
        }
        else if (_animName.Equals("BeAttack"))
        {
            _animName = "hurt";
            Anim[_animName].speed = beAttackAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Singleton<InvokeManager>.Instance.Invoke(Anim[_animName].clip.length / Anim[_animName].speed, playRunAnim);
        }
        else if (_animName.Equals("Attack"))
        {
            isAttack1 = Random.Range(1, 3) == 1 ? true : false;
            if (isAttack1)
            {
                _animName = "attack1";
            }
            else
            {
                _animName = "attack1";
            }
            Anim[_animName].speed = attackAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Singleton<InvokeManager>.Instance.Invoke(Anim[_animName].clip.length / Anim[_animName].speed, playRunAnim);
            CurCharacterState = CharacterState.Attacking;
        }
        else if (_animName.Equals("Jump"))
        {
            // Role1 uses its own jump clip.
            _animName = CurNPCType == PKNPCType.Role1 ? "jump1" : "jump";
            Anim[_animName].speed = jumpAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Singleton<InvokeManager>.Instance.Invoke(Anim[_animName].clip.length / Anim[_animName].speed, playRunAnim);
            CurCharacterState = CharacterState.Jumping;
        }
        else if (_animName.Equals("Dead"))
        {
            Anim[_animName].speed = dieAnimSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
        }
    }

    private void playRunAnim()
    {
        SwitchAnimPlay("Run");
    }

    /// <summary>
    /// While titan, trick triggers are switched off on contact. Triggers on the ROAD_TRIGGER layer
    /// then start the finish, bounce, accelerate or decelerate logic by tag.
    /// </summary>
    void OnTriggerEnter(Collider clder)
    {
        if (BeInTitan)
        {
            string _collierTag = clder.tag;
            if (_collierTag.StartsWith("Bounce") || _collierTag.StartsWith("DeBounce") || _collierTag.StartsWith("Decelerate") || _collierTag.StartsWith("Accelerate") || _collierTag.StartsWith("MudTrick"))
            {
                clder.gameObject.SetActive(false);
                RoleControl.m_pIns.CreateHitEffect(transform);
                return;
            }
        }

        if (clder.gameObject.layer == Common.ROAD_TRIGGER)
        {
            if (clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
            {
                Singleton<LevelFinishLogic>.Instance.FinishTriggerLogic(false);
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr))
            {
                // The BounceTrick may sit on the trigger itself or on its parent.
                BounceTrick _bite = clder.transform.GetComponent<BounceTrick>();
                if (_bite == null && clder.transform.parent != null)
                {
                    _bite = clder.transform.parent.GetComponent<BounceTrick>();
                }
                CurBounceLogic.StartBounce(_bite);

                Animation _curAni = clder.gameObject.GetComponentInChildren<Animation>();
                if (_curAni != null)
                {
                    _curAni.Play();
                }
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr))
            {
                BounceTrick _dbite = clder.transform.GetComponent<BounceTrick>();
                CurBounceLogic.StartBounce(_dbite);
                clder.gameObject.GetComponentInChildren<Animation>().Play();
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr))
            {
                AccelerateTrick _ate = clder.transform.GetComponent<AccelerateTrick>();
                CurAccLogic.StartAccelerate(_ate);
                SoundController.m_pIns.PlaySoundByName("Sprint");
            }
            else if (clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr))
            {
                DecelerateTrick _de = clder.transform.GetComponent<DecelerateTrick>();
                CurAccLogic.StartDecelerate(_de);
                SoundController.m_pIns.PlaySoundByName("Sprint");
            }
        }
    }

    /// <summary>
    /// Stores the height for the next ActiveJump launch and returns launch speed / Gravity, the
    /// time to the top under the constant deceleration that applyGravity uses.
    /// </summary>
    public float GetTimeLength(float _height)
    {
        bounceHieght = _height;
        return Common.CalculateJumpVerticalSpeed(_height, (float)Gravity) / Gravity;
    }

    /// <summary>
    /// The next Jump launches with the height stored by GetTimeLength, even in the air.
    /// </summary>
    public void ActiveJump()
    {
        bounceFlag = true;
    }

    //NPC只需要设置一个就OK，所以这里不需要levetToNPC，
    public void ActiveJumpItem(float _jumpHeight)
    {
        // Raises the minimum clearance Jump uses; a height of 4 turns the jump over a 1.2 obstacle
        // into 4.3.
        m_jumpHeight = _jumpHeight;
        IsJumpShoeTime = true;
    }

    public void RestoreJump()
    {
        IsJumpShoeTime = false;
        m_jumpHeight = normalJumpHeight;
    }

    public void AddItem(int _type)
    {
        // Items are created at the level given by the NPC's property.
        itemModuleManager.AddItem(_type, CurPropety.ItemLevel, this);
    }

    //设置吸币器能吸NPC eable = true 反之
    public void SetEnableSorbCoin(bool _able)
    {
        itemModuleManager.SorbCoin = _able;
    }

    public bool BeSorbCoin()
    {
        return itemModuleManager.SorbCoin;
    }

    public void ResetItemManager()
    {
        itemModuleManager.EndAllItem();
    }

    private void itemLogicUpdate(bool _pause)
    {
        if (_pause)
            return;

        itemModuleManager.Update();
    }


    /// <summary>
    /// Every checkTime seconds, compares local z with the last sample. Forward progress of at least
    /// 0 but under 0.1 counts as stuck and lifts the NPC 1.5 up. At 14 units per second a normal
    /// 0.1 s covers 1.4, well above the threshold.
    /// </summary>
    private void checkRoleIsStuck(bool _pause)
    {
        if (_pause)
            return;

        if (RoleControl.m_pIns.m_bDead)
            return;

        currentTime += Time.deltaTime;
        if (currentTime >= checkTime)
        {
            float _deltaPos = transform.localPosition.z - lastPosZ;
            if (_deltaPos >= 0 && _deltaPos < 0.1f)
            {
                Vector3 _posNow = transform.localPosition;
                _posNow.y += 1.5f;
                transform.localPosition = _posNow;
            }
            lastPosZ = transform.localPosition.z;
            currentTime = 0f;
        }
    }

    /// <summary>
    /// Applies only to SkillNew. If the controller is in the pass shape, this hit is ignored: the
    /// original shape returns and delayRestore is scheduled in 0.1 s. Otherwise the pass shape is
    /// applied and the hit counts.
    /// </summary>
    private bool passCheck()
    {
        if (!CurSkill.CurSkillType.Equals(SkillType.SkillNew))
            return false;

        if (Mathf.Approximately(Controller.radius, passFactorRadius))
        {
            Controller.height = oriHeight;
            Controller.radius = oriRadius;
            Singleton<InvokeManager>.Instance.Invoke(0.1f, delayRestore);

            return true;
        }

        Controller.height = passFactorHeight;
        Controller.radius = passFactorRadius;
        return false;
    }

    /// <summary>
    /// If the shape is still the original after 0.1 s, uses the skill and reapplies the pass shape;
    /// if something already reapplied it, does nothing.
    /// </summary>
    private void delayRestore()
    {
        if (!Mathf.Approximately(Controller.radius, passFactorRadius))
        {
            ((NPCSkillNew)CurSkill).UseSkill(this);
            Controller.height = passFactorHeight;
            Controller.radius = passFactorRadius;
        }
    }


    /// <summary>
    /// Creates the effect once and parents it 0.7 above the NPC, scaled by TitanRate while titan.
    /// Turning the shield off destroys the effect; Unity's null check then treats it as null, so
    /// the next activation creates a new one.
    /// </summary>
    public bool BeInShield
    {
        get
        {
            return beInShield;
        }
        set
        {
            beInShield = value;

            if (beInShield)
            {
                if (null == shieldEffect)
                    shieldEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SHIELD, Vector3.zero, Quaternion.identity, false);
                shieldEffect.transform.localScale = BeInTitan ? Vector3.one * titanRunningData.TitanRate : Vector3.one;
                shieldEffect.transform.parent = transform;
                shieldEffect.transform.localPosition = new Vector3(0, 0.7f, 0);
            }
            else if (shieldEffect != null)
            {
                Destroy(shieldEffect);
            }
        }
    }

    /// <summary>
    /// Raised with the new value before beInTitan changes, and only on actual changes.
    /// </summary>
    public event System.Action<bool> OnTitanStateChange;

    public bool BeInTitan
    {
        get
        {
            return beInTitan;
        }
        set
        {
            if (beInTitan != value)
            {
                if (OnTitanStateChange != null)
                {
                    OnTitanStateChange(value);
                }
                beInTitan = value;

                if (isResetTitan)
                {
                    resetTitaning();
                    return;
                }

                if (beInTitan)
                {
                    // Originals are saved only outside a transition, so a partly scaled size is
                    // never stored as the original.
                    if (!BeDeTitaning && !BeTitaning)
                    {
                        oriScale = transform.localScale;
                        radiusBak = Controller.radius;
                    }

                    // Without the gradual mode, the run clip speed switches at once; with it,
                    // titaning and deTitaning ramp the speed instead.
                    if (!titanRunningData.ActiveRunAnimDelta)
                    {
                        oriRunAnimSpeed = runAnimSpeed;
                        runAnimSpeed = titanRunningData.RunSpeedInTitan;
                        playRunAnim();
                    }
                    BeDeTitaning = false;
                    BeTitaning = true;
                }
                else
                {
                    if (!titanRunningData.ActiveRunAnimDelta)
                    {
                        runAnimSpeed = oriRunAnimSpeed;
                        playRunAnim();
                    }
                    if (!BeDeTitaning)
                        SoundController.m_pIns.PlaySoundByName("PostTitan");
                    BeTitaning = false;
                    BeDeTitaning = true;
                }
            }
        }
    }

    /// <summary>
    /// Grows uniformly by TitaningRate per second until scale / original reaches TitanRate, then
    /// sets that scale exactly, narrows the controller to 0.12 and ends growth. With rate 1 from
    /// scale 1 toward 2, this takes about one second.
    /// </summary>
    private void titaning(bool _pause)
    {
        if (_pause)
            return;

        if (!BeTitaning)
            return;

        if (transform.localScale.x / oriScale.x >= titanRunningData.TitanRate)
        {
            transform.localScale = oriScale * titanRunningData.TitanRate;
            Controller.radius = 0.12f;
            BeTitaning = false;

            if (titanRunningData.ActiveRunAnimDelta)
            {
                oriRunAnimSpeed = runAnimSpeed;
                runAnimSpeed = titanRunningData.RunSpeedInTitan;
                playRunAnim();
            }
        }
        else
        {
            transform.localScale += Vector3.one * Time.deltaTime * titanRunningData.TitaningRate;

            if (titanRunningData.ActiveRunAnimDelta && runAnimSpeed >= titanRunningData.RunSpeedInTitan)
                runAnimSpeed -= Time.deltaTime * titanRunningData.RunAnimDeltaSpeed;
        }
    }

    public Vector3 CenterPostion
    {
        get
        {
            return CurHeroInfo.CenterRoot.position;
        }
    }

    /// <summary>
    /// Shrinks until scale / original is 1.2 or less, then snaps back to the original scale and
    /// radius.
    /// </summary>
    private void deTitaning(bool _pause)
    {
        if (_pause)
            return;

        if (!BeDeTitaning)
            return;

        if (transform.localScale.x / oriScale.x <= 1.2f)
        {
            transform.localScale = oriScale;
            BeDeTitaning = false;
            Controller.radius = radiusBak;

            if (titanRunningData.ActiveRunAnimDelta)
            {
                runAnimSpeed = oriRunAnimSpeed;
                playRunAnim();
            }
        }
        else
        {
            transform.localScale -= Vector3.one * Time.deltaTime * titanRunningData.TitaningRate;

            if (titanRunningData.ActiveRunAnimDelta && runAnimSpeed <= oriRunAnimSpeed)
                runAnimSpeed += Time.deltaTime * titanRunningData.RunAnimDeltaSpeed;
        }
    }

    /// <summary>
    /// Setting true strikes: effect, sound, texture switch and damage from computeHitHP, with the
    /// aftermath scheduled. Setting false hides both effects and cancels the aftermath.
    /// </summary>
    public bool BeInLightning
    {
        get
        {
            return beInLightning;
        }
        set
        {
            if (beInLightning != value)
            {
                if (value)
                {
                    // These early returns leave beInLightning false, so a later true strikes
                    // again.
                    if (BeInTitan || BeInDash)
                        return;

                    if (BeInShield)
                    {
                        BeInShield = false;
                        return;
                    }

                    showLightningEffect();
                    SoundController.m_pIns.PlaySoundByName("LightnDown");
                    CurRoleTextureLogic.SwitchTexture();
                    beAttack(computeHitHP(CommonStr.Instance.CarStr), false);
                    // The aftermath effect and the Vertigo sound follow once the strike sound clip
                    // has finished.
                    Singleton<InvokeManager>.Instance.Invoke(SoundController.m_pIns.GetSoundClipByName("LightnDown").length, postLightn);
                }
                else
                {
                    resetLightningEffect();
                    resetLightningEffectAfter();
                    Singleton<InvokeManager>.Instance.CancelInvoke(postLightn);
                }
                beInLightning = value;
            }
        }
    }

    private void postLightn()
    {
        showLightningEffectAfter();
        SoundController.m_pIns.PlaySoundByName("Vertigo");
    }

    private void resetLightningEffectBefore()
    {
        if (lightningEffectBefore != null)
        {
            lightningEffectBefore.transform.parent = null;
            lightningEffectBefore.SetActive(false);
        }
    }

    private void showLightningEffectBefore()
    {
        if (null == lightningEffectBefore)
            lightningEffectBefore = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTBEFORE);

        lightningEffectBefore.SetActive(true);
        lightningEffectBefore.transform.parent = transform;
        lightningEffectBefore.transform.localPosition = CurAnimEvent.HPTipRootTrans.localPosition + new Vector3(0, 0.25f, 0);
    }

    private void resetLightningEffect()
    {
        if (lightningEffect != null)
        {
            lightningEffect.transform.parent = null;
            lightningEffect.SetActive(false);
        }
    }

    private void showLightningEffect()
    {
        if (null == lightningEffect)
            lightningEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTONHEAD);

        lightningEffect.SetActive(true);
        lightningEffect.transform.parent = transform;
        lightningEffect.transform.localPosition = new Vector3(0, 1.75f, -0.24f);
    }

    private void resetLightningEffectAfter()
    {
        if (lightningEffectAfter != null)
        {
            lightningEffectAfter.transform.parent = null;
            lightningEffectAfter.SetActive(false);
        }
    }

    private void showLightningEffectAfter()
    {
        if (null == lightningEffectAfter)
            lightningEffectAfter = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTAFTER);

        lightningEffectAfter.SetActive(true);
        lightningEffectAfter.transform.parent = transform;
        lightningEffectAfter.transform.localPosition = new Vector3(0, 1.2f, -0.24f);
    }

    /// <summary>
    /// Starts the warning countdown with its effect above the HP tip; titan NPCs ignore it.
    /// </summary>
    public void PreLightning()
    {
        if (BeInTitan)
            return;
        enableLightning = true;

        showLightningEffectBefore();
    }

    /// <summary>
    /// Counts RoleRunLogic.LightningTime seconds while requesting the warning sound each frame,
    /// then strikes through BeInLightning and clears the warning. The timer pauses with the game.
    /// </summary>
    private void lightningCount(bool _pause)
    {
        if (_pause)
            return;
        if (!enableLightning)
            return;

        if (lightningTimer < RoleRunLogic.LightningTime)
        {
            lightningTimer += Time.deltaTime;
            SoundController.m_pIns.PlaySoundByName("PreLightning");
        }
        else
        {
            lightningTimer = 0f;
            BeInLightning = true;
            enableLightning = false;
            SoundController.m_pIns.StopSound("PreLightning");
            resetLightningEffectBefore();
        }
    }

    /// <summary>
    /// With AttackCD &gt; 0, true shows and places the warning marker and false hides it. With
    /// attacks disabled, the marker is always hidden.
    /// </summary>
    public bool BeInBeattack
    {
        get
        {
            return beInBeattack;
        }
        set
        {
            beInBeattack = value;
            if (AttackCD > 0f)
            {
                if (beInBeattack)
                {
                    if (null == attackWarning)
                    {
                        // Loaded once from Resources and kept unparented, so its world position is
                        // set directly.
                        GameObject _objLoader = Resources.Load<GameObject>("Prefabs/PKWarning");
                        attackWarning = UnityEngine.Object.Instantiate(_objLoader, Vector3.zero, _objLoader.transform.localRotation) as GameObject;
                        attackWarning.transform.parent = null;
                    }

                    attackWarning.SetActive(true);
                    UpdatePKWarningPos(CurRunWay);
                }
                else if (attackWarning != null)
                {
                    attackWarning.SetActive(false);
                }
            }
            else if (attackWarning != null)
            {
                attackWarning.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Places the marker at the lane's x, 0.9 up and 1.4 behind the player's z.
    /// </summary>
    public void UpdatePKWarningPos(ROW_TYPE _curRunWay)
    {
        if (attackWarning == null)
            return;

        float _baseX = 0;
        if (_curRunWay == ROW_TYPE.LEFT)
        {
            _baseX = -2;
        }
        else if (_curRunWay == ROW_TYPE.MIDDLE)
        {
            _baseX = 0;
        }
        else
        {
            _baseX = 2;
        }

        attackWarning.transform.localPosition = new Vector3(_baseX, 0.9f, RoleRunLogic.m_pIns.transform.position.z - 1.4f);
    }
}
