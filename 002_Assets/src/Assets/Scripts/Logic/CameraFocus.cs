/*
 * Drives a Unity camera rig through a state machine that runs in LateUpdate: an intro move toward
 * a fixed start point, a look-at hand-off, several follow modes, shakes, a fixed mode and a
 * level-end look. Awake creates two helper objects under the focus object, one for curved road
 * sections and one for normal running. The follow code first chases whichever helper applies and
 * then blends toward it each frame. Vertical tracking is a separate stepped move whose speed
 * depends on jump, bounce, slope and landing state, while a child object carries the pitch tilt.
 * Other classes switch states through the public methods and can swap in boss, field-of-view and
 * per-road-point parameters; the matching Restore calls put the backups back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;

public class CameraFocus : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other classes reach the single camera rig through this.
    /// </summary>
    public static CameraFocus m_pIns = null;
    public BloomOptimized m_Bloom;
    GameObject cameraNormalRoot = null;
    GameObject cameraRoot = null;
    public Camera WeatherCamera;
    /// <summary>
    /// Offset of the bend helper (cameraRoot) from the focus object, subtracted in world space;
    /// Update2CurSetting replaces it with the value from a road follow point.
    /// </summary>
    [SerializeField]
    private Vector3 focusDelta = new Vector3(0, -3, 8);
    /// <summary>
    /// Local euler angles given to the bend helper.
    /// </summary>
    [SerializeField]
    private Vector3 deltaRot = new Vector3(-25, 0, 0);
    /// <summary>
    /// Position recorded in Start and restored by ResetToInit.
    /// </summary>
    public static Vector3 Cam_Init_Pos;
    public GameObject m_FocusObj;
    public GameObject m_ChildObj;
    [SerializeField]
    private float m_RotateSpeed = 5;
    /// <summary>
    /// Default pitch in degrees that the child object tilts to about the x axis while following.
    /// </summary>
    private float childObjPosX = 18.7f;

    /// <summary>
    /// Fallback camera height on land. Follow caps its first approach at this height when not in
    /// fly state, and GetRoadSectionHeight returns it when a road has no data.
    /// </summary>
    public static readonly float HeightOnLand = 5.0275f;
    public static readonly float HeightInAir = 19.43f;

    public static float Cam_Orthographic_Size = 5;
    public static float Cam_Start_Speed = 1;
    /// <summary>
    /// Intro targets: StartAnim_Move uses the land one and StartAnim_Move_Fly the air one.
    /// </summary>
    public static Vector3 Cam_Start_To_Pos = new Vector3(4, HeightOnLand, -50);
    public static Vector3 Cam_Start_To_Pos_Fly = new Vector3(4, HeightInAir, -50);
    /// <summary>
    /// Gate checked in LateUpdate; until it is true no state logic runs, and ResetToInit clears it.
    /// </summary>
    public static bool GameStartTruly = false;

    /// <summary>
    /// Camera offset from the focus object in the camera's own frame. Follow, common and Reset
    /// rotate it with TransformDirection before subtracting it, so the offset turns with the
    /// camera.
    /// </summary>
    public Vector3 m_FocusDelta;

    /// <summary>
    /// Backups written by SetBossLevelFocus and read back by RestoreBossLevelFocus only while
    /// bossLevelStatus is true.
    /// </summary>
    private Vector3 focusDeltaBak;
    private float rateFactorBak;
    private float bendYRateBak;
    private bool bossLevelStatus;

    //boss关卡相机参数
    public readonly Vector3 BossDelta = new Vector3(0, -13, 11);

    //镜头动画
    private static string normalAnim = "CameraRootAnim";
    /// <summary>
    /// Default start animation names, used by SetFlyState when the level supplies none.
    /// </summary>
    private static string flyAnim = "CameraRootFlyAnim";

    private float mainCameraFOVBak;
    private bool isBackFOV;

    public static bool BossAnimStart = false;


    /// <summary>
    /// Current mode dispatched by LateUpdate; the public Start, Set and Fix methods below work by
    /// changing it.
    /// </summary>
    private CameraState m_State = CameraState.START_STAY;
    //是否已经开始追击
    public bool m_HaveChased;


    /// <summary>
    /// Position saved when a shake starts; StopShake puts the camera back here unless the role is
    /// in the air.
    /// </summary>
    private Vector3 m_StartShakePos;
    private float m_ShakeTimer;
    /// <summary>
    /// Local rotation from Start, restored by StartAnim_Begin and ResetToInit.
    /// </summary>
    private Quaternion m_OriRotation;

    //相机追击速度因子
    public float _cameraLerp = 0.01f;


    /// <summary>
    /// Selects the fly or land variants of the intro and turns off the land height cap in Follow;
    /// SetFlyState sets it and ResetToInit clears it.
    /// </summary>
    private bool bFlyState = false;

    private Quaternion thisSceneQua = Quaternion.AngleAxis(25, Vector3.right);

    //没有镜头变化的点
    private Vector3 lastPos;
    /// <summary>
    /// Road follow point seen last frame; when it becomes null, Follow clears it and starts the
    /// chase back to the normal helper.
    /// </summary>
    private RoadFollowPoint lastPoint;

    //修正角度条件
    [SerializeField]
    private float angleCondition = 30;
    //初始高度差
    private float deltaHeightWhenNormal = 1.2f;
    //初始角度靠近条件（插值因子）
    private float deltaIntervalWhenNormal = 0.5f;

    /// <summary>
    /// common divides the camera-to-role height gap by this value; gaps larger than it speed up the
    /// vertical step in proportion.
    /// </summary>
    [SerializeField]
    [Range(4, 15)]
    private float rateFactor = 5;     //高度差 / rateFactor 的系数

    [SerializeField]
    private float deltaHeight4Normal = 1.2f;
    [SerializeField]
    [Range(0.01f, 1.0f)]
    private float deltaInterval4Normal = 0.5f;

    [SerializeField]
    private float deltaHeight4LevelBoss;
    [SerializeField]
    [Range(0.01f, 1.0f)]
    private float deltaInterval4LevelBoss = 0.2f;

    //巨人跟随偏差
    public Vector3 DeltaPos = new Vector3(0, 4, 25);
    //巨人或者特技中的欧拉角
    public Vector3 TitanRot = new Vector3(20, 180, 0);
    //巨人或者特技中跟随因子
    [SerializeField]
    private float factor = 0.5f;
    //普通中跟随因子
    [SerializeField]
    private float factor_normal = 8;

    /// <summary>
    /// Role y from the previous common call, used to tell falling from rising.
    /// </summary>
    private float lastRoleY;
    /// <summary>
    /// Marks that the falling ramp in common has begun; it is cleared when the role rises.
    /// </summary>
    private bool startDown;
    /// <summary>
    /// Vertical step speed chosen in common; it is kept between frames because the falling branch
    /// ramps it.
    /// </summary>
    private float m_factor;

    //转向过渡的帧数
    [SerializeField]
    private float bendRate = 0.1f;
    //转向过渡角度差
    [SerializeField]
    private float bendRotateRate = 0.1f;

    [SerializeField]
    private float bendRate4Acce = 0.1f;
    [SerializeField]
    private float bendRotateRate4Acce = 0.1f;

    [SerializeField]
    private float bendRate4Dash = 0.1f;
    [SerializeField]
    private float bendRotateRate4Dash = 0.1f;

    //从常规转到转弯时的差值速度系数
    [SerializeField]
    private float bendNormalSwitchRateY = 3;
    [SerializeField]
    private float bendNormalSwitchRateZ = 1;

    //从转弯切回常规切换时的系数
    [SerializeField]
    private float normalBendSwitchRateY = 5;
    [SerializeField]
    private float normalBendSwitchRateZ = 2;

    //转弯时的相机高度插值
    [SerializeField]
    private float bendYRate = 0.1f;

    /// <summary>
    /// Seconds since Update2CurSetting; common4Bend uses the slower initial blend until this
    /// reaches bendRateTime.
    /// </summary>
    private float bendRateTimer;
    //bendYRate 直线插值的时间
    [SerializeField]
    private float bendRateTime = 0.5f;

    /// <summary>
    /// False while the camera is still travelling to the relevant helper. The chase methods set it
    /// true on arrival, and only then does the per-frame blend run.
    /// </summary>
    private bool chasedBendCamera = true;
    private bool chasedNormalCamera = true;

    /// <summary>
    /// Sign of the last vertical step (-1, 0 or 1); a step of the opposite sign snaps straight to
    /// the target height instead.
    /// </summary>
    private int lastDirection = 0;
    //在跳起状态中
    public bool BeFlying;
    /// <summary>
    /// Neither flag is assigned in this class; either one puts Follow into its air branch.
    /// </summary>
    public bool BeLanding;

    //球形水滴起跳系数
    [SerializeField]
    private float bounceUpFactor = 10;
    [SerializeField]
    private float bounceDownFactor = 10;

    [SerializeField]
    private float slopeFactor = 10;
    public Camera VistaCamera;

    /// <summary>
    /// Toggled by the Anim_ methods; playCloudAnim narrows the vista camera only while it is true.
    /// </summary>
    private bool enableCloudAnim = false;
    [SerializeField]
    private float cloudAnimSpeed = 7.5f;

    /// <summary>
    /// Height above the role's origin that the level-end look aims at, per hero type.
    /// </summary>
    IDictionary<int, float> roleCenterOffsetMap = new Dictionary<int, float>{
        {HeroType.TuTu,             0.8f},
        {HeroType.TTFather,         1},
        {HeroType.TTMother,         1},
        {HeroType.ZhuangZhuang,     0.8f},
        {HeroType.ShuaZi,           0.8f},
        {HeroType.XiaoMei,          0.8f},
    };

    /// <summary>
    /// Grows by 3 per second during LEVEL_END, so the look turns faster over time.
    /// </summary>
    private float lerpFactor = 0f;
    private float roleCenterOffset;

    /// <summary>
    /// Both helpers are parented to the focus object, so they move and turn with it: cameraRoot
    /// gets a world offset plus local angles, cameraNormalRoot a world offset and no local
    /// rotation. m_FocusObj must be assigned and GameRunningData.m_pIns must exist before Awake.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        cameraRoot = new GameObject("CameraFocusRoot");
        cameraRoot.transform.parent = m_FocusObj.transform;
        cameraRoot.transform.position = m_FocusObj.transform.position - focusDelta;
        cameraRoot.transform.localEulerAngles = deltaRot;

        cameraNormalRoot = new GameObject("CameraFocusNormalRoot");
        cameraNormalRoot.transform.parent = m_FocusObj.transform;
        cameraNormalRoot.transform.position = m_FocusObj.transform.position - m_FocusDelta;
        cameraNormalRoot.transform.localEulerAngles = Vector3.zero;

        // Bloom starts off and then follows the running state through the subscription.
        enableBloom(false);
        GameRunningData.m_pIns.OnRunningStateChanged += onRunningBloomControl;
    }

    /// <summary>
    /// When running stops, the weather camera's culling mask is reduced to layer 15 alone.
    /// </summary>
    void onRunningBloomControl(bool runninng)
    {
        enableBloom(runninng);
        if (!runninng)
        {
            WeatherCamera.cullingMask = 1 << 15;
        }
    }


    protected void enableBloom(bool _state)
    {
        m_Bloom.enabled = _state;
    }


    /// <summary>
    /// Restoring first keeps repeated calls from saving the boss values as the backups. Without it,
    /// two calls in a row would store BossDelta in focusDeltaBak, and the normal offset could not
    /// come back. The boss values make larger height gaps necessary before the vertical step speeds
    /// up, and they make y follow faster on bends.
    /// </summary>
    public void SetBossLevelFocus()
    {
        RestoreBossLevelFocus();

        bossLevelStatus = true;

        //新系数
        focusDeltaBak = m_FocusDelta;

        m_FocusDelta = BossDelta;

        rateFactorBak = rateFactor;
        rateFactor = 15;

        bendYRateBak = bendYRate;
        bendYRate = 0.8f;
    }

    //清除boss关卡相机参数
    public void RestoreBossLevelFocus()
    {
        if (bossLevelStatus)
        {
            bossLevelStatus = false;

            m_FocusDelta = focusDeltaBak;

            rateFactor = rateFactorBak;

            bendYRate = bendYRateBak;
        }
    }

    /// <summary>
    /// Same restore-then-backup pattern as SetBossLevelFocus; the saved field of view is what
    /// CallUpdate narrows from and what RestoreFOV writes back.
    /// </summary>
    public void BackFOV()
    {
        RestoreFOV();

        isBackFOV = true;
        mainCameraFOVBak = CameraController.m_pIns.MainCamera.fieldOfView;
    }

    public void RestoreFOV()
    {
        if (isBackFOV)
        {
            isBackFOV = false;
            CameraController.m_pIns.MainCamera.fieldOfView = mainCameraFOVBak;
        }
    }

    public void EnableChasedSatate()
    {
        m_State = CameraState.START_ANIM;
        RestoreCamera2Pers();
    }

    /// <summary>
    /// Animation names come from the level's CameraStartAnim only in level mode, and only when it
    /// splits on ';' into exactly two parts; otherwise each empty name falls back to a default.
    /// Example: "A;B" gives A for land and B for fly, "A" gives both defaults, and "A;" gives A and
    /// the default fly name.
    /// </summary>
    public void SetFlyState(bool _flag, int levelId)
    {
        string normalAnimName = null;
        string flyAnimName = null;
        if (GameModeControl.Instance.IsInLevelMode())
        {
            var levelInfo = BoxContentManager.Instance.GetLevelInfo(levelId);
            if (levelInfo != null) {
                var animNames = levelInfo.CameraStartAnim.Split(';');
                if (animNames != null && animNames.Length == 2)
                {
                    normalAnimName = animNames[0];
                    flyAnimName = animNames[1];
                }
            }
        }
        if (string.IsNullOrEmpty(normalAnimName))
        {
            normalAnimName = normalAnim;
        }
        if (string.IsNullOrEmpty(flyAnimName))
        {
            flyAnimName = flyAnim;
        }

        bFlyState = _flag;
        RestoreCamera2Pers();
        // Camera.main's local rotation is cleared before the animation plays.
        Camera.main.transform.localEulerAngles = Vector3.zero;
        if (_flag)
        {
            MainCameraAnimController.m_pIns.PlayAnim(flyAnimName);
        }
        else
        {
            MainCameraAnimController.m_pIns.PlayAnim(normalAnimName);
        }
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so the camera reads the role's final position for
    /// the frame.
    /// </summary>
    void LateUpdate()
    {

        // Runs before the pause check, so the cloud zoom continues while the game is paused.
        playCloudAnim();

        if (GameUIController.m_pIns.m_PauseGame)
        {
            //暂停游戏
            return;
        }

        if (!GameStartTruly)
        {
            return;
        }

        if (m_State == CameraState.START_STAY)
        {

        }
        else if (m_State == CameraState.START_ANIM)
        {
            if (bFlyState)
                StartAnim_Move_Fly();
            else
                StartAnim_Move();
        }
        else if (m_State == CameraState.START_ANIM_END)
        {
            if (bFlyState)
                StartAnim_End_LookAt_Fly();
            else
                StartAnim_End_LookAt();
        }
        else if (m_State == CameraState.FOLLOW)
        {
            Follow();
        }
        else if (m_State == CameraState.SHAKE)
        {
            // SHAKE asks for FIX when the timer ends, but StopShake may turn that into FOLLOW.
            Shake(CameraState.FIX);
        }
        else if (m_State == CameraState.FIX)
        {
            return;
        }
        else if (m_State == CameraState.SHAKE_FOLLOW)
        {
            // Follow moves the camera first and the shake offset is added afterwards, so the
            // jitter rides on the followed position.
            Follow();
            Shake(CameraState.FOLLOW);
        }
        else if (m_State == CameraState.PRE_TITAN_FOLLOW)
        {
            preTitanFollow();
        }
        else if (m_State == CameraState.SHAKE_FOLLOW_TITAN)
        {
            preTitanFollow();
            Shake(CameraState.PRE_TITAN_FOLLOW);
        }
        else if (m_State == CameraState.LEVEL_END)
        {
            levelEndMove();
        }
    }

    void Start()
    {
        // Recorded after Awake has built the helpers; StartAnim_Begin and ResetToInit restore
        // these values.
        m_OriRotation = this.gameObject.transform.localRotation;
        Cam_Init_Pos = this.gameObject.transform.position;
    }

    /// <summary>
    /// Restarts the intro with perspective projection and the rotation recorded in Start; the
    /// START_ANIM branch of LateUpdate then moves the camera each frame.
    /// </summary>
    public void StartAnim_Begin()
    {
        m_State = CameraState.START_ANIM;
        RestoreCamera2Pers();
        gameObject.transform.localRotation = m_OriRotation;
    }

    /// <summary>
    /// Moves straight toward Cam_Start_To_Pos at role speed plus 1 unit per second, and switches to
    /// START_ANIM_END once this frame's step would reach or pass it. Example: 10 units away, role
    /// speed 10 and a 0.02 s frame give a step of 0.22, so arrival takes about 45 frames. The
    /// camera looks at the role on every frame.
    /// </summary>
    void StartAnim_Move()
    {
        Vector3 vDist = Cam_Start_To_Pos - this.transform.position;
        Vector3 vDirction = vDist.normalized;
        float speed = RoleControl.m_pIns.getRoleSpeed() + 1f;
        Vector3 step = vDirction * Time.deltaTime * speed;

        // Snapping on overshoot stops the camera from oscillating around the target.
        if (step.magnitude >= vDist.magnitude)
        {
            this.transform.position = Cam_Start_To_Pos;
            //开始向角色
            m_State = CameraState.START_ANIM_END;
            ResetCloudMoveAnim();
        }
        else
        {
            this.transform.position += step;
        }

        Vector3 TargetPos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
        this.transform.LookAt(TargetPos);
    }

    /// <summary>
    /// Same as StartAnim_Move but toward the higher fly start point.
    /// </summary>
    void StartAnim_Move_Fly()
    {
        Vector3 vDist = Cam_Start_To_Pos_Fly - this.transform.position;
        Vector3 vDirction = vDist.normalized;
        float speed = RoleControl.m_pIns.getRoleSpeed() + 1f;
        Vector3 step = vDirction * Time.deltaTime * speed;

        if (step.magnitude >= vDist.magnitude)
        {
            this.transform.position = Cam_Start_To_Pos_Fly;
            //开始向角色
            m_State = CameraState.START_ANIM_END;
            ResetCloudMoveAnim();
        }
        else
        {
            this.transform.position += step;
        }

        Vector3 TargetPos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
        this.transform.LookAt(TargetPos);
    }

    /// <summary>
    /// Keeps looking at the role until the role is more than 8 units ahead in z. The look rotation
    /// is then handed to the child object and the root rotation is zeroed, so FOLLOW starts from
    /// the same view and the later pitch blends act on the child.
    /// </summary>
    void StartAnim_End_LookAt()
    {
        Vector3 TargetPos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
        this.transform.LookAt(TargetPos);

        float deltaZ = TargetPos.z - this.transform.position.z;
        if (deltaZ > 8)
        {
            m_ChildObj.transform.localRotation = this.transform.localRotation;
            this.transform.localRotation = Quaternion.identity;
            m_State = CameraState.FOLLOW;
            this.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Same hand-off as StartAnim_End_LookAt, reached from the fly path in LateUpdate.
    /// </summary>
    void StartAnim_End_LookAt_Fly()
    {
        Vector3 TargetPos = RoleLogic.m_pIns.m_CurrentRolePosTransform.position;
        this.transform.LookAt(TargetPos);

        float deltaZ = TargetPos.z - this.transform.position.z;
        if (deltaZ > 8)
        {
            m_ChildObj.transform.localRotation = this.transform.localRotation;
            this.transform.localRotation = Quaternion.identity;
            m_State = CameraState.FOLLOW;
            this.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Ends a shake. The position is restored only on land, so a shake in the air leaves its last
    /// offset in place. The requested state is kept in titan mode, or for FIX while FlyToScreen is
    /// not NONE; every other case returns to FOLLOW.
    /// </summary>
    void StopShake(CameraState state)
    {
        if (!RoleControl.m_pIns.BeInAir)
        {
            this.transform.position = m_StartShakePos;
        }

        if (RoleRunLogic.m_pIns.BeInTitan)
        {
            m_State = state;
        }
        else if (state == CameraState.FIX && RoleControl.m_pIns.FlyToScreen != FlyToScreenState.NONE)
        {
            m_State = state;
        }
        else
        {
            m_State = CameraState.FOLLOW;
        }
    }

    /// <summary>
    /// Fixed-position shake lasting 0.4 s; the current position is saved so StopShake can restore
    /// it.
    /// </summary>
    public void StartShake()
    {
        m_StartShakePos = this.transform.position;
        m_State = CameraState.SHAKE;
        m_ShakeTimer = 0.4f;
    }

    /// <summary>
    /// Shake on top of following for shakeTime seconds (0.2 by default); in titan mode the titan
    /// follow keeps running underneath.
    /// </summary>
    public void StartShakeFollow(float shakeTime = 0.2f)
    {
        m_StartShakePos = this.transform.position;
        if (RoleRunLogic.m_pIns.BeInTitan)
        {
            m_State = CameraState.SHAKE_FOLLOW_TITAN;
        }
        else
        {
            m_State = CameraState.SHAKE_FOLLOW;
        }
        m_ShakeTimer = shakeTime;
    }

    public void StartMove()
    {
        m_State = CameraState.FOLLOW;
    }

    public void FixCamera()
    {
        m_State = CameraState.FIX;
    }

    /// <summary>
    /// Returns to the pre-game layout: the intro gate closed, START_STAY, orthographic projection,
    /// the initial position and rotations, and no pending bend or normal chase.
    /// </summary>
    public void ResetToInit()
    {
        GameStartTruly = false;
        bFlyState = false;

        m_HaveChased = false;
        m_State = CameraState.START_STAY;
        this.transform.position = Cam_Init_Pos;
        RestoreCamera2Orth();
        gameObject.transform.localRotation = m_OriRotation;
        m_ChildObj.transform.localRotation = Quaternion.identity;

        lastPoint = null;
        chasedNormalCamera = true;
    }

    public void RestoreCamera2Orth()
    {
        Camera.main.orthographic = true;
        Camera.main.orthographicSize = RenwuCameraCtrl.cameraSize;
    }

    public void RestoreCamera2Pers()
    {
        Camera.main.orthographic = false;
        Camera.main.fieldOfView = 70;
    }

    /// <summary>
    /// Snaps the camera straight to its follow position and enters FOLLOW. Clearing lastPoint and
    /// setting chasedNormalCamera true skips the gradual chase that would otherwise follow a bend.
    /// </summary>
    public void Reset()
    {
        ResetCloudMoveAnim();

        Vector3 deltaPos = this.transform.TransformDirection(m_FocusDelta);
        this.transform.position = m_FocusObj.transform.position - deltaPos;
        StartMove();

        lastPoint = null;
        chasedNormalCamera = true;
    }

    /// <summary>
    /// Sets thisSceneQua to the same pitch about x that Follow uses for the child; the two methods
    /// below set fixed angles instead.
    /// </summary>
    public void ChangeNormalQua()
    {
        thisSceneQua = Quaternion.AngleAxis(childObjPosX, Vector3.right);
    }
    public void ChangeSeaQua()
    {
        thisSceneQua.eulerAngles = new Vector3(10.19f, -1.27f, -8.67f);
    }

    public void ChangePortalQua()
    {
        thisSceneQua.eulerAngles = new Vector3(9.4f, 0, 0);
    }

    /// <summary>
    /// Per-frame FOLLOW logic. The root rotation eases toward the focus object's local rotation,
    /// and the target is the focus position minus m_FocusDelta turned into the camera's frame.
    /// Position then comes from one of three branches: a stepped height in the air, a straight
    /// first approach, or the bend and normal helpers once the first approach is done. The child
    /// pitch is set afterwards.
    /// </summary>
    void Follow()
    {
        this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, m_FocusObj.transform.localRotation, Time.deltaTime * m_RotateSpeed);

        Vector3 deltaPos = this.transform.TransformDirection(m_FocusDelta);
        Vector3 lastPos = m_FocusObj.transform.position - deltaPos; //上一个Focus的位置

        //在空中
        if (this.BeFlying || this.BeLanding)
        {
            // In the air, x and z jump to the target each frame and y steps toward road section
            // height plus role height at 100 units per second. Example: target 3 above, a 0.02 s
            // frame and lastDirection 0 give a step of 2, which is taken, and lastDirection
            // becomes 1. If the target then lies below, the sign disagrees and y snaps to the
            // target.
            Vector3 followPos = lastPos;
            float nextDestY = GetRoadSectionHeight() + RoleControl.m_pIns.GetRoleHeight();
            float deltaY = nextDestY - this.transform.position.y;
            float dir = deltaY > 0 ? 1 : -1;
            float speed = 100f;
            float step = dir * Time.deltaTime * speed;

            if (step * lastDirection >= 0 && Mathf.Abs(step) < Mathf.Abs(deltaY))
            {
                // The step is added to the target's y, not to the camera's current y.
                this.transform.position = new Vector3(followPos.x, followPos.y + step, followPos.z);
                lastDirection = step < 0 ? -1 : 1;
            }
            else
            {
                this.transform.position = new Vector3(followPos.x, nextDestY, followPos.z);
                lastDirection = 0;
            }


        }
        else if (!m_HaveChased)
        {
            //在陆地或下落状态
            if (!bFlyState && lastPos.y > HeightOnLand)
            {
                lastPos.y = HeightOnLand;
            }
            // First approach after Init or ResetToInit. On land the target height is capped at
            // HeightOnLand, and the camera moves straight at role speed plus 2 until a step would
            // pass the target; then it sets m_HaveChased.
            Vector3 vDist = lastPos - this.transform.position;
            Vector3 vDirction = vDist.normalized;
            float speed = RoleControl.m_pIns.getRoleSpeed() + 2;

            Vector3 step = vDirction * Time.deltaTime * speed;

            if (step.magnitude > vDist.magnitude)
            {
                m_HaveChased = true;
                this.transform.position = lastPos;
            }
            else
            {
                this.transform.position += step;
            }


        }
        else
        {
            // After the first approach, a road follow point selects the bend helper. Leaving a
            // point clears lastPoint and sets chasedNormalCamera false, so common first travels
            // back to the normal helper before it blends.
            if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null)
            {
                lastPoint = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role;

                common4Bend(cameraRoot);
            }
            else
            {
                if (lastPoint != null)
                {
                    lastPoint = null;
                    chasedNormalCamera = false;
                }

                common();
            }
        }

        // On a follow point or in the air, the child pitch eases to the fixed childObjPosX, and
        // the child's local position is reset every frame.
        if (Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role != null || RoleControl.m_pIns.BeInAir)
        {
            Quaternion childTargetQua = Quaternion.AngleAxis(childObjPosX, Vector3.right);
            m_ChildObj.transform.localPosition = new Vector3(0f, -0.53f, -0.86f);
            m_ChildObj.transform.localRotation = Quaternion.Lerp(m_ChildObj.transform.localRotation, childTargetQua, Time.deltaTime * m_RotateSpeed);
        }
        else
        {
            float childObjPosAngle = childObjPosX;

            // Angle in degrees from the camera down to a point deltaHeightWhenNormal above the
            // role. If the role is bouncing, or the angle is below childObjPosX or more than
            // angleCondition above it, the target is blended between the two by
            // deltaIntervalWhenNormal. Example: a camera 1.2 above the role gives angle 0, below
            // 18.7, so with an interval of 0.5 the target is 9.35°.
            float angle = Mathf.Atan((this.transform.position.y - RoleControl.m_pIns.transform.position.y - deltaHeightWhenNormal) / (RoleControl.m_pIns.transform.position.z - this.transform.position.z)) * 180f / Mathf.PI;
            if (RoleControl.m_pIns.BeInBounceState || angle - childObjPosX < 0 || angle - childObjPosX > angleCondition)
            {
                childObjPosAngle = Mathf.LerpAngle(childObjPosX, angle, deltaIntervalWhenNormal);
            }
            Quaternion childTargetQua = Quaternion.AngleAxis(childObjPosAngle, Vector3.right);

            m_ChildObj.transform.localPosition = new Vector3(0f, -0.53f, -0.86f);
            m_ChildObj.transform.localRotation = Quaternion.Lerp(m_ChildObj.transform.localRotation, childTargetQua, Time.deltaTime * m_RotateSpeed);
        }

        Quaternion BoxTargetQua = Quaternion.AngleAxis(12f, Vector3.right);
        if (ConditionController.m_pIns.CurSceneType != SceneType.OutSpace)
        {
            BoxTargetQua = Quaternion.AngleAxis(15, Vector3.right);
        }
    }

	/// <summary>
	/// Lowers the main camera's field of view at a rate that covers the gap from the BackFOV backup
	/// to 55 in _duration seconds. Example: backup 70 and _duration 2 give 7.5 per second. Nothing
	/// clamps the value, so the caller decides how long to call it, and BackFOV must run first to
	/// set the backup.
	/// </summary>
	public void CallUpdate(float _duration) {
        CameraController.m_pIns.MainCamera.fieldOfView -= (mainCameraFOVBak - 55) / _duration * Time.deltaTime;
		
	}

    /// <summary>
    /// Prepares a run. Boss levels, judged by the current level's MajorGoal, use the boss tilt
    /// height and interval; other levels use the normal ones. Clearing m_HaveChased makes Follow
    /// repeat its first approach, and any boss focus or saved field of view is put back.
    /// </summary>
    public void Init()
    {
        if (GameModeControl.Instance.IsInLevelMode() && ExLevelGoalType.IsBoss(BoxContentManager.Instance.GetLevelInfo(LevelRoadConfigManager.Instance.CurLevelId).MajorGoal))
        {
            //boss关卡
            deltaHeightWhenNormal = deltaHeight4LevelBoss;
            deltaIntervalWhenNormal = deltaInterval4LevelBoss;
        }
        else
        {
            deltaHeightWhenNormal = deltaHeight4Normal;
            deltaIntervalWhenNormal = deltaInterval4Normal;
        }

        lastPoint = null;
        m_HaveChased = false;
        chasedNormalCamera = true;

        RestoreBossLevelFocus();
        RestoreFOV();
    }

    //角色起跳到下落
    public void SetPreTitanFollow()
    {
        // The child turns to TitanRot at once (yawed 180°), and preTitanFollow then holds it
        // there.
        m_ChildObj.transform.localRotation = Quaternion.Euler(TitanRot);
        m_State = CameraState.PRE_TITAN_FOLLOW;
    }

    //角色下落后恢复
    public void SetPostTitanFollow()
    {
        // Undoes the titan view at once: the child pitch goes back to childObjPosX and the camera
        // snaps to its normal follow position.
        m_ChildObj.transform.localRotation = Quaternion.AngleAxis(childObjPosX, Vector3.right);
        this.transform.position = m_FocusObj.transform.position - this.transform.TransformDirection(m_FocusDelta);
        m_State = CameraState.FOLLOW;
    }

    /// <summary>
    /// Titan follow. x and z jump to the normal target shifted by DeltaPos, and y steps at factor
    /// units per second toward road section height plus role y plus DeltaPos.y; in a slider, role
    /// height replaces role y. Unlike the air branch of Follow, the step adds to the camera's
    /// current y. Example: factor 0.5 and a 0.02 s frame move y by 0.01.
    /// </summary>
    void preTitanFollow()
    {
        this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, m_FocusObj.transform.localRotation, Time.deltaTime * m_RotateSpeed);

        Vector3 deltaPos = this.transform.TransformDirection(m_FocusDelta);
        Vector3 lastPos = m_FocusObj.transform.position - deltaPos + DeltaPos; //上一个Focus的位置

        Vector3 destPos = new Vector3(lastPos.x, this.transform.position.y, lastPos.z);
        float nextDestY = GetRoadSectionHeight() + RoleControl.m_pIns.transform.position.y + DeltaPos.y;
        if (RoleControl.m_pIns.InSlider)
        {
            nextDestY = GetRoadSectionHeight() + RoleControl.m_pIns.GetRoleHeight() + DeltaPos.y;
        }
        float deltaY = nextDestY - this.transform.position.y;
        float dir = deltaY > 0 ? 1 : -1;

        float step = dir * Time.deltaTime * factor;

        if (step * lastDirection >= 0 && Mathf.Abs(step) < Mathf.Abs(deltaY))
        {
            this.transform.position = new Vector3(destPos.x, destPos.y + step, destPos.z);
            lastDirection = step < 0 ? -1 : 1;
        }
        else
        {
            this.transform.position = new Vector3(destPos.x, nextDestY, destPos.z);
            lastDirection = 0;
        }

        Quaternion targetQua = Quaternion.Euler(TitanRot);
        Quaternion thisSceneQua = this.thisSceneQua;
        m_ChildObj.transform.localRotation = Quaternion.Lerp(m_ChildObj.transform.localRotation, targetQua, Time.deltaTime * m_RotateSpeed);
    }

    /// <summary>
    /// Loads the bend parameters from a road follow point and moves the bend helper to that point's
    /// offset and angles. Clearing chasedBendCamera and the timer makes common4Bend first travel to
    /// the helper, then use the slower initial blend for bendRateTime seconds.
    /// </summary>
    public void Update2CurSetting(RoadFollowPoint _point)
    {
        focusDelta = _point.FocusDelta;
        deltaRot = _point.DeltaRot;
        bendRate = _point.BendRate;
        bendRotateRate = _point.BendRotateRate;

        bendRate4Acce = _point.BendRate4Acce;
        bendRotateRate4Acce = _point.BendRotateRate4Acce;

        bendRate4Dash = _point.BendRate4Dash;
        bendRotateRate4Dash = _point.BendRotateRate4Dash;

        bendNormalSwitchRateY = _point.BendNormalSwitchRateY;
        bendNormalSwitchRateZ = _point.BendNormalSwitchRateZ;

        normalBendSwitchRateY = _point.NormalBendSwitchRateY;
        normalBendSwitchRateZ = _point.NormalBendSwitchRateZ;

        cameraRoot.transform.position = m_FocusObj.transform.position - focusDelta;
        cameraRoot.transform.localEulerAngles = deltaRot;

        chasedBendCamera = false;
        bendRateTimer = 0f;
    }

    /// <summary>
    /// Moves the camera toward _root until it arrives, and returns whether it has. When the helper
    /// is ahead in z, horizontal speed is role speed plus bendNormalSwitchRateZ. When it is behind,
    /// z is flipped so the camera still moves forward, but at role speed minus that rate, so a
    /// helper moving with the role closes the gap. Vertical speed is the y direction times
    /// bendNormalSwitchRateY.
    /// </summary>
    bool bendCameraChase(GameObject _root)
    {
        if (!chasedBendCamera)
        {
            Vector3 vDist = _root.transform.position - this.transform.position;
            Vector3 vDirection = vDist.normalized;

            float speed = 0f;

            if (vDirection.z >= 0)
            {
                speed = RoleControl.m_pIns.getRoleSpeed() + bendNormalSwitchRateZ;
            }
            else
            {
                speed = RoleControl.m_pIns.getRoleSpeed() - bendNormalSwitchRateZ;
                vDirection.z *= -1;
            }

            Vector3 step = vDirection.SetY(0) * Time.deltaTime * speed;
            step += new Vector3(0, vDirection.y, 0) * Time.deltaTime * bendNormalSwitchRateY;

            // The whole step would pass the helper, so the camera snaps to it and finishes.
            if (step.magnitude > vDist.magnitude)
            {
                this.transform.position = _root.transform.position;
                chasedBendCamera = true;
            }
            else if (Mathf.Abs(step.y) > Mathf.Abs(vDist.y))
            {
                // Only y would pass, so y is cut to the remaining gap. If the horizontal part
                // passes too, the camera snaps; otherwise bendNormalSwitchRateZ grows by 1,
                // speeding up the horizontal catch-up on each such frame until Update2CurSetting
                // reloads it.
                step.y = vDist.y;

                if (step.SetY(0).magnitude > vDist.SetY(0).magnitude)
                {
                    this.transform.position = _root.transform.position;
                    chasedBendCamera = true;
                }
                else
                {
                    bendNormalSwitchRateZ++;
                    this.transform.position += step;
                }
            }
            else
            {
                this.transform.position += step;
            }
        }


        return chasedBendCamera;
    }

    /// <summary>
    /// Runs only once bendCameraChase has arrived. Dash rates win over acceleration rates, which
    /// win over the defaults. The rates are per-frame blend fractions and are not scaled by
    /// Time.deltaTime.
    /// </summary>
    void common4Bend(GameObject _root)
    {
        if (!bendCameraChase(_root)) return;

        float rotateRate = bendRotateRate;
        float rate = bendRate;

        if (RoleControl.m_pIns.m_bDash)
        {
            rotateRate = bendRotateRate4Dash;
            rate = bendRate4Dash;
        }
        else if (AccelerateTrickLogic.m_pIns.BInAccelerateState)
        {
            rotateRate = bendRotateRate4Acce;
            rate = bendRate4Acce;
        }

        if (bendRateTimer < bendRateTime)
        {
            bendRateTimer += Time.deltaTime;

            // For the first bendRateTime seconds, y blends by bendYRate separately from x and z,
            // and rotation uses t = 1 / (3 × remaining angle), about a third of a degree per
            // frame. Example: 30° left gives t = 1/90. At 0° t is infinite, and Quaternion.Lerp
            // clamps it to 1.
            Vector3 lerpV3 = Vector3.Lerp(this.transform.position, _root.transform.position, rate);
            this.transform.position = lerpV3.SetY(Mathf.Lerp(this.transform.position.y, _root.transform.position.y, bendYRate));

            float rotLeft = Quaternion.Angle(this.transform.localRotation, _root.transform.rotation);
            this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, _root.transform.rotation, 1 / rotLeft / 3);
        }
        else
        {
            this.transform.position = Vector3.Lerp(this.transform.position, _root.transform.position, rate);
            this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, _root.transform.rotation, rotateRate);
        }
    }

    /// <summary>
    /// Vector from the camera to the normal helper.
    /// </summary>
    public Vector3 OffsetPos
    {
        get
        {
            return cameraNormalRoot.transform.position - this.transform.position;
        }
    }


    /// <summary>
    /// Same chase as bendCameraChase, but toward cameraNormalRoot with the normal-switch rates;
    /// arrival also sets m_HaveChased.
    /// </summary>
    bool normalCameraChase()
    {
        if (!chasedNormalCamera)
        {
            Vector3 vDist = cameraNormalRoot.transform.position - this.transform.position;
            Vector3 vDirection = vDist.normalized;

            float speed = 0f;

            if (vDirection.z >= 0)
            {
                speed = RoleControl.m_pIns.getRoleSpeed() + normalBendSwitchRateZ;
            }
            else
            {
                speed = RoleControl.m_pIns.getRoleSpeed() - normalBendSwitchRateZ;
                vDirection.z *= -1;
            }

            Vector3 step = vDirection.SetY(0) * Time.deltaTime * speed;
            step += new Vector3(0, vDirection.y, 0) * Time.deltaTime * normalBendSwitchRateY;

            if (step.magnitude > vDist.magnitude)
            {
                m_HaveChased = true;
                this.transform.position = cameraNormalRoot.transform.position;
                chasedNormalCamera = true;
            }
            else if (Mathf.Abs(step.y) > Mathf.Abs(vDist.y))
            {
                step.y = vDist.y;

                if (step.SetY(0).magnitude > vDist.SetY(0).magnitude)
                {
                    m_HaveChased = true;
                    this.transform.position = cameraNormalRoot.transform.position;
                    chasedNormalCamera = true;
                }
                else
                {
                    // This increase lasts until Update2CurSetting reloads the rate.
                    normalBendSwitchRateZ++;
                    this.transform.position += step;
                }
            }
            else
            {
                this.transform.position += step;
            }
        }

        return chasedNormalCamera;
    }

    /// <summary>
    /// Normal following after the chase back to the normal helper. Rotation eases toward the focus
    /// object, x eases by _cameraLerp per frame while z jumps to the target, and y moves by a step
    /// whose speed m_factor depends on the role's state.
    /// </summary>
    private void common()
    {
        if (!normalCameraChase()) return;

        this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, m_FocusObj.transform.localRotation, Time.deltaTime * m_RotateSpeed);
        Vector3 deltaPos = this.transform.TransformDirection(m_FocusDelta);
        Vector3 lastPos = m_FocusObj.transform.position - deltaPos; //上一个Focus的位置
        Vector3 tempPos = Vector3.Lerp(this.transform.position, lastPos, _cameraLerp);
        // Only x keeps the lerp; y and z are replaced by the target's values.
        tempPos = new Vector3(tempPos.x, lastPos.y, lastPos.z);
        Vector3 destPos = new Vector3(tempPos.x, this.transform.position.y, tempPos.z);
        float nextDestY = lastPos.y;

        float deltaY = nextDestY - this.transform.position.y;
        // A zero gap counts as upward.
        float dir = deltaY < 0 ? -1 : 1;

        // The camera is less than 4 above the role. A bouncing role uses 1.2 × bounceUpFactor;
        // otherwise speed grows with the shortfall. Example: role y 2 and camera y 5 give a
        // shortfall of 1, so m_factor is slopeFactor × 1 = 10.
        if (this.transform.position.y < RoleControl.m_pIns.transform.position.y + 4f)
        {
            if (RoleControl.m_pIns.BeInBounceState)
            {
                m_factor = bounceUpFactor * 1.2f;
            }
            else
            {
                m_factor = slopeFactor * (RoleControl.m_pIns.transform.position.y + 4f - this.transform.position.y);
            }
        }
        else if (!RoleControl.m_pIns.InSlider && RoleControl.m_pIns.m_bIsJumping && !RoleControl.m_pIns.BeInBounceState && !RoleControl.m_pIns.IsJumpShoeTime)
        {
            // Ordinary jump. On the first falling frame (role lower than last frame), m_factor
            // resets to 0. If the camera still has to go up, it is forced downward with m_factor
            // growing by 2 per second; otherwise factor_normal is used. While rising, factor is
            // used.
            if (RoleControl.m_pIns.transform.position.y - lastRoleY < 0)//下落 
            {
                if (!startDown)
                {
                    startDown = true;
                    m_factor = 0;
                }

                if (dir == 1)
                {
                    dir = -1;
                    m_factor += Time.deltaTime * 2f;
                }
                else
                {
                    m_factor = factor_normal;
                }
            }
            else//起跳
            {
                startDown = false;
                m_factor = factor;
            }
        }
        else if (RoleControl.m_pIns.BeInBounceState)
        {
            if (RoleControl.m_pIns.transform.position.y - lastRoleY < 0)//下落 
            {
                m_factor = bounceDownFactor;
            }
            else//起跳
            {
                m_factor = bounceUpFactor;
            }
        }
        else
        {
            m_factor = factor_normal;
        }

        // Large height gaps speed up the step. Example: a gap of 10 with rateFactor 5 gives rate 2
        // and a doubled step; with the boss value 15 the rate is below 1 and the step stays
        // unscaled.
        float rate = Mathf.Abs(this.transform.position.y - RoleControl.m_pIns.transform.position.y) / rateFactor;
        float step = dir * Time.deltaTime * m_factor * (rate > 1 ? rate : 1);
        // Stored after use, so the next frame compares against this one.
        lastRoleY = RoleControl.m_pIns.transform.position.y;

        // && binds tighter than ||. While jumping without jump shoes, and either outside a slider
        // or bouncing, the step is always taken, even past the target height. Otherwise it is
        // taken only in the last step's direction and short of the target; in every other case y
        // snaps to the target.
        if (RoleControl.m_pIns.m_bIsJumping &&
            (
            ((!RoleControl.m_pIns.InSlider && !RoleControl.m_pIns.BeInBounceState) || RoleControl.m_pIns.BeInBounceState)
            &&
            !RoleControl.m_pIns.IsJumpShoeTime) ||
            step * lastDirection >= 0 && Mathf.Abs(step) < Mathf.Abs(deltaY))
        {
            this.transform.position = new Vector3(destPos.x, destPos.y + step, destPos.z);
            lastDirection = step < 0 ? -1 : 1;
        }
        else
        {
            this.transform.position = new Vector3(destPos.x, nextDestY, destPos.z);
            lastDirection = 0;
        }
    }

    /// <summary>
    /// Counts down m_ShakeTimer and calls StopShake with the given next state once it drops below
    /// 0. Each active frame adds a random offset of up to 0.1 either way to x and y; the z range is
    /// 0. The offsets add to the current position, so in SHAKE, where nothing else moves the
    /// camera, they accumulate until StopShake restores the start position.
    /// </summary>
    void Shake(CameraState state)
    {
        float dTime = Time.deltaTime;
        m_ShakeTimer -= dTime;
        if (m_ShakeTimer < 0)
        {
            StopShake(state);
        }
        else
        {
            float decayRate = 0.03f;
            Vector3 shakeSize = new Vector3(0.1f, 0.1f, 0);

            if (shakeSize.x >= 0)
            {
                Vector3 vPos = this.transform.position;
                vPos.x += UnityEngine.Random.Range(-shakeSize.x, shakeSize.x);
                this.transform.position = vPos;
                shakeSize.x -= decayRate * dTime;
            }
            if (shakeSize.y >= 0)
            {
                Vector3 vPos = this.transform.position;
                vPos.y += UnityEngine.Random.Range(-shakeSize.y, shakeSize.y);
                this.transform.position = vPos;
                shakeSize.y -= decayRate * dTime;
            }
            if (shakeSize.z >= 0)
            {
                Vector3 vPos = this.transform.position;
                vPos.z += UnityEngine.Random.Range(-shakeSize.z, shakeSize.z);
                this.transform.position = vPos;
                shakeSize.z -= decayRate * dTime;
            }
        }
    }

    /// <summary>
    /// Converts the focus object's position into the current road's local space, finds the section
    /// it lies in, and returns that section type's camera height. A road without road data gives
    /// HeightOnLand.
    /// </summary>
    float GetRoadSectionHeight()
    {
        CreateRoadInfo roadInfo = SceneBuilder.m_pIns.GetCurrentRoad();
        Transform curRoadT = roadInfo.m_Obj.transform;
        Vector3 curRoleRoadPos = curRoadT.InverseTransformPoint(m_FocusObj.transform.position);
        RoadInfo roadData = RoadInfoManager.GetSingleton().GetRoadInfo(roadInfo.m_ID);
        if (roadData == null)
        {
            return HeightOnLand;
        }
        int curSecIndex = roadData.CalPosInSectionIndex(curRoleRoadPos);
        return Common.GetSectionCameraHeight(roadData.m_SectionList[curSecIndex].m_type);
    }

    /// <summary>
    /// Starts the vista camera zoom run by playCloudAnim; the method below stops it.
    /// </summary>
    public void Anim_StartCloudMoveAnim()
    {
        enableCloudAnim = true;
    }

    public void Anim_StopCloudMoveAnim()
    {
        enableCloudAnim = false;
    }

    /// <summary>
    /// Stops the zoom and sets the vista camera back to 70, the value it narrows from.
    /// </summary>
    public void ResetCloudMoveAnim()
    {
        enableCloudAnim = false;
        VistaCamera.fieldOfView = 70;
    }

    /// <summary>
    /// Narrows the vista camera by cloudAnimSpeed degrees per second and holds it at 55. Example:
    /// going from 70 to 55 at 7.5 takes 2 s.
    /// </summary>
    void playCloudAnim()
    {
        if (!enableCloudAnim)
        {
            return;
        }

        if (VistaCamera.fieldOfView <= 55)
        {
            VistaCamera.fieldOfView = 55;
        }
        else
        {
            VistaCamera.fieldOfView -= cloudAnimSpeed * Time.deltaTime;
        }
    }

    /// <summary>
    /// For colliders whose whole-object transform is tagged as a rival, switches that rival to its
    /// covered texture. The BeCovered check limits this to rivals not already covered, even though
    /// it runs on enter and on every stay.
    /// </summary>
    void hideNPC(Collider _clder)
    {
        Transform _trans = _clder.transform.GetWholeTrans();
        if (_trans.CompareTag(CommonStr.Instance.RivalStr))
        {
            PKControl pk = _trans.GetComponent<PKControl>();
            if (pk != null && !pk.BeCovered)
            {
                pk.CurRoleTextureLogic.SwitchTextureWhenBeCovered();
            }
        }
    }

    void OnTriggerEnter(Collider _clder)
    {
        hideNPC(_clder);
    }
    void OnTriggerStay(Collider _clder)
    {
        hideNPC(_clder);
    }

    void OnTriggerExit(Collider _clder)
    {
        // A rival leaving the trigger gets its textures restored if it is marked covered.
        Transform _trans = _clder.transform.GetWholeTrans();
        if (_trans.CompareTag(CommonStr.Instance.RivalStr))
        {
            PKControl pk = _trans.GetComponent<PKControl>();
            if (pk != null && pk.BeCovered)
            {
                pk.CurRoleTextureLogic.RestoreAll(0f);
            }
        }
    }

    /// <summary>
    /// Enters LEVEL_END and starts the main camera's end tween. Only the six hero types in
    /// roleCenterOffsetMap have an entry; the dictionary indexer throws KeyNotFoundException for
    /// any other.
    /// </summary>
    public void PlayLevelEndAnim()
    {
        m_State = CameraState.LEVEL_END;
        lerpFactor = 0f;

        roleCenterOffset = roleCenterOffsetMap[GameRunningData.m_pIns.CurHeroType];
        MainCameraAnimController.m_pIns.PlayEndLevelTweenAnim(null);
    }

    /// <summary>
    /// Turns the child to face a point roleCenterOffset above the role, blending its forward vector
    /// by Time.deltaTime × lerpFactor. Because lerpFactor rises by 3 per second, t grows from 0 and
    /// the turn tightens; after 1 s at 50 fps, t is about 0.06.
    /// </summary>
    void levelEndMove()
    {
        Vector3 roleCenter = RoleLogic.m_pIns.transform.position + new Vector3(0, roleCenterOffset, 0);

        m_ChildObj.transform.forward = Vector3.Lerp(m_ChildObj.transform.forward, roleCenter - m_ChildObj.transform.position, Time.deltaTime * lerpFactor);

        lerpFactor += Time.deltaTime * 3;
    }
}
