/*
 * Drives the PK ticket lottery screen. Three tabs switch between the Cu, Ag and Au wheels, and a
 * spin request checks tickets, may buy one with currency after a confirm popup, and then asks the
 * server for the result. The wheel is not stopped before minLotteryTime seconds have passed:
 * Update counts the time, and the server reply either stops the wheel at once or sets
 * lotterSlowDown so Update stops it when the time is up. bInPKLottery blocks every button through
 * CanClick until the wheel's completion callback, a failure or a refusal clears it. Ticket labels
 * are also refreshed from PKLotteryManager events subscribed in Awake.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.Collections;

public class PKLotteryPanel : BaseWin
{

    /// <summary>
    /// Static handle set in Awake, so other code reaches the live instance through it.
    /// </summary>
    public static PKLotteryPanel m_pIns = null;

    [SerializeField]
    private PKLotteryView curLotteryView;
    /// <summary>
    /// Wheel currently shown, set by showLotteryView. The spin, ticket and purchase handlers read
    /// its CurTicketType, so a tab must have been chosen first.
    /// </summary>
    private Wheel curWheel;

    public UISprite[] TitleSpr;
    public UILabel[] GoldenTxt;

    public UISprite TurntableBigSpr, TurntableSmallSpr, TurntableArrow;






    private UnityEngine.AudioSource slotAS;



    public UILabel LotteryDesc;

    public UISprite LotteryDescSpr, TicketPic;

    public UILabel LotteryPrice;


    public GameObject[] SelectedEffect;


    //能否开始工作
    private bool bInPKLottery, lotterSlowDown;
    /// <summary>
    /// minLotteryTime is the shortest spin in seconds. timer adds up frame time toward it in Update
    /// and goes back to 0 once it passes.
    /// </summary>
    private float minLotteryTime = 4f,timer;

    /// <summary>
    /// True when the minimum spin time has passed or no spin is running. A server result that
    /// arrives while this is false is held back through lotterSlowDown.
    /// </summary>
    private bool lotterEnoughTime = true;

    /// <summary>
    /// Winning slot index from the server reply, kept until lotteryOnce uses it.
    /// </summary>
    private int tIndex;

    #region PK奖券相关

    public UILabel TotalLerreryTxt;


    public UISprite LerreryIcon;

    public UILabel TotalGemsTxt;

    public UILabel RemainTxt;

    public UISprite UseIcon;
    #endregion

    /// <summary>
    /// Maps each ticket type to the sprite name for the ticket-count icon. A type missing from this
    /// map would make the lookups below throw KeyNotFoundException.
    /// </summary>
    private static readonly IDictionary<TICKET_TYPE, string> lotteryIconMap = new Dictionary<TICKET_TYPE, string>()
    {
        {TICKET_TYPE.Au,"Icon_Gold"},
        {TICKET_TYPE.Ag,"Icon_Silver"},
        {TICKET_TYPE.Cu,"Icon_Copper"} 
    };

    private void Awake()
    {
        m_pIns = this;

        slotAS = gameObject.GetComponent<AudioSource>();

        // Two handlers are attached to the all-change event. updateLotteryNumber re-reads the
        // total and remaining counts from the manager instead of using the event's count.
        PKLotteryManager.OnPKAllChangeEvent += updateLotteryAll;
        PKLotteryManager.OnPKAllChangeEvent += updateLotteryNumber;
        PKLotteryManager.OnPKAllowedChangeEvent += updateLotteryAllowed;
    }


    /// <summary>
    /// Rebuilds the wheel view only when forced or when the ticket type differs from the one on
    /// screen. For example, picking Cu again while Cu is shown keeps the existing layout.
    /// </summary>
    private void showLotteryView(Wheel _wheel, bool _forceRefresh = false)
    {
        // A forced refresh is needed after an entity award's stock changes, because the ticket
        // type is the same and the wheel would not be redrawn otherwise.
        if (_forceRefresh)
        {
            curLotteryView.Init(_wheel);
            curWheel = _wheel;
            return;
        }

        if (curWheel == null || curWheel.CurTicketType != _wheel.CurTicketType)
        {
            curLotteryView.Init(_wheel);
            curWheel = _wheel;
        }
    }

    /// <summary>
    /// 切到铜奖券的抽奖环节
    /// </summary>
    public void Invoke_SwitchCuLottery()
    {
        // Ignored while a spin is running. Otherwise it shows the Cu wheel with its sprites, texts
        // and counts, and lights only the Cu highlight.
        if (!CanClick) return;

        showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Cu]);


        TurntableBigSpr.spriteName = "UI_Turntable Copper";
        TurntableSmallSpr.spriteName = "PK_TZP01";
        TurntableArrow.spriteName = "PK_TZP02";


        //更新总数量
        updateLotteryNumber(TICKET_TYPE.Cu);


        LotteryDesc.SetText("参加中级厨艺赛获得");
        NeedDesc.SetText("奖券不足，参加中级厨艺赛获得奖券");
        LotteryDescSpr.spriteName = "Icon_Copper";
        TicketPic.spriteName = "Icon_Copper";

        SelectedEffect[0].SetActive(false);
        SelectedEffect[1].SetActive(false);
        SelectedEffect[2].SetActive(true);
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.CuLottery);
    }


    /// <summary>
    /// Same steps as the Cu tab with silver assets. In SelectedEffect, index 0 is lit for Au, index
    /// 1 for Ag and index 2 for Cu.
    /// </summary>
    public void Invoke_SwitchAgLottery()
    {
        if (!CanClick) return;
        showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Ag]);


        TurntableBigSpr.spriteName = "UI_Turntable Silver";
        TurntableSmallSpr.spriteName = "PK_YZP01";
        TurntableArrow.spriteName = "PK_YZP02";

        updateLotteryNumber(TICKET_TYPE.Ag);

        LotteryDesc.SetText("参加高级大厨赛获得");
        NeedDesc.SetText("奖券不足，参加高级大厨赛获得奖券");
        LotteryDescSpr.spriteName = "Icon_Silver";
        TicketPic.spriteName = "Icon_Silver";

        SelectedEffect[0].SetActive(false);
        SelectedEffect[1].SetActive(true);
        SelectedEffect[2].SetActive(false);

        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.AgLottery);
    }

    public void Invoke_SwitchAuLottery()
    {
        if (!CanClick) return;
        showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Au]);

        TurntableBigSpr.spriteName = "UI_Turntable Gold";
        TurntableSmallSpr.spriteName = "PK_JZP01";
        TurntableArrow.spriteName = "PK_JZP02";

        updateLotteryNumber(TICKET_TYPE.Au);

        LotteryDesc.SetText("参加顶级厨神赛获得");
        NeedDesc.SetText("奖券不足，参加顶级厨神赛获得奖券");
        LotteryDescSpr.spriteName = "Icon_Gold";
        TicketPic.spriteName = "Icon_Gold";


        SelectedEffect[0].SetActive(true);
        SelectedEffect[1].SetActive(false);
        SelectedEffect[2].SetActive(false);

        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.AuLottery);


    }


    private void updateTitle(int _index)
    {
    }


    public void Invoke_Lottery()
    {
        // Also entered from the popup OK button and from invoke_Lottery_AD. The busy flags are set
        // before the checks, and every branch that refuses the spin resets them so CanClick turns
        // true again.
        if (CanClick)
        {
            bInPKLottery = true;
            lotterEnoughTime = false;
            lotterSlowDown = false;
        }
        else
        {
            return;
        }


        //根据条件决定，是否可以开始抽奖
        int result = Singleton<PKLotteryManager>.Instance.CanPKLotteryOnce(curWheel.CurTicketType);
        // Result of CanPKLotteryOnce: a positive value spins at once, -1 goes to the purchase
        // path, and any other value is a refusal reported through LotteryFailNum.
        if (result > 0)
        {
            curLotteryView.LotteryBegin();
            playStartLotterySound();
            Singleton<ServerLogic>.Instance.PKLottery(UserAccount.Instance.UID, curWheel.CurTicketType, Singleton<PKActivityManager>.Instance.CurSeasonInfo.SeasonID, pkLotterySuccess, pkLotteryFail);
        }
        else if (result == -1)
        {
            // The first -1 only opens the purchase popup and stops. Pressing OK calls this method
            // again with haveShowPop still true, so it falls through to the purchase.
            if (!haveShowPop)
            {
                showNeedTicketPop();
                bInPKLottery = false;
                lotterEnoughTime = true;
                return;
            }

            // Cleared before buying, so the next shortage shows the popup again.
            haveShowPop = false;
            //使用糖果去抽奖券
            CurrencyTypeValuePair needTicket = curWheel.CurTicketType.GetTicketPrice();

            // Buying spends the ticket price, credits one ticket through GetAndSave and then spins
            // as in the normal path. Without enough currency only the busy flags are reset.
            if (ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, needTicket))
            {

                ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, needTicket);
                Singleton<PKLotteryManager>.Instance.GetAndSave(curWheel.CurTicketType, 1);
                curLotteryView.LotteryBegin();
                playStartLotterySound();
                Singleton<ServerLogic>.Instance.PKLottery(UserAccount.Instance.UID, curWheel.CurTicketType, Singleton<PKActivityManager>.Instance.CurSeasonInfo.SeasonID, pkLotterySuccess, pkLotteryFail);
            }
            else
            {
                bInPKLottery = false;
                lotterEnoughTime = true;
            }
        }
        else
        {
            bInPKLottery = false;
            lotterEnoughTime = true;
            curLotteryView.LotteryFailNum();
        }
    }

    void Update()
    {
        // Counts spin time only while a spin is running. On the first frame that takes timer past
        // minLotteryTime, the time is marked as enough and timer is reset. If the server result
        // has already come (lotterSlowDown), the wheel stops on that same frame.
        if (!lotterEnoughTime)
        {
            if (timer < minLotteryTime)
            {
                timer += Time.deltaTime;
                if (timer > minLotteryTime)
                {
                    lotterEnoughTime = true;
                    timer = 0;
                    if (lotterSlowDown)
                    {
                        lotteryOnce();
                        lotterSlowDown = false;
                    }
                }
            }
        }
    }

    void lotteryOnce()
    {

        // Stops the wheel on the server's slot index. The callback runs when the view finishes:
        // for an entity award it lowers the shared WheelAward's AwardCount and forces a redraw of
        // the same wheel, then it clears bInPKLottery so the buttons work again.
        WheelAward tItem = curWheel.GetAwardByIndex(tIndex);
        curLotteryView.LotteryOnce(tIndex, tItem, ()=>{
            if (tItem.IsEntity)
            {
                tItem.AwardCount--;
                //重刷一遍界面
                showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[curWheel.CurTicketType], true);
            }
            bInPKLottery = false;
        });

    }

    private void pkLotterySuccess(string _param)
    {
        // The reply is split on '|' and its second part is parsed as JSON whose "result" field is
        // the winning index. For example, "ok|{\"result\":3}" gives tIndex 3.
        JsonData jd = JsonMapper.ToObject(_param.Split('|')[1]);

        tIndex = int.Parse(jd["result"].ToString());

        Singleton<PKLotteryManager>.Instance.PKLotteryOnce(curWheel.CurTicketType);

        //如果时间到了  就直接抽 如果没到时间 就继续慢



        if(lotterEnoughTime)
        {
            lotteryOnce();
        }
        else
        {
            lotterSlowDown = true;
        }




        Singleton<CollectManager>.Instance.CollectInfo(curWheel.CurTicketType);


    }

    private void pkLotteryFail(string _param)
    {
        // A network failure ends the spin at once: the view shows the failure and the looping spin
        // sound stops.
        bInPKLottery = false;
        curLotteryView.LotteryFailNet();
        PlayLotterySound();
    }





    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // Shows the current gem total and then follows the GEM entry's change event. Each call
        // adds one more handler.
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }


    /// <summary>
    /// Refreshes every ticket label for a type from the manager. With at least one ticket the cost
    /// reads "x1" next to that ticket's icon, resized to 72x72. With none it shows the currency
    /// price and the gem icon; for example, a price value of 20 reads "x20".
    /// </summary>
    void updateLotteryNumber(TICKET_TYPE _type, int num = -1, bool _isInit = false)
    {

        int tValue = Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(_type);

        TotalLerreryTxt.SetText(tValue);
        RemainTxt.SetText(Singleton<PKLotteryManager>.Instance.GetPKLotteryRemainNumber((_type)).ToString());
        NeedCandyNumber.SetText(getPriceDesc(_type));
        NeedCandyNumberBtn.SetText(getPriceDesc(_type));
        LerreryIcon.spriteName = lotteryIconMap[_type];

        if (tValue > 0)
        {
            LotteryPrice.SetText("x1");



            switch (_type)
            {
                case TICKET_TYPE.Au:
                    {
                        UseIcon.SetSpriteDynamic(ATLAS_TYPE.AT_PK_ATLAS, "Icon_Gold", true);
                    }
                    break;
                case TICKET_TYPE.Ag:
                    {
                        UseIcon.SetSpriteDynamic(ATLAS_TYPE.AT_PK_ATLAS, "Icon_Silver", true);
                    }
                    break;
                case TICKET_TYPE.Cu:
                    {
                        UseIcon.SetSpriteDynamic(ATLAS_TYPE.AT_PK_ATLAS, "Icon_Copper", true);
                    }
                    break;
            }

            CKCommon.Snap(UseIcon, new Vector2(72, 72), 0.5f);

        }
        else
        {
            LotteryPrice.SetText("x" + _type.GetTicketPrice().CurrencyValue);
            UseIcon.SetSpriteDynamic(ATLAS_TYPE.AT_COMMON_ATLAS, "Store_Gem", true);

        }
    }


    private void invoke_Lottery_AD()
    {
        // Credits one ticket of the current type before running the normal spin, so
        // CanPKLotteryOnce counts the added ticket.
        Singleton<PKLotteryManager>.Instance.GetAndSave(curWheel.CurTicketType, 1);
        Invoke_Lottery();
    }


    /// <summary>
    /// 更新奖券数量  (初始化)
    /// </summary>
    void updateLotteryAll(TICKET_TYPE _type, int _count, bool _isInit)
    {
        // Event handler that sets the total from the count the event carries. updateLotteryNumber,
        // by contrast, queries the manager.
        TotalLerreryTxt.SetText(_count.ToString());
        NeedCandyNumber.SetText(getPriceDesc(_type));
        NeedCandyNumberBtn.SetText(getPriceDesc(_type));
        LerreryIcon.spriteName = lotteryIconMap[_type];

    }


    void updateLotteryAllowed(TICKET_TYPE _type, int _count)
    {
        // Event handler for the allowed-spins change; its count goes into the remaining-spins
        // label.
        RemainTxt.SetText(_count.ToString());
        NeedCandyNumber.SetText(getPriceDesc(_type));
        NeedCandyNumberBtn.SetText(getPriceDesc(_type));
        LerreryIcon.spriteName = lotteryIconMap[_type];

    }

    string getPriceDesc(TICKET_TYPE _type)
    {
        // Builds "x" plus the ticket's currency price; a value of 20 gives "x20".
        return "x" + _type.GetTicketPrice().CurrencyValue;
    }


    /// <summary>
    /// 点击弹出获取奖券界面
    /// </summary>
    public void Invoke_GetTicket()
    {
        if (!CanClick)
            return;

        // Stops the spin sound, opens the entrance panel's ticket help for the current type and
        // pushes this panel through UILogic.
        stopAllSound();

        PKEntrancePanelLogic.m_pIns.ShowHowToGetTicket(curWheel.CurTicketType);
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKLOTTERY_PANEL);

    }


    /// <summary>
    /// 点击添加糖果
    /// </summary>
    public void Invoke_AddCandy()
    {
        if (!CanClick)
            return;

        // Opens the powerups panel showing only the Candy option and pushes this panel through
        // UILogic.
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKLOTTERY_PANEL);

        CharacterPanelLogic.m_pIns.HideEffect();
    }


    /// <summary>
    /// 返回
    /// </summary>

    public void Invoke_Return()
    {
        if (!CanClick)
            return;

        // Stops the spin sound before UILogic brings the previous panel back.
        stopAllSound();
        UILogic.m_pIns.BringLastPanelIn();
    }

    public bool CanClick
    {
        get
        {
            // False from the start of a spin until lotteryOnce's callback, pkLotteryFail or a
            // refusing branch clears bInPKLottery.
            return !bInPKLottery;
        }
    }

    #region Sound

    public void PlayLotterySound()
    {
        // Only stops the looping spin audio; called when a spin fails on the network.
        slotAS.Stop();
    }

    private void playStartLotterySound()
    {
        // Restarts the audio source with the looping "Rotation" clip at the current sound volume.
        // The clip keeps playing until one of the stop calls runs.
        slotAS.Stop();

        slotAS.clip = SoundController.m_pIns.GetSoundClipByName("Rotation");
        slotAS.loop = true;
        slotAS.volume = AudioManager.m_pIns.m_SoundVolume;
        slotAS.Play();
    }

    private void stopAllSound()
    {
        slotAS.Stop();
    }

    #endregion

    #region Left Tick

    //点击跳转至付费页面
    public UILabel NeedDesc, NeedCandyNumber, NeedCandyNumberBtn;

    public GameObject NeedUseCandyPop;

    /// <summary>
    /// True once the purchase popup has been shown for the current shortage. Invoke_Lottery uses it
    /// to tell the first attempt from the confirmed one.
    /// </summary>
    private bool haveShowPop;


    private void showNeedTicketPop()
    {
        NeedUseCandyPop.SetActive(true);
        haveShowPop = true;
    }

    public void Invoke_PopOKBtn()
    {
        // Confirm: hides the popup and retries the spin with haveShowPop still true, so the
        // purchase branch runs.
        NeedUseCandyPop.SetActive(false);
        Invoke_Lottery();
    }
    public void Invoke_PopCloseBtn()
    {
        NeedUseCandyPop.SetActive(false);
        // Cancel: clears haveShowPop so the next shortage shows the popup again.
        haveShowPop = false;
    }

    void OnEnable()
    {
        // Each time the panel is enabled, the popup is hidden and its flag reset.
        Invoke_PopCloseBtn();
    }


    #endregion
}
