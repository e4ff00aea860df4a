/*
 * Drives the player-controlled runner. A caller invokes CallUpdate each frame; it turns run speed,
 * the global SpeedManager multiplier and vertical speed into one displacement and hands it to a
 * RoleMoveBase strategy. It then reads back collision flags and applies gravity, jumps, lane
 * correction and turn-point snapping. Input enters through DispatchCommand, which filters by
 * tutorial, Titan, lightning and follow-point state before routing to jump, attack, lane-change or
 * fast-drop handlers; these mostly set flags that the next update consumes. Collisions and
 * triggers feed hurt, death, bounce, speed-trick and level-finish logic, and death records a
 * snapshot that Revive restores. Awake must run before Start and Reset because it caches the
 * transform, the static m_pIns instance and the controller's original size.
 */
using DG.Tweening;
using GameLogicNew;
using GameLogicNew.RoleLogicNew;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// MonoBehaviour owning the player's CharacterController, animation state and run state; other code
/// reaches it through the static m_pIns, which always refers to the most recently awakened
/// instance.
/// </summary>
public class RoleControl : MonoBehaviour
{
    /// <summary>
    /// Movement strategy replaced by ChangeRoleMoveBehavior; CallUpdate delegates rotation, lateral
    /// movement and the actual controller move to it, then reads its CollisionFlags back.
    /// </summary>
    private RoleMoveBase _roleMove;
    /// <summary>
    /// Gate for most actions: jumpCmd queues a jump while Jumping, attackCmd queues an attack while
    /// not Running, and Update restarts the run clip whenever nothing plays unless the state is
    /// Jumping.
    /// </summary>
    public CharacterState m_characterState = CharacterState.Running;
    private DynamicAnimControl4Hero _animation;

    private CharacterController _controller;

    /// <summary>
    /// Backing store only; assign through the m_collisionFlags property so a downward contact also
    /// clears vertical speed and jump count.
    /// </summary>
    private CollisionFlags _collisionFlags;

    /// <summary>
    /// Temporary controller radius applied by ChangeRadius; radiusBak holds the previous radius for
    /// RestoreRadius, and isCurveRadius stops a second ChangeRadius from overwriting that backup.
    /// </summary>
    [SerializeField]
    private float radiusWhenCurve = .5f;
    private float radiusBak;
    private bool isCurveRadius;

    /// <summary>
    /// Hero id used to pick clip names and the fly-to-screen offset; refreshed in Reset and
    /// SetCurHeroType, and resynced from GameRunningData in ContinueAnim.
    /// </summary>
    private int curHeroType;

    #region Animation
    public float m_runAnimationSpeed = 1.2f;
    private float m_jumpAnimationSpeed = .7f;
    private float m_attackAnimationSpeed = 1.0f;
    private float m_dieAnimationSpeed = 1.0f;
    /// <summary>
    /// Multiplier on run, jump, hurt, plane and joke clip speeds, set by SetAnimSpeedRation; it
    /// takes effect the next time a clip speed is assigned, not on clips already playing.
    /// </summary>
    private float m_animSpeedRatio = 1f;
    /// <summary>
    /// Separate multiplier used only for the two lane-change clips, so lane changes can be timed
    /// independently of the run cycle.
    /// </summary>
    private float m_animSliderSpeedRatio = 1f;
    #endregion


    // control
    const float normalJumpHeight = 2.8f;
    /// <summary>
    /// Small hop height launched when a lane change starts on the ground, compared with 2.8 for a
    /// normal jump.
    /// </summary>
    const float m_jumpHeightSlider = 0.3f;
    private bool m_bControllable = true;
    private bool m_bCanJump = true;
    /// <summary>
    /// Static tutorial progress flags that survive Reset; once set, MoveCmd, jumpCmd and attackCmd
    /// stop blocking the matching action during the tutorial stages.
    /// </summary>
    public static bool AtkTutorialFinishFlag = false, JumpTutorialFinishFlag = false, MoveLeftTutorialFinishFlag = false, MoveRightTutorialFinishFlag = false;

    public static string[] WeaponSoundName = new string[] { "Attack Son", "Attack Son", "Attack Mum", "Attack Mianhuatang", "Attack Xiaoming", "Attack Mianhuatang", "Attack Son", "Attack Son" };
    public static float NormalRadius = 0.85f;
    public static float TitanRadius = 2.95f;

    #region 水平角色移动
    /// <summary>
    /// Backing field of m_bHorizontalMove; CanHorizontalMove is separate and is set back to true by
    /// EndBounce when a bounce lands in a new lane.
    /// </summary>
    private bool bHorizontalMove = true;
    public bool CanHorizontalMove = true;

    /// <summary>
    /// Base forward speed in units per second, before the SpeedManager multiplier; Start copies it
    /// into oriSpeed and m_iniRunSpeed.
    /// </summary>
    [SerializeField]
    private float _runSpeed = 14;
    /// <summary>
    /// Multipliers applied to oriSpeed: ModifyFlySpeed uses m_FlyInSky directly, and
    /// TakeOffLerpSpeed eases toward m_TakeOff.
    /// </summary>
    public float m_FlyInSky = 2.5f, m_TakeOff = 10f;
    /// <summary>
    /// Speed snapshot taken in Start and TakeOffSpeed; the take-off, fly and RestoreSpeed calls all
    /// scale from or return to it.
    /// </summary>
    private float oriSpeed;

    /// <summary>
    /// Exposed read-only through HorizontalSpeed; nothing in this class changes it.
    /// </summary>
    private float m_horizontalSpeed = 30.0f;
    #endregion

    #region 垂直角色移动
    /// <summary>
    /// Signed vertical velocity, positive upward; gravity subtracts from it, and it is zeroed on
    /// ground contact, on entering flight and while gliding in the air.
    /// </summary>
    private float m_verticalSpeed = 0.0f;
    #endregion

    #region 跳跃
    private float m_jumpHeight = normalJumpHeight;
    /// <summary>
    /// With m_fJumpRepeatTime, lets ApplyJumping skip its whole body for 0.01 s after a jump or
    /// lane hop, giving the launch a short window in which the grounded branch cannot cancel it.
    /// </summary>
    private float m_fLastJumpTime = -1;
    private float m_fJumpRepeatTime = 0.01f;
    /// <summary>
    /// Default 30, also restored by Reset; landing from a jump sets 20, the fast drop sets 200, and
    /// ChangeRoleGravity can set anything.
    /// </summary>
    private float m_gravity = 30;
    #endregion

    /// <summary>
    /// Horizontal heading multiplied by speed in CallUpdate; LDir and RDir rotate it by 90 degrees
    /// to probe the neighbouring lanes.
    /// </summary>
    private Vector3 m_moveDirection = Vector3.zero;

    #region 移动
    /// <summary>
    /// True only for real jumps started by DidJump; lane hops and bounces leave it false, which
    /// decides whether lane changes and the fast drop are allowed.
    /// </summary>
    public bool m_bIsJumping = false;
    /// <summary>
    /// Set by ApplyGravity the first frame vertical speed drops to zero or below during a real
    /// jump.
    /// </summary>
    private bool m_bIsJumpingReachApex;
    /// <summary>
    /// Pending requests consumed by ApplyJumping on the next update: m_bCommandJump for a real
    /// jump, m_bCommandJumpSlider for the hop that accompanies a ground lane change.
    /// </summary>
    private bool m_bCommandJump = false, m_bCommandJumpSlider = false;
    public bool m_bDash = false, m_bDead = false;
    #endregion

    /// <summary>
    /// A single command queued while busy; only the first one is kept, and EnableLastCommand hands
    /// it to TouchScreenInput when an animation ends.
    /// </summary>
    private ROLE_ACTION m_nextAction = ROLE_ACTION.ACTION_NONE;
    private Transform m_MyTransform;
    /// <summary>
    /// Lane change in progress; MoveCmd treats any value other than ACTION_NONE as busy and cancels
    /// it on the next swipe instead of starting another.
    /// </summary>
    private ROLE_ACTION m_moveAction = ROLE_ACTION.ACTION_NONE;
    /// <summary>
    /// m_rowType is the current lane, used by correct() to pull x toward -2, 0 or 2;
    /// m_TargetRowType is the lane being moved toward.
    /// </summary>
    private ROW_TYPE m_rowType = ROW_TYPE.MIDDLE;
    private ROW_TYPE m_TargetRowType = ROW_TYPE.MIDDLE;

    #region 飞行
    /// <summary>
    /// Flight phases: while BeInAir is set without flying or landing, CallUpdate flattens the
    /// heading and skips gravity and jumping.
    /// </summary>
    public bool BeInAir, beFlying, BeLanding;
    /// <summary>
    /// Ensures the landing effect is created once per landing phase; cleared on touchdown.
    /// </summary>
    private bool bPlayLandEffect;
    #endregion

    #region  npc
    public bool NPCIsDead = false;
    #endregion

    #region 攻击
    [SerializeField]
    private readonly float attackCD = 0.5f;
    /// <summary>
    /// In boss fights CallUpdate fires an automatic attack once this timer reaches attackCD;
    /// attackCmd resets it to 0.
    /// </summary>
    private float attackCDTimer = 0;
    #endregion

    #region 攻击boss
    /// <summary>
    /// Marks an automatic boss attack, which bypasses the Running check in attackCmd and keeps
    /// CurAttackNum from being reset.
    /// </summary>
    public bool attackBoss = false;
    /// <summary>
    /// Accumulated in Update while IsContinueAttack is set and compared with AttackSpace in
    /// continueAtt.
    /// </summary>
    private float attackTimer = 0;
    #endregion

    #region 起跳
    [SerializeField]
    private int jumpLimit = 2;
    private int jumpCount = 0;
    #endregion

    #region 移动端
    /// <summary>
    /// Tolerance for treating x as already at a lane centre; beyond it correct() keeps easing
    /// instead of snapping.
    /// </summary>
    float deltaCondition = 0.00001f;
    #endregion

    #region 弹跳状态
    /// <summary>
    /// Set by didBounce; while true, jumps and the fast drop are refused, and ApplyJumping ends it
    /// after 0.25 s of grounded time.
    /// </summary>
    private bool beInBounceState = false;
    #endregion

    #region 弹跳布帘
    /// <summary>
    /// Bounce request: GetTimeLength stores the height and ActiveJump sets the flag; ApplyJumping
    /// launches on the next update and didBounce clears both.
    /// </summary>
    private bool bounceFlag;
    private float bounceHieght;
    #endregion

    /// <summary>
    /// Run speed captured in Start; Reset returns to it, and SpeedRate divides by it.
    /// </summary>
    private float m_iniRunSpeed;

    #region 纸飞机
    /// <summary>
    /// Shared start-scene plane, provided through InitSceneStart when the PaperPlaneObj getter
    /// first runs.
    /// </summary>
    private GameObject paperPlaneObj;
    [HideInInspector]
    public Animation PaperPlaneAnim;
    [HideInInspector]
    public Animation PaperStartAnim;
    [HideInInspector]
    public GameObject PlaneParentObj;
    /// <summary>
    /// Current plane effect instance; replaced on landing and destroyed by Reset.
    /// </summary>
    private GameObject effectObj;

    /// <summary>
    /// While true, run and lane-change animations are suppressed so they do not override the
    /// looping Plane clip.
    /// </summary>
    public bool PlaneAnimFlag;
    #endregion

    /// <summary>
    /// Private plane copy, instantiated from Resources on first access of CpPlaneObj and destroyed
    /// when the plane phase ends.
    /// </summary>
    private GameObject cpPlaneObj;

    /// <summary>
    /// Y position captured on the ground and at jump start; GetRoleHeight reports it whenever the
    /// state is not Running.
    /// </summary>
    private float heightWhenJump;

    private ServerLogicClient _curServerLogicClient;

    private TitanLogicClient _curTitanLogicClient;

    #region 攻击多次
    /// <summary>
    /// Multi-hit attack state: attactNumber is the number of hits per attack that ContinueAttack2
    /// delivers (1 for automatic boss attacks, 2 otherwise), and CurAttackNum counts hits dealt.
    /// </summary>
    public bool IsContinueAttack;
    public bool NeedAttack;
    private int attactNumber = 2;
    public float AttackSpace = 0.8f;
    public int CurAttackNum;
    #endregion

    /// <summary>
    /// Set on every death path; while true, falling below the height limit does not call enterDeath
    /// again. Reset and Revive clear it.
    /// </summary>
    private bool IBDash = false;

    /// <summary>
    /// Death snapshot written by recordDeadInfo and read by Revive.
    /// </summary>
    private Quaternion deadRot = Quaternion.identity;
    private Vector3 deadPos = Vector3.zero;
    private ROW_TYPE deadRowType = ROW_TYPE.MIDDLE;

    /// <summary>
    /// True while a lane change started on the ground; it suppresses correct() and allows a lane
    /// change even while m_bIsJumping is set.
    /// </summary>
    public bool InSlider = false;

    /// <summary>
    /// Y threshold below which UpdateIsDead kills the role; recomputed every frame from the move
    /// type.
    /// </summary>
    private float heightCondition = -5;

    /// <summary>
    /// Slow-motion state: bInSlow makes ChangeTimeScale take its backup only once, so nested
    /// slow-downs still restore the original scale.
    /// </summary>
    private bool bInSlow = false;
    private float slowTimeScale = 0.25f;
    private float timeScaleBak = 1f;

    #region level end
    /// <summary>
    /// Transform of the finish trigger, used as the parent for the firework effects.
    /// </summary>
    Transform effTrans;
    /// <summary>
    /// Level-end flags: isLevelEndSlowDown drives levelEndSlowDown, canSlowDownIFGrounded delays
    /// braking until ground contact, and canPlaylLevelEndCameraAnim makes the camera animation
    /// one-shot.
    /// </summary>
    private bool canPlaylLevelEndCameraAnim;
    private bool isLevelEndSlowDown;
    private bool canSlowDownIFGrounded;
    #endregion
    #region fly to screen
    /// <summary>
    /// Sequence NONE, then FLY after a fatal car hit, PAUSE when the tween completes, DOWN 0.5 s
    /// later, and back to NONE once below y -10 or on reset.
    /// </summary>
    private FlyToScreenState flyToScreenState;
    /// <summary>
    /// Per-hero vertical offset of the fly-to-screen end point; any hero that can die this way
    /// needs an entry, because flyToScreenTween indexes the map directly.
    /// </summary>
    private IDictionary<int, float> ScreenAminPosMap = new Dictionary<int, float>() { 
        {HeroType.TuTu,-1},
        {HeroType.TTFather,-1.5f},
        {HeroType.TTMother,-1.5f},
        {HeroType.ZhuangZhuang,-1},
        {HeroType.ShuaZi,-1},
        {HeroType.XiaoMei,-1}
    };
    /// <summary>
    /// Degrees per second used with MoveTowards to spin the role toward facing backwards during the
    /// tween.
    /// </summary>
    private float rollSpeed = 500;
    private DG.Tweening.Tween pathTween;

    /// <summary>
    /// Downward velocity applied each frame in the DOWN phase, 4 units per second.
    /// </summary>
    private Vector3 slideSpeed = new Vector3(0, -4, 0);
    #endregion
    public GameObject AccelerateEffect;

    private string lastTag;

    private Collider _curCollider;

    /// <summary>
    /// Per-hero controller height and centre, built on the first model change and reused by
    /// InitPassLogic and passCheck.
    /// </summary>
    private IDictionary<int, CC> map;

    #region  tutorial
    /// <summary>
    /// Distance handed to SlowDown and to the position tutorial by reference, so the tutorial check
    /// may change it.
    /// </summary>
    private float tutorialLength = 25;
    private SlowDown slowDuwnObj;
    #endregion

