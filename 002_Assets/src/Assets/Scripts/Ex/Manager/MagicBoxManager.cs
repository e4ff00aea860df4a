/*
 * Runs the magic box feature: it lazily creates its config and running data, levels the box up by
 * spending currency, charges for or consumes a free pre-battle answer attempt, and rolls a random
 * box type to show on the view. Every price, description and effect value is looked up at
 * MBRunningData.CommonCurLevel, so that level indexes each per-level table. Awake publishes the
 * instance in m_pIns. RandomMB expects the effect object passed to SetMagicBoxEffect to be set
 * first.
 */
using UnityEngine;
using System;

public class MagicBoxManager : MonoBehaviour
{
    private MagicBoxConfig _mbConfig;
    /// <summary>
    /// Created on first access, so callers always get an instance.
    /// </summary>
    public MagicBoxConfig MBConfig
    {
        get
        {
            if(_mbConfig == null)
            {
                _mbConfig = new MagicBoxConfig();
            }
            return _mbConfig;
        }
        private set { _mbConfig = value; }
    }

    private MagicBoxRunningData _mbRunningData;
    public MagicBoxRunningData MBRunningData
    {
        get
        {
            if (_mbRunningData == null)
            {
                _mbRunningData = new MagicBoxRunningData();
            }
            return _mbRunningData;
        }
        private set { _mbRunningData = value; }
    }

    public static  MagicBoxManager m_pIns = null;
    GameObject magicBoxEffect = null;

    void Awake()
    {
        m_pIns = this;
    }

    public bool Upgrade(MagicBoxType _mbType)
    {
        // The cap is the number of level entries for the chosen type, but it is compared with the
        // shared CommonCurLevel. With 5 entries, a current level of 5 already returns false.
        int maxLevel = MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map.Count;
        if (MBRunningData.CommonCurLevel >= maxLevel)
        {
            MyDebug.LogError("Has Been Max Level!!");
            return false;
        }

        // The cost of leaving the current level is that level's UCArr. The check runs before
        // spending, so a short balance leaves currency untouched.
        CurrencyTypeValuePair[] upgradeCnArr = MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[MBRunningData.CommonCurLevel].UCArr;
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, upgradeCnArr))
        {
            MyDebug.LogError("Currency Not Enough To Upgrade!!");
            return false;
        }
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, upgradeCnArr);
        MBRunningData.Upgrade();
        return true;
    }

    public void SetMagicBoxEffect(GameObject _magicBoxEffect)
    {
        magicBoxEffect = _magicBoxEffect;
    }

    public bool m_bPreAnswerRight = false;
    public void PreAnswerStart()
    {
        // The price always comes from the MBCoin entry at the current level.
        CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;
        int preWarChance = GamePlayerPrefsData.Instance.PreWarAnswerChance;
        // A remaining free chance opens the panel without charging. Otherwise the price is spent
        // first, and a short balance only logs an error and opens nothing.
        if (preWarChance > 0)
        {
            PreWarAnswerPanelLogic.m_pInstance.OnEnter(cnArr);
        }
        else
        {
            if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, cnArr))
            {
                MyDebug.LogError("Currency Not Enough To Purchase!!");
            }
            else
            {
                ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, cnArr);
                PreWarAnswerPanelLogic.m_pInstance.OnEnter(cnArr);
            }
        }
    }

    public void RandomMB()
    {
        CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;

        // Random.Range with int arguments excludes its upper bound, so with N enum names this
        // yields 1 through N.
        MagicBoxType mbType = (MagicBoxType)UnityEngine.Random.Range(1, Enum.GetNames(typeof(MagicBoxType)).Length+1);
        MBRunningData.ActiveMBType((int)mbType);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        GameObject effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MYSTERIOUSBOX, false);
        effectObj.transform.position = this.transform.position;
        // The spawned effect is destroyed after one second.
        GameObject.Destroy(effectObj, 1f);
        magicBoxEffect.SetActive(true);
        MagicBoxView.m_pIns.Show(MBConfig.MBConfigInfo.Name, MBConfig.MBConfigInfo.Desc, GetDesc(mbType), cnArr);
    }

    public void ShowSetting()
    {
        CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;
        string mbDesc = string.Empty;
        // -1 means no box is active. The description then stays empty, which makes the view hide
        // its description root.
        if (MBRunningData.CurActiveMB != -1)
        {
            mbDesc = GetDesc((MagicBoxType)MBRunningData.CurActiveMB);
        }
        MagicBoxView.m_pIns.Show(MBConfig.MBConfigInfo.Name, MBConfig.MBConfigInfo.Desc, mbDesc, cnArr);
    }

    /// <summary>
    /// Button entry point: it starts the pre-answer flow and then plays the button sound.
    /// </summary>
    public void Invoke_RandomMB()
    {
        PreAnswerStart();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Reset()
    {
        MBRunningData.Reset();
        // The null check lets Reset run before any effect object has been set.
        if (magicBoxEffect != null)
            magicBoxEffect.SetActive(false);
    }

    public float GetEffectValue(MagicBoxType _mbType)
    {
        int level = MBRunningData.CommonCurLevel;
        // EV is stored as a percentage, so 25 returns 0.25.
        return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[level].EV / 100.0f;
    }

    public string GetDesc(MagicBoxType _mbType)
    {
        int level = MBRunningData.CommonCurLevel;
        // Every "X" in the type's description is replaced with the raw EV for the current level,
        // so EV 25 turns "X%" into "25%".
        return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Desc.Replace("X", MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[level].EV.ToString());
    }

    public string GetName(MagicBoxType _mbType)
    {
        return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Name;
    }
}
