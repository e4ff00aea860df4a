/*
 * Runs the box-opening reveal. InitShow grants every reward in the box at once, drops a cloth the
 * player has already unlocked, shows the box for this type and plays its appear clip.
 * AcceptFirstAward then starts the first card animation and the box effects. ShowAward fills the
 * card for awardList[awardLastNum], advances that index, updates the remaining count and enables
 * clicking. Invoke_ClickAcceptNext either plays the next open animation or, once the index equals
 * totalNum, hides the card and returns to the previous panel. The couldClick flag makes each card
 * finish before the next can be requested, and Invoke_DressNow uses the last cloth shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class OpenBoxPanelLogic : BaseWin
{
    /// <summary>
    /// Prefix for animation clip names; InitShow joins it with a clip suffix, e.g. GOLD gives
    /// "GoldBoxAnim_appear". A type missing from this map throws KeyNotFoundException when its
    /// animation slot is selected.
    /// </summary>
    private static IDictionary<BOX_TYPE, string> boxNameMap = new Dictionary<BOX_TYPE, string>()
    {
        {BOX_TYPE.WOOD, "Wood" },
        {BOX_TYPE.SILVER, "Silver" },
        {BOX_TYPE.GOLD, "Gold" },
        {BOX_TYPE.JEWEL, "Jewel" },
        {BOX_TYPE.FREE, "Time" },
        {BOX_TYPE.STAR, "Star" },
        {BOX_TYPE.REWARD, "Reward" },
    };

    #region 单例
    /// <summary>
    /// 单例对象
    /// </summary>
    public static OpenBoxPanelLogic m_pIns = null;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // The most recently awakened instance becomes the shared one that other code reaches
        // through m_pIns.
        m_pIns = this;
    }
    #endregion

    #region SerializeField

    /// <summary>
    /// 是否拥有该服饰
    /// </summary>
    [SerializeField]
    private GameObject isSuitObj;
    /// <summary>
    /// 没有该服饰
    /// </summary>
    [SerializeField]
    private GameObject noSuitObj;

    [SerializeField]
    private UISprite awardIcon;

    [SerializeField]
    private UISprite foodMenuBG;

    [SerializeField]
    private UILabel awardName;

    [SerializeField]
    private UILabel awardNumber;

    [SerializeField]
    private UILabel itemNumber;

    [SerializeField]
    private UISprite suitIcon;

    [SerializeField]
    private UILabel suitRole;

    [SerializeField]
    private UILabel suitName;

    [SerializeField]
    private UILabel lastNumber;

    /// <summary>
    /// Indexed by the integer value of BOX_TYPE, so the array order has to match the enum order for
    /// the right box to appear.
    /// </summary>
    [SerializeField]
    private Animation[] boxAnimArr;
    #endregion

    #region fileds

    /// <summary>
    /// 当前要打开的箱子上所有的奖品
    /// </summary>
    private List<KeyValuePair<ChipType, int>> awardList = new List<KeyValuePair<ChipType, int>>();

    /// <summary>
    /// Index of the next award to reveal in awardList. ShowAward counts it up from 0, and totalNum
    /// minus it is the remaining count shown in lastNumber.
    /// </summary>
    private int awardLastNum = 0;

    /// <summary>
    /// 总数
    /// </summary>
    private int totalNum = 0;

    /// <summary>
    /// 当前箱子的类型
    /// </summary>
    private BOX_TYPE curBoxType;

    /// <summary>
    /// 箱子动画
    /// </summary>
    private Animation curAnimationObj;

    /// <summary>
    /// 是否可以点击
    /// </summary>
    private bool couldClick = false;

    /// <summary>
    /// 箱子特效
    /// </summary>
    private GameObject boxEffect;

    /// <summary>
    /// Restarted by showNext for the first reveal and for each later one.
    /// </summary>
    [SerializeField]
    private Animation cardAppearAnim;

    [SerializeField]
    private GameObject cardAppearObj;

    /// <summary>
    /// 服装的类型
    /// </summary>
    private ChipType clothAwardType;

    /// <summary>
    /// 进入的动画
    /// </summary>
    private string appearAnimName = "BoxAnim_appear";

    /// <summary>
    /// 打开的动画名字
    /// </summary>
    private string openAnimName = "BoxAnim_Open";

    /// <summary>
    /// 箱子的动作
    /// </summary>
    private string jumpAnimName = "BoxAnim_Jump";

    /// <summary>
    /// 箱子的名字
    /// </summary>
    private string boxName = string.Empty;
    #endregion

    /// <summary>
    /// 初始化显示状态
    /// </summary>
    private void initState(bool _isSuit, bool _noSuit)
    {
        // Cards are hidden by scaling to zero rather than deactivating. The first flag shows the
        // cloth card and the second shows the item card.
        isSuitObj.transform.localScale = _isSuit ? Vector3.one : Vector3.zero;
        noSuitObj.transform.localScale = _noSuit ? Vector3.one : Vector3.zero;
        // Clearing the sprite and hiding the menu background removes leftovers from the previous
        // award, such as the food menu frame.
        awardIcon.spriteName = string.Empty;
        foodMenuBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// 初始化展示
    /// </summary>
    /// <param name="_award">宝箱内奖励</param>
    /// <param name="_boxType"></param>
    public void InitShow(IDictionary<ChipType, int> _award, BOX_TYPE _boxType, bool _isShopBox = false)
    {
        //判断有没有服饰
        ChipType suitType = ChipType.None;
        //记录服饰图纸
        ChipType suitChipType = ChipType.None;
        // Sorts cloth entries: an unlocked cloth goes to suitType and is removed below, and a
        // locked one is kept in suitChipType for the collection unlock report. If several match,
        // the last one iterated wins.
        foreach (var item in _award)
        {
            if (item.Key.IsCloth())
            {
                if (Singleton<SuitManager>.Instance.SuitIsUnlock(item.Key))
                {
                    suitType = item.Key;
                }
                else
                {
                    suitChipType = item.Key;
                }
            }
        }
        if (suitType != ChipType.None)
        {
            // Removes the entry from the caller's dictionary itself, so the removed cloth is
            // neither granted nor displayed.
            _award.Remove(suitType);
        }

        awardLastNum = 0;
        // Counted after the removal, e.g. a box of coin, gem and an unlocked cloth gives totalNum
        // 2.
        totalNum = _award.Count;
        curBoxType = _boxType;
        lastNumber.SetText(totalNum);

        lastNumber.gameObject.SetActive(false);

        initState(false, false);
        // Deactivates every box and reactivates only the slot whose index equals the box type's
        // enum value, keeping its Animation for the later open clips.
        for (int i = 0; i < boxAnimArr.Length; i++)
        {
            boxAnimArr[i].gameObject.SetActive(false);
            if (i == (int)_boxType)
            {
                boxAnimArr[i].gameObject.SetActive(true);
                curAnimationObj = boxAnimArr[i];
                boxName = boxNameMap[_boxType];
                // Trim only strips outer whitespace from the joined clip name.
                curAnimationObj.Play((boxName + appearAnimName).Trim());
            }
        }

        awardList.Clear();
        // Rewards are granted here, before any card is shown. The list keeps the order in which
        // the cards will be revealed.
        foreach (var item in _award)
        {
            awardList.Add(new KeyValuePair<ChipType, int>(item.Key, item.Value));

            //获得物品
            GameRunningData.m_pIns.AcceptReward(item);
        }
        // Stays false until ShowAward finishes the first card.
        couldClick = false;

        // Shop boxes skip the collection box-open count, but the suit unlock report and the
        // achievement monitor below run for every box.
        if(!_isShopBox)
            Singleton<CollectManager>.Instance.BoxOpen(_boxType);

        if (suitChipType != ChipType.None)
            Singleton<CollectManager>.Instance.SuitBoxUnlockSuccess(suitChipType);

        Singleton<AchieveCollectManager>.Instance.MonitorOpenBox(_boxType);
    }

    /// <summary>
    /// 第一次打开
    /// </summary>
    public void AcceptFirstAward()
    {
        // Call this after InitShow. It reveals the counter and card root, starts the first card
        // animation, and creates the box effect, which is kept in boxEffect until the last award.
        lastNumber.gameObject.SetActive(true);
        cardAppearObj.SetActive(true);
        showNext();

        // JEWEL uses the diamond effect and SILVER the silver one. Every other type, wood and free
        // included, falls through to the gold effect.
        if (curBoxType == BOX_TYPE.JEWEL)
        {
            boxEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_DIAMONDBOX);
        }
        else if (curBoxType == BOX_TYPE.SILVER)
        {
            boxEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SILVERBOX);
        }
        else
        {
            boxEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GOLDBOX);
        }
        boxEffect.transform.parent = transform;
        boxEffect.transform.localPosition = new Vector3(10.3f, -163.8f, 1.9f);
        boxEffect.transform.localEulerAngles = new Vector3(-90, 0, 0);
        boxEffect.transform.localScale = Vector3.one;

        GameObject nextGetEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BOXAWARDGETBIG);
        nextGetEffect.transform.parent = transform;
        nextGetEffect.transform.localPosition = new Vector3(-8, -154, 0);
        // The burst effect is destroyed after one second, while boxEffect lives until ShowAward
        // reaches the last award.
        Destroy(nextGetEffect, 1f);
    }

    /// <summary>
    /// 点击接收下一个
    /// </summary>
    public void Invoke_ClickAcceptNext()
    {
        // Ignores clicks while a card is still being shown, that is, until ShowAward sets
        // couldClick.
        if (!couldClick)
            return;

        //全部打开，关闭奖励隐藏箱
        if(awardLastNum == totalNum)
        {
            cardAppearObj.SetActive(false);
            UILogic.m_pIns.BringLastPanelIn();
            // DialogIndex was just set to 5, so the finger hint below depends only on whether the
            // tutorial is enabled.
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex = 5;
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex == 5)
            {
                DialogManager.m_pIns.ForceClick(new Vector3(150f, 550f, 0f), "FingerAnim");
            }
            return;
        }
        initState(false, false);
        showNext();
        curAnimationObj.Play(boxName + openAnimName);

        GameObject nextGetEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BOXAWARDGET);
        nextGetEffect.transform.parent = transform;
        nextGetEffect.transform.localPosition = new Vector3(0, -139, 0);
        Destroy(nextGetEffect, 1f);
        // ShowAward has already advanced awardLastNum, so this checks the award about to be
        // revealed and adds the cloth effect for it.
        if (awardList[awardLastNum].Key.IsCloth())
        {
            GameObject clothGetEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.OPENBOX_CLOTH);
            clothGetEffect.transform.parent = transform;
            clothGetEffect.transform.localPosition = new Vector3(-28, -131, 0);
            Destroy(clothGetEffect, 1f);
        }
        // Blocks further clicks until the next ShowAward.
        couldClick = false;
    }

    /// <summary>
    /// 展示下一个动画
    /// </summary>
    private void showNext()
    {
        // Plays the open sound and restarts the card appear animation, for both the first reveal
        // and each later one.
        SoundController.m_pIns.PlaySoundByName("Sound_BoxOpen1");

        cardAppearAnim.Play();
    }

    /// <summary>
    /// 获得奖品
    /// </summary>
    public void ShowAward()
    {
        // Desc is re-enabled for every award because the food menu branch hides it.
        GameObject descObj = noSuitObj.transform.Find("Desc").gameObject;
        descObj.SetActive(true);
        couldClick = true;

        // Cloth awards use the suit card, with a large sprite named "Big_" plus the chip type, the
        // role name and the cloth name. The type is kept in clothAwardType for Invoke_DressNow.
        if (awardList[awardLastNum].Key.IsCloth())
        {
            clothAwardType = awardList[awardLastNum].Key;

            //该箱子内有服饰
            initState(true, false);
            suitIcon.SetAtlas(ATLAS_TYPE.ADD2_ATLAS);
            suitIcon.spriteName = "Big_" + awardList[awardLastNum].Key;
            int roleType = Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(awardList[awardLastNum].Key);

            suitRole.SetText(Singleton<GameRunningInfo>.Instance.RoleConfigMap[roleType].RoleName);
            suitName.SetText(Singleton<ClothInfo>.Instance.GetClothInfo(awardList[awardLastNum].Key).ClothName);
            GameObject fgEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.LEVELTHREESTAR);
            fgEffect.transform.parent = transform;
            fgEffect.transform.localPosition = new Vector3(-105.7f, 210f, 0);
            Destroy(fgEffect, 1f);

            //播放获得服饰音效
            SoundController.m_pIns.PlaySoundByName("Sound_Settlement3");
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.RoleSoundData(roleType).GetCloth);
        }
        else
        {
            //盘子或者道具
            initState(false, true);
            // Every other award uses the item card: the icon, the description, a "+value" amount,
            // and in itemNumber the player's current count for that kind of item.
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, awardList[awardLastNum].Key, ATTACHICON_TYPE.ALONE);
            awardName.SetText(awardList[awardLastNum].Key.GetDesc());


            awardNumber.SetText("+" + awardList[awardLastNum].Value);
            ChipType chipType = awardList[awardLastNum].Key;
            //设置右上角物品剩余数量
            if (chipType.IsItem())
            {
                itemNumber.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.GetTypeByName(chipType.ToString())));
            }
            else if (chipType.IsTicket())
            {
                itemNumber.SetText(Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(chipType.ToString().Convert2EnumType<TICKET_TYPE>()));
            }
            else if (chipType.IsRoleChip() || chipType == ChipType.Lantern)
            {
                itemNumber.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[(StudyItemType)chipType].ItemCount);
            }
            else if(chipType == ChipType.Coin)
            {
                itemNumber.SetText(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
            }
            else if(chipType == ChipType.Gem)
            {
                itemNumber.SetText(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
                // Gem replaces the icon and then sizes it. Pixel perfect under free aspect
                // restores the sprite's native ratio, and locking the aspect to width before
                // setting width 130 scales the height to match.
                awardIcon.spriteName = "Store_Gem01";
                awardIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
                awardIcon.MakePixelPerfect();
                awardIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                awardIcon.width = 130;
            }
            else if (chipType.IsLevelItem())
            {
                itemNumber.SetText(Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(chipType.ToString().Convert2EnumType<LEVEL_IB_ITEM>()));
            }
            else if (chipType.IsFoodMat())
            {
                itemNumber.SetText(Singleton<CookRunDataManager>.Instance.GetMaterialNum(CKCommon.ChipTypeExchangeToMat(chipType)));
            }
            else if (chipType.IsFoodMenu())
            {
                // Food menus hide the description, show an unlock message instead of a count, show
                // the menu background, and play one of two sounds chosen at random, since Range(0,
                // 2) returns 0 or 1.
                descObj.SetActive(false);
                itemNumber.SetText("恭喜您已经解锁!");
                foodMenuBG.gameObject.SetActive(true);
                awardIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                awardIcon.width = 120;
                                
                SoundController.m_pIns.PlaySoundByName(UnityEngine.Random.Range(0, 2) == 0 ? Singleton<GameRunningInfo>.Instance.CommonSoundData.GetCookMenu1 : Singleton<GameRunningInfo>.Instance.CommonSoundData.GetCookMenu2);
            }
            else
            {
                // Unhandled chip types leave itemNumber unchanged and only log.
                Debug.Log("error: type is " + chipType);
            }

            if (chipType == ChipType.Gem || chipType == ChipType.Coin)
            {
                SoundController.m_pIns.PlaySoundByName("Sound_BoxReward2");
            }
            else
            {
                SoundController.m_pIns.PlaySoundByName("Sound_BoxReward1");
            }
        }
        // Advances to the next award, and lastNumber shows how many are left, e.g. 3 awards read
        // 2, 1, then 0.
        awardLastNum++;
        lastNumber.SetText(totalNum - awardLastNum);

        // After the last award, the ad call runs once and the box effect created in
        // AcceptFirstAward is destroyed.
        if(totalNum - awardLastNum == 0)
        {
            Singleton<ADStrategy>.Instance.Invoke_ShowChapingAdv(100);
            Destroy(boxEffect);
        }
            
    }

    /// <summary>
    /// Hides the card. Unless the character panel is already current, it also previews the last
    /// shown cloth on its role and opens the character panel.
    /// </summary>
    public void Invoke_DressNow()
    {
        cardAppearObj.SetActive(false);

        if(UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterPanelLogic.m_pIns.PreSeeRoleType = Singleton<SuitManager>.Instance.GetRoleTypeBySuitType(clothAwardType);
            SuitPreviewLogic.m_pIns.DressThisSuit(CharacterPanelLogic.m_pIns.PreSeeRoleType, Singleton<SuitManager>.Instance.GetClothIndexType(clothAwardType));

            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.ExPanel();
            // Jump2SomeRole is true only for this BringIn call and is reset right after it.
            CharacterPanelLogic.m_pIns.Jump2SomeRole = true;
            UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
            CharacterPanelLogic.m_pIns.Jump2SomeRole = false;
        }
        
    }

    /// <summary>
    /// Music index 5 plays while the panel is enabled, and index 6 once it is disabled.
    /// </summary>
    void OnEnable()
    {
        MusicController.m_pIns.PlayMusicByIndex(5);
    }

    /// <summary>
    /// 禁用
    /// </summary>
    void OnDisable()
    {
        MusicController.m_pIns.PlayMusicByIndex(6);
    }
}
