/*
 * Keeps each hero's upgrade levels and lock state, reads them from LocalInfoLogic when created,
 * and writes them back on every change. RoleRunningInfoNew holds one level for each
 * RolePropertyType field, while RoleRunningInfo holds one level shared by all properties. The
 * abstract base reads and stores the hero's state and runs a one-shot callback when the state
 * changes. Storage keys start with the hero type number, so two heroes' values never share a key.
 */
using GameLogicNew.RoleLogicNew;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Reflection;

namespace GameLogicNew.RoleLogicNew
{
    public class RoleRunningInfoNew : RoleRunningInfoBase
    {
        public IDictionary<int, int> CurPropertyLevelMap { get; private set; }

        public RoleRunningInfoNew(int _roleType)
            : base(_roleType)
        {

            CurPropertyLevelMap = new Dictionary<int, int>();

            Type rolePropertyType = typeof(RolePropertyType);
            FieldInfo[] rolePropertyFied = rolePropertyType.GetFields();
            RolePropertyType rolePropertyTypeObj = new RolePropertyType();
            for (int i = 0; i < rolePropertyFied.Length; i++)
            {
                // The key is the role type number followed by the field name, for example "2HP".
                // UpdateAndSaveProperty builds the key through GetNameByType, so that call must
                // give the same name for saved levels to be read back.
                string localKey = ThisRoleType.ToString() + rolePropertyFied[i].Name;
                int rolePropertyKey = (int)rolePropertyFied[i].GetValue(rolePropertyTypeObj);
                // A property never saved starts at level 1.
                int rolePropertyValue = LocalInfoLogic.m_pIns.GetInt(localKey, 1);
                // If two fields share a value, the first field's saved level is kept and the rest
                // are skipped.
                if (!CurPropertyLevelMap.ContainsKey(rolePropertyKey))
                {
                    CurPropertyLevelMap.Add(rolePropertyKey, rolePropertyValue);
                }
            }
        }

        public override void UpdateAndSaveProperty(int _roleProperty)
        {
            // A property number not among RolePropertyType's fields throws KeyNotFoundException.
            // The level rises by exactly one and is saved at once.
            CurPropertyLevelMap[_roleProperty] = CurPropertyLevelMap[_roleProperty] + 1;
            LocalInfoLogic.m_pIns.SetInt(ThisRoleType.ToString() + RolePropertyType.GetNameByType(_roleProperty), CurPropertyLevelMap[_roleProperty]);
            // The achievement is checked with the new level value.
            AchieveCollectManager.Instance.CheckEqualAndUpdateItem(AchieveType.Achieve_Role_Level_Num, CurPropertyLevelMap[_roleProperty]);
        }
        /// <summary>
        /// 角色进阶至满级，这操作主要是为了投机取巧  bug-1394
        /// </summary>
        /// <param name="_roleProperty"></param>
        /// <param name="_maxLevel"></param>
        public override void UpdateAndSavePropertyToFull(int _roleProperty, int _maxLevel) {
            // Each skipped level is reported to the achievement check one at a time. Example:
            // current 5 and max 8 report 6, 7 and 8. If _maxLevel is at or below the current level
            // the loop does nothing, but the level is still set to _maxLevel.
            for (int i = CurPropertyLevelMap[_roleProperty] + 1; i <= _maxLevel; i++) {
                AchieveCollectManager.Instance.CheckEqualAndUpdateItem(AchieveType.Achieve_Role_Level_Num, i);
            }
            CurPropertyLevelMap[_roleProperty] = _maxLevel;
            LocalInfoLogic.m_pIns.SetInt(ThisRoleType.ToString() + RolePropertyType.GetNameByType(_roleProperty), _maxLevel);
        }

        public override int GetPropertyCurLevel(int _roleProperty)
        {
            return CurPropertyLevelMap[_roleProperty];
        }

    }

    /// <summary>
    /// One level under the key "&lt;type&gt;_PropertyLevel" serves every property; the
    /// _roleProperty arguments are ignored.
    /// </summary>
    public class RoleRunningInfo : RoleRunningInfoBase
    {
        public int CurPropertyLevel { get; private set; }

        public RoleRunningInfo(int _roleType)
            : base(_roleType)
        {

            CurPropertyLevel = LocalInfoLogic.m_pIns.GetInt(ThisRoleType.ToString() + "_PropertyLevel", 1);

        }

        public override void UpdateAndSaveProperty(int _roleProperty)
        {
            CurPropertyLevel = CurPropertyLevel + 1;
            LocalInfoLogic.m_pIns.SetInt(ThisRoleType.ToString() + "_PropertyLevel", CurPropertyLevel);
        }

        public override void UpdateAndSavePropertyToFull(int _roleProperty, int _maxLevel)
        {
            // Unlike RoleRunningInfoNew, setting the full level here reports no achievements.
            CurPropertyLevel = _maxLevel;
            LocalInfoLogic.m_pIns.SetInt(ThisRoleType.ToString() + "_PropertyLevel", _maxLevel);
        }

        public override int GetPropertyCurLevel(int _roleProperty)
        {
            return CurPropertyLevel;
        }
    }

    public abstract class RoleRunningInfoBase
    {
        public int ThisRoleType { get; private set; }

        public HERO_STATE HeroState { get; private set; }

        // 用于动态解锁角色动画播放完成后的回调
        public System.Action m_OnRoleStateChange;

        public RoleRunningInfoBase(int _roleType)
        {
            ThisRoleType = _roleType;
            // Reads the saved state name and converts it to HERO_STATE. A hero with no saved state
            // gets the name of UNLOCK as the default.
            HeroState = ExMethod.Convert2EnumType<HERO_STATE>(LocalInfoLogic.m_pIns.GetString(ThisRoleType.ToString() + "_HeroState", string.Empty + HERO_STATE.UNLOCK));
        }

        public virtual void UpdateAndSaveProperty(int _roleProperty)
        {

        }

        public virtual void UpdateAndSavePropertyToFull(int _roleProperty, int _maxLevel)
        {

        }

        public abstract int GetPropertyCurLevel(int _roleProperty);

        // 状态切换
        public virtual void ChangeState(HERO_STATE _heroState)
        {
            // Setting the state it already has does nothing: nothing is saved, recorded or called
            // back.
            if (HeroState != _heroState)
            {
                // 如果是解锁,统计解锁角色的信息
                if (HERO_STATE.UNLOCK == HeroState && HeroType.TuTu != ThisRoleType)
                {
                    CollectManager.Instance.RoleUnlockSuccess(GameRunningInfo.Instance.RoleConfigMap[ThisRoleType].RoleName);
                    AchieveCollectManager.Instance.MonitorUnclockRole(ThisRoleType);
                }

                HeroState = _heroState;
                LocalInfoLogic.m_pIns.SetString(ThisRoleType.ToString() + "_HeroState", _heroState.ToString());

                // The callback is cleared after it runs, so each registration fires once, on the
                // next real state change.
                if (m_OnRoleStateChange != null)
                {
                    m_OnRoleStateChange();
                    m_OnRoleStateChange = null;
                }
            }
        }
    }
}
