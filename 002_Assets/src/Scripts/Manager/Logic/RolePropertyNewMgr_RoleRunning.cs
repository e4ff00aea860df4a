/*
 * Builds one saved-progress object for every public field of HeroType, found by reflection, and
 * keys each by that field's int value. UpgradeItem forwards a property upgrade to the matching
 * hero.
 */
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using System;
using System.Reflection;

public class RolePropertyRunning
{
    public IDictionary<int, RoleRunningInfoBase> HeroRunningMap;

    public RolePropertyRunning()
    {
        init();
    }

    private void init()
    {
        loadLocalInfo();
    }

    private void loadLocalInfo()
    {
        HeroRunningMap = new Dictionary<int, RoleRunningInfoBase>();

        Type heroType = typeof(HeroType);
        FieldInfo[] heroTypeFied = heroType.GetFields();
        // For static or const fields the object passed to GetValue is ignored.
        HeroType heroTypeObj = new HeroType();
        for (int i = 0; i < heroTypeFied.Length; i++)
        {
            // Unboxing needs every public field of HeroType to be an int. A non-int field throws
            // InvalidCastException, and two fields with equal values make Add throw.
            int roleType = (int)heroTypeFied[i].GetValue(heroTypeObj);

            RoleRunningInfoBase runingInfo = new RoleRunningInfoNew(roleType);
            HeroRunningMap.Add(roleType, runingInfo);
        }
    }

    public void UpgradeItem(int _roleType, int _property)
    {
        HeroRunningMap[_roleType].UpdateAndSaveProperty(_property);
    }

}
