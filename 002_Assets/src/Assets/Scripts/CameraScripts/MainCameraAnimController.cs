/*
 * Moves the main camera through its intro and end-of-level motion, and turns animation events into
 * game start. Animation clips call the AnimCallBack_ methods. Both start variants stop the clip
 * and pass StartGameTruly as the callback to the upgrade tutorial's camera step. The common start
 * then enables the start-floor collider, while the fly variant disables it only when RoleRunLogic
 * reports IBPaperPlane. StartGameTruly either opens the level story dialog or starts play
 * directly, and in both cases schedules a weather-camera reset. Awake stores the instance in the
 * static m_pIns.
 */
using DG.Tweening;
using GameLogicNew.RoleLogicNew;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCameraAnimController : MonoBehaviour
{
    private Animation _anim;
    private Collider startFloor;
    /// <summary>
    /// Final Y offset of the end-level path for each HeroType id; a hero type missing here makes
    /// PlayEndLevelTweenAnim throw KeyNotFoundException.
    /// </summary>
    private IDictionary<int, float> tweenYRateMap;

    protected Tween pathTween;
    public GameObject SkyCamera;

    public static MainCameraAnimController m_pIns = null;


    public MainCameraAnimController()
    {
        var tempMap = new Dictionary<int, float>();
        tempMap.Add(HeroType.TuTu, -3f);
        tempMap.Add(HeroType.TTFather, -2f);
        tempMap.Add(HeroType.TTMother, -2f);
        tempMap.Add(HeroType.ZhuangZhuang, -3.5f);
        tempMap.Add(HeroType.ShuaZi, -3f);
        tempMap.Add(HeroType.XiaoMei, -3f);

        this.tweenYRateMap = tempMap;
    }

    private Animation anima
    {
        get
        {
            if (null == _anim)
            {
                _anim = GetComponent<Animation>();
            }
            return _anim;
        }
    }

    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Finds the object tagged startFloor once and caches its collider for later calls.
    /// </summary>
    public Collider StartFloor
    {
        get
        {
            if (null == startFloor)
            {
                startFloor = GameObject.FindWithTag("startFloor").GetComponent<Collider>();
            }
            return startFloor;
        }
    }

    void restoreCommmon()
    {
        StartFloor.enabled = true;
    }

    void restoreFly()
    {
        StartFloor.enabled = false;
    }


    public void PlayAnim(string anim)
    {
        // Strips only leading and trailing CR/LF, so a clip name that ends in a line break still
        // matches; spaces are kept.
        anima.Play(anim.Trim(new char[] { '\r', '\n' }));
    }


    public void PlayEndLevelTweenAnim(TweenCallback _conCompleteCallback = null)
    {

        // Example: TuTu gives -3, so the Y offsets run 0, 0, 0, 0, about -0.43, -1.5 and -3, while
        // Z climbs from 0 to 18.
        float forwardHeigthRate = tweenYRateMap[GameRunningData.m_pIns.CurHeroType];
        var rList = new List<Vector3>();
        rList.Add(transform.position);
        rList.Add(transform.position + new Vector3(-0.1f, 0, 1.5f));
        rList.Add(transform.position + new Vector3(-1, 0, 6));
        rList.Add(transform.position + new Vector3(-3, 0, 9.4f));
        rList.Add(transform.position + new Vector3(-4, forwardHeigthRate / 7, 12.5f));
        rList.Add(transform.position + new Vector3(-3, forwardHeigthRate / 2, 16));
        rList.Add(transform.position + new Vector3(0, forwardHeigthRate, 18));

        // Catmull-Rom passes through every point; the camera covers the whole path in 2.5 seconds
        // and slows toward the end.
        pathTween = transform.DOPath(rList.ToArray(), 2.5f, PathType.CatmullRom).SetEase(Ease.OutSine);

        if (null != _conCompleteCallback)
        {
            pathTween.OnComplete(_conCompleteCallback);
        }
    }


    public void AnimCallBack_ResetSkyCamera()
    {
        SkyCamera.transform.parent = null;
    }

    public void AnimCallBack_GameTrulyStart()
    {
        commonLogic();
        restoreCommmon();
    }

    public void AnimCallBack_GameTrulyStartAfterFly()
    {
        commonLogic();
        if (RoleRunLogic.m_pIns.IBPaperPlane)
        {
            restoreFly();
        }
    }

    public void AnimCallBack_PlayPaperPlaneTakeOffEffect()
    {
        GameObject paperPlaneEx = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_TAKEOFF, false);
        // Parenting first applies the local offset in the anim-event object's space; detaching
        // afterwards leaves the effect fixed in the world instead of following that object.
        paperPlaneEx.transform.parent = RoleLogic.m_pIns.m_CurrentAnimEvent.transform;
        paperPlaneEx.transform.localPosition = new Vector3(0.27f, 0, 0.95f);
        paperPlaneEx.transform.parent = null;
    }

    private void commonLogic()
    {
        Singleton<UpgradeTutorial>.Instance.CameraAnimTutorial(() => { StartGameTruly(); });
        anima.Stop();
    }

    public void StartGameTruly()
    {
        // The story dialog opens only when the tutorial is off, the game is in level mode, a story
        // exists at CurLevelId - 1 and CurLevelId is not yet played; otherwise play starts at
        // once.
        if (false == Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<GameModeControl>.Instance.IsInLevelMode() && Singleton<LevelStoryManager>.Instance.ContainStory(Singleton<LevelRoadConfigManager>.Instance.CurLevelId -1) && false == Singleton<LevelStoryManager>.Instance.IsLevelPlayed(Singleton<LevelRoadConfigManager>.Instance.CurLevelId))
        {
            Singleton<LevelStoryManager>.Instance.GetCurLeveStory(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).StoryDialogLogic(0);
        }
        else
        {
            RealyStartGame();
        }

        // Runs after either branch; Invoke finds the method by this exact name, 1.9 seconds later.
        Invoke("resetWeatherCamera2", 1.9f);
    }

    void resetWeatherCamera2()
    {
        CameraFocus.m_pIns.WeatherCamera.cullingMask = 0x28000;
    }

    public void RealyStartGame()
    {
        GameUIController.m_pIns.RealStartGame();

        CameraFocus.GameStartTruly = true;

        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            MainPanelLogic.m_pIns.ShowPauseBtn();
        }

    }
}
