/*
 * Runs a reel slot machine screen that loops spin, stop and result display until chances run out,
 * a Revive is won, or the player takes all results at once. When the component is enabled it shows
 * random reels, and two seconds later the first spin starts. BeginSpin charges one chance and sets
 * every SlotItem spinning. Invoke_End_Lottery_Anim picks the result and tells each reel where to
 * stop, and the reel flagged with m_bNotifyEnd calls EndSpin once it settles. EndSpin pays the
 * reward and schedules the next BeginSpin via Invoke. The isSlotAll flag halts that loop,
 * resultCountMap tallies wins for the summary dialog, and LotteryViewData holds the reel geometry
 * that SlotItem's scroll math uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class LotteryView : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake; SlotItem reaches EndSpin through this reference.
    /// </summary>
    public static LotteryView m_pIns = null;

    private AudioSource slotAS = null;

    /// <summary>
    /// Machine phase: SLOT_BEGINNING after Reset, SLOT_SPIN while reels run fast, SLOT_SLOW while
    /// they decelerate, SLOT_DISPLAY after EndSpin; Invoke_End_Lottery_Anim only picks a result in
    /// SLOT_SPIN.
    /// </summary>
    public MACHINE_STATE m_State;
    public SlotItem[] m_SlotArray;
    /// <summary>
    /// Result of the current round; None means nothing was won.
    /// </summary>
    public LotteryItemType m_SpinResult;

    public UILabel LotteryResultDesc = null;
    public UILabel LotteryCountLeft = null;

    public Animation RockerAnim;
    public Animation HandAnim;

    /// <summary>
    /// Countdown until the result label next toggles visibility.
    /// </summary>
    private float m_fFlashTimer = 0;

    /// <summary>
    /// True from OnEnable until the delayed start fires; while it is set, BeginSpin only shows the
    /// hand hint and charges no chance.
    /// </summary>
    private bool enterStatus = false;

    /// <summary>
    /// Once the first lever pull sets this, each later spin ends itself 2.3 seconds after starting.
    /// </summary>
    public bool AutoFlag = false;

    /// <summary>
    /// Hand hint stays available until the first lever pull clears this.
    /// </summary>
    private bool showHand = false;

    public UISprite AwardMask = null;

    public GameObject LottoryEffectRoot = null;

    /// <summary>
    /// When true, BeginSpin, EndSpin, gameOver and lotteryEnd return at once, so pending Invoke
    /// calls cannot restart the loop after the summary is shown.
    /// </summary>
    private bool isSlotAll = false;

    /// <summary>
    /// Number of times each item was won this session, excluding None and Again; cleared on enable
    /// and passed to LotteryItemAll by Invoke_SlotAll.
    /// </summary>
    private IDictionary<LotteryItemType, int> resultCountMap = new Dictionary<LotteryItemType, int>();

    [SerializeField]
    private GameObject confirmBtn = null;

    [SerializeField]
    private GameObject ExistRewardDialog = null;
    [SerializeField]
    private GameObject NoRewardDialog = null;
    [SerializeField]
    private Transform[] rewardPosArr = null;
    [SerializeField]
    private List<RewardInfo> rewardLst = null;

    [SerializeField]
    private TweenPosition rewardListTween = null;

    [SerializeField]
    private GameObject arrowUp = null;
    [SerializeField]
    private GameObject arrowDown = null;

    /// <summary>
    /// Whether the reward list is currently slid out.
    /// </summary>
    private bool isShow = false;

    private void Awake() 
	{
	    m_pIns = this;

        slotAS = gameObject.GetComponent<AudioSource>();
	}

    /// <summary>
    /// Every text change restarts the flash cycle and shows the label, so a new message stays
    /// visible for at least half a second.
    /// </summary>
    void setResultTxt(string _str)
    {
        LotteryResultDesc.SetText(_str);
        m_fFlashTimer = 0.5f;
        LotteryResultDesc.gameObject.SetActive(true);
    }

    private void Update()
    {
        // An empty label stops the flashing entirely.
        if (LotteryResultDesc.text.Equals(string.Empty))
        {
            return;
        }

        m_fFlashTimer -= Time.deltaTime;
        if (m_fFlashTimer <= 0)
        {
            // Toggling every 0.5 seconds makes the message blink with a one-second period.
            LotteryResultDesc.gameObject.SetActive(! LotteryResultDesc.gameObject.activeSelf);
            m_fFlashTimer = 0.5f;
        }
    }

    public void Init()
    {
        UILogic.m_pIns.HideItemProgress();
        AutoFlag = false;

        showHand = true;
        setResultTxt("幸运转不停，惊喜送给你！");

        LotteryCountLeft.SetText("X" + LotteryManager.m_pIns.LRunningData.LotteryCount);

        // The delayed call clears enterStatus and starts the first spin; until then BeginSpin
        // charges nothing.
        Invoke("Invoke_Start_Lottery_Anim", 2.0f);

        MusicController.m_pIns.PlayMusicByIndex((int)GAME_MUSIC.SNOWLANDMUSIC);
    }

    private void OnEnable()
    {
        UILogic.m_pIns.SwitchLeaf(true, false);
        Init();

        // Subscribed here and removed in OnDisable, so the count label only follows changes while
        // the screen is active.
        LotteryManager.m_pIns.LRunningData.OnLotteryCountChangeEvent += showLotteryCount;

        resetLotteryDialog();
        resetSlotAll();

        enterStatus = true;
        // Unity's int Random.Range excludes its upper bound, so reel one gets a value in [1,
        // length/2) and reel two one in [length/2, length), and the two never match; with length
        // 8, reel one shows 1 to 3 and reel two 4 to 7.
        int length = System.Enum.GetNames(typeof(LotteryItemType)).Length;
        int[] result = new int[3] { Random.Range(1, length / 2), Random.Range(length / 2, length), Random.Range(1, length) };
        m_SlotArray[0].SetItemPos((LotteryItemType)result[0]);
        m_SlotArray[1].SetItemPos((LotteryItemType)result[1]);
        m_SlotArray[2].SetItemPos((LotteryItemType)result[2]);

        // Clears the result and returns to SLOT_BEGINNING after the reels are placed.
        Reset();
    }

    private void OnDisable()
    {
        LotteryManager.m_pIns.LRunningData.OnLotteryCountChangeEvent -= showLotteryCount;

        UILogic.m_pIns.SetBackGround(false);

        HandAnim.gameObject.SetActive(false);
    }

    private void showLotteryCount(int _count)
    {
        LotteryCountLeft.SetText("X" + _count);
    }

    void BeginSpin()
    {
        // After the summary has been shown, no further spin starts.
        if (isSlotAll)
        {
            return;
        }

        // While enterStatus is set, only this hint appears and the method returns below.
        if (showHand)
        {
            HandAnim.gameObject.SetActive(true);
            HandAnim.Play();
        }

        if (enterStatus)
        {
            return;
        }

        // Consumes one chance; when none is left, the round goes to gameOver instead of spinning.
        if (!LotteryManager.m_pIns.LRunningData.Use(1))
        {
            gameOver();
            return;
        }

        setResultTxt("正在抽奖，祝你好运！");
        // Restarts the looping spin sound at the current sound volume; Invoke_End_Lottery_Anim
        // stops it when the lever is pulled.
        slotAS.Stop();
        slotAS.clip = SoundController.m_pIns.GetSoundClipByName("Rotation");
        slotAS.loop = true;
        slotAS.volume = AudioManager.m_pIns.m_SoundVolume;
        slotAS.Play();

        for (int i = 0; i < m_SlotArray.Length; ++i)
        {
            m_SlotArray[i].SpinFast();
        }
        m_State = MACHINE_STATE.SLOT_SPIN;

        // In auto mode the lever pull is scheduled, so the loop runs without input.
        if (AutoFlag)
        {
            Invoke("Invoke_End_Lottery_Anim", 2.3f);
        }
    }

    void gameOver()
    {
        if (isSlotAll)
        {
            return;
        }
        // Shows the end message, then lotteryEnd leaves the screen two seconds later.
        setResultTxt("乐跑结束");
        SoundController.m_pIns.PlaySoundByName("Over", false);
        Invoke("lotteryEnd", 2.0f);
    }

    void lotteryEnd()
    {
        if (isSlotAll)
        {
            return;
        }
        MainPanelLogic.m_pIns.Return();
        UILogic.m_pIns.ExPanel();
    }

    /// <summary>
    /// Called by the notifying reel once it has settled on its face.
    /// </summary>
    public void EndSpin()
    {
        if (isSlotAll)
        {
            return;
        }

        // On no win with chances left, a retry runs after 1.5 seconds. With none left, BeginSpin
        // still runs after 2 seconds, and its failed Use(1) leads to gameOver and then lotteryEnd.
        if (m_SpinResult == LotteryItemType.None)
        {
            if (LotteryManager.m_pIns.LRunningData.LotteryCount > 0)
            {
                setResultTxt("好可惜，再玩一次吧！");
                SoundController.m_pIns.PlaySoundByName("Sui", false);
                Invoke("BeginSpin", 1.5f);
            }
            else
            {
                setResultTxt("非常遗憾，欢迎您下次再来");
                Invoke("BeginSpin", 2.0f);
            }
        }
        else if (m_SpinResult == LotteryItemType.Revive)
        {
            // A Revive schedules no further spin, so the loop stops here.
            slotReward(m_SpinResult);
        }
        else
        {
            slotReward(m_SpinResult);
            // Other wins pay out and spin again after 2.8 seconds, which leaves time for the
            // effect and the reward text.
            Invoke("BeginSpin", 2.8f);
        }

        m_State = MACHINE_STATE.SLOT_DISPLAY;
    }

    /// <summary>
    /// Draws one item from LotteryManager; in rank mode a drawn Revive becomes None. None and Again
    /// return untallied, while any other item adds one to resultCountMap, so winning the same item
    /// twice stores 2.
    /// </summary>
    private LotteryItemType SlotRandomResult()
    {
        LotteryItemType lotteryItem = LotteryManager.m_pIns.Lottery1Item();
        if (Singleton<GameModeControl>.Instance.IsInRankMode() && lotteryItem == LotteryItemType.Revive)
        {
            lotteryItem = LotteryItemType.None;
        }
        if (lotteryItem == LotteryItemType.None || lotteryItem == LotteryItemType.Again)
        {
            return lotteryItem;
        }

        if (resultCountMap.ContainsKey(lotteryItem))
        {
            resultCountMap[lotteryItem]++;
        }
        else
        {
            resultCountMap.Add(lotteryItem, 1);
        }
        return lotteryItem;
    }

    /// <summary>
    /// Scheduled by Init two seconds after the screen opens.
    /// </summary>
    public void Invoke_Start_Lottery_Anim()
    {
        enterStatus = false;
        BeginSpin();
    }

    /// <summary>
    /// Lever pull, also scheduled after each auto spin. It switches to auto mode and hides the hand
    /// hint for good. Only in SLOT_SPIN does it choose the result and start every reel
    /// decelerating; a pull at another time with no chances left only plays a refusal sound.
    /// </summary>
    public void Invoke_End_Lottery_Anim()
    {
        enterStatus = false;
        AutoFlag = true;
        if (showHand)
        {
            HandAnim.gameObject.SetActive(false);
            showHand = false;
        }
        if (m_State == MACHINE_STATE.SLOT_SPIN)
        {
            SoundController.m_pIns.PlaySoundByName("PullRocker", false);
            RockerAnim.Play();
            slotAS.Stop();
            m_SpinResult = SlotRandomResult();
            // On a loss the reels stop at random faces. Reels 0 and 1 come from disjoint ranges,
            // so they never line up, and any reel past index 2 reuses the third value.
            if (m_SpinResult == LotteryItemType.None)
            {
                int length = System.Enum.GetNames(typeof(LotteryItemType)).Length;
                int[] result = new int[3] { Random.Range(1, length / 2), Random.Range(length / 2, length), Random.Range(1, length) };
                for (int i = 0; i < m_SlotArray.Length; i++)
                {
                    if (i > 2)
                    {
                        m_SlotArray[i].StopAtItem((LotteryItemType)result[2]);
                    }
                    else
                    {
                        m_SlotArray[i].StopAtItem((LotteryItemType)result[i]);
                    }
                }
            }
            else
            {
                // On a win every reel stops on the same item.
                for (int i = 0; i < m_SlotArray.Length; ++i)
                {
                    m_SlotArray[i].StopAtItem(m_SpinResult);
                }
            }
            // SLOT_SLOW keeps a second pull from picking another result for this spin.
            m_State = MACHINE_STATE.SLOT_SLOW;
        }
        else if (LotteryManager.m_pIns.LRunningData.LotteryCount <= 0)
        {
            SoundController.m_pIns.PlaySoundByName("NO", false);
        }
    }

    /// <summary>
    /// Flashes the award mask for half a second and spawns a one-second effect under
    /// LottoryEffectRoot. It then grants the reward through AcceptSlotReward and shows the item's
    /// description for the current LotteryLevel.
    /// </summary>
    void slotReward(LotteryItemType _lotteryItemType)
    {
        SoundController.m_pIns.PlaySoundByName("Pumping", false);
        AwardMask.color = new Color(AwardMask.color.r, AwardMask.color.g, AwardMask.color.b, 255);
        Invoke("resetAwardMask", 0.5f);

        GameObject LotteryEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LOTTORY);
        LotteryEffect.transform.parent = LottoryEffectRoot.transform;
        LotteryEffect.transform.localPosition = Vector3.zero;
        Destroy(LotteryEffect, 1);

        LotteryManager.m_pIns.AcceptSlotReward(_lotteryItemType);
        LotteryItem _item = LotteryManager.m_pIns.GetLotteryItem(_lotteryItemType);
        setResultTxt(_item.GetDetailDesc((int)LotteryManager.m_pIns.LRunningData.LotteryLevel));
    }

    void resetAwardMask()
    {
        // Hides the mask again by restoring alpha to 0.
        AwardMask.color = new Color(AwardMask.color.r, AwardMask.color.g, AwardMask.color.b, 0);
    }

    public void Reset()
    {
        m_SpinResult = LotteryItemType.None;
        m_State = MACHINE_STATE.SLOT_BEGINNING;
    }

    private void resetSlotAll()
    {
        // Starts a new session tally with the loop allowed to run.
        isSlotAll = false;
        resultCountMap.Clear();
    }

    /// <summary>
    /// Ends the session at once and shows a summary of everything won, unless the current result is
    /// a Revive. isSlotAll is set first, so the in-flight round's EndSpin returns without paying
    /// out. A spin still running is stopped here so that its result is tallied before
    /// LotteryItemAll receives the map.
    /// </summary>
    public void Invoke_SlotAll()
    {
        if (m_SpinResult == LotteryItemType.Revive)
        {
            return;
        }
        isSlotAll = true;
        if (m_State == MACHINE_STATE.SLOT_SPIN)
        {
            Invoke_End_Lottery_Anim();
        }

        LotteryManager.m_pIns.LotteryItemAll(resultCountMap);
        SoundController.m_pIns.PlaySoundByName("Pumping", false);

        GameObject LotteryEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LOTTORY);
        LotteryEffect.transform.parent = LottoryEffectRoot.transform;
        LotteryEffect.transform.localPosition = Vector3.zero;
        Destroy(LotteryEffect, 1);


        // An empty tally shows the no-reward dialog instead of the list.
        if (resultCountMap.Count == 0)
        {
            ExistRewardDialog.SetActive(false);
            NoRewardDialog.SetActive(true);
        }
        else
        {
            ExistRewardDialog.SetActive(true);
            NoRewardDialog.SetActive(false);

            int count = 0;

            // Every entry is hidden first, so only won items appear.
            for (int i = 0; i < rewardLst.Count; i++)
            {
                if (rewardLst[i] != null)
                {
                    rewardLst[i].gameObject.SetActive(false);
                }
            }
            foreach (KeyValuePair<LotteryItemType, int> pair in resultCountMap)
            {

                LotteryItem _item = LotteryManager.m_pIns.GetLotteryItem(pair.Key);
                // Entries are indexed by item value minus one, while the screen positions in
                // rewardPosArr fill in the dictionary's enumeration order.
                int index = ((int)pair.Key) - 1;
                rewardLst[index].gameObject.SetActive(true);

                if (pair.Key != LotteryItemType.ScoreAdd && pair.Key != LotteryItemType.CoinAdd && pair.Key != LotteryItemType.Revive)
                {
                    // Ordinary items show the level value times the win count, truncated to int; a
                    // value of 5 won 3 times displays 15.
                    int _count = (int)_item.LevelEVMap.GetValueByKey((int)LotteryManager.m_pIns.LRunningData.LotteryLevel, 1);
                    rewardLst[index].CountDescTxt.SetText((_count * pair.Value).ToString());
                    rewardLst[index].NameTxt.SetText(_item.Name);
                    rewardLst[index].gameObject.transform.position = rewardPosArr[count].position;
                }
                else
                {
                    // ScoreAdd and CoinAdd show the level value as a percentage for the next
                    // round; Revive shows only its label and an empty count.
                    rewardLst[index].NameTxt.SetText("下局+");
                    if (pair.Key == LotteryItemType.ScoreAdd)
                    {
                        rewardLst[index].CountDescTxt.SetText(_item.LevelEVMap.GetValueByKey((int)LotteryManager.m_pIns.LRunningData.LotteryLevel, 1) + "%");
                    }
                    else if (pair.Key == LotteryItemType.CoinAdd)
                    {
                        rewardLst[index].CountDescTxt.SetText(_item.LevelEVMap.GetValueByKey((int)LotteryManager.m_pIns.LRunningData.LotteryLevel, 1) + "%");
                    }
                    else
                    {
                        rewardLst[index].NameTxt.SetText("立即复活");
                        rewardLst[index].CountDescTxt.SetText(string.Empty);
                    }
                    rewardLst[index].gameObject.transform.position = rewardPosArr[count].position;
                }

                count += 1;
            }
            // A tallied Revive is granted right away, and the confirm button is hidden.
            if (resultCountMap.ContainsKey(LotteryItemType.Revive))
            {
                confirmBtn.SetActive(false);
                LotteryManager.m_pIns.AcceptSlotReward(LotteryItemType.Revive);
            }
            else
            {
                confirmBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// isSlotAll is lowered only long enough for lotteryEnd to leave the screen, then raised again
    /// so any pending BeginSpin or gameOver still returns early.
    /// </summary>
    public void Invoke_CloseLotteryAllPanel()
    {
        ExistRewardDialog.SetActive(false);
        NoRewardDialog.SetActive(false);
        isSlotAll = false;
        lotteryEnd();
        isSlotAll = true;
    }

    private void resetLotteryDialog()
    {
        ExistRewardDialog.SetActive(false);
        NoRewardDialog.SetActive(false);
    }

    /// <summary>
    /// Toggles the reward list slide, and either way the hand hint is hidden. With _reset true it
    /// only closes an open list and never opens one.
    /// </summary>
    public void ShowOrHideRewardList(bool _reset = false)
    {
        if (_reset && !isShow)
        {
            return;
        }
        if (isShow)
        {
            rewardListTween.PlayReverse();
            arrowUp.SetActive(true);
            arrowDown.SetActive(false);
            isShow = false;
            HandAnim.gameObject.SetActive(false);
        }
        else
        {
            rewardListTween.PlayForward();
            arrowUp.SetActive(false);
            arrowDown.SetActive(true);
            isShow = true;
            HandAnim.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// One summary row whose count and name labels Invoke_SlotAll fills.
/// </summary>
public class RewardInfo : MonoBehaviour
{
    public UILabel CountDescTxt;
    public UILabel NameTxt;
}

/// <summary>
/// Reel scroll geometry in local units. Each face is HEIGHT_ONE tall, and TURN_HEIGHT equals
/// MIN_HEIGHT plus HEIGHT_COLUME (276.4 + 1378 = 1654.4), the height a reel lands on when it wraps.
/// </summary>
public class LotteryViewData
{
    public static float HEIGHT_ONE = 106.0f;
    public static float HEIGHT_COLUME = 1378.0f;
    public static float MAX_HEIGHT = 1548.400f;
    public static float MIN_HEIGHT = 276.400f;
    public static float TURN_HEIGHT = 1654.400f;
    /// <summary>
    /// Negative, so a fast spin moves the reels downward at 1500 units per second.
    /// </summary>
    public static float MAX_SPEED = -1500.0f;
    public static float MIN_SPEED = 100.0f;
    public static float OFFSET = -42.0f;
    /// <summary>
    /// Indexed by item value minus one; a face's rest height is rate * HEIGHT_ONE + OFFSET, so the
    /// first entry gives 6 * 106 - 42 = 594.
    /// </summary>
    public static float[] ITEM_POS_RATE = new float[] { 6.0f, 7.0f, 8.0f, 9.0f, 10.0f, 11.0f, 12.0f, 13.0f, 14.0f, 15.0f, 3.0f, 4.0f, 5.0f };
}

/// <summary>
/// One reel scrolling its strip vertically: FAST runs at constant speed, while SLOW covers a
/// planned distance in m_fSlowTime and then snaps onto the target face.
/// </summary>
public class SlotItem : MonoBehaviour
{
    public SLOT_STATE m_State = SLOT_STATE.STAY;

    /// <summary>
    /// Set on one reel only, so EndSpin is reported once per stop.
    /// </summary>
    public bool m_bNotifyEnd = false;
    private float m_fSlowSpeed = 0.0f;
    private float m_fSlowTarget = 0.0f;
    public float m_fSlowTime = 0.5f;

    private float m_fTimer = 0.0f;

    void LateUpdate()
    {
        if (m_State == SLOT_STATE.STAY)
            return;

        // Wraps the strip: at or below MIN_HEIGHT it jumps up a full column to about TURN_HEIGHT,
        // so the loop looks endless.
        if (transform.localPosition.y <= LotteryViewData.MIN_HEIGHT)
            MoveY(LotteryViewData.HEIGHT_COLUME);

        if (m_State == SLOT_STATE.FAST)
        {
            float deltaY = LotteryViewData.MAX_SPEED * Time.deltaTime;
            MoveY(deltaY);
        }
        else if (m_State == SLOT_STATE.SLOW)
        {
            // The last frame moves by only the time left, so the total travel matches the planned
            // distance; the snap below removes any remaining rounding.
            float timeDelta = Time.deltaTime;
            if (m_fTimer < Time.deltaTime)
                timeDelta = m_fTimer;
            MoveY(m_fSlowSpeed * timeDelta);

            m_fTimer -= Time.deltaTime;

            if (m_fTimer < 0.0f)
            {
                // The timer is rearmed, the reel snaps exactly onto the face and stays there, and
                // the notifying reel ends the round.
                m_fTimer = m_fSlowTime;

                SetY(m_fSlowTarget);
                m_State = SLOT_STATE.STAY;

                if (m_bNotifyEnd)
                    LotteryView.m_pIns.EndSpin();
            }
        }
    }

    void MoveY(float yDelta)
    {
        Vector3 delta = transform.localPosition;
        delta.y += yDelta;
        transform.localPosition = delta;
    }

    void SetY(float yValue)
    {
        Vector3 delta = transform.localPosition;
        delta.y = yValue;
        transform.localPosition = delta;
    }

    public void SpinFast()
    {
        m_State = SLOT_STATE.FAST;
    }

    public void SetState(SLOT_STATE state)
    {
        m_State = state;
    }

    /// <summary>
    /// Plans the travel from the current height down to MIN_HEIGHT, through the wrap to
    /// TURN_HEIGHT, then down to the target, and spreads it over m_fSlowTime. At y = 1000 with
    /// target 594 the total is (276.4 - 1000) + (594 - 1654.4) = -1784, a speed of -3568 units per
    /// second over 0.5 s.
    /// </summary>
    public void StopAtItem(LotteryItemType item)
    {
        int index = ((int)item) - 1;
        m_fSlowTarget = LotteryViewData.ITEM_POS_RATE[index] * LotteryViewData.HEIGHT_ONE + LotteryViewData.OFFSET;

        float delta = LotteryViewData.MIN_HEIGHT - transform.localPosition.y + (m_fSlowTarget - LotteryViewData.TURN_HEIGHT);
        m_fSlowSpeed = delta / m_fSlowTime;

        m_State = SLOT_STATE.SLOW;
        m_fTimer = m_fSlowTime;
    }

    /// <summary>
    /// Places a face directly with no animation; used for the random reels shown on enable.
    /// </summary>
    public void SetItemPos(LotteryItemType item)
    {
        int index = ((int)item) - 1;
        m_fSlowTarget = LotteryViewData.ITEM_POS_RATE[index] * LotteryViewData.HEIGHT_ONE + LotteryViewData.OFFSET;

        SetY(m_fSlowTarget);
        m_State = SLOT_STATE.STAY;
    }
}
