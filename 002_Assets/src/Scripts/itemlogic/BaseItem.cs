/*
 * Implements the runtime behaviour of pickups, privilege buffs and box rewards as subclasses of
 * ItemBase with a three-step lifecycle: BeginItem applies the effect, Update runs every frame, and
 * EndItem undoes it. Most timed items compute their duration in the constructor, first through the
 * MoreTime4Item skill and then through the VIP PropExTimeLongRate. Many of them create a
 * ProgressCntrol in BeginItem that shows the remaining time and is finished in EndItem. Effects
 * are applied through shared singletons such as RoleRunLogic, SpeedManager, RoleControl and
 * FlyControl, so the flags a BeginItem sets are switched back in the matching EndItem.
 */
using System;
using System.Collections.Generic;

namespace GameLogicNew.ItemLogic
{
    public static class ExMethod
    {

        /// <summary>
        /// Scans every key and keeps the largest. An empty dictionary yields int.MinValue.
        /// </summary>
        public static int GetMaxKey<T>(this IDictionary<int, T> dic)
        {
            int max = int.MinValue;
            foreach (var item in dic)
            {
                if (item.Key > max)
                {
                    max = item.Key;
                }
            }
            return max;
        }

        /// <summary>
        /// Returns the smallest key, or int.MaxValue for an empty dictionary. The &lt;= test
        /// differs from &lt; only on ties, which distinct keys never produce.
        /// </summary>
        public static int GetMinKey<T>(this IDictionary<int, T> dic)
        {
            int min = int.MaxValue;
            foreach (var item in dic)
            {
                if (item.Key <= min)
                {
                    min = item.Key;
                }
            }
            return min;
        }
    }

    /// <summary>
    /// m_ItemType holds one of the ItemType ids. The virtual lifecycle methods do nothing by
    /// default, so instant items override only BeginItem.
    /// </summary>
    public class ItemBase
    {
        /// <summary>
        /// 物品类型, 取值见ItemType
        /// </summary>
        public int m_ItemType;

        public ItemBase(int _type, float _effectValue)
        {
            m_ItemType = _type;
            // Init is virtual and called from the base constructor, so an override runs before the
            // derived constructor body has assigned any of its own fields.
            Init(_effectValue);
        }

        protected virtual void Init(float _effectValue)
        {

        }

        public virtual void BeginItem()
        { 
        }

        public virtual void EndItem()
        { 
        }

        public virtual void Update()
        { 
            
        }

    }
    #region 跑步模式拾取
    public class ICPItemBase : ItemBase
    {
        public ICPItemBase(int _type, float _effectValue)
            : base(_type, _effectValue)
        { 
            
        }
    }

    /// <summary>
    /// Self-timing pickup. Update adds frame time to m_timer and calls EndItem once it exceeds
    /// m_fLastTime, and m_bEnd then stops the counting, so the timer ends the item once.
    /// </summary>
    public class ICPBase : ICPItemBase
    {
        protected float m_fLastTime;
        protected float m_timer;
        protected bool m_bEnd;

        public ICPBase(int _type, float _effectValue)
            : base(_type, _effectValue)
        { 
            // Derived constructors run after this one and overwrite m_fLastTime with their
            // adjusted duration.
            m_fLastTime = _effectValue;
            m_bEnd = false;
            m_timer = 0f;
        }

        public override void BeginItem()
        {
            base.BeginItem();
        }

        public override void EndItem()
        {
            // Subclasses call this first from their own EndItem to stop the timer before reverting
            // their effect.
            m_timer = 0f;
            m_bEnd = true;
        }

