/*
 * Fills two labels of a tip box from lists of role and chip description strings, then shows it;
 * Invoke_Close hides it again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色搭配信息提示框
/// </summary>
public class RoleInfoTip : MonoBehaviour 
{
    /// <summary>
    /// 角色描述
    /// </summary>
    [SerializeField]
    private UILabel roleDesc;

    /// <summary>
    /// 碎片描述
    /// </summary>
    [SerializeField]
    private UILabel chipDesc;

    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="_roleDesc"></param>
    /// <param name="_chipDesc"></param>
    public void Show(IList<string> _roleDesc, IList<string> _chipDesc)
    {
        // Every entry is followed by a tab, so ["A","B"] becomes "A\tB\t"; an empty list gives an
        // empty label, and a null list throws when Count is read.
        string receiveStr = string.Empty;
        //角色描述
        for (int i = 0; i < _roleDesc.Count; i++)
        {
            receiveStr = receiveStr + _roleDesc[i] + "\t";
        }
        roleDesc.SetText(receiveStr);

        //碎片描述
        receiveStr = string.Empty;
        for (int i = 0; i < _chipDesc.Count; i++)
        {
            receiveStr = receiveStr + _chipDesc[i] + "\t";
        }
        chipDesc.SetText(receiveStr);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Invoke_Close()
    {
        gameObject.SetActive(false);
    }
}
