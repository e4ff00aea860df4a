/*
 * Fills the magic box panel with the title texts, the active box description, the per-currency
 * price slots, and either the cost group or the remaining-chance group. Awake publishes the
 * instance in m_pIns. Show redraws the whole panel, while RefeshRemainChance updates only the
 * chance counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicBoxView : MonoBehaviour
{
    public static MagicBoxView m_pIns = null;
    public UILabel Title;
    public UILabel TitleDesc;
    public UILabel MagicBoxDesc;
    public GameObject Root;
    public List<UISprite> CurrencyIconLst;
    public List<UILabel> CurrencyValueLst;
    public UILabel RemainPreAnswerChance;
    public UILabel LastTimes;
    public GameObject CostParObj;
    public GameObject RemainChanceLab;

    void Awake()
    {
        m_pIns = this;
    }

    public void Show(string _title, string _titleDesc, string _mbDesc, CurrencyTypeValuePair[] _cnArr)
    {
        // Both groups start hidden, and the chance check at the end turns one of them back on.
        CostParObj.SetActive(false);
        RemainChanceLab.SetActive(false);
        ExMethod.SetText(Title, _title);
        ExMethod.SetText(TitleDesc, _titleDesc);
        // An empty description hides Root.
        if (_mbDesc.Equals(string.Empty))
            Root.SetActive(false);
        else
            Root.SetActive(true);

        ExMethod.SetText(MagicBoxDesc, _mbDesc);
        for (int i = 0; i < _cnArr.Length; i++)
        {
            // The currency type value indexes both lists, so each list needs one slot per currency
            // type. Slots for currencies missing from the array keep their previous state.
            int idx = (int)_cnArr[i].CurrencyType;
            // A zero or negative amount hides the icon and clears the text.
            if (_cnArr[i].CurrencyValue <= 0)
            {
                CurrencyIconLst[idx].enabled = false;
                ExMethod.SetText(CurrencyValueLst[idx], string.Empty);
            }
            else
            {
                CurrencyIconLst[idx].enabled = true;
                ExMethod.SetText(CurrencyValueLst[idx], _cnArr[i].CurrencyValue);
            }
        }

        int chance = GamePlayerPrefsData.Instance.PreWarAnswerChance;
        // With no free chances left the cost group shows; otherwise the chance label shows, with
        // the count in LastTimes.
        if (chance <= 0)
        {
            RemainChanceLab.SetActive(false);
            CostParObj.SetActive(true);
        }
        else
        {
            CostParObj.SetActive(false);
            RemainChanceLab.SetActive(true);
            ExMethod.SetText(RemainPreAnswerChance, "次数:    /3");
            ExMethod.SetText(LastTimes, chance);
        }
    }

    public void RefeshRemainChance(int _chance)
    {
        ExMethod.SetText(RemainPreAnswerChance, "次数:    /3");
        ExMethod.SetText(LastTimes, _chance);
        // Only switches back to the cost group once chances run out; a positive count leaves
        // visibility as it was.
        if(_chance <=0)
        {
            RemainChanceLab.SetActive(false);
            CostParObj.SetActive(true);
        }
    }
}