        public override void Update()
        {
            base.Update();
            if (m_bEnd)
            {
                return;
            }

            m_timer += UnityEngine.Time.deltaTime;
            // The comparison is strictly greater, so a 5 s item ends on the first frame whose
            // accumulated time passes 5 s.
            if (m_timer > m_fLastTime)
            {
                EndItem();
            }
        }
    }
    /// <summary>
    /// 吸金币
    /// </summary>
    public class ICPMagnet : ICPBase
    {
        /// <summary>
        /// Progress display for the remaining time. It is null before BeginItem and is cleared when
        /// EndItem finishes an unfinished run.
        /// </summary>
        private ProgressCntrol pc;
        public ICPMagnet(float _effectValue)
            : base(ItemType.ICPMagnet, _effectValue)
        { 
            // The skill may change the raw value first, and then the VIP rate scales it. For
            // example, 10 s with no skill and a rate of 1.2 becomes 12 s.
            if(RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }
            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            m_fLastTime = _effectValue;
            m_bEnd = false;
            m_timer = 0f;
        }

        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
            pc = new ProgressCntrol(m_ItemType, m_fLastTime);
        }

        public override void EndItem()
        {
            base.EndItem();
            // While the super revive flag is set, coin attraction is left on rather than switched
            // off here.
            if (!GameRunningData.m_pIns.SuperReviveFlag)
            {
                RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
            }

            // Only an unfinished progress is finished and cleared; one that has already finished
            // keeps its reference.
            if (pc != null && !pc.IsFinish())
            {
                pc.Finish();
                pc = null;
            }
        }