    #region singleton
    /// <summary>
    /// Assigned in Awake.
    /// </summary>
    public static RoleControl m_pIns = null;
    #endregion
    #region 角色组件
    public RoleMoveBase RoleMove
    {
        get
        {
            return _roleMove;
        }
    }
    /// <summary>
    /// Assigning a non-null control reapplies clip speeds through refreshAnimation.
    /// </summary>
    public DynamicAnimControl4Hero m_animation
    {
        get
        {
            return _animation;
        }
        set
        {
            _animation = value;

            // if the user specified a new Animation in the animation property then update the events hooked up to the animations
            if (null != _animation)
            {
                refreshAnimation();
            }
        }
    }

    /// <summary>
    /// Looks up the CharacterController on first use and caches it.
    /// </summary>
    private CharacterController m_controller
    {
        get
        {
            if (null == _controller)
            {
                _controller = (CharacterController)GetComponent(typeof(CharacterController));
            }
            return _controller;
        }
    }

    public Bounds CurBounds
    {
        get
        {
            return m_controller.bounds;
        }
    }

    /// <summary>
    /// Every CallUpdate assigns this from the move strategy, so each grounded frame clears vertical
    /// speed and jump count.
    /// </summary>
    private CollisionFlags m_collisionFlags
    {
        get
        {
            return _collisionFlags;
        }
        set
        {
            _collisionFlags = value;
            if ((m_collisionFlags & CollisionFlags.Below) != 0)
            {
                m_verticalSpeed = 0.0f;
                jumpCount = 0;
            }
        }
    }

    /// <summary>
    /// Does nothing while SkillNew is active, because passCheck reads the radius to track its own
    /// state; only the first call stores the backup.
    /// </summary>
    public void ChangeRadius()
    {
        if (RoleRunLogic.m_pIns.CurSkill != null && RoleRunLogic.m_pIns.IsContainSkillType(SkillType.SkillNew))
        {
            return;
        }
        if (!isCurveRadius)
        {
            radiusBak = m_controller.radius;
            m_controller.radius = radiusWhenCurve;
            isCurveRadius = true;
        }
    }

    public void RestoreRadius()
    {
        if (isCurveRadius)
        {
            isCurveRadius = false;
            m_controller.radius = radiusBak;
        }
    }
    #endregion 角色组件

    #region 水平角色移动
    public bool m_bHorizontalMove
    {
        get
        {
            return bHorizontalMove;
        }
        set
        {
            bHorizontalMove = value;
        }
    }
    public float m_runSpeed
    {
        get
        {
            return _runSpeed;
        }
        set
        {
            _runSpeed = value;
        }
    }
    /// <summary>
    /// Effective speed over initial speed; for example 14 × 1.5 / 14 gives 1.5.
    /// </summary>
    public float SpeedRate
    {
        get { return getRoleSpeed() / m_iniRunSpeed; }
    }
    /// <summary>
    /// Ends any bounce or acceleration effect before snapshotting m_runSpeed into oriSpeed, which
    /// the later take-off, fly and restore calls scale from.
    /// </summary>
    public void TakeOffSpeed()
    {
        if (BeInBounceState)
        {
            BounceTrickLogic.m_pIns.StopBounce();
        }
        if (BInAccelerateState)
        {
            AccelerateTrickLogic.m_pIns.StopAccelerate();
        }
        oriSpeed = m_runSpeed;
    }
    /// <summary>
    /// Moves the multiplier 20% of the way toward m_TakeOff on each call: from 14 with oriSpeed 14
    /// the ratio goes 1 to 2.8 (39.2), then to 4.24 (59.36), approaching 10x. oriSpeed must be
    /// non-zero.
    /// </summary>
    public void TakeOffLerpSpeed()
    {
        m_runSpeed = oriSpeed * Mathf.Lerp(m_runSpeed/oriSpeed, m_TakeOff, 0.2f);
    }
    /// <summary>
    /// Sets speed to oriSpeed × 2.5, for example 35 from 14.
    /// </summary>
    public void ModifyFlySpeed()
    {
        m_runSpeed = oriSpeed * m_FlyInSky;
    }

    public void RestoreSpeed()
    {
        m_runSpeed = oriSpeed;
    }
    public float HorizontalSpeed
    {
        get
        {
            return m_horizontalSpeed;
        }
    }
    #endregion

    #region 垂直角色移动
    public float VerticalSpeed
    {
        get
        {
            return m_verticalSpeed;
        }
    }

    /// <summary>
    /// Used when a bounce trick is hit while gravity holds an unusual value.
    /// </summary>
    void resetGravity()
    {
        m_gravity = 20;
    }
    #endregion

    #region 角色移动
    public Vector3 MoveDirection
    {
        get
        {
            return m_moveDirection;
        }
        set
        {
            m_moveDirection = value;
        }
    }

    public ROLE_ACTION MoveAction
    {
        get
        {
            return m_moveAction;
        }
        set
        {
            m_moveAction = value;
        }
    }
    public ROW_TYPE CurRowType
    {
        get { return m_rowType; }
        set { m_rowType = value; }
    }
    public ROW_TYPE TargetRowType
    {
        get { return m_TargetRowType; }
        set { m_TargetRowType = value; }
    }
    #endregion

    public void ChangeRoleGravity(float _gra)
    {
        m_gravity = _gra;
    }

    /// <summary>
    /// Full restart for a new run. restoreRunSpeed drops any tutorial speed backup so
    /// tutorialUpdate stops overriding speed, and the plane, effects, speed, flags, position, lane
    /// and animations are all put back to start values.
    /// </summary>
    public void Reset()
    {
        restoreRunSpeed();
        bounceFlag = false;
        bounceHieght = 0;

        if (shoeEffect != null)
        {
            Destroy(shoeEffect);
        }
        if (shoeEffect2 != null)
        {
            Destroy(shoeEffect2);
        }

        if (paperPlaneObj != null)
        {
            destroyPaperPlane();
        }
        if (cpPlaneObj != null)
        {
            destroyCpPlane();
        }
        if (effectObj != null)
        {
            Destroy(effectObj);
        }
        m_runSpeed = m_iniRunSpeed;
        m_verticalSpeed = 0;

        reset();

        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
        resetPlayerEulerAngles();
        IBDash = false;

        // Re-arms the one-time start logic in doUpdate (run clip and start coins).
        beforeGameStart = true;
        curHeroType = GameRunningData.m_pIns.CurHeroType;
        m_runAnimationSpeed = HeroManager.Instance.GetHeroInfo(curHeroType).AnimSpeed;

        // PK runs and levels whose main goal is an NPC start at pkRoleStartPos in the left lane;
        // every other mode starts at Common.START_POS in the middle lane.
        if (Singleton<GameModeControl>.Instance.IsInPKMode() ||
            (Singleton<GameModeControl>.Instance.IsInLevelMode()
            && ExLevelGoalType.IsNpc(Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).MajorGoal)))
        {
            m_MyTransform.position = pkRoleStartPos;
            m_rowType = ROW_TYPE.LEFT;
            m_TargetRowType = ROW_TYPE.LEFT;
        }
        else
        {
            m_MyTransform.position = Common.START_POS;
            m_rowType = ROW_TYPE.MIDDLE;
            m_TargetRowType = ROW_TYPE.MIDDLE;
        }
        m_MyTransform.localRotation = Quaternion.identity;
        // The heading is recomputed after the rotation is cleared, so the role runs along world
        // forward again.
        MoveDirection = m_MyTransform.TransformDirection(Vector3.forward);

        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        Shadow.m_pIns.SetRenderEnable(true);

        InitAnim();

        m_nextAction = ROLE_ACTION.ACTION_NONE;

        HideAcceEff();

        BossViewLogic.m_pIns.RunAwayTipAnimObj.SetActive(false);

        NPCIsDead = false;

        // The Titan client is created here on first access if it does not exist yet.
        curTitanLogicClient.Reset();
        m_gravity = 30;


        SuitSkillLogic.m_pIns.Reset();
        SetAnimSpeedRation(1);

