/*
 * Holds a hero's attachment points and drives its weapon during attacks. Attack scales the attack
 * value by food effects, replaces the weapon under WeaponRoot through CreateWeapon, and, when the
 * current attack count is positive, throws it and schedules RoleControl's next attack after
 * AttackSpace seconds. haveWeaponInHand records whether a created weapon is still held, so
 * immediatelyCollect only recycles one that was not thrown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hero : MonoBehaviour
{
	public int HeroType;

	public List<WeaponType> WeaponTypeLst;

	protected Weapon weapon;

	public GameObject ShoeRoot;

	public GameObject WeaponRoot;

	public GameObject Wing;

	public Transform CenterRoot;

	protected bool haveWeaponInHand;

	public virtual void OnEnable()
	{
	}

	public virtual Weapon CreateWeapon(float _attack = 1f, bool _attack1 = false)
	{
		// Any weapon already under WeaponRoot is reset and hidden before a new one is fetched, so
		// only the new weapon shows.
		Weapon weapon = this.WeaponRoot.GetComponentInChildren<Weapon>();
		if (weapon != null)
		{
			weapon.Reset();
			weapon.gameObject.SetActive(false);
		}
		// Weapon types are laid out four per hero: hero type 2 wearing suit 3 gives (2-1)*4+3-1 =
		// 6.
		int suitIndex = Singleton<SuitManager>.Instance.NowDressSuit(this.HeroType).GetSuitIndex();
		weapon = Singleton<WeaponManager>.Instance.GetWeapon((WeaponType)((this.HeroType - 1) * 4 + suitIndex - 1));
		weapon.Init(this.WeaponRoot.transform, _attack);
		return weapon;
	}

	public virtual void Attack(float _attack = 1f, bool _attack1 = false)
	{
		ZRow<CK_Effect, int> currentEffectAndNumber = Singleton<NRoleFoodEffMgr>.Instance.GetCurrentEffectAndNumber(CK_Effect.ExAtk);
		if (currentEffectAndNumber.K == CK_Effect.ExAtk)
		{
			// The percentage boost applies before the flat per-role bonus: a value of 20 turns 1.0
			// into 1.2, then AttackAdd is added.
			_attack *= 1f + currentEffectAndNumber.V / 100f;
		}
		NFoodEffect effectByRoleID = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(this.HeroType);
		_attack += effectByRoleID.AttackAdd;
		this.weapon = this.CreateWeapon(_attack, false);
		if (RoleControl.m_pIns.CurAttackNum > 0)
		{
			this.throwAway();
		}
		this.haveWeaponInHand = true;
	}

	private void throwAway()
	{
		this.ThrowAwayWeapon();
		SoundController.m_pIns.PlaySoundByName(RoleControl.WeaponSoundName[GameRunningData.m_pIns.CurHeroType - 1], false);
		// Invoke finds the method by name, so renaming continueAttack2 silently stops the
		// follow-up attack.
		base.Invoke("continueAttack2", RoleControl.m_pIns.AttackSpace);
	}

	private void continueAttack2()
	{
		RoleControl.m_pIns.ContinueAttack2();
	}

	public virtual void ThrowAwayWeapon()
	{
		this.weapon.ThrowAway(null);
		this.haveWeaponInHand = false;
	}

	public void immediatelyCollect()
	{
		if (this.haveWeaponInHand && null != this.weapon)
		{
			this.weapon.Reset();
			this.weapon.gameObject.SetActive(false);
			this.haveWeaponInHand = false;
		}
	}

	public void ShowHeroWing()
	{
		this.Wing.SetActive(true);
	}

	public void HideHeroWing()
	{
		this.Wing.SetActive(false);
	}
}
