/*
 * Pools NPC weapons by WeaponType. GetWeapon reuses a pooled instance or creates one from
 * PrefabLst. Every weapon handed out is automatically reset, deactivated and returned to the pool
 * two seconds later. weaponMap is only created in Start, so both getting and collecting need Start
 * to have run.
 */
using UnityEngine;
using System.Collections;

public class NPCWeaponManager : MonoBehaviour
{
    public static NPCWeaponManager m_pIns = null;
    public System.Collections.Generic.List<GameObject> PrefabLst;
    private System.Collections.Generic.IDictionary<WeaponType, System.Collections.Generic.IList<NPCWeapon>> weaponMap;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        init();
    }

    void init()
    {
        weaponMap = new System.Collections.Generic.Dictionary<WeaponType, System.Collections.Generic.IList<NPCWeapon>>();
    }

    public NPCWeapon GetWeapon(WeaponType _weaponType)
    {
        NPCWeapon tWeapon = null;
        if (weaponMap.ContainsKey(_weaponType) && weaponMap[_weaponType] != null && weaponMap[_weaponType].Count > 0)
        {
            // Reuse takes from the head of the list, so weapons come back out in the order they
            // were collected.
            tWeapon = weaponMap[_weaponType][0];
            weaponMap[_weaponType].RemoveAt(0);
        }
        
        if (null == tWeapon)
        {
            // The enum's integer value indexes PrefabLst, so the list order must follow
            // WeaponType.
            GameObject tWeaponPrefab = PrefabLst[(int)_weaponType];
            GameObject tWeaponGo = Instantiate(tWeaponPrefab, Vector3.zero, tWeaponPrefab.transform.localRotation) as GameObject;
            tWeapon = tWeaponGo.GetComponent<NPCWeapon>();
        }
        // The return is scheduled here, so callers get a two-second lifetime and must not collect
        // the weapon themselves as well.
        m_pIns.CollectWeapon(tWeapon, 2.0f);
        return tWeapon;
    }

    public void CollectWeapon(NPCWeapon _weapon)
    {
        // A list is created the first time a type is collected; later ones are appended.
        if (!weaponMap.ContainsKey(_weapon.WeaponType))
        {
            System.Collections.Generic.IList<NPCWeapon> tWeaponMapValue = new System.Collections.Generic.List<NPCWeapon>();
            tWeaponMapValue.Add(_weapon);
            weaponMap.Add(_weapon.WeaponType, tWeaponMapValue);
        }
        else
        {
            weaponMap[_weapon.WeaponType].Add(_weapon);
        }
        _weapon.gameObject.SetActive(false);
    }

    public void CollectWeapon(NPCWeapon _weapon, float _timeDelay)
    {
        // After the delay the weapon is reset before it goes back in, so the next GetWeapon
        // receives a clean instance.
        Singleton<InvokeManager>.Instance.Invoke(_timeDelay, () =>
        {
            _weapon.Reset();
            CollectWeapon(_weapon);
        });
    }
}