        if (MudTrpLogic.m_pIns != null)
        { MudTrpLogic.m_pIns.ResetMud(); }
    }

    /// <summary>
    /// Chooses the controller shape by priority: the reduced pass shape while SkillNew is active,
    /// otherwise the hero's height and centre from map, otherwise the size captured in Awake.
    /// </summary>
    public void InitPassLogic()
    {
        if (RoleRunLogic.m_pIns.CurSkill != null && RoleRunLogic.m_pIns.IsContainSkillType(SkillType.SkillNew))
        {
            m_controller.height = passFactorHeight;
            m_controller.radius = passFactorRadius;
        }
        else if (map != null && map.ContainsKey(CurHero.HeroType))
        {
            m_controller.height = map[CurHero.HeroType].Height;
			m_controller.center = map[CurHero.HeroType].Center;
        }
        else
        {
            m_controller.height = oriHeight;
            m_controller.radius = oriRadius;
        }
    }

    public void InitAnim()
    {
        m_characterState = CharacterState.Running;
        playRunAnim();
    }

    /// <summary>
    /// Puts the role back into play from the death snapshot. In forward mode it searches ahead for
    /// solid road; the other move types reuse the exact death pose. It then clears death and jump
    /// state, freezes clips and repositions boss and chest monster.
    /// </summary>
    public void Revive(float _rate = 1, bool _reviveSkill = false)
    {
        var reviveRate = _rate;
        var reviveSkill = _reviveSkill;
        resetPlayerEulerAngles();

        IBDash = false;

        RoleLogic.m_pIns.LogicInfoInit();
        RoleRunLogic.m_pIns.Revive(reviveRate, reviveSkill);
        curTitanLogicClient.ResetSlip();

        CreateRoadInfo currentRoad = SceneBuilder.m_pIns.GetCurrentRoad();

        if (_roleMove.RoleMoveType == RoleMoveType.Foward)
        {
            var lastRevivePos = deadPos;
            // The role is first placed 10 units behind the death point with the death rotation;
            // the ground search below overrides the position if it finds road.
            m_MyTransform.position = deadPos + new Vector3(0, 0, -10);
            m_MyTransform.rotation = deadRot;
            m_moveAction = ROLE_ACTION.ACTION_NONE;

            // The search start is pulled back before the goal, 50 units before the PK end point or
            // 10 before the level finish distance, so reviving does not land past it.
            if (Singleton<GameModeControl>.Instance.IsInPKMode() && lastRevivePos.z >= PKRunningLogic.m_pIns.EndPointDis)
            {
                lastRevivePos = new Vector3(lastRevivePos.x, lastRevivePos.y, PKRunningLogic.m_pIns.EndPointDis - 50);
            }
            else if (Singleton<GameModeControl>.Instance.IsInLevelMode() && lastRevivePos.z >= Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).FinishDis)
            {
                lastRevivePos = new Vector3(lastRevivePos.x, lastRevivePos.y, Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).FinishDis - 10);
            }

            // Casts straight down from y 100 for 120 units at up to 25 spots, stepping 6 units
            // forward in z each time (150 units in all), and stops at the first hit on recognised
            // road.
            var upRay = new Ray(new Vector3(lastRevivePos.x, 100, lastRevivePos.z), new Vector3(0, -1f, 0));
            RaycastHit hitInfo;

            var count = 25;//120/6
            bool findGround = false;
            while (!findGround && count > 0)
            {
                upRay = new Ray(new Vector3(lastRevivePos.x, 100, lastRevivePos.z), new Vector3(0, -1f, 0));
                findGround = Physics.Raycast(upRay, out hitInfo, 120);

                var tag = findGround ? hitInfo.collider.gameObject.tag : string.Empty;
                // RoadTrans and RoadHighStraight must be tested before the plain Road prefix,
                // which they also match; each recognised surface sets its ambience condition.
                if (tag.StartsWith("RoadTrans"))
                {
                    ConditionController.m_pIns.SetPortalCondition();
                }
                else if (tag.StartsWith("RoadHighStraight"))
                {
                    ConditionController.m_pIns.SetSeaCondition();
                }
                else if (tag.StartsWith("SnowRoad"))
                {
                    ConditionController.m_pIns.SetSnowCondition();
                }
                else if (tag.StartsWith("BeachRoad"))
                {
                    ConditionController.m_pIns.SetBeachCondition();
                }
                else if (tag.StartsWith("Road"))
                {
                }
                else
                {
                    // Any hit whose tag is not a road is rejected, so the loop keeps stepping
                    // forward.
                    findGround = false;
                }

                if (findGround)
                {
                    m_MyTransform.position = new Vector3(lastRevivePos.x, hitInfo.point.y, lastRevivePos.z);
                }
                else if (count == 0)
                {
                    m_MyTransform.position = new Vector3(lastRevivePos.x, hitInfo.point.y, lastRevivePos.z);
                }
                --count;
                lastRevivePos += new Vector3(0, 0, 6);
            }
        }
        else if (_roleMove.RoleMoveType == RoleMoveType.FollowPoint)
        {
            // Follow-point and other move types restore the exact death position and rotation.
            m_MyTransform.position = deadPos;
            m_MyTransform.rotation = deadRot;
            m_moveAction = ROLE_ACTION.ACTION_NONE;
        }
        else
        {
            m_MyTransform.position = deadPos;
            m_MyTransform.rotation = deadRot;
            m_moveAction = ROLE_ACTION.ACTION_NONE;
        }

        RoadID tID = (currentRoad.m_ID);
        RoadInfo tInfo = RoadInfoManager.GetSingleton().GetRoadInfo(tID);
        // Only the target lane is restored from the snapshot; the road's shape height correction
        // is then added to the y position.
        m_TargetRowType = deadRowType;
        m_MyTransform.position += new Vector3(0.0f, Common.CorrectHeight(tInfo.m_shapeType), 0.0f);

        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        m_verticalSpeed = 0;
        m_bIsJumping = false;

        Shadow.m_pIns.SetRenderEnable(true);

        m_characterState = CharacterState.Running;
        // 播放跑步动画
        m_animation.Play("run");
        m_nextAction = ROLE_ACTION.ACTION_NONE;

        // Clips stay frozen at speed 0 until ContinueAnim reapplies their speeds.
        PauseAnim();

        if (BossLogicManager.m_pIns.CurBossLogic != null)
        {
            BossLogicManager.m_pIns.CurBossLogic.Revive();
            // A boss that is still active is moved 60 units ahead and 1.2 units up, so it
            // reappears in front of the revived role.
            if (BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dead && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss)
            {
                BossLogicManager.m_pIns.transform.position = m_MyTransform.position + new Vector3(0, 1.2f, 60f);
            }
        }
        if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic != null)
        {
            if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState != ChestMonsterState.Dead &&
                ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState != ChestMonsterState.Dismiss)
            {
                ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState = ChestMonsterState.StartRunAway;
            }
        }
        // In forward mode without a follow point, a revive with x outside -2..2 is snapped to the
        // middle lane.
        if (_roleMove.RoleMoveType == RoleMoveType.Foward && Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role == null)
        {
            if (m_MyTransform.position.x < -2 || m_MyTransform.position.x > 2)
            {
                m_MyTransform.position = m_MyTransform.position.SetX(0);
                m_rowType = m_TargetRowType = ROW_TYPE.MIDDLE;
            }
        }
    }

    /// <summary>
    /// Sets the listed clips to speed 0; TuTu has two jump clips, every other hero has one.
    /// </summary>
    public void PauseAnim()
    {
        if (curHeroType == HeroType.TuTu)
        {
            m_animation["jump1"].speed = 0;
            m_animation["jump2"].speed = 0;
        }
        else
        {
            m_animation["jump"].speed = 0;
        }
        m_animation["run"].speed = 0;
        m_animation["attack1"].speed = 0;
        m_animation["attack2"].speed = 0;
    }

    /// <summary>
    /// Resyncs the hero type first. TuTu's jump clips are left untouched, TTFather's jump is fixed
    /// at 0.2, and other heroes use 0.7 × ratio; DidJump and didBounce set the jump speed again
    /// before playing anyway.
    /// </summary>
    public void ContinueAnim()
    {
        if (curHeroType != GameRunningData.m_pIns.CurHeroType)
        {
            curHeroType = GameRunningData.m_pIns.CurHeroType;
        }
        if (curHeroType == GameLogicNew.RoleLogicNew.HeroType.TuTu)
        {
        }
        else if (curHeroType == GameLogicNew.RoleLogicNew.HeroType.TTFather)
        {
            m_animation["jump"].speed = .2f;
        }
        else
        {
            m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        }
        m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["attack1"].speed = m_attackAnimationSpeed;
        m_animation["attack2"].speed = m_attackAnimationSpeed;
    }

    /// <summary>
    /// Runs before Start and Reset: registers the singleton, caches the transform, takes HardAnim
    /// from MainPanelLogic (which must already exist) and records the controller's size before any
    /// per-hero resize, then defaults to forward movement.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        m_MyTransform = transform;

        MoveDirection = m_MyTransform.TransformDirection(Vector3.forward);

        HardAnim = MainPanelLogic.m_pIns.HardAnim;

        oriHeight = m_controller.height;
        oriRadius = m_controller.radius;

        ChangeRoleMoveBehavior(RoleMoveType.Foward);
    }

    void refreshAnimation()
    {
        if (null == m_animation)
        {
            Debug.LogWarning("Missing the Animtion on the Character");
        }

        ContinueAnim();
    }

    /// <summary>
    /// Clears all flight phases; BeFlying is set through its property.
    /// </summary>
    private void reset()
    {
        BeInAir = false;
        BeFlying = false;
        BeLanding = false;

        bPlayLandEffect = false;
    }
    #region 飞行
    /// <summary>
    /// Entering flight forces Running and zero vertical speed, so no jump velocity carries into the
    /// flight.
    /// </summary>
    public bool BeFlying
    {
        get
        {
            return beFlying;
        }
        set
        {
            beFlying = value;
            if (beFlying)
            {
                m_characterState = CharacterState.Running;
                m_verticalSpeed = 0f;
            }
        }
    }
    #endregion

    #region 轮循
    /// <summary>
    /// Per-frame movement step. It does nothing while paused; the Titan client is updated even when
    /// the NPC or the role is dead, because those returns come after it.
    /// </summary>
    public void CallUpdate()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        { return; }

        curTitanLogicClient.CallUpdate();

        if (NPCIsDead)
        { return; }

        // The death check runs before movement, so the frame that falls below the height limit
        // does not move further.
        UpdateIsDead();
        if (m_bDead)
        { return; }

        // Position before this frame's move, used for distance, turn-point and tutorial checks.
        Vector3 lastPos = m_MyTransform.position;

        // Gliding in the air: vertical motion is removed so the role holds height.
        if (BeInAir && !BeFlying && !BeLanding)
        {
            MoveDirection = new Vector3(MoveDirection.x, 0, MoveDirection.z);
            m_verticalSpeed = 0;
        }

        _roleMove.CalRotateLogic();

        // Displacement is heading × run speed × global multiplier plus vertical speed, scaled by
        // frame time: heading (0,0,1), speed 14, multiplier 1, vertical -3 and dt 0.02 give (0,
        // -0.06, 0.28).
        Vector3 frameMoveDis = MoveDirection * m_runSpeed * SpeedManager.m_pIns.speed +
                                                  new Vector3(0, m_verticalSpeed, 0);
        frameMoveDis *= Time.deltaTime;
        // Forward and FollowPoint both pass through the strategy's lateral adjustment; other move
        // types use the raw displacement.
        if (_roleMove.RoleMoveType == RoleMoveType.Foward)
        {
            frameMoveDis = _roleMove.UpdateHorizontalMove(frameMoveDis);
        }
        else if (_roleMove.RoleMoveType == RoleMoveType.FollowPoint)
        {
            frameMoveDis = _roleMove.UpdateHorizontalMove(frameMoveDis);
        }

        _roleMove.Update(frameMoveDis);

        m_collisionFlags = _roleMove.CollisionFlags;

        // Gravity applies on the ground and while landing, jumps only while not in the air, so
        // jumping is impossible mid-flight.
        if (BeLanding || !BeInAir)
        {
            ApplyGravity();
        }

        if (!BeInAir)
        {
            ApplyJumping();
        }

        // The first grounded frame of a landing finishes the flight and returns the plane;
        // bPlayLandEffect is cleared for the next landing.
        if (IsGrounded() && BeLanding)
        {
            FlyControl.m_pIns.LandFinish();

            destroyPaperPlane();

            bPlayLandEffect = false;
        }

        if (!bPlayLandEffect && BeLanding)
        {
            bPlayLandEffect = true;
            playLandEffect();
        }

        // Only horizontal distance is added to the run length, so jumping and falling add nothing.
        Vector3 distanceDirection = frameMoveDis;
        distanceDirection.y = 0;
        RoleRunLogic.m_pIns.CurStatisticsInfo.Length += distanceDirection.magnitude;

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            if (!m_bDead)
            {
                PKProgressbar.m_pIns.UpdateRolePos(transform.position);
            }

            // Keeps the PK progress bar's state in step with dashing: dash sets Dashing, and
            // losing dash returns it to Running.
            if (m_bDash)
            {
                PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Dashing);
            }
            if (PKProgressbar.m_pIns.RoleInfo.CurStatus == PKStatus.Dashing && !m_bDash)
            {
                PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Running);
            }
        }

        if (!BeInAir)
        {
            // Distance reaches boss and chest monster in every mode except a PK run that is not
            // also level mode, and only while not flying.
            if (!Singleton<GameModeControl>.Instance.IsInPKMode() || Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                BossLogicManager.m_pIns.UpdateDistanceShow(distanceDirection.magnitude);
                ChestMonsterLogicManager.m_pIns.DriveUpdateDistance(distanceDirection.magnitude);
            }
        }
        if (BeInAir && !BeFlying && !BeLanding)
        {
            TimeCounterInAir += Time.deltaTime;
            DistanceInAir += distanceDirection.magnitude;
        }

        GameUIController.m_pIns.UpdateGameNumberDisplay();
        Singleton<AchieveCollectManager>.Instance.MonitorTotalDistance(RoleRunLogic.m_pIns.CurStatisticsInfo);

        Vector3 curPos = m_MyTransform.position;

        // Turn points are checked on the ground road every frame, and also on the plane road while
        // airborne and not landing.
        ReachTurnPoint(lastPos);

        if (BeInAir && !BeLanding)
        {
            ReachTurnPoint4Plane(lastPos, curPos);
        }
        CheckTutorialEvent(lastPos);

        // Lane correction applies only in forward mode and never during a bounce, which moves the
        // role between lanes itself.
        if (_roleMove.RoleMoveType == RoleMoveType.Foward && !beInBounceState)
        {
            correct();
        }

        // Automatic attacks run while a level boss is alive, or while a normal boss is shown and
        // the role is running or attacking.
        if ((LevelBossManager.Instance.CurLevelBoss != null && !LevelBossManager.Instance.CurLevelBoss.IsDie) ||
            (BossLogicManager.m_pIns.CurBossLogic != null && BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear &&
            (m_characterState == CharacterState.Running || m_characterState == CharacterState.Attacking)))
        {
            // Fires when the timer reaches 0.5 s and the role shares the boss's lane (a Magician
            // boss in the running state accepts any lane); while the timer is below 0.5 s it keeps
            // counting, and when the lanes do not match the timer waits at its value.
            if (attackCDTimer >= attackCD)
            {
                if ((LevelBossManager.Instance.CurLevelBoss != null && ((LevelBossManager.Instance.CurLevelBoss.LevelBossData.LevelBossType == (int)LevelBossType.Magician ||
                    m_rowType == LevelBossManager.Instance.CurLevelBoss.MoveBehavior.RowType) &&
                    LevelBossManager.Instance.CurLevelBoss.MoveBehavior.CurMoveState.MoveStateType == MoveStateType.MoveStateRunning)) ||
                    (LevelBossManager.Instance.CurLevelBoss == null && m_rowType == DeathControl.m_pIns.CurRunWay))
                {
                    attactNumber = 1;
                    attackBoss = true;
                    DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
                }
            }
            else
            {
                attackCDTimer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Converts the last and current positions into the plane road's local space; if the step
    /// crossed or entered the turn area, the plane scene builder is advanced. Unlike
    /// ReachTurnPoint, the role is not repositioned. Returns true when it advanced.
    /// </summary>
    private bool ReachTurnPoint4Plane(Vector3 lastPos, Vector3 oriPos)
    {
        if (null == SceneBuilder.m_pIns)
        {
            return false;
        }

        Transform roadTransform = SceneBuilder.m_pIns.PlaneSceneBuilder.m_CurrentRoad.m_Obj.transform;
        Vector3 localPos = roadTransform.InverseTransformPoint(oriPos);
        Vector3 lastLocalPos = roadTransform.InverseTransformPoint(lastPos);

        RoadInfo tInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.PlaneSceneBuilder.m_CurrentRoad.m_ID);
        if (tInfo == null)
        {
            return false;
        }

        if (tInfo.BPassTurnArea(lastLocalPos, localPos))
        {
        }
        else
        {
            bool tBInTurnArea = tInfo.BInTurnArea(localPos);
            if (!tBInTurnArea)
            {
                return false;
            }
        }

        SceneBuilder.m_pIns.PlaneSceneBuilder.MoveToDirection(ROLE_ACTION.ACTION_NONE);

        return true;
    }
    public float TimeCounterInAir { get; private set; }
    public float DistanceInAir { get; private set; }

    public void ResetDataInAir()
    {
        TimeCounterInAir = 0.0f;
        DistanceInAir = 0.0f;
    }

    /// <summary>
    /// Returns whether the given damage would kill the role, as judged by RoleRunLogic.
    /// </summary>
    private bool hitCarComputeWhetherDeath(int _damage)
    {
        return RoleRunLogic.m_pIns.WhetherDeath(_damage);
    }

    /// <summary>
    /// Ticks server time and the rank singletons every frame, even while paused, then runs the
    /// fly-to-screen slide and doUpdate; if no clip is playing, run is restarted unless jumping or
    /// flying to screen.
    /// </summary>
    void Update()
    {
        Singleton<ServerTimeManager>.Instance.Tick();
        Singleton<ClientRankLogic>.Instance.CallUpdate();
        Singleton<FunnyRankLogic>.Instance.CallUpdate();
        if (FlyToScreen == FlyToScreenState.DOWN)
        {
            slideFromScreen();
        }

        // Dashing during a fly-to-screen cancels it and straightens the role.
        if (FlyToScreen != FlyToScreenState.NONE && m_bDash)
        {
            resetPlayerEulerAngles();
        }

        doUpdate();

        if (m_animation != null && !m_animation.isPlaying)
        {
            if (m_characterState != CharacterState.Jumping && FlyToScreen == FlyToScreenState.NONE)
            {
                playRunAnim();
            }
        }

        // Advances the spacing timer that continueAtt checks between extra hits.
        if (IsContinueAttack)
        {
            attackTimer += Time.deltaTime;
        }

    }

    /// <summary>
    /// Active only on the main panel. Before the true start it cycles joke clips; on the first
    /// frame after it, it plays run, spawns start coins (PK true, NPC-goal level true, otherwise
    /// false) and clears beforeGameStart, then drives any level-end braking.
    /// </summary>
    void doUpdate()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            if (!CameraFocus.GameStartTruly)
            {
                playAnimBeforeStart();
            }
            else
            {
                if (beforeGameStart)
                {
                    playRunAnim();//保证不同游戏模式下runAnim播签+++++
                    if (Singleton<GameModeControl>.Instance.IsInPKMode())
                    {
                        Singleton<ScenStartController>.Instance.CurSceneStartObj.CreateStartCoins(true);
                    }
                    else if (Singleton<GameModeControl>.Instance.IsInLevelMode())
                    {
                        LevelConfig levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
                        if (levelConfig != null)
                        {
                            Singleton<ScenStartController>.Instance.CurSceneStartObj.CreateStartCoins(ExLevelGoalType.IsNpc(levelConfig.MajorGoal));
                        }
                        else
                        {
                            Singleton<ScenStartController>.Instance.CurSceneStartObj.CreateStartCoins(false);
                        }
                    }
                    else
                    {
                        Singleton<ScenStartController>.Instance.CurSceneStartObj.CreateStartCoins(false);
                    }

                    beforeGameStart = false;
                }
            }

            levelEndSlowDown();
        }
    }

    public float getRoleSpeed()
    {
        return m_runSpeed * SpeedManager.m_pIns.speed;
    }

    /// <summary>
    /// Marks the apex once a real jump stops rising, and subtracts gravity × dt only while
    /// airborne: 30 × 0.02 is 0.6 per frame. Grounded frames keep the 0 set by the collision
    /// setter.
    /// </summary>
    private void ApplyGravity()
    {
        if (m_bIsJumping && !m_bIsJumpingReachApex && m_verticalSpeed <= 0.0f)
        {
            m_bIsJumpingReachApex = true;
        }

        if (!IsGrounded())
        {
            m_verticalSpeed -= m_gravity * Time.deltaTime;
        }
    }

    /// <summary>
    /// Runs every non-flying frame: counts bounce time, handles landing, ends finished bounces,
    /// launches lane hops, real jumps and bounces, in that order.
    /// </summary>
    private void ApplyJumping()
    {
        if (beInBounceState)
        {
            GameRunningData.m_pIns.BounceTiming += Time.deltaTime;
        }

        // The whole method is skipped for a short window after the last jump or hop.
        if (m_fLastJumpTime + m_fJumpRepeatTime > Time.time)
            return;

        if (IsGrounded())
        {
            heightWhenJump = transform.position.y;
            // A grounded frame while Jumping is a landing: vertical speed is cleared, run resumes,
            // a dust effect is parented slightly behind the feet, the shoe effect is hidden and
            // gravity returns to 20, which also undoes a fast drop's 200.
            if (m_characterState == CharacterState.Jumping)
            {
                m_verticalSpeed = 0.0f;
                m_bIsJumping = false;
                InitAnim();

                jumpCount = 0;

                GameObject TmpDust = PrefabInterface.m_pIns.PlayEffectOneShot(1, m_MyTransform.position);
                TmpDust.transform.parent = m_MyTransform;
                TmpDust.transform.localPosition -= new Vector3(0, 0, 0.2f);//1.23 调整尘埃位置，脚落地时比较饱满

                if (IsJumpShoeTime)
                {
                    if (shoeEffect == null)
                    {
                        Debug.LogError("jumpShoeEffect is null !!!");
                    }
                    else
                    {
                        shoeEffect.SetActive(false);
                    }
                }
                m_gravity = 20;
            }

            // A bounce ends after 0.25 s of accumulated time once grounded; EndBounce moves to the
            // stored lane unless it is the OLD sentinel.
            if (beInBounceState && GameRunningData.m_pIns.BounceTiming > 0.25f)
            {
                //停留0.25s后结束弹跳
                if (GameRunningData.m_pIns.BounceRowType != ROW_TYPE.OLD)
                {
                    EndBounce();
                }

                GameRunningData.m_pIns.BounceTiming = 0;
                beInBounceState = false;
            }

            // A lane change that began on the ground launches a 0.3-high hop.
            if (m_bCommandJumpSlider)
            {
                m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeightSlider, m_gravity);
                didJumpSlider();
            }
        }

        // A real jump is refused during a bounce or a pending hop, under an AUTO follow point, and
        // at the jump limit; in those cases the request flag stays set.
        if (m_bCanJump && m_bCommandJump && !m_bCommandJumpSlider && !beInBounceState)
        {
            if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null && Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.AUTO)
            {
                return;
            }

            if (jumpCount >= jumpLimit)
            {
                return;
            }

            jumpCount++;
            m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);

            DidJump();

            LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_ACT_JUMP, 1);

            // The second and later jumps before landing spawn a one-second double-jump effect on
            // the role.
            if (jumpCount > 1)
            {
                GameObject twoJump = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.TWOJUMP);
                twoJump.transform.parent = transform;
                twoJump.transform.localPosition = Vector3.zero;
                Destroy(twoJump, 1);
            }
        }
        // The bounce launch does not depend on ground contact, so a trick can relaunch the role
        // mid-air.
        if (bounceFlag)
        {
            m_verticalSpeed = Common.CalculateJumpVerticalSpeed(bounceHieght, m_gravity);
            didBounce();
        }
    }

    /// <summary>
    /// OLD is the sentinel for no pending bounce lane; otherwise both lanes take the stored value,
    /// the heading becomes the transform's forward, and the sentinel is restored.
    /// </summary>
    public void EndBounce()
    {
        if (GameRunningData.m_pIns.BounceRowType != ROW_TYPE.OLD)
        {
            MoveDirection = transform.forward;
            m_rowType = GameRunningData.m_pIns.BounceRowType;
            m_TargetRowType = GameRunningData.m_pIns.BounceRowType;
            CanHorizontalMove = true;
            GameRunningData.m_pIns.BounceRowType = ROW_TYPE.OLD;
        }

    }
    public void SetJumpTimes(int _jumpTimes)
    {
        jumpLimit = _jumpTimes;
    }

    /// <summary>
    /// Stores the height for the next bounce launch and returns launch speed ÷ gravity, the rise
    /// time to the apex under constant gravity: a speed of 15 with gravity 30 gives 0.5 s. Call it
    /// before ActiveJump.
    /// </summary>
    public float GetTimeLength(float _height)
    {
        bounceHieght = _height;
        return Common.CalculateJumpVerticalSpeed(_height, m_gravity) / m_gravity;
    }
    /// <summary>
    /// Arms the bounce for the next ApplyJumping and resets jumpCount, so jumps stay available
    /// after the bounce.
    /// </summary>
    public void ActiveJump()
    {
        bounceFlag = true;
        jumpCount = 0;
    }

    public bool BeInBounceState
    {
        get { return beInBounceState; }
        set
        {
            beInBounceState = value;
        }
    }

    /// <summary>
    /// A bounce counts as Jumping but not as a real jump, so m_bIsJumping stays false and the fast
    /// drop is refused; pending commands are cleared and the jump clip plays once.
    /// </summary>
    private void didBounce()
    {
        InSlider = false;
        beInBounceState = true;
        if (IsJumpShoeTime)
        {
            if (shoeEffect == null)
            {
                Debug.LogError("jumpShoeEffect is null !!!");
            }
            else
            {
                shoeEffect.SetActive(true);
            }
        }
        m_bIsJumping = false;
        m_bIsJumpingReachApex = false;
        m_bCommandJump = false;
        m_bCommandJumpSlider = false;
        m_characterState = CharacterState.Jumping;
        ImmeCollectWeapon();
        // 播放跳跃动画
        var heroInfo = HeroManager.Instance.GetHeroInfo(curHeroType);
        string jumpAnimName = heroInfo.GetJumpAnimName();
        m_animation[jumpAnimName].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation[jumpAnimName].wrapMode = WrapMode.Once;
        m_animation.CrossFade(jumpAnimName);

        bounceFlag = false;
        bounceHieght = 0;
    }

    /// <summary>
    /// Marks the state Jumping without setting m_bIsJumping, so further lane changes stay allowed
    /// during the hop.
    /// </summary>
    private void didJumpSlider()
    {
        m_bIsJumping = false;
        m_bIsJumpingReachApex = false;
        m_fLastJumpTime = Time.time;

        m_bCommandJump = false;
        m_bCommandJumpSlider = false;
        m_characterState = CharacterState.Jumping;
    }

    /// <summary>
    /// Gravity of 200 means a fast drop is still active; it is set back to 20 and the launch speed
    /// recomputed, so the new jump reaches its normal height.
    /// </summary>
    private void DidJump()
    {
        if (m_gravity == 200)
        {
            m_gravity = 20;
            m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);
        }

        if (IsJumpShoeTime)
        {
            if (shoeEffect == null)
            {
                Debug.LogError("jumpShoeEffect is null !!!");
            }
            else
            {
                shoeEffect.SetActive(true);
            }
        }
        m_bIsJumping = true;
        m_bIsJumpingReachApex = false;
        m_fLastJumpTime = Time.time;

        m_bCommandJump = false;
        m_bCommandJumpSlider = false;
        m_characterState = CharacterState.Jumping;
        ImmeCollectWeapon();
        // 播放跳跃动画
        var animName = HeroManager.Instance.GetHeroInfo(curHeroType).GetJumpAnimName();
        m_animation[animName].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation[animName].wrapMode = WrapMode.Once;
        // Stopping first lets the cross-fade begin the jump clip anew instead of blending from a
        // half-finished one.
        m_animation.Stop();
        m_animation.CrossFade(animName);
    }

    public bool IsGrounded()
    {
        return ((m_collisionFlags & CollisionFlags.Below) != 0);
    }

    /// <summary>
    /// On the ground this is the live height; during any non-running state it is the height where
    /// the jump or lane change began.
    /// </summary>
    public float GetRoleHeight()
    {
        if (m_characterState == CharacterState.Running)
        {
            return transform.position.y;
        }
        else
        {
            return heightWhenJump;
        }

    }
    #endregion

    #region check
    /// <summary>
    /// Runs the tutorial speed control, then the position tutorial, which may change tutorialLength
    /// through the reference.
    /// </summary>
    private void CheckTutorialEvent(Vector3 lastPos)
    {
        tutorialUpdate();
        Singleton<UpgradeTutorial>.Instance.CheckPosTutorial(lastPos, ref tutorialLength);
    }


    /// <summary>
    /// Converts positions into the current road's local space. If this frame's step crossed the
    /// turn area, the role is snapped to its centre so it cannot overshoot; if it is inside, the
    /// position is kept. The scene builder then advances, and the heading is re-read from the
    /// transform. Returns false when dead, without a builder or road info, or outside the area.
    /// </summary>
    private bool ReachTurnPoint(Vector3 lastPos)
    {
        if (m_bDead)
        {
            return false;
        }

        if (null == SceneBuilder.m_pIns)
        {
            return false;
        }

        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 localPos = roadTransform.InverseTransformPoint(m_MyTransform.position);
        Vector3 lastLocalPos = roadTransform.InverseTransformPoint(lastPos);

        RoadInfo tInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (tInfo == null)
        {
            return false;
        }

        if (tInfo.BPassTurnArea(lastLocalPos, localPos))
        {
            localPos = tInfo.GetTurnAreaCenter(localPos);
        }
        else
        {
            bool tBInTurnArea = tInfo.BInTurnArea(localPos);
            if (!tBInTurnArea)
            {
                return false;
            }
        }

        m_MyTransform.position = roadTransform.TransformPoint(localPos);

        float turnAngle = 0;

        SceneBuilder.m_pIns.MoveToDirection(ROLE_ACTION.ACTION_NONE);
        // A zero-degree turn leaves the rotation unchanged.
        Quaternion tRot = Quaternion.AngleAxis(turnAngle, Vector3.up);
        gameObject.transform.localRotation *= tRot;
        MoveDirection = m_MyTransform.forward;

        return true;
    }

    /// <summary>
    /// Heading rotated -90 degrees about Y: forward (0,0,1) gives (-1,0,0). RDir rotates +90 and
    /// gives (1,0,0).
    /// </summary>
    public Vector3 LDir
    {
        get
        {
            return (Quaternion.Euler(new Vector3(0, -90, 0)) * MoveDirection).normalized;
        }
    }

    public Vector3 RDir
    {
        get
        {
            return (Quaternion.Euler(new Vector3(0, 90, 0)) * MoveDirection).normalized;
        }
    }

    #endregion

    /// <summary>
    /// Single entry for player commands. Each filter returns early: an AUTO follow point, death,
    /// Titan (for attack and jump), and mud erasing. Lightning or Titan then swaps left and right;
    /// a JUMP_ONLY follow point drops everything except jump. Lane-change counts are recorded
    /// before MoveCmd decides whether to act.
    /// </summary>
    public void DispatchCommand(ROLE_ACTION act)
    {
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null && Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.AUTO)
        {
            return;
        }

        if (m_bDead)
            return;

        if (Singleton<TitanRunningData>.Instance.BeInTitanState)
        {
            if (act == ROLE_ACTION.ACTION_ATTACK ||
                act == ROLE_ACTION.ACTION_JUMP)
            {
                return;
            }
        }

        if (MudTrpLogic.m_pIns != null && MudTrpLogic.m_pIns.StartEraseMud)
        {
            return;
        }
        if (beInLightningState || Singleton<TitanRunningData>.Instance.BeInTitanState)
        {
            if (act == ROLE_ACTION.ACTION_MOVE_LEFT)
            {
                act = ROLE_ACTION.ACTION_MOVE_RIGHT;
            }
            else if (act == ROLE_ACTION.ACTION_MOVE_RIGHT)
            {
                act = ROLE_ACTION.ACTION_MOVE_LEFT;
            }
        }


        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null && Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurFollowType == FOLLOW_TYPE.JUMP_ONLY && act != ROLE_ACTION.ACTION_JUMP)
        {
            return;
        }

        if (act == ROLE_ACTION.ACTION_JUMP)
        {
            jumpCmd(act);
        }
        else if (act == ROLE_ACTION.ACTION_ATTACK)
        {
            attackCmd(act);
        }
        else if (act == ROLE_ACTION.ACTION_MOVE_LEFT || act == ROLE_ACTION.ACTION_MOVE_RIGHT)
        {
            if (act == ROLE_ACTION.ACTION_MOVE_RIGHT)
            {
                GameRunningData.m_pIns.CurAchieveStatis.FingerRightMove++;
            }
            else if (act == ROLE_ACTION.ACTION_MOVE_LEFT)
            {
                GameRunningData.m_pIns.CurAchieveStatis.FingerLeftMove++;
            }
            MoveCmd(act);
        }
        else if (act == ROLE_ACTION.ACTION_DOWN)
        {
            acceDownCmd(act);
        }
    }

    public float IniRunSpeed
    {
        get { return m_iniRunSpeed; }
    }

    /// <summary>
    /// Snapshots the configured run speed as both take-off base and initial speed before applying
    /// the controller shape, then initialises the server client and the PK NPC.
    /// </summary>
    void Start()
    {
        // 记录快速移动前的速度
        oriSpeed = m_runSpeed;

        m_iniRunSpeed = m_runSpeed;
        InitPassLogic();

        curServerLogicClient.Init();

        PKLogic.m_pIns.CreateNPC_ZZ();
    }

    #region server
    /// <summary>
    /// Created on first access.
    /// </summary>
    private ServerLogicClient curServerLogicClient
    {
        get
        {
            if (_curServerLogicClient == null)
            {
                _curServerLogicClient = new ServerLogicClient();
            }
            return _curServerLogicClient;
        }
    }

    /// <summary>
    /// Created and bound to this controller on first access, so every caller shares one instance.
    /// </summary>
    private TitanLogicClient curTitanLogicClient
    {
        get
        {
            if (_curTitanLogicClient == null)
            {
                _curTitanLogicClient = new TitanLogicClient();
                _curTitanLogicClient.Init(this);
            }
            return _curTitanLogicClient;
        }
    }

    public void ResetSlip()
    {
        curTitanLogicClient.ResetSlip();
    }
    #endregion

    public void SetCurHeroType(int _curHeroType)
    {
        curHeroType = _curHeroType;
    }
    /// <summary>
    /// Makes the hero collect its weapon at once; called on jumps, bounces, lane changes and
    /// obstacle hits.
    /// </summary>
    public void ImmeCollectWeapon()
    {
        CurHero.immediatelyCollect();
    }

    /// <summary>
    /// True for tags starting with the car, bridge or flower-car strings, or containing the road
    /// string.
    /// </summary>
    public bool CanSlider(string _tag)
    {
        return _tag.StartsWith(CommonStr.Instance.CarStr) ||
            _tag.StartsWith(CommonStr.Instance.BridgeStr) ||
            _tag.StartsWith(CommonStr.Instance.FlowerCarStr) ||
            _tag.Contains(CommonStr.Instance.Road);
    }

    /// <summary>
    /// Casts 2 units in the given direction from 0.4 up and 0.5 ahead; any matching hit returns
    /// true, and MoveCmd then refuses the lane change. With a follow point active it returns false.
    /// </summary>
    bool canSlider(Vector3 _direction)
    {
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null)
        { return false; }

        var ray = new Ray(m_MyTransform.position + new Vector3(0, 0.4f, 0.5f)
           , _direction);
        var hitInfos = Physics.RaycastAll(ray, 2);
        for (int i = 0; i < hitInfos.Length; i++)
        {
            if (CanSlider(hitInfos[i].collider.gameObject.tag))
            { return true; }
        }

        return false;
    }

    /// <summary>
    /// Lane-change command. During the first tutorial stage only the requested direction is
    /// accepted and finishes that step; otherwise the swipe toggles: one swipe starts a change, a
    /// swipe during a change cancels it.
    /// </summary>
    void MoveCmd(ROLE_ACTION action)
    {
        //引导状态
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            if (TutorialSwitchRoad.LeftTutorialFlag && !MoveLeftTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_MOVE_LEFT)
                {
                    TutorialSwitchRoad.LeftTutorialFlag = false;
                    MoveLeftTutorialFinishFlag = true;

                    restoreRunSpeed();
                }
                else
                {
                    return;
                }
            }
            else if (TutorialSwitchRoad.RightTutorialFlag && !MoveRightTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_MOVE_RIGHT)
                {
                    TutorialSwitchRoad.RightTutorialFlag = false;
                    MoveRightTutorialFinishFlag = true;

                    restoreRunSpeed();
                    TutorialManager.m_pIns.EndTutorial();
                }
                else
                {
                    return;
                }
            }
            else if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
            {
                return;
            }

            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && !MoveLeftTutorialFinishFlag &&
                action == ROLE_ACTION.ACTION_MOVE_LEFT)
            {
                return;
            }

            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && !MoveRightTutorialFinishFlag &&
                action == ROLE_ACTION.ACTION_MOVE_RIGHT)
            {
                return;
            }
        }
        ///////////////引导
        // 在切换过程中修改为none
        if (m_moveAction != ROLE_ACTION.ACTION_NONE)
        {
            m_moveAction = ROLE_ACTION.ACTION_NONE;
            return;
        }
        m_moveAction = action;

        ImmeCollectWeapon();

        // Moving outward from an edge lane is ignored and clears the pending action.
        if ((m_rowType == ROW_TYPE.LEFT && action == ROLE_ACTION.ACTION_MOVE_LEFT) || (m_rowType == ROW_TYPE.RIGHT && action == ROLE_ACTION.ACTION_MOVE_RIGHT))
        {
            m_moveAction = ROLE_ACTION.ACTION_NONE;
            return;
        }

        // The target lane is set only when the probe toward it finds no blocking tag; the slide
        // clip also starts only then.
        switch (m_rowType)
        {
            case ROW_TYPE.LEFT:
                {
                    if (!canSlider(RDir))
                    {
                        m_TargetRowType = ROW_TYPE.MIDDLE;
                        playRightSliderAnim();
                    }
                }
                break;
            case ROW_TYPE.RIGHT:
                {
                    if (!canSlider(LDir))
                    {
                        m_TargetRowType = ROW_TYPE.MIDDLE;
                        playLeftSliderAnim();
                    }
                }
                break;
            case ROW_TYPE.MIDDLE:
                {
                    if (ROLE_ACTION.ACTION_MOVE_LEFT == m_moveAction)
                    {
                        if (!canSlider(LDir))
                        {
                            m_TargetRowType = ROW_TYPE.LEFT;
                            playLeftSliderAnim();
                        }
                    }
                    else
                    {
                        if (!canSlider(RDir))
                        {
                            m_TargetRowType = ROW_TYPE.RIGHT;
                            playRightSliderAnim();
                        }
                    }
                }
                break;
            default:
                break;
        }

        // On the ground and not jumping, the lane change's start height is recorded for
        // GetRoleHeight.
        if (IsGrounded() && m_characterState != CharacterState.Jumping)
        {
            heightWhenJump = transform.position.y;
        }
    }

    /// <summary>
    /// Fast drop, allowed only during a real jump and never while bouncing: vertical speed is
    /// zeroed and gravity set to 200, giving 4 units per second of fall added per 0.02 s frame
    /// against 0.6 at gravity 30. Landing or the next jump restores 20.
    /// </summary>
    private void acceDownCmd(ROLE_ACTION action)
    {
        //引导状态
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            return;
        }

        if (!m_bIsJumping || BeInBounceState)
        {
            return;
        }

        m_verticalSpeed = 0;

        m_gravity = 200;
    }



    // 左滑
    void playLeftSliderAnim()
    {
        if (PlaneAnimFlag)
        {
            return;
        }

        // 跳跃状态下不允许切换车道
        if (m_bIsJumping && !InSlider)
        {
            return;
        }

        // 非跳跃状态下才允许滑动跳跃操作
        if (m_characterState != CharacterState.Jumping)
        {
            m_bCommandJumpSlider = true;
        }

        // A slide clip already playing is replaced by run first, then the slide is retried.
        if (m_animation.IsPlaying("Jump2RightAnim") || m_animation.IsPlaying("Jump2LeftAnim"))
        {
            playRunAnim();
            playLeftSliderAnim();
            return;
        }

        if (IsGrounded())
        {
            InSlider = true;
        }

        m_animation["Jump2LeftAnim"].speed = m_runAnimationSpeed * m_animSliderSpeedRatio;
        m_animation["Jump2LeftAnim"].wrapMode = WrapMode.Once;
        m_animation.Play("Jump2LeftAnim");
        SoundController.m_pIns.PlaySoundByName("JumpToOtherRoad", false);

        // In the air no landing will restart run, so run is scheduled for the clip's scaled
        // length: 0.5 s at speed 1.2 × 1 gives about 0.42 s.
        if (BeInAir)
        {
            Invoke("playRunAnim", m_animation["Jump2LeftAnim"].length / (m_runAnimationSpeed * m_animSliderSpeedRatio));
        }

        LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_ACT_LSLIDER, 1);
    }

    // 右滑
    void playRightSliderAnim()
    {
        if (PlaneAnimFlag)
        {
            return;
        }

        // 跳跃状态下不允许切换车道
        if (m_bIsJumping && !InSlider)
        {
            return;
        }

        // 非跳跃状态下才允许滑动跳跃操作
        if (m_characterState != CharacterState.Jumping)
        {
            m_bCommandJumpSlider = true;
        }

        if (m_animation.IsPlaying("Jump2LeftAnim") || m_animation.IsPlaying("Jump2RightAnim"))
        {
            playRunAnim();
            playRightSliderAnim();
            return;
        }

        if (IsGrounded())
        {
            InSlider = true;
        }

        m_animation["Jump2RightAnim"].speed = m_runAnimationSpeed * m_animSliderSpeedRatio;
        m_animation["Jump2RightAnim"].wrapMode = WrapMode.Once;
        m_animation.Play("Jump2RightAnim");
        SoundController.m_pIns.PlaySoundByName("JumpToOtherRoad", false);

        if (BeInAir)
        {
            Invoke("playRunAnim", m_animation["Jump2RightAnim"].length / (m_runAnimationSpeed * m_animSliderSpeedRatio));
        }

        LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_ACT_RSLIDER, 1);
    }

    /// <summary>
    /// Besides playing run, ends lane change, jump flag and continuous attack, so any code path
    /// that restarts run also clears those states; it does nothing during the plane animation or a
    /// fly-to-screen.
    /// </summary>
    public void playRunAnim()
    {
        if (PlaneAnimFlag)
        {
            return;
        }

        if (FlyToScreen != FlyToScreenState.NONE)
        { return; }

        setRnuAnimConfig();

        m_animation.Play("run");
        InSlider = false;
        m_bIsJumping = false;

        TouchScreenInput.m_pIns.StartTimer = false;


        IsContinueAttack = false;
    }

    /// <summary>
    /// Eases x toward the current lane centre (-2, 0 or 2) and snaps once within deltaCondition; it
    /// is skipped during a lane change and when the only contact is on the sides.
    /// </summary>
    void correct()
    {
        if (InSlider)
        { return; }
        if (m_collisionFlags == CollisionFlags.Sides)
        { return; }

        if (m_rowType == ROW_TYPE.LEFT)
        {
            if (Mathf.Abs(transform.position.x + 2) > deltaCondition)
            {
                smothMove(-2);
            }
            else
            {
                transform.position = transform.position.SetX(-2);
            }
        }
        else if (m_rowType == ROW_TYPE.RIGHT)
        {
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
    /// Lerps with factor dt × 5, so at dt 0.02 each frame closes 10% of the gap: from x 1 toward 2
    /// it goes 1.1, then 1.19.
    /// </summary>
    void smothMove(float _x)
    {
        float tSpeed = 5f;
        var tPosition = new Vector3(_x, transform.position.y, transform.position.z);
        transform.position = Vector3.Lerp(transform.position, tPosition, Time.deltaTime * tSpeed);
    }

    void crossFadeRunAnim()
    {
        if (PlaneAnimFlag)
        {
            return;
        }

        setRnuAnimConfig();

        m_animation.CrossFade("run");
    }

    /// <summary>
    /// Sets state Running and a looping run clip at the scaled speed.
    /// </summary>
    void setRnuAnimConfig()
    {
        m_characterState = CharacterState.Running;

        m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].wrapMode = WrapMode.Loop;
    }

    #region plane
    /// <summary>
    /// On first access, detaches the role and asks the scene-start controller to initialise, with
    /// InitSceneStart as the callback that fills the plane fields.
    /// </summary>
    public GameObject PaperPlaneObj
    {
        get
        {
            if (null == paperPlaneObj)
            {
                Init();
                Singleton<ScenStartController>.Instance.Init(SceneBuilder.m_pIns.FirstRoadType, InitSceneStart);
            }
            return paperPlaneObj;
        }
        set
        {
            paperPlaneObj = value;
        }
    }

    /// <summary>
    /// Seats the role on the start plane: an offset for PK and NPC-goal levels, another for all
    /// other modes. Level mode takes the start clip name from the level config, with line breaks
    /// trimmed; playIdle runs 0.15 s after that clip ends.
    /// </summary>
    public void PlayStartPaperAnim()
    {
        transform.parent = PaperPlaneObj.transform;
        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            transform.localPosition = new Vector3(1.4f, 1.8f, -0.6f);
        }
        else if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelConfig levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            if (ExLevelGoalType.IsNpc(levelConfig.MajorGoal))
            {
                transform.localPosition = new Vector3(1.4f, 1.8f, -0.6f);
            }
            else
            {
                transform.localPosition = new Vector3(1.6f, 1.8f, 0);
            }
        }
        else
        {
            transform.localPosition = new Vector3(1.6f, 1.8f, 0);
        }
        transform.localEulerAngles = new Vector3(0, -90, 0);
        PaperPlaneAnim.Play("run");

        string til = "start";
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            LevelConfig levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
            til = levelConfig.PaperStartAnim.Trim(new char[] { '\n', '\r' });
        }

        PaperStartAnim.Play(til);

        Singleton<InvokeManager>.Instance.Invoke(PaperStartAnim[til].clip.length + 0.15f, playIdle);
    }


    /// <summary>
    /// Detaches the role, straightens it and puts the plane into its idle pose.
    /// </summary>
    private void playIdle()
    {
        transform.parent = null;
        transform.localEulerAngles = Vector3.zero;
        PaperPlaneObj.transform.localEulerAngles = new Vector3(0, 90, 6);
        PaperPlaneAnim.Play("idle");
    }

    /// <summary>
    /// The shared plane is never destroyed: it goes back under PlaneParentObj at a fixed pose, or
    /// is hidden when there is no parent. The copy plane is destroyed.
    /// </summary>
    private void destroyPaperPlane()
    {
        resetHeroFormPlane();
        if (PlaneParentObj != null)
        {
            PaperPlaneObj.transform.parent = PlaneParentObj.transform;
            PaperPlaneObj.transform.localPosition = new Vector3(105.5f, 33.9f, -90.5f);
            PaperPlaneObj.transform.localEulerAngles = new Vector3(0, 90, 6);
            PaperPlaneObj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            PaperPlaneAnim.Play("idle");
        }
        else if (paperPlaneObj != null)
        {
            PaperPlaneObj.SetActive(false);
        }

        if (cpPlaneObj != null)
        {
            Destroy(CpPlaneObj);
        }
    }

    private void destroyCpPlane()
    {
        resetHeroFormPlane();
        if (cpPlaneObj != null)
        {
            Destroy(CpPlaneObj);
        }
    }
    /// <summary>
    /// Moves the hero model back under RoleLogic with identity local pose.
    /// </summary>
    private void resetHeroFormPlane()
    {
        RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = RoleLogic.m_pIns.transform;
        RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localPosition = Vector3.zero;
        RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// The effect is placed relative to the plane body, then detached so it stays where it was
    /// spawned while the plane moves; it is destroyed after 0.8 s.
    /// </summary>
    private void playLandEffect()
    {
        //直接播放的话，模型会变成浅绿色
        if (effectObj != null)
        {
            Destroy(effectObj);
        }
        effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_LAND);
        effectObj.transform.parent = PaperPlaneObj.transform.GetChild(0);
        effectObj.transform.localPosition = new Vector3(0, -1.2f, 0);
        effectObj.transform.parent = null;
        Destroy(effectObj, .8f);
    }
    #endregion

    #region Plane Anim
    /// <summary>
    /// The flag is set before anything else, so InitAnim on the false path can play run again. On
    /// true, the plane is attached under RoleLogic, the hero model under the plane body, an in-air
    /// effect is added and the Plane clip loops.
    /// </summary>
    public void PlaneAnim(bool _state)//飞行结束后用到的飞机动画
    {
        PlaneAnimFlag = _state;
        if (m_animation == null)
        {
            return;
        }
        if (_state)
        {
            MainPanelLogic.m_pIns.PlayStartFlyAnim();
            PaperPlaneObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);//调整飞机大小

            PaperPlaneObj.transform.localEulerAngles = new Vector3(0, 90, 0);
            PaperPlaneObj.transform.parent = RoleLogic.m_pIns.transform;
            PaperPlaneObj.transform.localPosition = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).PlanePos;
            RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = PaperPlaneObj.transform.GetChild(0);

            PaperPlaneAnim.Play("run");
            effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_INAIR);
            effectObj.transform.parent = PaperPlaneObj.transform.GetChild(0);
            effectObj.transform.localPosition = new Vector3(0, 0, -0.55f);
            m_animation["Plane"].speed = m_runAnimationSpeed * m_animSpeedRatio;
            m_animation["Plane"].wrapMode = WrapMode.Loop;
            m_animation.Play("Plane");
        }
        else
        {
            InitAnim();
        }
    }

    /// <summary>
    /// A destroyed copy compares equal to null, so the next access instantiates a fresh one from
    /// Resources.
    /// </summary>
    public GameObject CpPlaneObj
    {
        get
        {
            if (null == cpPlaneObj)
            {
                var modelAsset = Resources.Load<GameObject>("Prefabs/Plane/PaperPlane");
                cpPlaneObj = (GameObject)Instantiate(modelAsset, Vector3.zero, Quaternion.identity);
                modelAsset = null;
            }
            return cpPlaneObj;
        }
        set
        {
            cpPlaneObj = value;
        }
    }
    /// <summary>
    /// Same sequence as PlaneAnim but with the copy plane, the hero's PaPerPlanePos offset, no
    /// rotation and no plane clip.
    /// </summary>
    public void PlaneAnim_Paper(bool _state)
    {
        PlaneAnimFlag = _state;
        if (m_animation == null)
        {
            return;
        }
        if (_state)
        {
            MainPanelLogic.m_pIns.PlayStartFlyAnim();
            CpPlaneObj.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            CpPlaneObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            CpPlaneObj.transform.parent = RoleLogic.m_pIns.transform;
            CpPlaneObj.transform.localPosition = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).PaPerPlanePos;
            RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = CpPlaneObj.transform.GetChild(0);
            effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_INAIR);
            effectObj.transform.parent = CpPlaneObj.transform.GetChild(0);
            effectObj.transform.localPosition = new Vector3(0, 0, -0.55f);
            m_animation["Plane"].speed = m_runAnimationSpeed * m_animSpeedRatio;
            m_animation["Plane"].wrapMode = WrapMode.Loop;
            m_animation.Play("Plane");
        }
        else
        {
            InitAnim();
        }
    }

    #endregion

    #region cmd
    /// <summary>
    /// Jump command. During the tutorial it is accepted only when it completes the jump step. While
    /// already jumping it is ignored during a bounce or at the limit, and is otherwise queued if
    /// nothing else is. The request flag is then set for ApplyJumping.
    /// </summary>
    private void jumpCmd(ROLE_ACTION action)
    {
        //引导状态
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_JUMP)
                {
                    TutorialJump.JumpTutorialFlag = false;
                    GameUIController.m_pIns.PauseGame(false);//解锁跳跃点击位置
                    JumpTutorialFinishFlag = true;
                    TutorialManager.m_pIns.EndTutorial();
                }
                else
                {
                    return;
                }
            }

            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && !JumpTutorialFinishFlag)
            {
                return;
            }
        }
        if (m_characterState == CharacterState.Jumping)
        {
            if (beInBounceState)
            {
                return;
            }
            if (jumpCount >= jumpLimit)
            {
                return;
            }
            if (ROLE_ACTION.ACTION_NONE == m_nextAction)
            {
                m_nextAction = ROLE_ACTION.ACTION_JUMP;
            }
        }

        m_bCommandJump = true;
        SoundController.m_pIns.PlaySoundByName("Jump", false);
        // Range with integer bounds returns 0 to 3, so the hero voice plays on about one jump in
        // four.
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetJumpSoundName());
        }

        heightWhenJump = transform.position.y;
    }

    /// <summary>
    /// Attack command. It is blocked by any follow point, by the first tutorial stage, by an
    /// unfinished attack tutorial in the second stage, and in the air. When not running it is
    /// queued instead, unless this is a boss attack.
    /// </summary>
    private void attackCmd(ROLE_ACTION action)
    {
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null)
        {
            return;
        }
        //引导状态
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            return;
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            if (TutorialAttack.AtkTutorialFlag && !AtkTutorialFinishFlag)
            {
                if (action == ROLE_ACTION.ACTION_ATTACK)
                {
                    TutorialAttack.AtkTutorialFlag = false;
                    AtkTutorialFinishFlag = true;

                    DialogManager.m_pIns.ResetForceClick();
                    TutorialManager.m_pIns.EndTutorial();
                    GameUIController.m_pIns.PauseGame(false);//解锁攻击点击位置
                }
                else
                {
                    return;
                }
            }

            if (!AtkTutorialFinishFlag)
            {
                return;
            }
        }
        ///////////////引导
        if (BeInAir)
        {
            return;
        }

        if (m_characterState != CharacterState.Running && !attackBoss)
        {
            if (ROLE_ACTION.ACTION_NONE == m_nextAction)
            {
                m_nextAction = ROLE_ACTION.ACTION_ATTACK;
            }
            return;
        }
        // Restarting the cooldown keeps CallUpdate from firing an automatic attack right after a
        // manual one.
        attackCDTimer = 0;
        var atkAnimName = RoleLogic.m_pIns.GetAttackAnim();
        // The clip is cross-faded only when not already attacking, so repeated attacks do not
        // restart it.
        if (m_characterState != CharacterState.Attacking)
        {
            m_animation[atkAnimName].speed = m_attackAnimationSpeed;
            m_animation[atkAnimName].wrapMode = WrapMode.Once;

            m_animation.CrossFade(atkAnimName, 0.1f);
        }

        if (!attackBoss)
        { CurAttackNum = 0; }

        CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1), false);


        m_characterState = CharacterState.Attacking;

        LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_ACT_ATK, 1);
    }

    /// <summary>
    /// Counts hits: with attactNumber 2, the first call raises CurAttackNum to 1 and deals another
    /// hit, the second reaches 2 and finishes. A boss attack uses 1 and finishes at once, keeping
    /// its count.
    /// </summary>
    public void ContinueAttack2()
    {
        CurAttackNum++;
        if (CurAttackNum < attactNumber)
        {
            CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1), false);
        }
        else
        {
            if (!attackBoss)
            {
                CurAttackNum = 0;
                attactNumber = 2;
            }
            continueAtt();
        }
    }

    /// <summary>
    /// While continuous attack is on, it polls every 0.1 s until NeedAttack is set and attackTimer
    /// exceeds AttackSpace, then deals one more hit. Otherwise it ends the attack, returning to run
    /// for normal attacks, or clearing attackBoss for boss attacks.
    /// </summary>
    private void continueAtt()
    {
        if (IsContinueAttack)
        {
            if (NeedAttack && attackTimer > AttackSpace)
            {
                CurAttackNum++;
                CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1), false);
                NeedAttack = false;
                attackTimer = 0;

            }
            else
            {
                Invoke("continueAtt", 0.1f);
            }
        }
        else
        {
            CurAttackNum = 0;
            if (m_characterState == CharacterState.Attacking && !attackBoss)
            {
                m_characterState = CharacterState.Running;
                playRunAnim();
            }
            if (attackBoss)
            {
                CurAttackNum++;
                attackBoss = false;
            }
        }
    }

    /// <summary>
    /// Hands the queued command to TouchScreenInput and clears the queue.
    /// </summary>
    void EnableLastCommand()
    {
        if (ROLE_ACTION.ACTION_NONE == m_nextAction)
        {
            return;
        }
        TouchScreenInput.m_pIns.SetLastCommand(m_nextAction);
        m_nextAction = ROLE_ACTION.ACTION_NONE;
    }

    #endregion

    #region dead logic
    /// <summary>
    /// Does nothing while jumping; otherwise restores running and replays any queued command.
    /// </summary>
    public void _event_Animation_End()
    {
        if (m_characterState == CharacterState.Jumping)
        {
            return;
        }

        m_characterState = CharacterState.Running;
        PlayRunAnim();

        EnableLastCommand();
    }

    /// <summary>
    /// Damage is ignored while dashing, dead, invincible or in Titan state; an active shield
    /// absorbs one hit and is consumed.
    /// </summary>
    public void PlayHurtAnim(int _hitHP = 1)
    {
        if (m_bDash || m_bDead || RoleRunLogic.m_pIns.BeInvincible || Singleton<TitanRunningData>.Instance.BeInTitanState)
        {
            return;
        }

        if (RoleRunLogic.m_pIns.BeInShield)
        {
            RoleRunLogic.m_pIns.BeInShield = false;
            return;
        }
        playHurtAnim(_hitHP);
    }

    /// <summary>
    /// Plays hurt once, schedules run after the clip's scaled length, applies damage as a block hit
    /// through playBloodEffect, and flashes the level progress bar with the light flag.
    /// </summary>
    private void playHurtAnim(int _hitHP = 1, bool _isLight = false)
    {
        // 播放受伤动画
        SoundController.m_pIns.PlaySoundByName("HitBarrier", false);
        m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["hurt"].wrapMode = WrapMode.Once;
        m_animation.CrossFade("hurt");
        Invoke("playRunAnim", m_animation["hurt"].length / (m_runAnimationSpeed * m_animSpeedRatio));
        playBloodEffect(_hitHP);

        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            MainPanelLogic.m_pIns.LevelProgressHurtAnim(true, _isLight);
        }

    }

    /// <summary>
    /// Same guards as PlayHurtAnim but with no sound or blood effect; damage is applied as a
    /// monster hit.
    /// </summary>
    public void PlayHurtAnimWithoutSoundAnim(int _hitHP = 1, bool _isNpc = false)
    {
        if (m_bDash || m_bDead || RoleRunLogic.m_pIns.BeInvincible || Singleton<TitanRunningData>.Instance.BeInTitanState)
        {
            return;
        }

        if (RoleRunLogic.m_pIns.BeInShield)
        {
            RoleRunLogic.m_pIns.BeInShield = false;
            return;
        }

        m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["hurt"].wrapMode = WrapMode.Once;
        m_animation.CrossFade("hurt");
        Invoke("playRunAnim", m_animation["hurt"].length / (m_runAnimationSpeed * m_animSpeedRatio));

        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER, _hitHP, _isNpc);
    }

    private void playBloodEffect(int _hitHP = 1)
    {
        GameObject bloodEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD, true);
        bloodEffect.transform.position = m_MyTransform.position + new Vector3(0, 0, 0.8f);
        bloodEffect.transform.parent = m_MyTransform;
        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK, _hitHP);
    }

    /// <summary>
    /// Sets the state to Running as well as playing run.
    /// </summary>
    public void PlayRunAnim()
    {
        InitAnim();
    }

    public CharacterState getCharacterState()
    {
        return m_characterState;
    }

    /// <summary>
    /// 设置速率，用来跑得快。
    /// </summary>
    public void SetAnimSpeedRation(float ratio)
    {
        m_animSpeedRatio = ratio;
    }

    /// <summary>
    /// Death entry. A ReviveHp skill first records the snapshot and may absorb the death. Otherwise
    /// an IBDash flag on RoleRunLogic is consumed and turned into an item instead of dying. Either
    /// way the local IBDash is set, and real death happens only if not already dead.
    /// </summary>
    public void enterDeath(DEATH_TYPE inDeathType)
    {
        Singleton<MultipleSystem>.Instance.WhenDead();

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Dead);
        }
        if (MudTrpLogic.m_pIns != null)
        { MudTrpLogic.m_pIns.ResetMud(); }
        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ReviveHp))
        {
            recordDeadInfo();
            if ((RoleRunLogic.m_pIns.GetRoleSkill(SkillType.ReviveHp) as SkillReviveHP).UseReviveSkill())
            {
                return;
            }
        }

        if (RoleRunLogic.m_pIns.IBDash)
        {
            RoleRunLogic.m_pIns.IBDash = false;
            RoleRunLogic.m_pIns.AddItem(GameLogicNew.ItemLogic.ItemType.IBDash);
            IBDash = true;
        }
        else
        {
            IBDash = true;
            if (!m_bDead)
            {
                EnterRealDeath(inDeathType);
            }
        }
    }

    /// <summary>
    /// Captures the position, lane and rotation that Revive restores.
    /// </summary>
    private void recordDeadInfo()
    {
        deadPos = m_MyTransform.position;
        deadRowType = m_rowType;
        deadRot = m_MyTransform.rotation;
    }

    /// <summary>
    /// Hands the death to the UI unless level-finish logic handles it as a boss death, records the
    /// snapshot and clears motion commands. A fatal car hit flies the role toward the camera; any
    /// other death parks it at Common.ROLE_DEAD_POS. Shadow and speed control are switched off.
    /// </summary>
    public void EnterRealDeath(DEATH_TYPE inDeathType = DEATH_TYPE.BLOCK)
    {
        if (!Singleton<LevelFinishLogic>.Instance.RoleBossDeadLogic(true))
        {
            GameUIController.m_pIns.EnterDeath(inDeathType, PKEND_TYPE.PlayerDeath);
        }
        Singleton<LevelFinishLogic>.Instance.RoleNPCDeadLogic(true);

        if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic != null)
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.RecoveryChestMonsterItem();
        }


        recordDeadInfo();

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.RealDead);
        }

        m_bIsJumping = false;
        m_bCommandJump = false;
        m_nextAction = ROLE_ACTION.ACTION_NONE;
        m_bDead = true;

        if (FlyToScreen == FlyToScreenState.FLY)
        {
            playHitByCar();
            CameraFocus.m_pIns.FixCamera();
            flyToScreenTween();
        }
        else
        {
            CameraFocus.m_pIns.FixCamera();
            m_MyTransform.position = Common.ROLE_DEAD_POS;
        }

        RoleRunLogic.m_pIns.PlayHeroSound("Death");
        Shadow.m_pIns.SetRenderEnable(false);
        SpeedManager.m_pIns.SetEnable(false);

        RoleLogic.m_pIns.EnterDeath();
    }

    /// <summary>
    /// Forward running allows falling to y -20 before death; other move types allow -5. Dash,
    /// IBDash and invincibility all suppress the fall death.
    /// </summary>
    private void UpdateIsDead()
    {
        if (_roleMove.RoleMoveType == RoleMoveType.Foward)
        {
            heightCondition = -20;
        }
        else
        {
            // 行人上空不紧急
            heightCondition = -5;
        }
        if (m_MyTransform.position.y < heightCondition && !m_bDead && !m_bDash && !IBDash && !RoleRunLogic.m_pIns.BeInvincible)
        {
            CameraFocus.m_pIns.FixCamera();
            enterDeath(DEATH_TYPE.BURN);
        }
    }

    /// <summary>
    /// The backup is taken only on the first call, so nested calls are ignored until
    /// RestoreTimeScale: scale 1 becomes 0.25 and later returns to 1.
    /// </summary>
    public void ChangeTimeScale()
    {
        curTitanLogicClient.ResetSlip();
        if (!bInSlow)
        {
            bInSlow = true;
            timeScaleBak = Time.timeScale;
            Time.timeScale = slowTimeScale;
        }
    }

    public void ChangeTimeScale(float _slowTimeScale)
    {
        curTitanLogicClient.ResetSlip();
        if (!bInSlow)
        {
            bInSlow = true;
            timeScaleBak = Time.timeScale;
            Time.timeScale = _slowTimeScale;
        }
    }

    public void RestoreTimeScale()
    {
        if (bInSlow)
        {
            bInSlow = false;
            Time.timeScale = timeScaleBak;
            timeScaleBak = 1;
        }
    }
    /// <summary>
    /// Leaving the finish trigger ends slow motion. In level mode an airborne or Titan role
    /// finishes after 1 s; on the ground, braking starts with a 10-second fallback in case it never
    /// completes. Other modes finish at once, and other road triggers update the ambience.
    /// </summary>
    private void OnTriggerExit(Collider clder)
    {
        if (clder.gameObject.layer == Common.ROAD_TRIGGER)
        {
            if (clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
            {
                RestoreTimeScale();

                if (Singleton<GameModeControl>.Instance.IsInLevelMode())
                {
                    if (RoleRunLogic.m_pIns.BeInTitan || BeInAir || BeFlying || BeLanding)
                    {
                        Singleton<InvokeManager>.Instance.Invoke(1, levelEndStopAnimCallBack);
                    }
                    else
                    {
                        isLevelEndSlowDown = true;
                        canSlowDownIFGrounded = false;
                        canPlaylLevelEndCameraAnim = true;

                        Singleton<InvokeManager>.Instance.Invoke(10, () =>
                        {
                            if (isLevelEndSlowDown)
                            {
                                isLevelEndSlowDown = false;
                                levelEndStopAnimCallBack();
                            }
                        });
                    }
                }
                else
                {
                    levelEndStopAnimCallBack();
                }
            }
            else
            {
                triggerCheck(clder);
            }
        }
    }
    /// <summary>
    /// Waits for ground contact, then lowers speed by 10 units per second: from 14 it reaches 13
    /// after 0.1 s, which starts the camera animation once, and 0.2 after 1.38 s, where speed is
    /// zeroed and the stop animation plays.
    /// </summary>
    private void levelEndSlowDown()
    {
        if (isLevelEndSlowDown)
        {
            if (!canSlowDownIFGrounded)
            {
                if (IsGrounded())
                {
                    canSlowDownIFGrounded = true;
                }
            }
            else
            {
                m_runSpeed -= Time.deltaTime * 10;

                if (m_runSpeed <= 13 && canPlaylLevelEndCameraAnim)
                {
                    canPlaylLevelEndCameraAnim = false;
                    CameraFocus.m_pIns.PlayLevelEndAnim();
                }

                if (m_runSpeed <= 0.2f)
                {
                    isLevelEndSlowDown = false;
                    m_runSpeed = 0;
                    playLevelEndStopAnim(.5f);
                }
            }
        }
    }

    /// <summary>
    /// 关卡模式门消失了播放的动作
    /// </summary>
    /// <param name="_addTime">设置成0的时候表示直接播放动画,否则等待时间</param>
    private void playLevelEndStopAnim(float _addTime)
    {
        // TuTu and TTMother use Joke2, other heroes Joke1. With a 2 s clip at speed 1.2 × 1, idle
        // starts after about 1.67 s and the callback runs 0.5 s later.
        var jokeAnimName = (curHeroType == HeroType.TuTu || curHeroType == HeroType.TTMother) ? "Joke2" : "Joke1";

        m_animation[jokeAnimName].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation[jokeAnimName].wrapMode = WrapMode.Once;
        m_animation.CrossFade(jokeAnimName, .3f);
        RoleRunLogic.m_pIns.PlayHeroSound("RecordBreak");

        Singleton<InvokeManager>.Instance.Invoke(m_animation[jokeAnimName].length / (m_runAnimationSpeed * m_animSpeedRatio), () =>
        {
            m_animation.CrossFade("Idle");
        });

        Singleton<InvokeManager>.Instance.Invoke(m_animation[jokeAnimName].length / (m_runAnimationSpeed * m_animSpeedRatio) + _addTime, levelEndStopAnimCallBack);
    }

    /// <summary>
    /// Shows the result only when the level is won.
    /// </summary>
    private void levelEndStopAnimCallBack()
    {
        if (Singleton<LevelFinishLogic>.Instance.RoleWinFlag == LEVEL_FINISH_STATE.WIN)
        {
            Singleton<LevelFinishLogic>.Instance.EndAndShow();
        }
    }

    /// <summary>
    /// Three fireworks under the finish trigger, at 0, 0.2 and 0.4 s, each removed after 2 s;
    /// effTrans must be set first.
    /// </summary>
    private void playLevelFinishEff()
    {
        SoundController.m_pIns.PlaySoundByName("FireWork", false);
        GameObject eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.LEVELFINISH);
        eff.transform.parent = effTrans;
        eff.transform.localEulerAngles = new Vector3(-30, -180, 180);
        eff.transform.localPosition = new Vector3(-0.0044f, -0.004f, 0.012f);
        Destroy(eff, 2);

        Invoke("playEff2", 0.2f);
        Invoke("playEff3", 0.4f);
    }

    private void playEff2()
    {
        SoundController.m_pIns.PlaySoundByName("FireWork", false);
        GameObject eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.LEVELFINISH);
        eff.transform.parent = effTrans;
        eff.transform.localEulerAngles = new Vector3(-30, -180, 180);
        eff.transform.localPosition = new Vector3(0.003f, -0.004f, 0.017f);
        Destroy(eff, 2);
    }

    private void playEff3()
    {
        SoundController.m_pIns.PlaySoundByName("FireWork", false);
        GameObject eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.LEVELFINISH);
        eff.transform.parent = effTrans;
        eff.transform.localEulerAngles = new Vector3(-30, -180, 180);
        eff.transform.localPosition = new Vector3(0, 0.017f, 0.0165f);
        Destroy(eff, 2);
    }

    /// <summary>
    /// Maps each area-entry trigger tag to its ambience condition.
    /// </summary>
    private void triggerCheck(Collider clder)
    {
        if (clder.gameObject.CompareTag("TriggerEnterPortal"))
        {
            ConditionController.m_pIns.SetPortalCondition();
        }
        else if (clder.gameObject.CompareTag("TriggerEnterSea"))
        {
            ConditionController.m_pIns.SetSeaCondition();
        }
        else if (clder.gameObject.CompareTag("TriggerEnterSnow"))
        {
            ConditionController.m_pIns.SetSnowCondition();
        }
        else if (clder.gameObject.CompareTag("TriggerEnterLand"))
        {
            ConditionController.m_pIns.SetNormalCondition();
        }
        else if (clder.gameObject.CompareTag("TriggerEnterBeach"))
        {
            ConditionController.m_pIns.SetBeachCondition();
        }
    }

    /// <summary>
    /// Touching a live chest monster kills it. On road triggers, the finish trigger ends a dash,
    /// slows time to 0.3 (with speed 14 when airborne or in Titan) or 0.7, plays fireworks and
    /// reports the finish. Other triggers set ambience and start speed tricks.
    /// </summary>
    private void OnTriggerEnter(Collider clder)
    {
        if (clder.gameObject.layer == Common.DEFAULT_LAYER && !ChestMonsterLogic.ChestDead && clder.CompareTag(CommonStr.Instance.Monster))
        {
            if (!m_bDead)
            {
                ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.DeactiveController();
                ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.ActiveController();
                ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.ChestMonsterDead();
            }
        }

        if (clder.gameObject.layer == Common.ROAD_TRIGGER)
        {
            if (clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
            {
                if (Singleton<GameModeControl>.Instance.IsInLevelMode())
                {
                    if (m_bDash)
                    {
                        SpeedManager.m_pIns.EndDashImmediately();
                    }
                    if (RoleRunLogic.m_pIns.BeInTitan || BeInAir || BeFlying || BeLanding)
                    {
                        ChangeTimeScale(.3f);
                        m_runSpeed = 14;
                    }
                    else
                    {
                        ChangeTimeScale(.7f);
                    }
                }
                effTrans = clder.transform;
                playLevelFinishEff();



                Singleton<LevelFinishLogic>.Instance.FinishTriggerLogic(true);
            }
            else
            {
                triggerCheck(clder);

                // In Titan state, trick triggers are smashed and hidden instead of taking effect.
                if (Singleton<TitanRunningData>.Instance.BeInTitanState)
                {
                    var _tag = clder.tag;
                    if (_tag.StartsWith("Bounce") ||
                        _tag.StartsWith("DeBounce") ||
                        _tag.StartsWith("Decelerate") ||
                        _tag.StartsWith("Accelerate") ||
                        _tag.StartsWith("MudTrick"))
                    {
                        clder.gameObject.SetActive(false);
                        CreateHitEffect(transform);
                        return;
                    }
                }


                if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr))
                {
                    // Gravity is reset to 20 unless it already holds 20 or 30, so a fast drop's
                    // 200 does not shorten the bounce.
                    if (m_gravity != 20 && m_gravity != 30) { resetGravity(); }
                    // The BounceTrick must sit on the collider or its parent; IsTrigger keeps a
                    // trick from firing twice.
                    var bounceTrick = clder.transform.GetComponent<BounceTrick>();
                    if (bounceTrick == null && clder.transform.parent != null)
                    {
                        bounceTrick = clder.transform.parent.GetComponent<BounceTrick>();
                    }
                    if (!bounceTrick.IsTrigger)
                    {
                        BounceTrickLogic.m_pIns.StartBounce(bounceTrick);

                        // 播放弹板上关联的动画(弹起的动画)
                        Animation animation = clder.gameObject.GetComponentInChildren<Animation>();
                        if (animation != null)
                        {
                            animation.Play();
                        }

                        bounceTrick.NotifyTrigger();
                        LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_BOUNCE, 1);
                    }
                }
                else if (clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr))
                {
                    var bounceTrick = clder.transform.GetComponent<BounceTrick>();
                    BounceTrickLogic.m_pIns.StartBounce(bounceTrick);
                    // 播放弹板上关联的动画(弹起的动画)
                    Animation animation = clder.gameObject.GetComponentInChildren<Animation>();
                    animation.Play();
                    LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_DEBOUNCE, 1);
                }
                else if (clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr))
                {
                    var accelerateTrick = clder.transform.GetComponent<AccelerateTrick>();
                    AccelerateTrickLogic.m_pIns.StartAccelerate(accelerateTrick);
                    SoundController.m_pIns.PlaySoundByName("Sprint", false);
                    LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_ACCE, 1);
                }
                else if (clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr))
                {
                    var decelerateTrick = clder.transform.GetComponent<DecelerateTrick>();
                    AccelerateTrickLogic.m_pIns.StartDecelerate(decelerateTrick);
                    SoundController.m_pIns.PlaySoundByName("Sprint", false);
                    LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_DECE, 1);
                }
                else if (clder.gameObject.CompareTag(CommonStr.Instance.MudTrickStr))
                {
                    var obj = clder.transform.GetComponent<MudTrp>();
                    // The mud overlay is created from Resources on first use and placed under the
                    // main panel.
                    if (MudTrpLogic.m_pIns == null)
                    {
                        var t_mud = GameObject.Instantiate(Resources.Load<MudTrpLogic>("Tip/MudTrpLogic"));
                        t_mud.transform.parent = MainPanelLogic.m_pIns.transform;
                        t_mud.transform.localPosition = new Vector3(0, 153.42f, 0);
                        t_mud.transform.localScale = Vector3.one;
                    }
                    MudTrpLogic.m_pIns.StartErase(obj);

                    LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.TRIGGER_MUD, 1);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the hit effect 3 units ahead and 0.5 up of the given transform, removed after 2 s.
    /// </summary>
    public void CreateHitEffect(Transform _trans)
    {
        GameObject destroyEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER,
               _trans.position + new Vector3(0, 0.5f, 3), Quaternion.identity);
        Destroy(destroyEffect, 2);
        SoundController.m_pIns.PlaySoundByName("Destroy", false);
    }

    /// <summary>
    /// Parents a crash effect just ahead of the role and loops the Fail clip.
    /// </summary>
    private void playHitByCar()
    {
        GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_CAR);
        SoundController.m_pIns.PlaySoundByName("CarCrash", false);
        obj.transform.position = m_MyTransform.position + new Vector3(0, 0, 1);
        obj.transform.parent = m_MyTransform;
        m_animation["Fail"].speed = m_dieAnimationSpeed;
        m_animation["Fail"].wrapMode = WrapMode.Loop;
        m_animation.CrossFade("Fail");
    }

    private void stopHurtAnimation()
    {
        m_animation["hurt"].speed = 0;
    }
    #endregion

    #region fly to screen
    public FlyToScreenState FlyToScreen
    {
        get { return flyToScreenState; }
        protected set { flyToScreenState = value; }
    }

    /// <summary>
    /// Flies the dead role along a Catmull-Rom path through a point 5 units above the midpoint to
    /// just in front of the camera, shifted by the hero's offset, in 0.5 s. Each update spins it
    /// toward facing backwards at 500 degrees per second.
    /// </summary>
    private void flyToScreenTween()
    {
        var startPos = m_MyTransform.position;
        var endPos = CameraFocus.m_pIns.m_ChildObj.transform.position + new Vector3(0, ScreenAminPosMap[curHeroType], 2);
        var controlPos = (startPos + endPos) / 2 + new Vector3(0, 5, 0);

        var align = new List<Vector3>();
        align.Add(controlPos);
        align.Add(endPos);
        pathTween = transform.DOPath(align.ToArray(), .5f, PathType.CatmullRom, PathMode.Full3D, 10).
            SetEase(Ease.Linear);
        pathTween.OnComplete(onTweenComplete);
        pathTween.OnUpdate(() =>
        {
            m_MyTransform.eulerAngles = Vector3.MoveTowards(m_MyTransform.eulerAngles,
                new Vector3(0, 180, 0), rollSpeed * Time.deltaTime);
        });
    }

    /// <summary>
    /// Holds the role facing the camera, then 0.5 s later switches to DOWN so Update slides it off
    /// screen.
    /// </summary>
    private void onTweenComplete()
    {
        FlyToScreen = FlyToScreenState.PAUSE;
        m_MyTransform.eulerAngles = new Vector3(0, 180, 0);
        CameraFocus.m_pIns.FixCamera();

        Singleton<InvokeManager>.Instance.Invoke(0.5f, () =>
        {
            FlyToScreen = FlyToScreenState.DOWN;
        });
    }

    /// <summary>
    /// Also cancels any fly-to-screen and straightens the hero model.
    /// </summary>
    private void resetPlayerEulerAngles()
    {
        FlyToScreen = FlyToScreenState.NONE;
        m_MyTransform.localEulerAngles = new Vector3(0, 0, 0);
        if (RoleLogic.m_pIns.m_CurrentAnimEvent != null)
        {
            RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Moves down 4 units per second and ends the sequence below y -10.
    /// </summary>
    private void slideFromScreen()
    {
        m_MyTransform.position += slideSpeed * Time.deltaTime;
        if (m_MyTransform.position.y < -10)
        {
            FlyToScreen = FlyToScreenState.NONE;
        }
    }
    #endregion

    #region Accelerate
    public void ShowAcceEff()
    {
        AccelerateEffect.SetActive(true);
    }

    public void HideAcceEff()
    {
        AccelerateEffect.SetActive(false);
    }
    #endregion

    /// <summary>
    /// After 0.3 s, restores the NPC's trick speeds and undoes the speed change made on contact.
    /// </summary>
    private IEnumerator delayTest(PKControl _npcCtrl, float _delta)
    {
        yield return new WaitForSeconds(.3f);
        _npcCtrl.CurAccLogic.RestoreSpeed();
        _npcCtrl.CurBounceLogic.RestoreSpeed();
        _npcCtrl.RunSpeed += _delta;
    }

    private void OnControllerColliderHit(ControllerColliderHit clder)
    {
        commonColliderDetect(clder.collider);
    }
    /// <summary>
    /// Order-dependent collision handling. Pass-through cases come first, using IgnoreCollision,
    /// which stays in effect for that collider pair. Then come boss weapons, rivals, Titan
    /// smashing, dash pass-through, cars and finally ordinary obstacles.
    /// </summary>
    private void commonColliderDetect(Collider clder)
    {
        if (BeFlying || clder.gameObject.CompareTag(CommonStr.Instance.WeaponStr) ||
            clder.gameObject.CompareTag(CommonStr.Instance.DeathStr))
        {
            Physics.IgnoreCollision(clder, curCollider);
            return;
        }

        if (clder.CompareTag("startFloor") && BeInAir)
        {
            Physics.IgnoreCollision(clder, curCollider);
            return;
        }

        if (m_bDash)
        {
            if (clder.CompareTag("BridgeShiZhu1") || clder.CompareTag("BridgeShiZhu2") || clder.CompareTag("BridgeShiZhu3") || clder.CompareTag("BridgeShiZhu3"))
            {
                Physics.IgnoreCollision(clder, curCollider);
                return;
            }
        }

        // A boss weapon is destroyed with maximum damage and hurts the role by its HurtValue
        // unless dashing, invincible or becoming a Titan; a bullet deals its Strength and is
        // removed.
        if (clder.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            Physics.IgnoreCollision(clder, curCollider);
            var cbaHurt = (CanBeAttacked)clder.gameObject.GetComponent(typeof(CanBeAttacked));
            if (cbaHurt != null)
            {
                cbaHurt.BeHit(int.MaxValue, null);
                if (!m_bDash && !RoleRunLogic.m_pIns.BeInvincible && !Singleton<TitanRunningData>.Instance.BeTitaning)
                {
                    PlayHurtAnimWithoutSoundAnim(cbaHurt.HurtValue);
                }
            }
            else
            {
                var bu = clder.gameObject.GetComponent<Bullet>();
                if (bu != null)
                {
                    PlayHurtAnim(bu.Data.Strength);
                    bu.DestroyBullet(0);
                }
            }
        }
        else if (clder.gameObject.CompareTag(CommonStr.Instance.RivalStr))
        {
            if (m_bDash)
            {
                Physics.IgnoreCollision(curCollider, clder);
            }
            else
            {
                var npcCtrl = (PKControl)clder.gameObject.GetComponent(typeof(PKControl));
                npcCtrl.CurAccLogic.RestoreSpeed();
                npcCtrl.CurBounceLogic.RestoreSpeed();
                // An NPC behind the player loses 2 speed and an NPC at or ahead of it gains 2,
                // each reverted after 0.3 s; Titan NPCs are unaffected.
                if (clder.gameObject.transform.position.z < transform.position.z)
                {
                    if (!npcCtrl.BeInTitan)
                    {
                        npcCtrl.RunSpeed -= 2;
                        StartCoroutine(delayTest(npcCtrl, 2));
                    }
                }
                else
                {
                    if (!npcCtrl.BeInTitan)
                    {
                        npcCtrl.RunSpeed += 2;
                        StartCoroutine(delayTest(npcCtrl, -2));
                    }
                }
            }
        }
        else
        {
            string _tag = clder.gameObject.tag;
            // In Titan state, obstacles and cars are hidden and counted (except BridgeLong) and
            // the contact is otherwise ignored.
            if (Singleton<TitanRunningData>.Instance.BeInTitanState)
            {
                if (Singleton<GameRunningInfo>.Instance.Contains(_tag) ||
                    _tag.StartsWith(CommonStr.Instance.CarStr) ||
                    _tag.StartsWith(CommonStr.Instance.FlowerCarStr))
                {

                    ExMethod.HideWholeGameobject(clder.gameObject);

                    CreateHitEffect(transform);

                    if (_tag != "BridgeLong")
                    {
                        LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.DESTROY_OBSTACLE_NUM, 1);
                    }
                }
                return;
            }

            // Dashing passes through non-bridge obstacles and cars and skips all later damage
            // checks.
            if (m_bDash)
            {
                if (Singleton<GameRunningInfo>.Instance.Contains(_tag) && !_tag.Contains(CommonStr.Instance.BridgeStr)
                    || _tag.StartsWith(CommonStr.Instance.CarStr)
                    || _tag.StartsWith(CommonStr.Instance.FlowerCarStr)
                    )
                {
                    Physics.IgnoreCollision(curCollider, clder);
                }
                return;
            }

            // A shield absorbs a car and hides it; otherwise, if the damage would be fatal, HP is
            // reduced and FlyToScreen set to FLY, which the block below turns into death.
            if (_tag.StartsWith(CommonStr.Instance.CarStr) ||
                _tag.StartsWith(CommonStr.Instance.FlowerCarStr))
            {
                if (!m_bDash && !RoleRunLogic.m_pIns.BeInvincible)
                {
                    if (RoleRunLogic.m_pIns.BeInShield)
                    {
                        RoleRunLogic.m_pIns.BeInShield = false;
                        ExMethod.HideWholeGameobject(clder.gameObject);
                        LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.DESTROY_OBSTACLE_NUM, 1);
                        return;
                    }

                    var tDamage = computeHitHP(_tag);

                    if (hitCarComputeWhetherDeath(tDamage))
                    {
                        // 扣血
                        RoleRunLogic.m_pIns.CurStatisticsInfo.ComputeHP(tDamage * -1);
                        FlyToScreen = FlyToScreenState.FLY;
                    }
                }
            }


            if (!m_bDead)
            {
                // Off-road buildings, and fatal car hits, shake the camera and kill unless dashing
                // or invincible.
                if (clder.gameObject.layer == Common.OFF_ROAD_BUILDING_COLLIDER || FlyToScreen == FlyToScreenState.FLY)
                {
                    if (!m_bDash && !RoleRunLogic.m_pIns.BeInvincible)
                    {
                        CameraFocus.m_pIns.StartShake();
                        enterDeath(DEATH_TYPE.BLOCK);
                    }
                }
            }

            if (!Singleton<GameRunningInfo>.Instance.Contains(_tag) && !_tag.StartsWith(CommonStr.Instance.CarStr) && !_tag.StartsWith(CommonStr.Instance.FlowerCarStr))
            {

                return;
            }

            // Only live hits that passCheck does not let through continue.
            if (m_bDead || (!m_bDead && passCheck()))
            {
                return;
            }

            var helpCol = (RoadHelpCollider)clder.gameObject.GetComponent(typeof(RoadHelpCollider));
            if (null == helpCol)
            {
                return;
            }

            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Crash_Obstacle);
            GameRunningData.m_pIns.CurAchieveStatis.CrashObstacleNumber++;


            // Each obstacle damages once: the crash is counted, then GetBeHit stops a repeat, and
            // the collider is disabled after the hit.
            if (helpCol.GetBeHit())
            {
                return;
            }

            ImmeCollectWeapon();
            helpCol.SetBeHit(true, int.MaxValue);

            clder.enabled = false;

            var damage = computeHitHP(_tag);
            PlayHurtAnim(damage);

            LevelStatistic.m_pIns.UpdateCurLevelTarget(LEVEL_GOAL_TYPE.DESTROY_OBSTACLE_NUM, 1);
        }
    }

    /// <summary>
    /// Looks up this object's collider once, for IgnoreCollision calls.
    /// </summary>
    protected Collider curCollider
    {
        get
        {
            if (null == _curCollider)
            { _curCollider = GetComponent<Collider>(); }
            return _curCollider;
        }
    }

    [SerializeField]
    private float passFactorRadius = .5f;
    [SerializeField]
    private float passFactorHeight = 2;

    /// <summary>
    /// With SkillNew, a radius equal to the pass radius means armed: the shape grows back to hero
    /// size, delayRestore is scheduled in 0.1 s and true is returned, so the hit is ignored.
    /// Otherwise the shape shrinks and false is returned, so the hit applies.
    /// </summary>
    private bool passCheck()
    {
        if (!RoleRunLogic.m_pIns.IsContainSkillType(SkillType.SkillNew)) { return false; }

        if (Mathf.Approximately(m_controller.radius, passFactorRadius))
        {
            if (map.ContainsKey(CurHero.HeroType))
            {
                m_controller.height = map[CurHero.HeroType].Height;
            }
            else
            {
                m_controller.height = oriHeight;
            }
            m_controller.radius = oriRadius;
            Invoke("delayRestore", .1f);
            return true;
        }
        else
        {
            m_controller.height = passFactorHeight;
            m_controller.radius = passFactorRadius;
            return false;
        }
    }

    /// <summary>
    /// If still at full size after the delay, plays the skill animation and sound, uses the skill
    /// and shrinks the controller again.
    /// </summary>
    private void delayRestore()
    {
        if (!Mathf.Approximately(m_controller.radius, passFactorRadius))
        {
            MainPanelLogic.m_pIns.PlayCaShenAnim();
            SoundController.m_pIns.PlaySoundByName("cashenerguo", false);
            (RoleRunLogic.m_pIns.GetRoleSkill(SkillType.SkillNew) as SkillNew).UseSkill();
            m_controller.height = passFactorHeight;
            m_controller.radius = passFactorRadius;
        }
    }

    /// <summary>
    /// Controller size recorded in Awake, before any per-hero resize.
    /// </summary>
    private float oriRadius, oriHeight;

    public Animation HardAnim;
    private int distance;

    /// <summary>
    /// Plays HardAnim when the reported length is a non-zero multiple of 2000, such as 2000 or
    /// 4000; a value that skips over a multiple does not trigger it.
    /// </summary>
    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
    {
        _curStatisticsInfo.OnLengthChangeEvent += obj =>
        {
            distance = obj;
            if (distance % 2000 == 0 && distance != 0)
            {
                HardAnim.gameObject.SetActive(true);
                HardAnim.Play();
            }
        };
    }

    /// <summary>
    /// Returns 1 regardless of tag.
    /// </summary>
    private int computeHitHP(string _tag)
    {
        int damage = 1;

        return damage;
    }

    /// <summary>
    /// shoeEffect is shown on take-off and hidden on landing; shoeEffect2 stays on for as long as
    /// the jump item is active.
    /// </summary>
    private GameObject shoeEffect, shoeEffect2;
    public bool IsJumpShoeTime = false;

    /// <summary>
    /// Needs ShoeRoot from a model change; both effects are attached to it, and the jump height is
    /// raised until RestoreJump.
    /// </summary>
    public void ActiveJumpItem(float _jumpHeight)
    {
        shoeEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUMPSHOE);
        shoeEffect.transform.parent = ShoeRoot.transform;
        shoeEffect.transform.localPosition = Vector3.zero;
        shoeEffect.SetActive(false);

        shoeEffect2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUMPSHOE_ALWAYS);
        shoeEffect2.transform.parent = ShoeRoot.transform;
        shoeEffect2.transform.localPosition = new Vector3(0, 0, -0.29f);
        shoeEffect2.SetActive(true);

        m_jumpHeight = _jumpHeight;
        IsJumpShoeTime = true;
    }
    /// <summary>
    /// Removes both effects and returns the jump height to 2.8.
    /// </summary>
    public void RestoreJump()
    {
        if (shoeEffect != null)
        {
            Destroy(shoeEffect);
        }
        if (shoeEffect2 != null)
        {
            Destroy(shoeEffect2);
        }

        IsJumpShoeTime = false;

        m_jumpHeight = normalJumpHeight;
    }


    private float m_jokeAnimationSpeed = 1f;
    private bool beforeGameStart = true;
    /// <summary>
    /// Joke clips cycled before the game truly starts.
    /// </summary>
    private string[] BeforeAnimLit = new string[] { "Joke1", "Joke2" };


    /// <summary>
    /// When the playing joke clip has under 0.1 s left, the next one starts (the last wraps to the
    /// first); if none is playing, the first starts.
    /// </summary>
    private void playAnimBeforeStart()
    {
        bool beFind = false;
        for (int i = 0; i < BeforeAnimLit.Length; i++)
        {
            if (m_animation.IsPlaying(BeforeAnimLit[i]))
            {
                beFind = true;
                if (m_animation[BeforeAnimLit[i]].length - m_animation[BeforeAnimLit[i]].time < 0.1f)
                {
                    playJokeAnim(BeforeAnimLit[i == BeforeAnimLit.Length - 1 ? 0 : i + 1]);
                }
                break;
            }
        }
        if (!beFind)
        {
            playJokeAnim(BeforeAnimLit[0]);
        }
    }

    private void playJokeAnim(string _animName)
    {
        m_animation[_animName].speed = m_jokeAnimationSpeed * m_animSpeedRatio;
        m_animation[_animName].wrapMode = WrapMode.Once;
        m_animation.CrossFade(_animName);
    }

    #region PK start logic
    public bool BInAccelerateState = false;

    /// <summary>
    /// Start positions of the PK NPC and of the role in PK mode.
    /// </summary>
    Vector3 pkNPCStartPos = new Vector3(-18, 15, -85.6f),
        pkRoleStartPos = new Vector3(-1, 15, -76.5f);

    /// <summary>
    /// Passes TurnID by reference, so the PK set-up may change it.
    /// </summary>
    public void PKGameSet()
    {
        PKLogic.m_pIns.PKGameSet(ref PKRunningLogic.m_pIns.TurnID, curHeroType, PKRunningLogic.m_pIns.CurModelID,
            GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP));
    }

    /// <summary>
    /// Creates the NPC from the current turn's history at its start position, creates the progress
    /// bar from Resources if missing, and starts both bar entries at the role's position (the NPC's
    /// with x set to 2).
    /// </summary>
    public void PKGameStart()
    {
        PKLogic.m_pIns.ClientSetCurNPC(
            PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCLevel,
            new PKNPCType[] { PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCType },
            new Vector3[] { pkNPCStartPos });

        //进度条
        if (PKProgressbar.m_pIns == null)
        {
            var pk_progressbar = Instantiate(Resources.Load<PKProgressbar>("Tip/PKProgressbar"));
            pk_progressbar.transform.parent = MainPanelLogic.m_pIns.transform;
            pk_progressbar.transform.localPosition = new Vector3(0, -180.42f, 0);
            pk_progressbar.transform.localScale = Vector3.one;
        }

        PKProgressbar.m_pIns.PKInit(new PKNPCInfo(
            PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCType,
            base.transform.position.SetX(2), PKStatus.Running),
             new PKRoleInfo(GameRunningData.m_pIns.CurHeroType, transform.position, PKStatus.Running));
    }

    public Hero CurHero
    {
        get;
        private set;
    }
    public GameObject ShoeRoot
    {
        get;
        private set;
    }

    /// <summary>
    /// On each model change, caches the Hero and shoe root, builds the per-hero shape table once,
    /// and resizes the controller when the hero has an entry.
    /// </summary>
    private void curModelChangeHandler(GameObject _curModel)
    {
        CurHero = _curModel.GetComponent<Hero>();
        ShoeRoot = CurHero.ShoeRoot;

        if (map == null)
        {
            map = new Dictionary<int, CC>() {
                { HeroType.TuTu, new CC(1.7f,new Vector3(0f, .9f,0.15f)) },
                {HeroType.TTFather,new CC(2.6f,new Vector3(0,1.3f,0.15f)) },
                {HeroType.TTMother,new CC(2.24f,new Vector3(0,1.08f,0.15f)) },
                {HeroType.ZhuangZhuang,new CC(1.6f,new Vector3(0f, .76f,0.2f)) },
                {HeroType.ShuaZi,new CC(1.9f,new Vector3(0f, .9f,0.15f))},
                {HeroType.XiaoMei,new CC(2.24f,new Vector3(0,1.04f,0.15f)) }
            };
        }
        if (map.ContainsKey(CurHero.HeroType))
        {
            m_controller.height = map[CurHero.HeroType].Height;
            m_controller.center = map[CurHero.HeroType].Center;
        }
    }

    /// <summary>
    /// Controller height and centre for one hero.
    /// </summary>
    private struct CC
    {
        public float Height;
        public Vector3 Center;
        public CC(float _height, Vector3 _center)
        {
            Height = _height;
            Center = _center;
        }
    }

    /// <summary>
    /// Uses the hero's centre bone when available; otherwise controller centre × x scale +
    /// position, ignoring rotation: centre (0, 0.9, 0.15) at (2, 0, 50) gives (2, 0.9, 50.15).
    /// </summary>
    public Vector3 CenterPostion
    {
        get
        {
            if (RoleRunLogic.m_pIns != null && RoleRunLogic.m_pIns.ModelLogicObj != null)
            { return RoleRunLogic.m_pIns.ModelLogicObj.CurHero.CenterRoot.position; }
            return m_controller.center * transform.localScale.x + transform.position;
        }
    }

    /// <summary>
    /// Subscriptions mirror OnDisable; the Titan handler comes from the lazily created client, so
    /// it may be created here before Start.
    /// </summary>
    void OnEnable()
    {
        ModelLogic.OnModelChangeEvent += curModelChangeHandler;
        RoleRunLogic.OnTitanStateChange += curTitanLogicClient.OnTitanStateChangeHandler;
        RoleRunLogic.OnLightningStateChange += onLightningStateChangeHandler;
    }
    void OnDisable()
    {
        ModelLogic.OnModelChangeEvent -= curModelChangeHandler;
        RoleRunLogic.OnTitanStateChange -= curTitanLogicClient.OnTitanStateChangeHandler;
        RoleRunLogic.OnLightningStateChange -= onLightningStateChangeHandler;
    }

    #region  lightning logic

    private bool beInLightningState;

    /// <summary>
    /// Entering lightning the first time pauses the game and shows a tutorial dialog that continues
    /// into beLightning; later entries call it at once. Leaving resets both lightning effects and
    /// cancels a pending postLightn.
    /// </summary>
    private void onLightningStateChangeHandler(bool _beInLightningState)
    {
        beInLightningState = _beInLightningState;

        if (beInLightningState)
        {
            if (!Singleton<GameRunningInfo>.Instance.BeLightningTutorial)
            {
                GameUIController.m_pIns.PauseGame(true);
                PKTutorialDialogManager.m_pIns.TutorialDialogLogic(10, beLightning);
                SoundController.m_pIns.PlaySoundByName("MM_Light", false);
            }
            else
            {
                beLightning();
            }
        }
        else
        {
            RoleRunLogic.m_pIns.ResetLightningEffect();
            RoleRunLogic.m_pIns.ResetLightningEffectAfter();

            CancelInvoke("postLightn");
        }

    }

    /// <summary>
    /// Shows the effect, swaps the texture, takes a light hit of 1 and schedules the follow-up
    /// effect for when the strike sound ends.
    /// </summary>
    private void beLightning()
    {

        RoleRunLogic.m_pIns.ShowLightningEffect();
        SoundController.m_pIns.PlaySoundByName("LightnDown", false);
        SwitchRoleTextureLogic.m_pIns.SwitchTexture();

        playHurtAnim(computeHitHP(CommonStr.Instance.CarStr), true);
        Invoke("postLightn", SoundController.m_pIns.GetSoundClipByName("LightnDown").length);
    }

    private void postLightn()
    {
        RoleRunLogic.m_pIns.ShowLightningEffectAfter();
        SoundController.m_pIns.PlaySoundByName("Vertigo", false);
    }
    #endregion


    #region roleMove
    /// <summary>
    /// Creates a new strategy on every call and resets the heading to the transform's forward.
    /// </summary>
    public void ChangeRoleMoveBehavior(RoleMoveType moveType)
    {
        _roleMove = RoleMoveUtility.CreateRoleMoveBehavior(moveType, this);
        MoveDirection = transform.forward;
    }
    #endregion

    #region tutorial

    /// <summary>
    /// Backs up the run speed, then creates the SlowDown once and reinitialises it on later calls.
    /// </summary>
    public void TutorialSlowDown()
    {
        bakRunSpeed();
        if (slowDuwnObj == null)
        {
            slowDuwnObj = new SlowDown(tutorialLength, runSpeedBak);
        }
        else
        {
            slowDuwnObj.Init(tutorialLength, runSpeedBak);
        }
    }

    /// <summary>
    /// While the tutorial is enabled and a backup exists, SlowDown.Update sets the speed every
    /// frame until restoreRunSpeed clears the backup.
    /// </summary>
    private void tutorialUpdate()
    {
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (runSpeedBak > 0)
        {
            m_runSpeed = slowDuwnObj.Update();
        }
    }
    #endregion

    #region sceneStartLogic
    /// <summary>
    /// -1 means no backup; any positive value marks tutorial speed control as active.
    /// </summary>
    private float runSpeedBak = -1;
    private void bakRunSpeed()
    {
        runSpeedBak = m_runSpeed;
    }

    private void restoreRunSpeed()
    {
        if (runSpeedBak > 0)
        {
            m_runSpeed = runSpeedBak;
            runSpeedBak = -1;
        }
    }
    #endregion

    /// <summary>
    /// Callback for the scene-start controller: stores the start plane and its two animations and
    /// parent.
    /// </summary>
    public void InitSceneStart(ISceneStart _sceneStartObj)
    {
        PaperPlaneObj = _sceneStartObj.PaperStartAnim.gameObject;
        PaperPlaneAnim = _sceneStartObj.PaperPlaneAnim;
        PaperStartAnim = _sceneStartObj.PaperStartAnim;
        PlaneParentObj = _sceneStartObj.PlaneParentObj;
    }

    /// <summary>
    /// Detaches the role if anything has parented it, logging an error first.
    /// </summary>
    public void Init()
    {
        if (transform.parent != null)
        {
            Debug.LogError("RoleControl's Parent Is Not NULL!!!!!!!!!!!!!!!!!");
            transform.parent = null;
        }
    }
    #endregion
}
