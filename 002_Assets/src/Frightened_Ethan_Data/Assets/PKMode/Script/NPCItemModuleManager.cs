/*
 * Decides how a newly picked-up item joins the NPC's active items. AddItem looks up the effect
 * value for the type and level and builds the matching item through getItem. It then applies a
 * stacking rule for each type. Some types replace an active item of the same type. Shield, titan
 * drug and dash lengthen an unfinished item when the NPC is already in that state. The rest simply
 * begin. Update forwards the frame tick to every stored item, and EndAllItem ends and clears them
 * all.
 */
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
public class NPCItemModuleManager
{
    /// <summary>
    /// Holds begun items, including finished ones, until AddItem prunes them or EndAllItem clears
    /// the list.
    /// </summary>
    private IList<NPCICPItemBase> m_ItemList;

    public bool SorbCoin;

    public NPCItemModuleManager()
    {
        this.m_ItemList = new List<NPCICPItemBase>();
        this.SorbCoin = false;
    }

    public void AddItem(int _type, int _level, PKControl _pk)
    {
        NPCICPItemBase itemBase = null;

        float _effectValue = 0;
		// Config values are indexed by type, then by level. Shield, titan drug and lightning fall
		// back to 30, 7 and 10 when their type is missing, and any other missing type keeps 0.
		if (ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap.ContainsKey(_type))
		{
			_effectValue = ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[_type][_level].EffectValue;
		}
		else if (_type == ItemType.ICPShield)
		{
			_effectValue = 30;
		}
		else if (_type == ItemType.ICPTitanDrug)
		{
			_effectValue = 7;
		}
		else if (_type == ItemType.ICPLightning)
		{
			_effectValue = 10;
		}

        // Unknown types yield null, and the pickup is dropped before anything changes.
        itemBase = getItem(_type, _effectValue);
        if (itemBase == null)
            return;

        // Magnet and jump replace: every existing item of the same type is ended and removed
        // before the new one begins.
        if (_type == ItemType.ICPMagnet || _type == ItemType.ICPJump)
        {
            for (int i = 0; i < this.m_ItemList.Count; i++)
            {
                if (this.m_ItemList[i].m_ItemType == _type)
                {
                    this.m_ItemList[i].EndItem();
                    this.m_ItemList.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the next element from being skipped;
                    // every loop below uses the same pattern.
                    i--;
                }
            }

            itemBase.BeginItem(_pk);
            this.m_ItemList.Add(itemBase);
        }
        else if (_type == ItemType.ICPShield)
        {
            bool exsistSameShieldItem = false;
            // While shielded, the first unfinished shield absorbs the new one's TimeLong, so a
            // shield of TimeLong 30 becomes 60 while its timer keeps running. Finished shields met
            // on the way are removed without EndItem. The new item's BeginItem is not called in
            // that case, so the added amount is the value before any skill extension.
            if (_pk.BeInShield)
            {
                for (int i = 0; i < this.m_ItemList.Count; i++)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPShield)
                    {
                        if (!(this.m_ItemList[i] as NPCICPShield).IsFinish())
                        {
                            (this.m_ItemList[i] as NPCICPShield).AddCondition((itemBase as NPCICPShield).TimeLong);
                            exsistSameShieldItem = true;
                            break;
                        }
                        else
                        {
                            this.m_ItemList.RemoveAt(i);
                            i--;
                        }
                    }
                }

                if (!exsistSameShieldItem)
                {
                    itemBase.BeginItem(_pk);
                    this.m_ItemList.Add(itemBase);
                }
            }
            else
            {
                for (int i = 0; i < this.m_ItemList.Count; i++)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPShield)
                    {
                        this.m_ItemList[i].EndItem();
                        this.m_ItemList.RemoveAt(i);
                        i--;
                    }
                }
                itemBase.BeginItem(_pk);
                this.m_ItemList.Add(itemBase);
            }
        }
        else if (_type == ItemType.ICPTitanDrug)
        {
            // Titan stacks only in the settled titan state, not while turning into or out of it;
            // any other state ends and replaces the existing titan drugs.
            if (_pk.BeInTitan && !_pk.BeDeTitaning && !_pk.BeTitaning)
            {
                for (int i = 0; i < this.m_ItemList.Count; i++)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPTitanDrug)
                    {
                        if (!(this.m_ItemList[i] as NPCICPTitanDrug).IsFinish())
                        {
                            (this.m_ItemList[i] as NPCICPTitanDrug).AddCondition((itemBase as NPCICPTitanDrug).TimeLong);
                            break;
                        }
                        else
                        {
                            this.m_ItemList.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.m_ItemList.Count; i++)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPTitanDrug)
                    {
                        this.m_ItemList[i].EndItem();
                        this.m_ItemList.RemoveAt(i);
                        i--;
                    }
                }
                itemBase.BeginItem(_pk);
                this.m_ItemList.Add(itemBase);
            }
        }
        else if (_type == ItemType.ICPLightning)
        {
            for (int i = 0; i < this.m_ItemList.Count; i++)
            {
                if (this.m_ItemList[i].m_ItemType == ItemType.ICPLightning)
                {
                    this.m_ItemList[i].EndItem();
                    this.m_ItemList.RemoveAt(i);
                    i--;
                }
            }
            itemBase.BeginItem(_pk);
            this.m_ItemList.Add(itemBase);
        }
        else if (_type == ItemType.ICPDash)
        {
            bool tmp_sign = false;
            // A running dash is lengthened through AddCondition, which also lengthens the speed
            // manager's dash; nulling itemBase marks the new item as discarded.
            if (_pk.BeInDash)
            {
                for (int i = 0; i < this.m_ItemList.Count; i++)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPDash)
                    {
                        if (!(this.m_ItemList[i] as NPCICPDash).IsFinish())
                        {
                            (this.m_ItemList[i] as NPCICPDash).AddCondition((itemBase as NPCICPDash).TimeLong);
                            itemBase = null;
                            tmp_sign = true;

                            break;
                        }
                        else
                        {
                            this.m_ItemList.RemoveAt(i);
                            i--;
                        }
                    }
                }

                if (!tmp_sign)
                {
                    itemBase.BeginItem(_pk);
                    this.m_ItemList.Add(itemBase);
                }
            }
            else
            {
                // Outside a dash, old dash items are dropped without EndItem and the new dash
                // begins.
                for (int i = 0; i < this.m_ItemList.Count; i++)
                {
                    if (this.m_ItemList[i].m_ItemType == ItemType.ICPDash)
                    {
                        this.m_ItemList.RemoveAt(i);
                        i--;
                    }
                }

                itemBase.BeginItem(_pk);
                this.m_ItemList.Add(itemBase);
            }
        }
        else
        {
            // Heal, coin and gem apply once in BeginItem and then stay in the list.
            itemBase.BeginItem(_pk);
            this.m_ItemList.Add(itemBase);
        }
    }

    private NPCICPItemBase getItem(int _type, float _effectValue)
    {
        NPCICPItemBase tmpItem = null;
        if (_type == ItemType.ICPMagnet)
        {
            tmpItem = new NPCICPMagnet(_effectValue);
        }
        else if (_type == ItemType.ICPDash)
        {
            tmpItem = new NPCICPDash(_effectValue);
        }
        else if (_type == ItemType.ICPJump)
        {
            tmpItem = new NPCICPJump(_effectValue);
        }
        else if (_type == ItemType.ICPHealHP)
        {
            tmpItem = new NPCICPHealHP(_effectValue);
        }
        else if (_type == ItemType.ICPCoin)
        {
            tmpItem = new NPCICPCoin(_effectValue);
        }
        else if (_type == ItemType.ICPGem)
        {
            tmpItem = new NPCICPGem(_effectValue);
        }
        else if (_type == ItemType.ICPShield)
        {
            tmpItem = new NPCICPShield(_effectValue);
        }
        else if (_type == ItemType.ICPTitanDrug)
        {
            tmpItem = new NPCICPTitanDrug(_effectValue);
        }
        else if (_type == ItemType.ICPLightning)
        {
            tmpItem = new NPCICPLightning(_effectValue);
        }
        return tmpItem;
    }

    /// <summary>
    /// Must be called each frame for timed items to expire; it ticks every listed item, finished or
    /// not.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < this.m_ItemList.Count; i++)
        {
            this.m_ItemList[i].Update();
        }
    }

    /// <summary>
    /// Ends each item in list order, then empties the list and resets SorbCoin.
    /// </summary>
    public void EndAllItem()
    {
        for (int i = 0; i < this.m_ItemList.Count; i++)
        {
            this.m_ItemList[i].EndItem();
        }
        this.m_ItemList.Clear();
        this.SorbCoin = false;
    }
}
