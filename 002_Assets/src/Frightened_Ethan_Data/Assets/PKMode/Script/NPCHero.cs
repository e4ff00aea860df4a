/*
 * Gives a PK NPC hero its weapons. CreateWeapon picks one of two mount points by the flag and
 * resets and hides any NPCWeapon already under it. It then takes a random type from WeaponTypeLst
 * out of the NPC weapon pool and mounts it there. Attack stores the result for ThrowAwayWeapon.
 */
using UnityEngine;

/// <summary>
/// PK版本Hero NPC基类
/// </summary>
public class NPCHero : Hero
{
    public PKNPCType CurNPCType;
    public GameObject WeaponRivalRoot;

    public GameObject WeaponRivalRoot2;
    public override void OnEnable()
    {
        // Falls back to the first rival mount when no root was assigned.
        if (WeaponRoot == null)
		{
			WeaponRoot = WeaponRivalRoot;
		}
    }
    
    public override Weapon CreateWeapon(float _attack = 1f, bool _attack1 = false)
    {
    	if(_attack1)
    	{
    		WeaponRoot = WeaponRivalRoot;
    	}else
    	{
    		WeaponRoot = WeaponRivalRoot2;
    	}
		NPCWeapon tmp_weapon;
		
        if((tmp_weapon = WeaponRoot.GetComponentInChildren<NPCWeapon>()) != null)
        {
            tmp_weapon.Reset();
			tmp_weapon.gameObject.SetActive(false);
        }
        tmp_weapon = NPCWeaponManager.m_pIns.GetWeapon(WeaponTypeLst[Random.Range(0, WeaponTypeLst.Count)]);
        tmp_weapon.Init(CurNPCType, WeaponRoot.transform, _attack);

        return tmp_weapon;
    }

    public override void Attack(float _attack = 1f, bool _attack1 = false)
    {
        weapon = CreateWeapon(_attack, _attack1);
    }

    public override void ThrowAwayWeapon()
    {
    	weapon.ThrowAway(null);
    }
}
