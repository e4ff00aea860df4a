/*
 * Backs an in-run item button that uses an owned item through RoleRunLogic and guards reuse with
 * two trackers. A ProgressTimer provides a cooldown in level and rank modes, and a ProgressCntrol
 * stays active while the item's effect runs. UseBeginItem returns -2 during cooldown; it returns
 * the current count while the previous effect is unfinished or after a successful use, and -1 when
 * the role rejects the item. Buying is separate: Invoke_BuyBeginItem spends currency and adds
 * stock. CallUpdate ties both trackers to the game's pause flag.
 */
using UnityEngine;

/// <summary>
/// 游戏中ItemBegin，使用道具后的即时反馈类。
/// 继承于ItemInShopBase，主要反馈持续时间为一次的效果。
/// 持续时间剩余为ProgressCntrol，
/// 相应道具CD到时间修改为ProgressTimer。
/// </summary>
public class ItemInMainPanelShop : ItemInShopBase
{

    public UILabel CandyRMBNumber;

    private ProgressTimer cdTimer;
    [SerializeField]
    private UISprite cdSpr;

    private ProgressCntrol pc;
    /// <summary>
    /// 是否处在冷却状态
    /// </summary>
    public bool BInCD
    {
        get;
        private set;
    }

    private void cdCallBack()
    {
        BInCD = false;
    }
    #region 更新

    void progressChange(float _progress)
    {
        // The sprite shows remaining cooldown: progress 0.25 gives a fill of 0.75, and progress 1
        // empties it.
        cdSpr.fillAmount = 1 - _progress;
    }

    /// <summary>
    /// 用于体验馆，虽然cd为0但可能效果时间未用
    /// 需要将其结束
    /// </summary>
    public void ResetProgress()
    {
        cdSpr.fillAmount = 0;
        initCD();
    }

    private void initCD()
    {
        if (cdTimer != null)
        {
            // Detaching the progress handler keeps a paused timer from repainting cdSpr; the timer
            // object itself is kept for reuse through Reset.
            cdTimer.OnProgressChange = null;
            cdTimer.PauseCount(true);
        }
        BInCD = false;
    }

    /// <summary>
    /// 用于体验馆，在使用下一个道道具时
    /// 将进度条重置
    /// </summary>
    public void ResetEffectProgress()
    {
        if (pc != null)
        {
            // Dropping pc makes the next UseBeginItem treat no effect as running.
            pc.Finish();
            pc = null;
        }
    }

    #endregion

    public override void Init()
    {
        base.Init();
        initCD();
    }

    void Start()
    {
    }



    /// <summary>
    /// 显示控制
    /// </summary>
    /// <param name="_state"></param>
    public void Show(bool _state)
    {
        if(_state)
        {
            // Showing the button reports the price of PayType.Item6 to CollectManager before
            // activation.
            Singleton<CollectManager>.Instance.GemNeedShow(PayManager.m_pIns.ShopItemMap[PayType.Item6].Value);
        }
        this.gameObject.SetActive(_state);
    }

    /// <summary>
    /// 用来invoke method
    /// 购买道具，返回该道具剩余数量
    /// 
    /// 购买道具与使用道具分开
    /// 
    /// </summary>
    public virtual int Invoke_BuyBeginItem()
    {
        if (ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType) < ItemRunning.MaxItemCount && couldBuyIPItem(CurItemType))
        {
            Singleton<AchieveCollectManager>.Instance.MonitorBuyProp(CurItemType, false);
            if (!ItemClassManager.m_pIns.GetItem(CurItemType))
            {
                MyDebug.LogError("Item count has been Max!!");
            }
        }
        // The current count is returned whether or not a purchase happened.
        int _surplusCount = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
        return _surplusCount;
    }

    protected override  bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        bool _bool = base.couldBuyIPItem(_itemType, _itemNum);
        if (_bool)
        {
            SoundController.m_pIns.PlaySoundByName("GetProp", false);
        }
        return _bool;
    }

    /// <summary>
    /// 游戏使用流程，首先判断冷却时间，如果处在冷却状态，
    /// 则不可使用，返回-2
    /// 如果处在非冷却状态则判断是否正在进行效果，
    /// 如果正在进行中，不可使用，返回剩余道具数量
    /// 如果非冷却，且不在效果中，返回消耗道具后剩余
    /// 道具数量
    /// 
    /// </summary>
    /// <returns>如果使用成功，返回剩余道具数量，
    /// 否则返回-2（处在冷却状态）,-1（使用道具失败）
    /// </returns>
    public virtual int UseBeginItem()
    {
        if (BInCD)
        {
            return -2;
        }

        int _restCount = -1;
        // While the previous effect is unfinished, nothing is consumed and the plain current count
        // is returned.
        if (pc != null && !pc.IsFinish())
        {
            _restCount = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
        }
        else
        {
            ResetEffectProgress();
        // A false from RoleRunLogic.UseItem leaves _restCount at -1.
        if (RoleRunLogic.m_pIns.UseItem(CurItemType))
        {
            _restCount = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);

            int itemLevel = (int)ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[CurItemType];
            GameLogicNew.ItemLogic.ItemInfoAdvance runItem = (GameLogicNew.ItemLogic.ItemInfoAdvance)(ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[CurItemType][itemLevel]);

            // Level mode uses the item's CD and rank mode its CD4Rank; other modes set no
            // cooldown, so BInCD stays false. In every successful case a new ProgressCntrol then
            // tracks the effect using runItem.EffectValue.
            if(Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                //监控cd结束,每次使用道具更新计时器
                BInCD = true;
                if (cdTimer == null)
                {
                    cdTimer = new ProgressTimer(DRIVE_TYPE.ONCE, runItem.CD, cdCallBack);
                }
                else
                {
                    cdTimer.Reset(DRIVE_TYPE.ONCE, runItem.CD, cdCallBack);
                }
                    

                // The handler is re-attached on each use because initCD clears it.
                cdTimer.OnProgressChange = progressChange;

                cdTimer.StartCount();
            }else
            if(Singleton<GameModeControl>.Instance.IsInRankMode())
            {
                    //监控cd结束,每次使用道具更新计时器
                    BInCD = true;
                    if (cdTimer == null)
                    {
                        cdTimer = new ProgressTimer(DRIVE_TYPE.ONCE, runItem.CD4Rank, cdCallBack);
                    }
                    else
                    {
                        cdTimer.Reset(DRIVE_TYPE.ONCE, runItem.CD4Rank, cdCallBack);
                    }


                    cdTimer.OnProgressChange = progressChange;

                    cdTimer.StartCount();
            }

                //监控道具影响时间
                pc = new ProgressCntrol(CurItemType, runItem.EffectValue);
            }
        }
        return _restCount;
    }

    #region update & reset

    public void CallUpdate()
    {
        // The effect tracker is ticked, with an argument of 0, only while the game is unpaused,
        // and the cooldown timer is paused in step with the game.
        if (pc != null && !GameUIController.m_pIns.m_PauseGame)
        {
            pc.Update(0);
        }

        if (cdTimer != null)
        {
            cdTimer.PauseCount(GameUIController.m_pIns.m_PauseGame);
        }
    }

    public virtual void AddCondition(float _deltaCondition)
    {
        // pc must be set: it is null before the first successful use and after
        // ResetEffectProgress; IsFinish has the same requirement.
        pc.AddCondition(_deltaCondition);
    }

    public virtual bool IsFinish()
    {
        return pc.IsEnd();
    }
    #endregion

}
