/*
 * Fills one skill row: the description, and a lock line that reads as unlocked or names the level
 * that unlocks the skill.
 */
using UnityEngine;  

public class SkillItem : MonoBehaviour
{
    [SerializeField]
    UILabel skillDesc;
    [SerializeField]
    UILabel lockDesc;
    [SerializeField]
    GameObject getObj;
    [SerializeField]
    UISprite maskSpr;

    public void Init(SkillType _skill, int _num, int _level, bool _get)  
    {
        // A None skill hides the row, and no label is touched.
        if(_skill == SkillType.None)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true); 
        // Every "X" in the configured description becomes _num, so "Attack +X" with 5 reads
        // "Attack +5".
        skillDesc.SetText(SkillManager.m_pIns.GetSkillConfig(_skill).SkillDesc.Replace("X", _num.ToString()));
        getObj.SetActive(_get);
        if (_get)
        {
            lockDesc.SetText("已 解 锁");
            // RGB bytes are divided by 255 because Color takes components from 0 to 1.
            skillDesc.color = new Color((float)113/255f, (float)197/255f, (float)50/255f);
        }
        else
        {
            lockDesc.SetText("Lv" + _level + "解锁");
            skillDesc.color = new Color((float)184/255f, (float)120/255f, (float)89/255f);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
