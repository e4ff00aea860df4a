/*
 * Pools weapon instances by WeaponType. GetWeapon takes the first pooled instance, or instantiates
 * a new one from a prefab loaded under "Prefabs/Weapon/" plus the type's name. Either way, it
 * schedules that weapon to be reset and pooled again 2 seconds later. CollectWeapon appends the
 * weapon to its type's list and deactivates it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 武器管理器(此管理器只用于车上武器使用)
/// </summary>
class WeaponManager
{
    /// <summary>
    /// 武器字典（映射该类型武器预物体）
    /// 确保该字典中的武器物体都是挂载在Db车上的
    /// </summary>
    protected IDictionary<WeaponType, Weapon> prefabMap;
    /// <summary>
    /// 武器字典（映射该类型武器列表）
    /// </summary>
    protected IDictionary<WeaponType, IList<Weapon>> weaponMap;

    private WeaponManager()
    {
        prefabMap = new Dictionary<WeaponType, Weapon>();
        weaponMap = new Dictionary<WeaponType, IList<Weapon>>(); 
    }

    /// <summary>
    /// 获取武器
    /// </summary>
    /// <remarks>
    /// 玩家再按下方向键盘时调用此方法获取武器
    /// </remarks>
    public Weapon GetWeapon(WeaponType _weaponType)
    {
        Weapon _pResult = null;
        // A pooled weapon is used only when the type has a list that is not empty; it is taken
        // from the front.
        if (weaponMap.ContainsKey(_weaponType) && weaponMap[_weaponType] != null && weaponMap[_weaponType].Count > 0)
        {
            _pResult = weaponMap[_weaponType][0];
            weaponMap[_weaponType].RemoveAt(0);
        }

        if (null == _pResult)
        {
            if (!prefabMap.ContainsKey(_weaponType))
            {
                // Each prefab is loaded from Resources once per type and then reused from
                // prefabMap.
                prefabMap.Add(_weaponType, (Weapon)Resources.Load<Weapon>("Prefabs/Weapon/" + _weaponType.ToString()));
            }
            Weapon _weaponPrefab = prefabMap[_weaponType];
            _pResult = (Weapon)UnityEngine.Object.Instantiate(_weaponPrefab, Vector3.zero, _weaponPrefab.transform.localRotation);
        }

        // The return is scheduled when the weapon is handed out, so every weapon goes back to the
        // pool 2 s later, whatever the caller does with it.
        CollectWeapon(_pResult, 2f);
        return _pResult;
    }

    /// <summary>
    /// 收回武器
    /// </summary>
    /// <param name="_weapon">武器</param>
    public void CollectWeapon(Weapon _weapon)
    {
        // The first weapon collected for a type creates that type's list.
        if (!weaponMap.ContainsKey(_weapon.WeaponType))
        {
            IList<Weapon> _weaponsLst = new List<Weapon>();
            _weaponsLst.Add(_weapon);
            weaponMap.Add(_weapon.WeaponType, _weaponsLst);
        }
        else
        {
            weaponMap[_weapon.WeaponType].Add(_weapon);
        }
        // 禁用武器物体
        _weapon.gameObject.SetActive(false);
    }

    /// <summary>
    /// 延时回收武器
    /// </summary>
    /// <param name="_weapon">武器</param>
    /// <param name="_timeDelay">延时时间</param>
    public void CollectWeapon(Weapon _weapon, float _timeDelay)
    {
        // The delayed call resets the weapon before pooling it, so the weapon is detached,
        // kinematic and without its effect when it is reused.
        Singleton<InvokeManager>.Instance.Invoke(_timeDelay, () =>
        {
            _weapon.Reset();
            CollectWeapon(_weapon);
        });
    }
}
