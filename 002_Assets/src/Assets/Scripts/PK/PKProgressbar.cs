/*
 * Drives the PK race overlay: two progress bars and face icons for the player and the NPC
 * opponent, a distance tip, and hurt, dash and revive effects per status. PKInit stores both
 * racers' info and the player's starting z, and callers then push positions and states through the
 * Update methods, each of which stores a value only if it differs and then raises a static event.
 * The handlers subscribed in OnEnable turn z into a fraction of the way to
 * PKRunningLogic.EndPointDis, end the race through GameUIController.EnterDeath and refresh the
 * tip. A player win is spread over several updates: the player looks back, a timer runs for
 * winTime, then a later update ends the race.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class PKProgressbar : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static PKProgressbar m_pIns = null;
    public GameObject ProgressBarRoot;
    public NGUIProgressBar Roleprogress;
    public NGUIProgressBar NPCprogress;
    public UISprite RoleFaceIcon;
    public UISprite NPCFaceIcon;

    private GameObject _settleRoot;

    public GameObject TipRoot;
    public UISprite TipIconTex;
    public UILabel TipDistanceTxt;
    /// <summary>
    /// Signed player z minus NPC z from the last showTip call; a positive value means the player
    /// has the larger z.
    /// </summary>
    public float DeltaDis;
    /// <summary>
    /// Absolute gap under which the distance tip is hidden and the NPC's HP may be shown instead.
    /// </summary>
    [SerializeField]
    private float deltaDistance = 50; //差距小于X米

    /// <summary>
    /// Lets the tip icon be sized only once per PKInit.
    /// </summary>
    private bool hasSetSize = false;

    /// <summary>
    /// Set when the player's progress first reaches 1; from then on an NPC arrival no longer ends
    /// the race.
    /// </summary>
    private bool roleWinState = false;

    /// <summary>
    /// winTimer grows by Time.deltaTime on each player update during the win pause; winFlag tells
    /// the next player update to end the race.
    /// </summary>
    private float winTimer = 0;
    private bool winFlag = false;
    public bool CouldShowPKHP = true;


    /// <summary>
    /// Player progress at or above this ends the race at once and skips the winTime pause; e.g. a
    /// jump to 1.005 settles on that same update.
    /// </summary>
    [SerializeField]
    private float restoreMotionProgress = 1.004f;

    /// <summary>
    /// The timer only advances on player update events, so the pause does not progress while the
    /// player's position stays unchanged.
    /// </summary>
    [SerializeField]
    private float winTime = 0.2f;
    //显示进度时，给玩家留出一定的时间，使他们看清最终结果


    public PKNPCInfo NPCInfo;

    public PKRoleInfo RoleInfo;

    /// <summary>
    /// Origin for both bars, so the NPC's fraction is measured from the player's start and not from
    /// its own.
    /// </summary>
    private float startPosZ;

    /// <summary>
    /// Static, so every enabled instance receives updates raised by any instance; each handler
    /// computes from its own fields.
    /// </summary>
    public static event Action<PKNPCInfo> NPCUpdateEvent;

    public static event Action<PKRoleInfo> RoleUpdateEvent;

    public Animation PKPlayerHurtAnim;

    public Animation PKNPCHurtAnim;

    public GameObject EffectRoot;

    public GameObject PlayerDashEffect;
    public GameObject NPCDashEffect;

    public GameObject PlayerReviveEffect;
    public GameObject NPCReviveEffect;

    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Lazily caches the main camera's object as the parent for the settle effect.
    /// </summary>
    private GameObject settletRoot
    {
        get
        {
            if (null == _settleRoot)
            {
                _settleRoot = CameraController.m_pIns.MainCamera.gameObject;
            }
            return _settleRoot;
        }
    }
    /// <summary>
    /// Must run before any Update call, since the handlers read NPCInfo, RoleInfo and startPosZ; it
    /// also clears the win state, the tip and the effects left from an earlier race, and sets each
    /// icon width to 80 percent of its stored size, e.g. 100 becomes 80.
    /// </summary>
    public void PKInit(PKNPCInfo _npcInfo, PKRoleInfo _roleInfo)
    {
        ProgressBarRoot.SetActive(true);
        NPCInfo = _npcInfo;
        RoleInfo = _roleInfo;

        startPosZ = RoleInfo.CurPos.z; //进度条刚开始还在自己的时候记录初始的位置

        string roleIconName = IconTool.GetRoleIconName(_roleInfo.RoleType, string.Empty);
        RoleFaceIcon.spriteName = roleIconName;
        RoleFaceIcon.width = (int)(RankItemInfo.roleIconSizeMap[roleIconName].x * 0.8f);

        string NPCIconName = IconTool.GetRoleIconName(_npcInfo.NPCType, string.Empty);
        NPCFaceIcon.spriteName = NPCIconName;
        NPCFaceIcon.width = (int)(RankItemInfo.roleIconSizeMap[NPCIconName].x * 0.8f);

        hasSetSize = false;

        TipRoot.SetActive(false);
        DeltaDis = 0;

        roleWinState = false;

        winTimer = 0;
        winFlag = false;

        resetState();
    }

    //当Model改变时，调用此方法更新PK双方的位置
    public void UpdateNPCPos(Vector3 _npcPos)
    {
        // The info structs are value types, so the field is changed here and the event passes a
        // copy.
        if (NPCInfo.CurPos != _npcPos)
        {
            NPCInfo.CurPos = _npcPos;
            if (null != NPCUpdateEvent)
            {
                NPCUpdateEvent(NPCInfo);
            }
        }
    }

    public void UpdateNPCState(PKStatus _npcState)
    {
        if (NPCInfo.CurStatus != _npcState)
        {
            NPCInfo.CurStatus = _npcState;
            // showSpecialEffect runs before the event and may set CurStatus back to Running, so
            // subscribers see Running after a one-shot state such as BeAttack.
            showSpecialEffect(false);
            if (null != NPCUpdateEvent)
            {
                NPCUpdateEvent(NPCInfo);
            }
        }
    }
    public void UpdateRolePos(Vector3 _rolePos)
    {
        if (RoleInfo.CurPos != _rolePos)
        {
            RoleInfo.CurPos = _rolePos;
            if (null != RoleUpdateEvent)
            {
                RoleUpdateEvent(RoleInfo);
            }
        }
    }

    /// <summary>
    /// Role的StateMachine调用之。
    /// </summary>
    /// <param name="_state"></param>
    public void UpdateRoleState(PKStatus _state)
    {
        if (RoleInfo.CurStatus != _state)
        {
            RoleInfo.CurStatus = _state;
            showSpecialEffect(true);
            if (null != RoleUpdateEvent)
            {
                RoleUpdateEvent(RoleInfo);
            }
        }

    }
    public float GetFinishLinePosZ()
    {
        return PKRunningLogic.m_pIns.EndPointDis;
    }

    public void ResetProgress()
    {
        ExMethod.SetValue(Roleprogress, 0);
        ExMethod.SetValue(NPCprogress, 0);
        RoleFaceIcon.color = Color.white;
        NPCFaceIcon.color = Color.white;
    }

    private void resetState()
    {
        // Sets the player to Running directly, without an event, then hides dash and revive
        // effects on both sides, which also turns both face icons white.
        RoleInfo.CurStatus = PKStatus.Running;
        hideDrashEff(true);
        hideRevive(true);
        hideDrashEff(false);
        hideRevive(false);
    }

    #region 响应事件
    private void OnEnable()
    {
        // Removed again in OnDisable; because the events are static, a disabled bar would
        // otherwise keep receiving updates.
        RoleUpdateEvent += roleStateChangeHandler;
        NPCUpdateEvent += npcStateChangeHandler;
    }
    private void OnDisable()
    {
        RoleUpdateEvent -= roleStateChangeHandler;
        NPCUpdateEvent -= npcStateChangeHandler;
    }
    /// <summary>
    /// 响应角色状态变化的事件
    /// </summary>
    /// <param name="_roleInfo"></param>
    private void roleStateChangeHandler(PKRoleInfo _roleInfo)
    {
        // Example: start z 0, EndPointDis 2250 and z 1125 give 0.5; a z beyond the finish gives
        // more than 1.
        float delta = ((_roleInfo.CurPos.z - startPosZ) / (PKRunningLogic.m_pIns.EndPointDis - startPosZ));
        ExMethod.SetValue(Roleprogress, delta);

        // Checked before the plain finish branch so that a large overshoot or a pending winFlag
        // ends the race; winFlag is cleared here.
        if (delta >= restoreMotionProgress || winFlag)
        {
            winFlag = false;
            GameUIController.m_pIns.EnterDeath(DEATH_TYPE.MONSTER, PKEND_TYPE.PlayerReachEnd);
            SoundController.m_pIns.PlaySoundByName("LevelUp", false);
            GameObject go = null;
            go = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
            go.transform.parent = settletRoot.transform;
            go.transform.localPosition = new Vector3(0, 0, 1);
            Destroy(go, 1.0f);
        }
        else if (delta >= 1.0f || roleWinState)
        {
            // The look-back and the win sound happen only on the first update that reaches 1.
            if (!roleWinState)
            {
                RoleLookBack.m_pIns.LookBack();
                SoundController.m_pIns.PlaySoundByName("PK_Win", false);
                roleWinState = true;
            }
            // Example: with winTime 0.2 and updates about 0.05 s apart, the timer reaches roughly
            // 0.2 after four updates past the finish, the next update sets winFlag, and the one
            // after that ends the race.
            if (winTimer >= winTime)
            {
                winFlag = true;
                winTimer = 0;
            }
            else
            {
                winTimer += Time.deltaTime;
            }
        }
        // Uses the stored RoleInfo and NPCInfo, which the Update methods have already changed.
        showTip(RoleInfo, NPCInfo);
    }

    /// <summary>
    /// 响应NPC状态变化的事件
    /// </summary>
    /// <param name="_NPCInfo"></param>
    private void npcStateChangeHandler(PKNPCInfo _NPCInfo)
    {
        float delta = ((_NPCInfo.CurPos.z - startPosZ) / (PKRunningLogic.m_pIns.EndPointDis - startPosZ));
        ExMethod.SetValue(NPCprogress, delta);

        // The NPC reaching the finish ends the race only while the player has not started the win
        // sequence.
        if (delta >= 1 && !roleWinState)
        {
            GameUIController.m_pIns.EnterDeath(DEATH_TYPE.MONSTER, PKEND_TYPE.NPCReachEnd);
        }
        showTip(RoleInfo, NPCInfo);
    }
    #endregion

    /// <summary>
    /// 处理当前角色的状态，如播放受击动画等。
    /// </summary>
    /// <param name="_isRole">true为玩家，false为NPC.</param>
    private void showSpecialEffect(bool _isRole)
    {
        // Starts from the NPC side and switches to the player's icon and state when _isRole is
        // true.
        UISprite tTrgIcon = NPCFaceIcon;
        PKStatus tState = NPCInfo.CurStatus;
        if (_isRole)
        {
            tTrgIcon = RoleFaceIcon;
            tState = RoleInfo.CurStatus;
        }
        // Hides dash and revive first so only the new state's effect shows; hideRevive also sets
        // the icon back to white, clearing an earlier gray.
        hideDrashEff(_isRole);
        hideRevive(_isRole);
        switch (tState)
        {
            case PKStatus.Running:
                break;
            case PKStatus.BeAttack:
                playHurtAnim(_isRole);
                break;
            case PKStatus.Dashing:
                showDrashEff(_isRole);
                break;
            case PKStatus.Dead:
                playHurtAnim(_isRole);
                break;
            case PKStatus.RealDead:
                // The gray stays until the next state change for this side runs hideRevive.
                tTrgIcon.color = Color.gray;
                break;
            case PKStatus.Revive:
                showRevive(_isRole);
                break;
            default:
                Debug.LogError(tTrgIcon.name + " default");
                break;
        }
        // One-shot states fall back to Running so that repeating the same state still counts as a
        // change; e.g. two hits give BeAttack, Running, BeAttack and both play the hurt animation.
        // Running and Dashing are kept, so a repeated Dashing call is ignored.
        if (tState != PKStatus.Running && tState != PKStatus.Dashing)
        {
            if (_isRole)
            {
                RoleInfo.CurStatus = PKStatus.Running;
            }
            else
            {
                NPCInfo.CurStatus = PKStatus.Running;
            }
        }
    }

    /// <summary>
    /// 进入非PK赛跑环节（如小马，小火车等）
    /// </summary>
    public void NonePKInit()
    {
        // Hides the bar and the tip; the event handlers stay subscribed.
        ProgressBarRoot.SetActive(false);
        TipRoot.SetActive(false);
    }
    /// <summary>
    /// 播放角色受击特效
    /// </summary>
    /// <param name="_isPlayer"></param>
    private void playHurtAnim(bool _isPlayer)
    {
        if (_isPlayer)
            PKPlayerHurtAnim.Play("PKHurtAnim");
        else
            PKNPCHurtAnim.Play("PKHurtAnim");
    }
    private void showDrashEff(bool _isPlayer)
    {
        if (_isPlayer)
        {
            PlayerDashEffect.SetActive(true);
        }
        else
        {
            NPCDashEffect.SetActive(true);
        }
    }

    private void hideDrashEff(bool _isRole)
    {
        if (_isRole)
            PlayerDashEffect.SetActive(false);
        else
            NPCDashEffect.SetActive(false);
    }

    private void playHPEff(bool _isPlayer)
    {
        GameObject go = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PKHP, new Vector3(0, 0, 0), Quaternion.identity);
        go.transform.parent = EffectRoot.transform;
        if (_isPlayer)
        {
            go.transform.localPosition = new Vector3(-161, 38, 0);
        }
        else
        {
            go.transform.localPosition = new Vector3(-161, -42.8f, 0);
        }
        Destroy(go, 1.0f);
    }

    private void showRevive(bool _isPlayer)
    {
        if (_isPlayer)
        {
            PlayerReviveEffect.SetActive(true);
        }
        else
        {
            NPCReviveEffect.SetActive(true);
        }
    }

    private void hideRevive(bool _isPlayer)
    {
        if (_isPlayer)
        {
            PlayerReviveEffect.SetActive(false);
            RoleFaceIcon.color = Color.white;
        }
        else
        {
            NPCReviveEffect.SetActive(false);
            NPCFaceIcon.color = Color.white;
        }
    }

    /// <summary>
    /// Example without Titan: player z 300 and NPC z 200 give DeltaDis 100 and the tip at (94, 90,
    /// 0), while an NPC ahead puts it at (0, 600, 0); being on a Titan swaps the two positions.
    /// </summary>
    private void showTip(PKRoleInfo _roleInfo, PKNPCInfo _NPCInfo)
    {
        DeltaDis = _roleInfo.CurPos.z - _NPCInfo.CurPos.z;

        if (RoleRunLogic.m_pIns.BeInTitan == true)//自身在泰坦上的话，前后的位置实际是相反的。
        {
            if (DeltaDis > 0)
            {
                TipRoot.transform.localPosition = new Vector3(0, 600, 0);
            }
            else
            {
                TipRoot.transform.localPosition = new Vector3(94, 90, 0);
            }
        }
        else
        {
            if (DeltaDis < 0)
            {
                TipRoot.transform.localPosition = new Vector3(0, 600, 0);
            }
            else
            {
                TipRoot.transform.localPosition = new Vector3(94, 90, 0);
            }
        }
        
        float tDis = Mathf.Abs(DeltaDis);
        if (tDis < deltaDistance)
        {
            TipRoot.SetActive(false);

            // DeltaDis here lies between minus deltaDistance and 10, so HP may show when the
            // player is behind by less than deltaDistance or ahead by less than 10.
            if (DeltaDis < 10)
            {
                if (CouldShowPKHP)//按现在的VIP设定，在应离开前看到怪物的血量。
                {
                    NPCViewLogic.m_pIns.ShowHPObj();
                }
            }
        }
        else
        {
            TipRoot.SetActive(true);
            NPCViewLogic.m_pIns.HideHP();
            if (
                    !hasSetSize)
            {
                hasSetSize = true;
                TipIconTex.spriteName = IconTool.GetRoleIconName(_NPCInfo.NPCType, string.Empty);
                // After MakePixelPerfect the size is halved by a right shift, e.g. 120 x 80
                // becomes 60 x 40.
                TipIconTex.MakePixelPerfect();
                TipIconTex.width = TipIconTex.width >> 1;
                TipIconTex.height = TipIconTex.height >> 1;
            }
            // The gap is truncated for the label, e.g. 73.6 shows as "73米".
            TipDistanceTxt.SetText(((int)tDis).ToString() + "米");
        }
    }

}
