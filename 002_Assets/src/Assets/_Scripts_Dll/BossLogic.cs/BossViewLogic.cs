/*
 * Drives the boss-encounter HUD: the HP bar and its segment flags, the distance readout with its
 * proximity beeps, the boss name banner and intro animations, and the floating damage text. A
 * fight opens through one of the SwitchBossIcon overloads, which reset the view, show the starting
 * distance, and half a second later tell BossLogicManager to start counting. OnDistanceChange is
 * then fed the remaining distance; reaching zero switches to the in-battle state and, once per
 * encounter, schedules the period-1 banner. Update advances the fade timers only while the player
 * is not in the air. The current boss comes from BossLogicManager.m_pIns.Index, so that index must
 * fit BossNameLst, BossIcon and BossIconAnim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class BossViewLogic : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts can reach the view once this object has woken; a later
    /// instance overwrites it.
    /// </summary>
    public static BossViewLogic m_pIns = null;

    public UISprite HPSprite;
    public UILabel DistanceTxt;
    public UILabel MiTxt;
    public UISprite BeInBattle;
    public GameObject BeInBattleObj;
    public UISprite BossShowTip;
    public Animation AttackTipAnim;
    public Animation RunAwayTipAnim;
    public List<UISprite> BossNameLst;
    public Animation BossComingAnim;
    /// <summary>
    /// True once the approach animation has started for the current approach; cleared on arrival at
    /// zero distance and on each boss switch, so every approach plays it once.
    /// </summary>
    private bool havePlayBossComingAnim = false;

    public EFFECT_TYPE BeAttackEffectType = EFFECT_TYPE.EFFECT_BOMB_BEHIT;
    public EFFECT_TYPE DieEffectType = EFFECT_TYPE.EFFECT_BOSS_DIE;

    public EFFECT_TYPE DropDieRewardEffectType = EFFECT_TYPE.EFFECT_BOSS_DROPDIEREWARD;
    public EFFECT_TYPE DropNormalRewardEffectType = EFFECT_TYPE.EFFECT_BOSS_DROPNORMALREWARD;

    public AudioClip BossIsCloseClip = null;
    public AudioClip RandomBossClip = null;
    public AudioClip DropRewardClip = null;

    public EFFECT_TYPE AvoidEffectType = EFFECT_TYPE.EFFECT_BOSS_SKILLDODGE;
    public AudioClip AvoidClip = null;

    public EFFECT_TYPE HeroBeAttackEffectType = EFFECT_TYPE.EFFECT_BOSS_SKILLHURT;
    public AudioClip HeroBeAttackClip = null;
    /// <summary>
    /// Keeps arrival at zero distance from scheduling the period-1 banner more than once; only
    /// ResetPeriod1Flag, called from reset, clears it.
    /// </summary>
    private bool period1Flag = false;

    /// <summary>
    /// disFar bounds the countdown band in OnDistanceChange, and together with disNear it scales
    /// the beep interval in getFrame.
    /// </summary>
    readonly float disFar = 100;
    readonly float disNear = 20;
    /// <summary>
    /// delayTime is the wait before a fade timer is armed, animTime the timer's length in seconds.
    /// </summary>
    readonly float delayTime = 0.3f;
    readonly float animTime = 2;

    /// <summary>
    /// Frame of the last proximity beep; the next one needs at least getFrame(distance) frames
    /// after it.
    /// </summary>
    private int lastFrameCount = 0;

    /// <summary>
    /// Fade timers polled from Update; each advances only while its CountEnd is true.
    /// </summary>
    private Counter showingTimer;
    private Counter attackTimer;
    private Counter runAwayTimer;

    public GameObject RunAwayTipAnimObj;
    public Animation WitchBossAnim;

    private void Awake() {
        m_pIns = this;
    }

    void Start() {
        reset();
    }
    /// <summary>
    /// Returns the view to its idle state; it is also the first step of each SwitchBossIcon, so a
    /// new boss starts with names hidden and the banner flag cleared.
    /// </summary>
    void reset() {
        init();
        ResetPeriod1Flag();
    }

    public void PlayRandomBossSound()
    {
        SoundController.m_pIns.PlaySound(RandomBossClip,false);
    }

    public void PlayDropRewardSound()
    {
        SoundController.m_pIns.PlaySound(DropRewardClip,false);
    }

    /// <summary>
    /// Maps a world position through the main camera to screen space and back out through the UI
    /// camera, zeroing z so the bar sits on the UI plane; it moves the bar's parent, so the fill
    /// and its frame move together.
    /// </summary>
    public void SetHPPos(Vector3 _pos) {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(_pos);
        screenPos.z = 0;
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        worldPos.z = 0.0f;
        HPSprite.transform.parent.position = worldPos;
    }

    /// <summary>
    /// A value of exactly zero hides the bar instead of showing it empty; the scale is capped at
    /// 2.5 on every axis but has no lower bound.
    /// </summary>
    public void ShowHP(float _value, float _scale) {
        if (_value != 0)
        {
            HPSprite.transform.parent.gameObject.SetActive(true);
            HPSprite.SetValue(_value);
            if (_scale >= 2.5f)
            {
                _scale = 2.5f;
            }
            HPSprite.transform.parent.localScale = new Vector3(_scale, _scale, _scale);
        }
        else
        {
            HideHP();
        }
    }

    public void HideHP()
    {
        HPSprite.transform.parent.gameObject.SetActive(false);
    }

    public void ResetPeriod1Flag()
    {
        period1Flag = false;
    }

    /// <summary>
    /// The cast truncates toward zero, so 0.7 becomes 0 and already counts as arrival, while 99.9
    /// becomes 99 and stays in the countdown band.
    /// </summary>
    public void OnDistanceChange(float _distance)
    {
        OnDistanceChange((int)_distance);
    }
    /// <summary>
    /// Beep interval in frames, shrinking as the boss closes in: 99 gives 79/80*60 = 59.25,
    /// truncated to 59, plus 40 = 99; 60 gives 70; 20 gives 40; 10 gives -7.5, truncated to -7,
    /// plus 40 = 33.
    /// </summary>
    int getFrame(int _dis) 
    {
        return (int)((_dis - disNear)/(disFar - disNear) * 60) + 40;
    }

    /// <summary>
    /// Three states: 1 to 99 shows the countdown, beeps outside level mode and starts the approach
    /// animation once; 0 shows the in-battle label; anything else, 100 and up or negative, just
    /// shows the number with no beep or animation.
    /// </summary>
    public void OnDistanceChange(int _distance) {
        if (_distance < disFar && _distance > 0) {
            DistanceTxt.SetText(_distance);
            MiTxt.alpha = 1;

            BeInBattle.alpha = 0;
            BeInBattleObj.SetActive(false);
            
            // Counting frames rather than seconds ties the beep rate to distance; with
            // lastFrameCount at zero the first check passes as soon as Time.frameCount reaches the
            // interval.
            if (Time.frameCount - lastFrameCount >= getFrame(_distance))
            {
                lastFrameCount = Time.frameCount;
                if (!GameModeControl.Instance.IsInLevelMode())
                {
                    SoundController.m_pIns.PlaySound(BossIsCloseClip, false);
                }
            }

            if (!havePlayBossComingAnim)
            {
                PlayBossIsClosedAnim();
                havePlayBossComingAnim = true;
            }
        } else if (_distance == 0 ) {
            if (!GameModeControl.Instance.IsInLevelMode())
            {
                SoundController.m_pIns.StopSound(BossIsCloseClip);
            }

            StopBossIsClosedAnim();

            DistanceTxt.SetText(String.Empty);
            MiTxt.alpha = 0;
            BeInBattle.alpha = 1;
            
            BeInBattleObj.SetActive(true);
            // Zero can be reported on many successive calls while the boss stays in contact, so
            // the flag stops the banner from being rescheduled; clearing havePlayBossComingAnim
            // lets the next approach animate again.
            if (!period1Flag)
            {
                period1Flag = true;
                havePlayBossComingAnim = false;
                Invoke("delayShow", 0.5f);
            }
        }
        else {
            MiTxt.alpha = 1;
            DistanceTxt.SetText(_distance);

            BeInBattle.alpha = 0;
            BeInBattleObj.SetActive(false);
        }
    }

    void delayShow() {
        PeriodShow(1);
    }

    /// <summary>
    /// The clip name uses the one-based index, so Index 0 plays "BossAnim_5.1". Every name sprite
    /// is cleared before the current one is set, so at most one shows; false hides the name and tip
    /// and starts no clip.
    /// </summary>
    void showShowingTip(bool _active) {
        if (_active) {
            string bn = (BossLogicManager.m_pIns.Index + 1).ToString();
            string anim = "BossAnim_5." + bn;
            BossComingAnim.Play(anim);
            SoundController.m_pIns.PlaySoundByName("Sprint", false);
        }
        for (int i = 0; i < BossNameLst.Count; i++) {
            BossNameLst[i].alpha = 0;
        }
        BossNameLst[BossLogicManager.m_pIns.Index].alpha = _active ? 1 : 0;
        BossShowTip.alpha = _active ? 1 : 0;
    }

    /// <summary>
    /// Waits delayTime, then re-arms showingTimer for animTime seconds; reusing the instance keeps
    /// the reference that showingCount polls.
    /// </summary>
    IEnumerator delayShowingAnim() {
        yield return new WaitForSeconds(delayTime);
        
        if (showingTimer == null) {
            showingTimer = new Counter(animTime);
        } else {
            showingTimer.Reset(animTime);
        }
        showingTimer.StartCount();
    }

    /// <summary>
    /// Fades name and tip linearly: with Condition 2 and CounterObj 0.5 the alpha is 1 - 0.25 =
    /// 0.75. Once CounterObj passes Condition both go to zero and StopCount clears the counter, so
    /// the fade stays idle until re-armed.
    /// </summary>
    void showingCount() {
        if (showingTimer != null) {
            if (!showingTimer.CountEnd) {
                return;
            }
            showingTimer.Update(Time.deltaTime);
            if (showingTimer.CounterObj > showingTimer.Condition) {
                BossNameLst[BossLogicManager.m_pIns.Index].alpha = 0;
                BossShowTip.alpha = 0;
                showingTimer.StopCount();
            } else {
                BossNameLst[BossLogicManager.m_pIns.Index].alpha = 1 - showingTimer.CounterObj / showingTimer.Condition;
                BossShowTip.alpha = 1 - showingTimer.CounterObj / showingTimer.Condition;
            }
        }
    }

    /// <summary>
    /// Only true does anything: one second later the attack tip is shown and played, and one second
    /// after that showAttackAnim hides it.
    /// </summary>
    void showAttackTip(bool _active) {
        if (_active) {
            InvokeManager.Instance.Invoke(1f,shwoAttackAnim);
        }
    }

    void showAttackAnim() {
        AttackTipAnim.gameObject.SetActive(false);
    }

    void shwoAttackAnim() {
        AttackTipAnim.gameObject.SetActive(true);
        AttackTipAnim.Play();
        InvokeManager.Instance.Invoke(1f, showAttackAnim);
    }

    /// <summary>
    /// Advances attackTimer and stops it once it passes its condition; no sprite changes here.
    /// </summary>
    void attackCount() {
        if (attackTimer != null) {
            if (!attackTimer.CountEnd) {
                return;
            }
            attackTimer.Update(Time.deltaTime);
            if (attackTimer.CounterObj > attackTimer.Condition) {
                attackTimer.StopCount();
            } else {
            }
        }
    }

    /// <summary>
    /// Enables the run-away tip and plays it through a coroutine started by name; only init
    /// disables the object again.
    /// </summary>
    void showRunAwayTip(bool _active) {
        if (_active) {
            RunAwayTipAnimObj.SetActive(true);
            StartCoroutine("PlayRunAwayTipAnim");
        }
    }

    IEnumerator PlayRunAwayTipAnim() {
        RunAwayTipAnim.Play();
        yield return null;
    }

    IEnumerator delayRunAwayAnim() {
        yield return new WaitForSeconds(delayTime);
        if (runAwayTimer == null) {
            runAwayTimer = new Counter(animTime);
        } else {
            runAwayTimer.Reset(animTime);
        }
        runAwayTimer.StartCount();
    }

    /// <summary>
    /// Advances runAwayTimer and stops it once it passes its condition; no sprite changes here.
    /// </summary>
    void runAwayCount() {
        if (runAwayTimer != null) {
            if (!runAwayTimer.CountEnd) {
                return;
            }
            runAwayTimer.Update(Time.deltaTime);
            if (runAwayTimer.CounterObj > runAwayTimer.Condition) {
                runAwayTimer.StopCount();
            } else {
            }
        }
    }

    /// <summary>
    /// Period 1 shows the name banner, 2 the attack tip, 3 the run-away tip; other values do
    /// nothing. The tip methods ignore false, so changing period does not hide a tip already
    /// showing.
    /// </summary>
    public void PeriodShow(int _period) {
        if (_period == 1) {
            showShowingTip(true);
            showAttackTip(false);
            showRunAwayTip(false);
        } else if (_period == 2) {
            showShowingTip(false);
            showAttackTip(true);
            showRunAwayTip(false);
        } else if (_period == 3) {
            showShowingTip(false);
            showAttackTip(false);
            showRunAwayTip(true);
        }
    }

    /// <summary>
    /// Hides the HP bar, names, icons, banner tip, WitchBossAnim's children and the run-away tip,
    /// clears the damage text and marks BossLogicManager as out of boss time. It also caches the
    /// tweens on HPTipTxt that playHPTween uses, so it must run before any ShowHPTip. BossIcon is
    /// indexed by BossNameLst's count and needs at least that many entries.
    /// </summary>
    void init() {
        HideHP();
        hpPosTween = HPTipTxt.GetComponent<TweenPosition>();
        hpAlphaTween = HPTipTxt.GetComponent<TweenAlpha>();

        BossLogicManager.m_pIns.isBossTime = false;

		for (int i=0; i<BossNameLst.Count; i++) {
			BossNameLst[i].alpha = 0f;
			BossIcon[i].SetActive(false);
		}
		BossShowTip.alpha = 0f;
		
		for (int i=0; i<WitchBossAnim.transform.childCount; i++) {
			WitchBossAnim.transform.GetChild(i).gameObject.SetActive(false);
		}
        RunAwayTipAnimObj.SetActive(false);

        HPTipTxt.SetText(String.Empty);
    }

    #region BossIcon

    public Animation[] BossIconAnim;
    public GameObject[] BossIcon;
    public Transform LeftFlagTrans;
    public Transform RightFlagTrans;
    public GameObject HPFlagPrefab;

    private Vector3 nowPos;
    private float timeCounter;

    /// <summary>
    /// While the player is airborne the timers are not advanced, which pauses the fades instead of
    /// resetting them.
    /// </summary>
    void Update() {
        if (FlyControl.m_pIns.BeInAir) {
            return;
        }
        runAwayCount();
        attackCount();
        showingCount();
    }
    
    /// <summary>
    /// The starting distance passed to OnDistanceChange may fall inside the countdown band and
    /// start the approach animation; the last three lines undo that so beeps and the animation
    /// start fresh on the first real distance update.
    /// </summary>
    public void SwitchBossIcon(int _index, int _hpSegmentCount) {
        reset();
        OnDistanceChange(BossLogicManager.m_pIns.CurBossLogic.Distancer.Condition);

        PlayRandomBossSound();
        
        WitchBossAnim.Play();
        BossIcon[_index].SetActive(true);
        BossIconAnim[_index].Play();
        Invoke("delayStart", 0.5f);

        setHPSegment(_hpSegmentCount);

        lastFrameCount = 0;
        havePlayBossComingAnim = false;
        StopBossIsClosedAnim();
    }

    /// <summary>
    /// Runs init, then makes the distance text transparent and MiTxt inactive; the list overload of
    /// SwitchBossIcon turns both back on.
    /// </summary>
    public void HideAllBossIcon()
    {
        init();
        DistanceTxt.color = new Color(DistanceTxt.color.r,DistanceTxt.color.g,DistanceTxt.color.b,0);
        MiTxt.gameObject.SetActive(false);
        BeInBattle.alpha = 0f;
        BeInBattleObj.SetActive(false);
    }

    /// <summary>
    /// Same sequence as the int overload, but first restores the distance text's alpha and MiTxt,
    /// and places the HP dividers at given proportions.
    /// </summary>
    public void SwitchBossIcon(int _index, IList<float> _lst)
    {
        reset();
        DistanceTxt.color = new Color(DistanceTxt.color.r, DistanceTxt.color.g, DistanceTxt.color.b, 1);
        MiTxt.gameObject.SetActive(true);
        OnDistanceChange(BossLogicManager.m_pIns.CurBossLogic.Distancer.Condition);

        PlayRandomBossSound();

        WitchBossAnim.Play();
        BossIcon[_index].SetActive(true);
        BossIconAnim[_index].Play();
        Invoke("delayStart", 0.5f);

        setHPSegment(_lst);

        lastFrameCount = 0;
        havePlayBossComingAnim = false;
        StopBossIsClosedAnim();
    }

    void delayStart() {
        BossLogicManager.m_pIns.CountStart();
    }

    /// <summary>
    /// Divider pool reused across bosses; entries are hidden between uses, never destroyed.
    /// </summary>
    private IList<Transform> hpSegmengtLst = new List<Transform>();
    /// <summary>
    /// Places segment-1 evenly spaced dividers between the flags: with flags at x 0 and 300 and 3
    /// segments, flagDis is 100 and dividers land at 100 and 200. Fewer than two segments logs an
    /// error and returns before any flag is touched. Pooled flags are reused first; extra ones come
    /// from the prefab under the left flag's parent with its rotation and scale.
    /// </summary>
    void setHPSegment(int _segment) {
        if (_segment < 2) {
            MyDebug.LogError("HP Segment Count Error!!");
            return;
        }
        for (int i = 0; i < hpSegmengtLst.Count; i++) {
            hpSegmengtLst[i].gameObject.SetActive(false);
        }
        float dis = RightFlagTrans.localPosition.x - LeftFlagTrans.localPosition.x;
        float flagDis = dis / _segment;
        for (int i = 0; i < _segment - 1; i++) {
            if (hpSegmengtLst.Count > i) {
                Transform trans = hpSegmengtLst[i];
                trans.localPosition = LeftFlagTrans.localPosition + new Vector3(flagDis * (i + 1), 0, 0);
                trans.gameObject.SetActive(true);
            } else {
                GameObject flagObj = Instantiate(HPFlagPrefab);
                hpSegmengtLst.Add(flagObj.transform);
                flagObj.transform.parent = LeftFlagTrans.parent;
                flagObj.transform.localRotation = LeftFlagTrans.localRotation;
                flagObj.transform.localScale = LeftFlagTrans.localScale;
                flagObj.transform.localPosition = LeftFlagTrans.localPosition + new Vector3(flagDis * (i + 1), 0, 0);
            }
        }
    }

    /// <summary>
    /// Each entry is one segment's share of the bar, summed into divider positions: [0.5, 0.3, 0.2]
    /// over a width of 300 puts dividers at 150 and 240. The last entry places no divider, and a
    /// list of zero or one entries leaves every flag hidden.
    /// </summary>
    void setHPSegment(IList<float> _lst)
    {
        for (int i = 0; i < hpSegmengtLst.Count; i++)
        {
            hpSegmengtLst[i].gameObject.SetActive(false);
        }
        float dis = RightFlagTrans.localPosition.x - LeftFlagTrans.localPosition.x;
        float leftDis = 0;
        for (int i = 0; i < _lst.Count - 1; i++)
        {
            leftDis += _lst[i] * dis;
            Vector3 tmpVec = LeftFlagTrans.localPosition + new Vector3(leftDis, 0, 0);
            if (hpSegmengtLst.Count > i)
            {
                Transform trans = hpSegmengtLst[i];
                trans.localPosition = tmpVec;
                trans.gameObject.SetActive(true);
            }
            else
            {
                GameObject flagObj = Instantiate(HPFlagPrefab);
                hpSegmengtLst.Add(flagObj.transform);
                flagObj.transform.parent = LeftFlagTrans.parent;
                flagObj.transform.localRotation = LeftFlagTrans.localRotation;
                flagObj.transform.localScale = LeftFlagTrans.localScale;
                flagObj.transform.localPosition = tmpVec;
            }
        }
    }
    #endregion
    public UILabel HPTipTxt;
    TweenAlpha hpAlphaTween;
    TweenPosition hpPosTween;
    void hpTipUpdate() {
    }

    static readonly float timeDisappear = 0.5f;

    public void ShowHPTip(Transform _trans, string _txt) {
        ShowHPTip(_trans.position, _txt);
    }

    /// <summary>
    /// Projects like SetHPPos but keeps the UI camera's z, prefixes the text with a minus sign and
    /// replays both tweens from this point.
    /// </summary>
    public void ShowHPTip(Vector3 pos, string _txt) {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
        screenPos.z = 0;
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

        HPTipTxt.transform.position = worldPos;
        nowPos = worldPos;
        
        HPTipTxt.SetText("-" + _txt);
        timeCounter = 0f;

        playHPTween(worldPos);
    }

    /// <summary>
    /// The start is shifted 100 left and 300 up and the text rises another 100; ResetToBeginning
    /// before PlayForward restarts a tween still running from an earlier hit.
    /// </summary>
    void playHPTween(Vector3 origin) {
        origin += new Vector3(-100, 300, 0);

        hpAlphaTween.ResetToBeginning();
        hpAlphaTween.PlayForward();

        hpPosTween.from = new Vector3(origin.x, origin.y, 0);
        hpPosTween.to = new Vector3(origin.x, origin.y + 100, 0);
        hpPosTween.ResetToBeginning();
        hpPosTween.PlayForward();
    }

    public Animation BossIsClosedAnim;

    public void PlayBossIsClosedAnim()
    {
        BossIsClosedAnim.Play();
        DistanceTxt.color = Color.red;
    }

    /// <summary>
    /// Color.white has full alpha, so this also makes the distance text visible again after
    /// HideAllBossIcon zeroed its alpha.
    /// </summary>
    public void StopBossIsClosedAnim()
    {
        BossIsClosedAnim.Stop();
        DistanceTxt.color = Color.white;
    }
}
