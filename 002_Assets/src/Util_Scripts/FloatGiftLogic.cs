/*
 * Keeps a pool of floating gift offers and picks one at random from those still worth showing.
 * RefreshFloatGift first prunes the pool. A character gift leaves once it is bought, or once its
 * hero state is non-zero and its suit is unlocked. VIP leaves at the maximum VIP level. Removals
 * stay in effect for the life of the instance. Invoke_FloatGift then sends the chosen type to its
 * package popup or to the VIP panel, passing the purchase callback through.
 */
using System;
using UnityEngine;
using StrAction = MyDebug.DebugStrEvent;
using LitJson;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class FloatGiftLogic
{
    /// <summary>
    /// Every RefreshFloatGift call on this instance uses this pool. Entries are only ever removed,
    /// so a pruned gift stays out even if its condition later changes.
    /// </summary>
    protected List<FLOAT_GIFT_TYPE> lst = null;
    //放置一个道具数组池子
    //刷新出一个浮动框
    public FloatGiftLogic()
    {

        List<FLOAT_GIFT_TYPE> tempLst = new List<FLOAT_GIFT_TYPE>();
        tempLst.Add(FLOAT_GIFT_TYPE.VIP);
        tempLst.Add(FLOAT_GIFT_TYPE.PLAYBOY);
        tempLst.Add(FLOAT_GIFT_TYPE.CLOWN);
        tempLst.Add(FLOAT_GIFT_TYPE.MARS);
        tempLst.Add(FLOAT_GIFT_TYPE.MAGIC);
        lst = tempLst;
    }

    public FLOAT_GIFT_TYPE RefreshFloatGift() {
        //检查每一个货物的情况
        //如果大富翁处于已购买状态，则从池子中剔除
        if (lst.Contains(FLOAT_GIFT_TYPE.PLAYBOY)) {
            // For the second removal case, both parts must hold: the hero's state is non-zero and
            // the matching suit is unlocked. Either one alone keeps the gift in the pool.
            if (Singleton<GameRunningInfo>.Instance.IsPlayboyHasBuy || (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState != (uint)0 &&Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.SuagrCloth_S))) {
                lst.Remove(FLOAT_GIFT_TYPE.PLAYBOY);
            }
        }
        if (lst.Contains(FLOAT_GIFT_TYPE.CLOWN)) {
            if (Singleton<GameRunningInfo>.Instance.IsClownHasBuy || (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.ShuaZi].RoleRunningInfoObj.HeroState != (uint)0 && Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.XiaoMingCloth_S)))
            {
                lst.Remove(FLOAT_GIFT_TYPE.CLOWN);
            }
        }
        //魔法礼包
        if (lst.Contains(FLOAT_GIFT_TYPE.MAGIC)) {
            if (Singleton<GameRunningInfo>.Instance.IsMagicGiftHasBuy || (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.TTMother].RoleRunningInfoObj.HeroState != (uint)0 && Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.MotherCloth_S)))
            {
                lst.Remove(FLOAT_GIFT_TYPE.MAGIC);
            }
        }
        if (lst.Contains(FLOAT_GIFT_TYPE.MARS)) {
            if (Singleton<GameRunningInfo>.Instance.IsMarsGiftHasBuy || (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.TTFather].RoleRunningInfoObj.HeroState != (uint)0 && Singleton<SuitManager>.Instance.SuitIsUnlock(ChipType.BHFatherCloth_S)))
            {
                lst.Remove(FLOAT_GIFT_TYPE.MARS);
            }
        }
        // VIP is pruned only at the maximum VIP level, not by a purchase flag.
        if (lst.Contains(FLOAT_GIFT_TYPE.VIP)&&Singleton<VipRunningData>.Instance.IsMaxVipLevel) {
            lst.Remove(FLOAT_GIFT_TYPE.VIP);
        }
        if (lst.Count > 0)
        {
            // The integer overload of Random.Range excludes its upper bound. With three gifts
            // left, the index is 0, 1 or 2.
            return lst[UnityEngine.Random.Range(0, lst.Count)];
        }
        else {
            // An empty pool still returns VIP, even when VIP was pruned for the maximum level.
            return FLOAT_GIFT_TYPE.VIP;
        }
    }
    /// <summary>
    /// 调用刷新出来的道具信息
    /// </summary>
    /// <param name="_floatGiftType"></param>
    public void Invoke_FloatGift(FLOAT_GIFT_TYPE _floatGiftType, System.Action _callbackWhenSuccessPay)
    {
        //显示具体的界面和内容
        if (_floatGiftType == FLOAT_GIFT_TYPE.MAGIC)
        {
            PopPackageLogic.m_pIns.BindMagicPackage(_callbackWhenSuccessPay);
        }
        else if (_floatGiftType == FLOAT_GIFT_TYPE.MARS)
        {
            PopPackageLogic.m_pIns.BindMarsPackage(_callbackWhenSuccessPay);
        }
        else if (_floatGiftType == FLOAT_GIFT_TYPE.PLAYBOY)
        {
            PopPackageLogic.m_pIns.BindPlayboyPackageTip(_callbackWhenSuccessPay);
        }
        else if (_floatGiftType == FLOAT_GIFT_TYPE.CLOWN)
        {
            PopPackageLogic.m_pIns.BindClownPackageTip(_callbackWhenSuccessPay);
        }
        else if (_floatGiftType == FLOAT_GIFT_TYPE.VIP) {
            //弹出新建的VIP系统
            UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
            VipSystemPanelLogic.m_pIns.OnEnter(null, _callbackWhenSuccessPay, true);
        }
        else
        {

        }
    }
}