        public override void Update()
        {
            base.Update();
            // base.Update may have just called EndItem and cleared pc, which is why the check
            // comes after it.
            if (pc != null)
            {
                ((ProgressCntrol)pc).Update(0f);
            }
        }

    }

    /// <summary>
    /// 提升跳跃高度, 跳跳跳乐
    /// </summary>
    public class ICPJump : ICPBase
    {
        private ProgressCntrol pc;
        public ICPJump(float _effectValue)
            : base(ItemType.ICPJump, _effectValue)
        {
            if(RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }
            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            m_fLastTime = _effectValue;
            m_bEnd = false;
            m_timer = 0f;
        }

        public override void BeginItem()
        {
            // Applies the jump boost with a fixed 3.9 argument, and RestoreJump in EndItem reverts
            // it.
            RoleControl.m_pIns.ActiveJumpItem(3.9f);
            pc = new ProgressCntrol(m_ItemType, m_fLastTime);
        }

        public override void EndItem()
        {
            base.EndItem();
            RoleControl.m_pIns.RestoreJump();

            if (pc != null && !pc.IsFinish())
            {
                pc.Finish();
                pc = null;
            }
        }

        public override void Update()
        {
            base.Update();
            if (pc != null)
            {
                ((ProgressCntrol)pc).Update(0f);
            }
        }

    }

    /// <summary>
    /// 飞起来
    /// </summary>
    public class ICPPlane : ICPBase
    {
        private ProgressCntrol pc;

        public ICPPlane(float _effectValue)
            : base(ItemType.ICPPlane, _effectValue)
        {
            if(RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }
            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            m_fLastTime = _effectValue;
            m_bEnd = false;
            m_timer = 0f;
        }

        public override void BeginItem()
        {
            UnityEngine.GameObject GO = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_TAKEOFF, false);
            // The takeoff effect is parented to the role's current animation object so that it
            // moves with the character.
            GO.transform.parent = RoleLogic.m_pIns.m_CurrentAnimEvent.transform;
            GO.transform.localPosition = new UnityEngine.Vector3(0f,0f,0.5f);
            
            // Builds a plane road with argument 500, then flies the role to a point 15 units short
            // on z of the returned position over a one-second climb.
            UnityEngine.Vector3 vec = SceneBuilder.m_pIns.CreatePlaneRoad(500);

            FlyControl.m_pIns.SetConditionFlyTime(m_fLastTime);
            float flyUpTime = 1f;
            FlyControl.m_pIns.FlyUpToPos(vec - new UnityEngine.Vector3(0f, 0f, 15f),flyUpTime);
            RoleRunLogic.m_pIns.UseInvincibleStateWhenFly();
            // The progress covers the one-second climb plus the flight, while the ICPBase timer
            // counts only m_fLastTime. For example, an 8 s flight shows 9 s of progress.
            pc = new ProgressCntrol(m_ItemType, m_fLastTime + flyUpTime);
            
            
            // Clears the jumping flag so that a jump in progress does not carry over into the
            // flight.
            RoleControl.m_pIns.m_bIsJumping = false;
        }

        public override void EndItem()
        {
            base.EndItem();
            // While the main panel is the current UI panel, only the base end step runs and the
            // progress is left untouched.
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)//在UI界面时
            {
                return;
            }
            if (pc != null && !pc.IsFinish())
            {
                pc.Finish();
                pc = null;
            }

        }

        public override void Update()
        {
            // While the role is airborne, an active boss that is not dead, dismissed or already
            // fleeing is told to run away. The status check keeps StartRunAway from being issued
            // again on every frame.
            if (RoleControl.m_pIns.BeInAir)
            {
                if (BossLogicManager.m_pIns.CurBossLogic != null &&
                             BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dead &&
                             BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss &&
                             BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.StartRunAway)
                {
                    BossLogicManager.m_pIns.CurBossLogic.StartRunAway();
                }
            }
            base.Update();
            if (pc != null)
            {
                ((ProgressCntrol)pc).Update(0f);
            }
        }
    }

    /// <summary>
    /// 冲刺
    /// </summary>
    public class ICPDash : ICPItemBase
    {
        /// <summary>
        /// Duration after skill and VIP scaling. SpeedManager times the dash itself, and nothing in
        /// this class calls EndItem.
        /// </summary>
        public float TimeLong;
        private ProgressCntrol pc;
        public ICPDash(float _effectValue)
            : base(ItemType.ICPDash, _effectValue)
        {
            if(RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }
            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            TimeLong = _effectValue;
        }

        public override void BeginItem()
        {
            SpeedManager.m_pIns.StartDash(TimeLong, SpeedManager.SPEED_TYPE.DASH_CLASS_COMMON);
            pc = new ProgressCntrol(m_ItemType, TimeLong);
        }

        public override void EndItem()
        {
            if (pc != null && !pc.IsFinish())
            {
                pc.Finish();
                pc = null;
            }
        }

        public override void Update()
        {
            if (pc != null)
            {
                ((ProgressCntrol)pc).Update(0f);
            }
        }

        /// <summary>
        /// Extends a running dash by the same amount on both the progress display and SpeedManager.
        /// BeginItem must have run first so that pc exists.
        /// </summary>
        public void AddCondition(float _deltaCondition)
        {
            pc.AddCondition(_deltaCondition);
            SpeedManager.m_pIns.AddDashTime(_deltaCondition);

        }

        /// <summary>
        /// 持续时间已经到了
        /// </summary>
        /// <returns></returns>
        public bool IsFinish()
        {
            // Completion is read from the progress, so this needs the pc created in BeginItem.
            return pc.IsEnd();
        }
    }

    /// <summary>
    /// 加血
    /// </summary>
    public class ICPHealHP : ICPItemBase
    {
        private int healHP;
        public ICPHealHP(float _effectValue)
            : base(ItemType.ICPHealHP, _effectValue)
        {
            // The cast truncates, so an effect value of 2.7 heals 2.
            healHP = (int)_effectValue;
        }

        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.HealHP(healHP);
        }
    }

    /// <summary>
    /// 金币
    /// </summary>
    public class ICPCoin : ICPItemBase
    {
        public int CoinNum;
        public ICPCoin(float _effectValue)
            : base(ItemType.ICPCoin, _effectValue)
        {

            // Stored as a truncated integer and added to the run's gold in BeginItem, together
            // with an on-screen tip.
            CoinNum = (int)_effectValue;
        }

        public override void BeginItem()
        {
            MainPanelLogic.m_pIns.ShowRewardCoinTip(CoinNum);
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += CoinNum;
        }
    }

    /// <summary>
    /// 魔法球
    /// </summary>
    public class ICPGem : ICPItemBase
    {
        public int GemNum;
        public ICPGem(float _effectValue)    
            : base(ItemType.ICPGem, _effectValue)
        {

            GemNum = (int)_effectValue;
        }


        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gem += GemNum;
        }
    } 

    /// <summary>
    /// 宝箱狂热,表示获得一个宝箱
    /// </summary>
    public class ICPBoxFever : ICPItemBase
    {
        public ICPBoxFever(float _effectValue)
            : base(ItemType.ICPBoxFever, _effectValue)
        {
            
        }

        public override void BeginItem()
        {
            // Integer Random.Range excludes its upper bound, so the +1 makes IBPlane reachable and
            // picks one of 100, 101 or 102. The count Random.Range(1, 3) is either 1 or 2.
            int tRand = UnityEngine.Random.Range(ItemType.IBDash, ItemType.IBPlane + 1);
            ItemClassManager.m_pIns.GetItem(tRand, UnityEngine.Random.Range(1, 3), true);
            UnityEngine.Debug.Log("!!!!!!!!!!!!!!!!!tRand = " + tRand);
        }

        public override void EndItem()
        {
        }

    }


    /// <summary>
    /// 抽奖券
    /// </summary>
    public class ICPLottery : ICPItemBase
    {
        public int LotteryNum;
        public ICPLottery(float _effectValue)
            : base(ItemType.ICPLottery, _effectValue)
        {

            LotteryNum = (int)_effectValue;
        }

        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.LotteryCoinCount += LotteryNum;
        }
    }

    /// <summary>
    /// 护盾
    /// </summary>
    public class ICPShield : ICPItemBase
    {
        /// <summary>
        /// Duration after skill and VIP scaling; AddCondition can grow it while the shield runs.
        /// </summary>
        public float TimeLong;
        public Action OnShieldEnd;
        public Action OnShieldRunning;
        private float timer;
        private ProgressCntrol pc;

        public ICPShield(float _effectValue)
            : base(ItemType.ICPShield, _effectValue)
        {
            if(RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }
            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            TimeLong = _effectValue;
        }

        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.BeInShield = true;
            pc = new ProgressCntrol(m_ItemType, TimeLong);
        }

        public override void EndItem()
        {
            // pc serves as the active marker: BeginItem sets it and this method nulls it, so a
            // second EndItem call does nothing.
            if (pc != null)
            {
                RoleRunLogic.m_pIns.BeInShield = false;
                if (!pc.IsFinish())
                {
                    pc.Finish();
                    // OnShieldEnd fires only if the progress had not already finished on its own.
                    if (OnShieldEnd != null)
                    {
                        OnShieldEnd();
                    }
                }
                pc = null;
            }
        }

        public override void Update()
        {
            if (pc != null)
            {
                timer += UnityEngine.Time.deltaTime;
                ((ProgressCntrol)pc).Update(0f);
                // There are three ways out: the local timer reaching TimeLong, BeInShield being
                // cleared elsewhere, or the progress reporting its end.
                if (timer >= TimeLong)
                {
                    EndItem();
                }
                else if (!RoleRunLogic.m_pIns.BeInShield || pc.IsEnd())
                {
                    EndItem();
                }
            }
        }

        public void AddCondition(float _deltaCondition)
        {
            pc.AddCondition(_deltaCondition);
            // The progress and the local limit grow by the same amount. For example, a 5 s shield
            // extended by 3 s ends when timer reaches 8.
            TimeLong += _deltaCondition;
        }

        /// <summary>
        /// 持续时间已经到了
        /// </summary>
        /// <returns></returns>
        public bool IsFinish()
        {
            if (pc == null)
            {
                return true;
            }
            return pc.IsEnd();
        }
    }

    /// <summary>
    /// 泰坦药水
    /// </summary>
    public class ICPTitanDrug : ICPItemBase
    {
        public float TimeLong;
        private float timer;
        private ProgressCntrol pc;
        public ICPTitanDrug(float _effectValue)
            : base(ItemType.ICPTitanDrug, _effectValue)
        {
            if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }


            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            TimeLong = _effectValue;
        }

        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.BeInTitan = true;
            pc = new ProgressCntrol(m_ItemType, TimeLong);
        }

        public override void EndItem()
        {
            if (pc != null)
            {
                RoleRunLogic.m_pIns.BeInTitan = false;
                // Leaving titan form puts the role into an invincible state.
                RoleRunLogic.m_pIns.UseInvincibleState();
                if (!pc.IsFinish())
                {
                    pc.Finish();
                }
                pc = null;
            }
        }

        public override void Update()
        {
            if (pc != null)
            {
                timer += UnityEngine.Time.deltaTime;
                ((ProgressCntrol)pc).Update(0f);

                // Ends on whichever comes first, the local timer or the progress.
                if (timer >= TimeLong || pc.IsEnd())
                {
                    EndItem();
                }
            }
        }

        public void AddCondition(float _deltaCondition)
        {
            pc.AddCondition(_deltaCondition);
            TimeLong += _deltaCondition;
        }

        /// <summary>
        /// Restarts the remaining time at _conditionNew, and the progress receives the difference
        /// from what was left. For example, with TimeLong 10, timer 4 and a new value of 10, the
        /// remaining time is 6, so 4 is added; then TimeLong becomes 10 and timer 0.
        /// </summary>
        public void RefreshCondition(float _conditionNew)
        {
            float _deltaCondition = _conditionNew - (TimeLong - timer);
            pc.AddCondition(_deltaCondition);
            TimeLong = _conditionNew;
            timer = 0;
        }

        /// <summary>
        /// 持续时间已经到了
        /// </summary>
        /// <returns></returns>
        public bool IsFinish()
        {
            if (pc == null)
            {
                return true;
            }
            return pc.IsEnd();
        }
    }

    /// <summary>
    /// 闪电
    /// </summary>
    public class ICPLightning : ICPItemBase
    {
        public float TimeLong;
        /// <summary>
        /// Marks the end of the warm-up. The constructor sets it to true, but BeginItem resets it
        /// to false.
        /// </summary>
        private bool enableLightning;
        private float lightningTimer;
        private float timer;

        public ICPLightning(float _effectValue)
            : base(ItemType.ICPLightning, _effectValue)
        {
            if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.MoreTime4Item))
            {
                _effectValue = ((SkillMoreTime4Item)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.MoreTime4Item)).UseMoreTime4ItemSkill(_effectValue);
            }
            _effectValue *= Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
            TimeLong = _effectValue;
            enableLightning = true;
        }

        public override void BeginItem()
        {
            // Prepares every NPC that is active this turn for the strike; inactive NPCs are
            // skipped here and also in EndItem.
            foreach (var item in PKLogic.m_pIns.CurNPCMap)
            {
                if (item.Value.NPC4ThisTurn.activeSelf)
                {
                    PKControl pKControl = item.Value.NPC4ThisTurn.GetComponent<PKControl>();
                    pKControl.PreLightning();
                }

            }

            enableLightning = false;
            lightningTimer = 0f;
            timer = 0f;

        }

        public override void EndItem()
        {
            foreach (var item in PKLogic.m_pIns.CurNPCMap)
            {
                if (item.Value.NPC4ThisTurn.activeSelf)
                {
                    PKControl pKControl = item.Value.NPC4ThisTurn.GetComponent<PKControl>();
                    pKControl.BeInLightning = false;
                }

            }
        }

        public override void Update()
        {


            // During the warm-up, lightningTimer climbs to RoleRunLogic.LightningTime, and
            // enableLightning is set on the first frame that finds it reached.
            if (!enableLightning)
            {
                if (lightningTimer < RoleRunLogic.LightningTime)
                {
                    lightningTimer += UnityEngine.Time.deltaTime;
                }
                else
                {
                    enableLightning = true;
                }
            }

            // The main timer counts toward TimeLong only after the warm-up. For example, with
            // LightningTime 1 and TimeLong 5, EndItem is first reached about 6 s after BeginItem.
            if (enableLightning && lightningTimer >= RoleRunLogic.LightningTime)
            {
                timer += UnityEngine.Time.deltaTime;
                if (timer >= TimeLong)
                {
                    EndItem();
                }
            }

        }

        /// <summary>
        /// 持续时间已经到了
        /// </summary>
        /// <returns></returns>
        public bool IsFinish()
        {
            // Depends only on the main timer, so it stays false throughout the warm-up.
            return timer >= TimeLong;
        }
    }
    #endregion 

    #region 特权道具
    public class IPItemBase : ItemBase
    {
        public IPItemBase(int _type, float _effectValue)
            : base(_type, _effectValue)
        { 
        }
    }
    /// <summary>
    /// 冲刺道具BUFF
    /// </summary>
    public class IPDash : IPItemBase
    {
        /// <summary>
        /// The privilege dash duration is used as given, without skill or VIP scaling.
        /// </summary>
        public float TimeLong;
        public IPDash(float _effectValue)
            : base(ItemType.IPDash, _effectValue)
        {
            TimeLong = _effectValue;
        }

        public override void BeginItem()
        {
            // SpeedManager times the dash, and EndItem is empty because nothing is set here that
            // needs reverting.
            SpeedManager.m_pIns.StartDash(TimeLong, SpeedManager.SPEED_TYPE.DASH_CLASS_COMMON);
        }

        public override void EndItem()
        { }
    }
    /// <summary>
    /// 治疗BUFF
    /// </summary>
    public class IPHealHP : IPItemBase
    {
        private float healHP;
        public IPHealHP(float _effectValue)
            : base(ItemType.IPHealHP, _effectValue)
        {
            healHP = _effectValue;
        }

        public override void BeginItem()
        {
            // The stored value is divided by 100, so an effect value of 150 heals 1.5.
            RoleRunLogic.m_pIns.HealHP(healHP/100);
        }
    }
 
    /// <summary>
    /// 特权BUFF基类
    /// </summary>
    public class IPBase : IPItemBase
    {
        protected float m_fLastTime;
        protected float m_timer;
        protected bool m_bEnd;

        public IPBase(int _type, float _effectValue)
            : base(_type, _effectValue)
        { 
            m_fLastTime = _effectValue;
            m_bEnd = false;
            m_timer = 0f;
        }

        public override void BeginItem()
        { }

        public override void EndItem()
        {
            m_timer = 0f;
            m_bEnd = true;
        }

        /// <summary>
        /// Same timer as ICPBase: once m_timer exceeds m_fLastTime, EndItem runs and m_bEnd stops
        /// the count.
        /// </summary>
        public override void Update()
        {
            if (m_bEnd)
            {
                return;
            }
            m_timer += UnityEngine.Time.deltaTime;
            if (m_timer > m_fLastTime)
            {
                EndItem();
            }
        }
    }

    /// <summary>
    /// 护盾BUFF，延长持续时间
    /// </summary>
    public class IPShield : IPBase
    {
        public Action OnShieldEnd;
        public IPShield(float _effectValue)
            : base(ItemType.IPShield, _effectValue)
        { }

        public override void BeginItem()
        {
            RoleRunLogic.m_pIns.BeInShield = true;
        }

        public override void EndItem()
        {
            base.EndItem();
            // Clears the shield flag and invokes OnShieldEnd every time EndItem runs, whether the
            // timer or a caller triggered it.
            RoleRunLogic.m_pIns.BeInShield = false;
            if (OnShieldEnd != null)
            {
                OnShieldEnd();
            }
        }
    }

    /// <summary>
    /// 跳起来的高度BUFF，延长持续时间
    /// </summary>
    public class IPJump : IPBase
    {
        public Action OnShieldEnd;
        public IPJump(float _effectValue)
            : base(ItemType.ICPJump, _effectValue)
        { }

        public override void BeginItem()
        {
            // BeInJumpHigh stays set for the buff's duration; EndItem clears it.
            RoleRunLogic.m_pIns.BeInJumpHigh = true;
        }

        public override void EndItem()
        {
            base.EndItem();
            RoleRunLogic.m_pIns.BeInJumpHigh = false;
            if (OnShieldEnd != null)
            {
                OnShieldEnd();
            }
        }
    }
    #endregion

    #region 宝箱中拾取
    public class IBItemBase : ItemBase
    {
        public IBItemBase(int _type, float _effectValue)
            : base(_type, _effectValue)
        { 
        }
    }

    /// <summary>
    /// 冲刺
    /// </summary>
    public class IBDash : IBItemBase
    {
        public float TimeLong;
        private ProgressCntrol pc;
        public IBDash(float _effectValue)
            : base(ItemType.IBDash, _effectValue)
        {
            TimeLong = _effectValue;
        }

        public override void BeginItem()
        {
            // Uses the reinforced dash class and also enables coin attraction and the limit-dash
            // panel, all of which EndItem reverts.
            SpeedManager.m_pIns.StartDash(TimeLong, SpeedManager.SPEED_TYPE.DASH_CLASS_REINFORCE);
            RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
            MainPanelLogic.m_pIns.ShowLimitDash();

            pc = new ProgressCntrol(m_ItemType, TimeLong);
        }

        public override void EndItem()
        {
            RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
            MainPanelLogic.m_pIns.HideLimitDash();
            if (pc != null && !pc.IsFinish())
            {
                pc.Finish();
                pc = null;
            }
        }

        public override void Update()
        {
            if (pc != null)
            {
                ((ProgressCntrol)pc).Update(0f);
            }
        }
    }

    /// <summary>
    /// 增加血量
    /// </summary>
    public class IBMoreHP : IBItemBase
    {
        private float moreHP;
        public IBMoreHP(float _effectValue)
            : base(ItemType.IBMoreHP, _effectValue)
        {

            moreHP = _effectValue;
        }

        public override void BeginItem()
        {
            // Raises the upper HP limit by a fixed amount of 1.
            RoleRunLogic.m_pIns.AddUpperHP(1);
        }
    }

    /// <summary>
    /// 大家飞，飞起来
    /// </summary>
    public class IBPlane : IBItemBase
    {
        private ProgressCntrol pc;
        public IBPlane(float _effectValue)
            : base(ItemType.IBPlane, _effectValue)
        {
        }

        public override void BeginItem()
        {
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Sit_PaperPlane);

            UnityEngine.Vector3 vec = SceneBuilder.m_pIns.CreateBeginPlaneRoad(500);

            // The flight time is looked up from ItemClassManager by item type when the item is
            // used, not taken from the constructor's argument.
            float _condition = ItemClassManager.m_pIns.GetItemEffectValue(m_ItemType);
            FlyControl.m_pIns.SetConditionFlyTime(_condition);

            // Switches the camera to chase mode and the role to flying speed and plane animation
            // before FlyControl applies its box-item configuration.
            CameraFocus.m_pIns.EnableChasedSatate();
            RoleControl.m_pIns.ModifyFlySpeed();
            RoleControl.m_pIns.PlaneAnim(true);
            FlyControl.m_pIns.SetBeginItemConf();
            pc = new ProgressCntrol(m_ItemType, _condition);
        }

        public override void EndItem()
        {
            if (pc != null && !pc.IsFinish())
            {
                pc.Finish();
                pc = null;
            }
        }

        public override void Update()
        {
            if (pc != null)
            {
                ((ProgressCntrol)pc).Update(0f);
            }
        }
    }
    #endregion
}
