/*
 * Fills one side of the PK result from plain values: a head sprite named from the role number, the
 * name from RoleConfigMap, and a text score.
 */
using UnityEngine;

// PK 结算的一方：胜负标志、头像、名字、得分；比分相同时显示加赛，死亡判负时显示存活/淘汰
public class ContrastItem : MonoBehaviour
{
    public GameObject WinObj;
    public GameObject LoseObj;
    public GameObject TieObj;
    public UISprite HeadIcon;
    public UILabel NameTxt;
    public UILabel ScoreTxt;

    public void Init(bool _win, int _score, int _roleType, bool _tie, bool _deathMode)
    {
        WinObj.SetActive(_win);
        LoseObj.SetActive(!_win);
        TieObj.SetActive(_tie);
        HeadIcon.spriteName = IconTool.GetRoleHeadName(_roleType, string.Empty);
        // An unknown role leaves the name label unchanged.
        if (Singleton<GameRunningInfo>.Instance.RoleConfigMap.TryGetValue(_roleType, out var roleConfig))
        {
            NameTxt.SetText(roleConfig.RoleName);
        }
        ScoreTxt.SetText(_deathMode ? (_win ? "存活" : "淘汰") : _score.ToString());
    }
}
