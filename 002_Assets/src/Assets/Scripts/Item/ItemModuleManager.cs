/*
 * Keeps the list of item effects that are currently running and decides how a newly picked-up item
 * interacts with the ones already active. AddItem first works out an effect value, from the item
 * config by level, from built-in defaults, or from an explicit time. It then builds the item
 * through getItem and applies per-type rules: the new item replaces, extends or coexists with
 * matching entries. Update ticks every entry each frame, and EndAllItem stops them all and resets
 * the run state. BeCanCreateItem separately rate-limits item creation by road index.
 */
using System;
using System.Collections.Generic;

using GameLogicNew.ItemLogic;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// 用于控制各种效果的类
    /// </summary>
    public class ItemModuleManager
    {
        // 道具列表
        private IList<ItemBase> m_ItemList;

        /// <summary>
        /// Cleared in the constructor and again by EndAllItem, so each run starts with it off;
        /// nothing in this class reads it.
        /// </summary>
        public bool SorbCoin = false;

        // 道具类的实例
        public ItemModuleManager()
        {
            this.m_ItemList = new List<ItemBase>();
            this.SorbCoin = false;
        }

        /// <summary>
        /// 增加一个道具
        /// </summary>
        /// <param name="_type">道具类型</param>
        /// <param name="_level">道具等级</param>
        /// <param name="_time">道具作用时间</param>
        public void AddItem(int _type, int _level, int _time = -1)
        {
            ItemBase tItemBase = null;
            float tEffectValue = 0f;
            // -1 means no explicit duration was given, so the value comes from the config or the
            // defaults; any other _time is used directly as the effect value.
            if (_time == -1)
            {
                // The config is indexed by type and then by level, so _level must be a valid key
                // for that type. A level of -1, or a type missing from the config, falls through
                // to the fixed defaults.
                if (_level != -1 && ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap.ContainsKey(_type))
                {
                    tEffectValue = ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[_type][_level].EffectValue;
                }
                else
                {                  
                    // Only the shield, titan drug and lightning have fallbacks (30, 7 and 20);
                    // every other type gets 0. For example, AddItem(ICPShield, -1) yields 30.
                    if (_type == ItemType.ICPShield)
                    {
                        tEffectValue = 30;
                    }
                    if (_type == ItemType.ICPTitanDrug)
                    {
                        tEffectValue = 7;
                    }
                    if (_type == ItemType.ICPLightning)
                    {
                        tEffectValue = 20;
                    }
                }
            }
            else
            {
                tEffectValue = _time;
            }

            // getItem returns null for any type it does not list, and every branch below calls
            // BeginItem or casts on the result, so _type must be one that getItem builds.
            tItemBase = this.getItem(_type, tEffectValue);
            // Magnet and double jump never stack: each existing entry of the same type is ended
            // and removed, and the new one starts with its full duration.
            if (_type == ItemType.ICPMagnet || _type == ItemType.ICPJump)
            {
                // 磁铁/二段跳道具
                for (int i = 0; i < this.m_ItemList.Count; ++i)
                {
                    if (this.m_ItemList[i].m_ItemType == _type)
                    {
                        this.m_ItemList[i].EndItem();
                        this.m_ItemList.RemoveAt(i);
                        // Stepping i back after RemoveAt keeps the element that shifted into slot
                        // i from being skipped; every removal loop in this method relies on this.
                        --i;
                    }
                }

                tItemBase.BeginItem();
                this.m_ItemList.Add(tItemBase);
            }
            else if (_type == ItemType.ICPShield)
            {
                ICPShield iCPShield = (tItemBase as ICPShield);
                // The end handler is attached before the branches below, so it is attached even
                // when the new shield only extends an existing one and is never begun.
                iCPShield.OnShieldEnd += new Action(RoleRunLogic.m_pIns.CurSheilAdd.OnShieldEnd);
                bool exsistSameShieldItem = false;
                // While already shielded, the first unfinished shield found absorbs the new
                // shield's TimeLong and the new item is discarded. Finished entries met along the
                // way are removed without calling EndItem.
                if (RoleRunLogic.m_pIns.BeInShield)
                {
                    for (int i = 0; i < this.m_ItemList.Count; ++i)
                    {
                        if (this.m_ItemList[i].m_ItemType == ItemType.ICPShield)
                        {
                            // 如果在金盾状态，区分角色带入的金盾卡与消费道具的金盾卡
                            if (!(this.m_ItemList[i] as ICPShield).IsFinish())
                            {
                                (this.m_ItemList[i] as ICPShield).AddCondition((tItemBase as ICPShield).TimeLong);
                                exsistSameShieldItem = true;
                                break;
                            }
                            else
                            {
                                this.m_ItemList.RemoveAt(i);
                                --i;
                            }
                        }
                        else if (this.m_ItemList[i].m_ItemType == ItemType.IPShield)
                        {
                            // 如果在金盾状态，区分角色带入的金盾卡与消费道具的金盾卡
                            if (!MainPanelLogic.m_pIns.IPShieldInShop.IsFinish())
                            {
                                float tAddTime = (tItemBase as ICPShield).TimeLong;
                                MainPanelLogic.m_pIns.IPShieldInShop.AddCondition(tAddTime);
                                exsistSameShieldItem = true;
                                break;
                            }
                            else
                            {
                                this.m_ItemList.RemoveAt(i);
                                --i;
                            }
                        }
                    }

                    if (!exsistSameShieldItem)
                    {
                        tItemBase.BeginItem();
                        this.m_ItemList.Add(tItemBase);
                    }
                }
                else
                {
                    // When not shielded, every shield of either kind is ended and removed first,
                    // so only the new shield remains active.
                    for (int i = 0; i < this.m_ItemList.Count; ++i)
                    {
                        if (this.m_ItemList[i].m_ItemType == ItemType.ICPShield || this.m_ItemList[i].m_ItemType == ItemType.IPShield)
                        {
                            this.m_ItemList[i].EndItem();
                            this.m_ItemList.RemoveAt(i);
                            --i;
                        }
                    }

                    tItemBase.BeginItem();
                    this.m_ItemList.Add(tItemBase);
                }
            }
            else if (_type == ItemType.IPShield)
            {
                // A shop shield replaces only earlier shop shields; any ICPShield entries are left
                // running.
                IPShield iPShield = (tItemBase as IPShield);
                iPShield.OnShieldEnd += new Action(RoleRunLogic.m_pIns.CurSheilAdd.OnShieldEnd);
                for (int i = 0; i < this.m_ItemList.Count; ++i)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.IPShield)
                    {
                        this.m_ItemList[i].EndItem();
                        this.m_ItemList.RemoveAt(i);
                        --i;
                    }
                }

                tItemBase.BeginItem();
                this.m_ItemList.Add(tItemBase);
            }
            else if (_type == ItemType.IPJump)
            {
                IPJump iPJump = (tItemBase as IPJump);
                for (int i = 0; i < this.m_ItemList.Count; ++i)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.IPJump)
                    {
                        this.m_ItemList[i].EndItem();
                        this.m_ItemList.RemoveAt(i);
                        --i;
                    }
                }

                tItemBase.BeginItem();
                this.m_ItemList.Add(tItemBase);
            }
            else if (_type == ItemType.ICPTitanDrug)
            {
                // Lightning state is cleared before anything else, whichever branch runs.
                RoleRunLogic.m_pIns.BeInLightning = false;
                // Extending applies only while titan mode is fully active, not during its start or
                // end transitions. In those transitions the else branch ends the running drug and
                // starts the new one.
                if (RoleRunLogic.m_pIns.BeInTitan && !Singleton<TitanRunningData>.Instance.BeDeTitaning && !Singleton<TitanRunningData>.Instance.BeTitaning)
                {
                    // 魔神模式/效果中/减效果动画时不能使用
                    for (int i = 0; i < this.m_ItemList.Count; ++i)
                    {
                        // Only the first unfinished titan drug is refreshed, and the new item is
                        // never added in this branch. If every titan entry has already finished,
                        // they are removed and no titan item is added.
                        if (this.m_ItemList[i].m_ItemType == ItemType.ICPTitanDrug)
                        {
                            // 如果在魔神状态，刷新魔神持续时间
                            if (!(this.m_ItemList[i] as ICPTitanDrug).IsFinish())
                            {
                                (this.m_ItemList[i] as ICPTitanDrug).RefreshCondition((tItemBase as ICPTitanDrug).TimeLong);
                                break;
                            }
                            else
                            {
                                this.m_ItemList.RemoveAt(i);
                                --i;
                            }
                        }
                    }
                }
                else
                {
                    // 不在魔神状态，则魔神道具替换成魔神状态
                    for (int i = 0; i < this.m_ItemList.Count; ++i)
                    {
                        if (this.m_ItemList[i].m_ItemType == ItemType.ICPTitanDrug)
                        {
                            this.m_ItemList[i].EndItem();
                            this.m_ItemList.RemoveAt(i);
                            --i;
                        }
                    }

                    tItemBase.BeginItem();
                    this.m_ItemList.Add(tItemBase);
                }
            }
            else if (_type == ItemType.ICPLightning)
            {
                for (int i = 0; i < this.m_ItemList.Count; ++i)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPLightning)
                    {
                        this.m_ItemList[i].EndItem();
                        this.m_ItemList.RemoveAt(i);
                        --i;
                    }
                }

                tItemBase.BeginItem();
                this.m_ItemList.Add(tItemBase);
            }
            else if (_type == ItemType.ICPDash)
            {
                bool exsistSameTimeBuffItem = false;
                // While dashing, the first dash-related entry decides the outcome. An unfinished
                // ICPDash gets the time added. An unfinished shop dash gets the time added both to
                // MainPanelLogic's instance and to SpeedManager. An IBDash just discards the new
                // item.
                if (RoleControl.m_pIns.m_bDash)
                {
                    // 在冲刺状态中使用冲刺道具
                    for (int i = 0; i < this.m_ItemList.Count; ++i)
                    {
                        if (this.m_ItemList[i].m_ItemType == ItemType.ICPDash)
                        {
                            // 如果已经在冲刺状态中，则冲刺道具与冲刺道具共存，累加冲刺时间
                            if (!(this.m_ItemList[i] as ICPDash).IsFinish())
                            {
                                (this.m_ItemList[i] as ICPDash).AddCondition((tItemBase as ICPDash).TimeLong);
                                tItemBase = null;
                                exsistSameTimeBuffItem = true;
                                break;
                            }
                            else
                            {
                                // Finished dash entries are dropped without EndItem, and the
                                // search goes on to the next entry.
                                this.m_ItemList.RemoveAt(i);
                                --i;
                            }
                        }
                        else if (this.m_ItemList[i].m_ItemType == ItemType.IPDash)
                        {
                            if (!MainPanelLogic.m_pIns.IPDashInShop.IsFinish())
                            {
                                float tAddTime = (tItemBase as ICPDash).TimeLong;
                                MainPanelLogic.m_pIns.IPDashInShop.AddCondition(tAddTime);
                                SpeedManager.m_pIns.AddDashTime(tAddTime);
                                tItemBase = null;
                                exsistSameTimeBuffItem = true;
                                break;
                            }
                            else
                            {
                                this.m_ItemList.RemoveAt(i);
                                --i;
                            }
                        }
                        else if (this.m_ItemList[i].m_ItemType == ItemType.IBDash)
                        {
                            tItemBase = null;
                            exsistSameTimeBuffItem = true;
                            break;
                            // 如果已经在冲刺状态中，则角色带入的冲刺卡與冲刺道具共存
                        }
                    }

                    // The new dash starts only when no running dash took its time.
                    if (!exsistSameTimeBuffItem)
                    {
                        tItemBase.BeginItem();
                        this.m_ItemList.Add(tItemBase);
                    }
                }
                else
                {
                    // 不在冲刺状态中使用冲刺道具
                    for (int i = 0; i < this.m_ItemList.Count; ++i)
                    {
                        // When not dashing, all three dash kinds are removed without EndItem, and
                        // then the new dash begins.
                        if (this.m_ItemList[i].m_ItemType == ItemType.ICPDash || this.m_ItemList[i].m_ItemType == ItemType.IPDash ||
                            this.m_ItemList[i].m_ItemType == ItemType.IBDash)
                        {
                            this.m_ItemList.RemoveAt(i);
                            --i;
                        }
                    }

                    tItemBase.BeginItem();
                    this.m_ItemList.Add(tItemBase);
                }
            }
            else if (_type == ItemType.ICPGem)
            {
                // The gem animation is triggered before the item begins, and gem items stack
                // without any deduplication.
                MainPanelLogic.m_pIns.PlayGemAnim();
                tItemBase.BeginItem();
                this.m_ItemList.Add(tItemBase);
            }
            else
            {
                // 增加效果
                tItemBase.BeginItem();
                this.m_ItemList.Add(tItemBase);
            }
        }


        /// <summary>
        /// 增加效果
        /// </summary>
        /// <param name="_type">效果类别</param>
        /// <param name="_effectValue">效果值</param>
        private ItemBase getItem(int _type, float _effectValue)
        {
            // Maps each known type constant to its item class, passing the effect value to the
            // constructor; unknown types return null.
            ItemBase tItemBase = null;
            if (_type == ItemType.ICPMagnet)
            {
                tItemBase = new ICPMagnet(_effectValue);
            }
            else if (_type == ItemType.ICPDash)
            {
                tItemBase = new ICPDash(_effectValue);
            }
            else if (_type == ItemType.ICPJump)
            {
                tItemBase = new ICPJump(_effectValue);
            }
            else if (_type == ItemType.ICPHealHP)
            {
                tItemBase = new ICPHealHP(_effectValue);
            }
            else if (_type == ItemType.ICPPlane)
            {
                tItemBase = new ICPPlane(_effectValue);
            }
            else if (_type == ItemType.ICPBoxFever)
            {
                tItemBase = new ICPBoxFever(_effectValue);
            }
            else if (_type == ItemType.ICPCoin)
            {
                tItemBase = new ICPCoin(_effectValue);
            }
            else if (_type == ItemType.ICPGem)
            {
                tItemBase = new ICPGem(_effectValue);
            }
            else if (_type == ItemType.ICPLottery)
            {
                tItemBase = new ICPLottery(_effectValue);
            }
            else if (_type == ItemType.ICPShield)
            {
                tItemBase = new ICPShield(_effectValue);
            }
            else if (_type == ItemType.ICPTitanDrug)
            {
                tItemBase = new ICPTitanDrug(_effectValue);
            }
            else if (_type == ItemType.ICPLightning)
            {
                tItemBase = new ICPLightning(_effectValue);
            }
            else if (_type == ItemType.IBDash)
            {
                tItemBase = new IBDash(_effectValue);
            }
            else if (_type == ItemType.IBMoreHP)
            {
                tItemBase = new IBMoreHP(_effectValue);
            }
            else if (_type == ItemType.IPJump)
            {
                tItemBase = new IPJump(_effectValue);
            }
            else if (_type == ItemType.IBPlane)
            {
                tItemBase = new IBPlane(_effectValue);
            }
            else if (_type == ItemType.IPDash)
            {
                tItemBase = new IPDash(_effectValue);
            }
            else if (_type == ItemType.IPHealHP)
            {
                tItemBase = new IPHealHP(_effectValue);
            }
            else if(_type == ItemType.IPShield)
            {
                tItemBase = new IPShield(_effectValue);
            }
            return tItemBase;
        }

        /// <summary>
        /// 道具类的时间方法，用于刷新状态
        /// </summary>
        public void Update()
        {
            // Entries are ticked in insertion order and are never removed here. They stay in the
            // list until AddItem replaces them or EndAllItem clears it.
            for (int i = 0; i < this.m_ItemList.Count; ++i)
            {
                this.m_ItemList[i].Update();
            }
        }

        /// <summary>
        /// 停止使用所有道具
        /// </summary>
        public void EndAllItem()
        {
            // Each entry gets EndItem before the list is cleared, so item effects can undo
            // themselves.
            for (int i = 0; i < this.m_ItemList.Count; ++i)
            {
                this.m_ItemList[i].EndItem();
            }

            this.m_ItemList.Clear();
            // The road gate and the coin flag are reset so that the next run starts fresh.
            m_LastCoinRoad = -1;
            this.SorbCoin = false;
        }


        /// <summary>
        /// -1 means no road has been accepted yet in this run.
        /// </summary>
        int m_LastCoinRoad = -1;
        public bool BeCanCreateItem(int roadID)
        {
            // A road is accepted on the first call or when it lies more than 2 past the last
            // accepted road. For example, with the last accepted road at 5, roads 6 and 7 return
            // false and road 8 returns true and becomes the new mark. Rejected calls leave the
            // mark unchanged, and lower road IDs are always rejected.
            if (m_LastCoinRoad == -1 || roadID > m_LastCoinRoad + 2)
            {
                m_LastCoinRoad = roadID;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
