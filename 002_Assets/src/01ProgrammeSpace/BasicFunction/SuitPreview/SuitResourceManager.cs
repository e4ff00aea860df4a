/*
 * Loads suit resource rows from the CSV/SuitResourcesPath table on first use, and looks one up by
 * hero type and suit index to get its texture path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SuitResourceManager
{
   /// <summary>
   /// Null until SuitResourceLst is first read, then loaded once and reused.
   /// </summary>
   private IList<SuitResourcePath> suitResourceLst;

    private SuitResourceManager() { }
    /// <summary>
    /// 当前服装库
    /// </summary>
    public IList<SuitResourcePath> SuitResourceLst
    {
        get
        {
            if (suitResourceLst == null)
            {
                suitResourceLst = CSVTools.LoadAndAnalyse<SuitResourcePath>("CSV/SuitResourcesPath");
            }
            return suitResourceLst;
        }
    }

    /// <summary>
    /// 通过ID和服装获取对应的信息
    /// </summary>
    /// <param name="_roleType"></param>
    /// <param name="_suitIndex"></param>
    /// <returns></returns>
    public SuitResourcePath GetSuitResourceInfo(int _roleType, int _suitIndex)
    {
        // Linear scan returning the first row whose role name resolves to _roleType and whose
        // SuitIndex matches, or null when none does.
        SuitResourcePath info = null;         
        for (int i = 0; i < SuitResourceLst.Count; i++)
        {
            if (GameLogicNew.RoleLogicNew.HeroType.GetTypeByName( SuitResourceLst[i].RoleTypeName) == _roleType && SuitResourceLst[i].SuitIndex == _suitIndex)
            {
                info = SuitResourceLst[i];
                break;
            }
        }
        return info;
    }

    /// <summary>
    /// 获取对应的贴图名称
    /// </summary>
    /// <param name="_roleType"></param>
    /// <param name="_suitIndex"></param>
    /// <returns></returns>
    public string GetTexName(int _roleType, int _suitIndex)
    {
        // Trailing carriage returns and newlines are stripped, so "Tex/a\r" becomes "Tex/a". A
        // null lookup result makes this line throw.
        return GetSuitResourceInfo(_roleType, _suitIndex).TexPath.TrimEnd(new char[]{ '\r', '\n' });
    }

}
