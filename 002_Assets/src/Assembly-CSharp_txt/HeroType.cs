/*
 * Defines one HeroBase subclass per hero, each fixing its constants in the constructor and
 * returning its clip names. Names with a random suffix use the integer Random.Range, whose upper
 * bound is excluded, so (1, 3) yields 1 or 2 and (1, 4) yields 1 to 3. The bound is therefore one
 * more than the number of variant clips a hero has, and adding a clip means raising it. Methods
 * returning a fixed name such as "Selected1" always use a single clip. NameIcon is always "Role"
 * followed by the hero type number.
 */
using System;
using UnityEngine;

public class TUTU : HeroBase
{
	public TUTU()
	{
		this.HType = GameLogicNew.RoleLogicNew.HeroType.TuTu;
		this.AnimSpeed = 1.3f;
		this.WType = WeaponType.BigHeadWeapon;
		this.PlanePos = new Vector3(0f, -1f, 0.1f);
		this.PaPerPlanePos = new Vector3(0f, 0.08f, 0.23f);
		this.NameIcon = "Role" + this.HType;
		// TUTU has an empty chip name, unlike every other hero here.
		this.ChipTypeName = string.Empty;
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetJumpSoundName()
	{
		// Picks among "Jump1", "Jump2" and "Jump3".
		return "Jump" + UnityEngine.Random.Range(1, 4);
	}

	public override string GetCheerSoundName()
	{
		return "Cheer" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetAppearSoundName()
	{
		// TUTU has three appear clips, while each other hero picks between two.
		return "Appear" + UnityEngine.Random.Range(1, 4);
	}

	public override string GetSelectedSoundName()
	{
		return "Selected" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetJumpAnimName()
	{
		// Only TUTU randomizes its jump animation, between "jump1" and "jump2"; the others return
		// plain "jump".
		return "jump" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetLookBackAnimName()
	{
		// Every hero here returns this same look-back clip name.
		return "LookBackAnim";
	}
}

public class BHFather : HeroBase
{
	public BHFather()
	{
		this.HType = GameLogicNew.RoleLogicNew.HeroType.TTFather;
		this.AnimSpeed = 1.2f;
		this.WType = WeaponType.DadWeapon;
		this.PlanePos = new Vector3(0f, -0.9f, 0.34f);
		this.PaPerPlanePos = new Vector3(0f, 0.1f, 0.4f);
		this.NameIcon = "Role" + this.HType;
		this.ChipTypeName = "Fragment_Dad";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 4);
	}

	public override string GetCheerSoundName()
	{
		return "Cheer" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetAppearSoundName()
	{
		// Picks "Appear1" or "Appear2", one variant fewer than TUTU.
		return "Appear" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetSelectedSoundName()
	{
		// Every hero except TUTU has a single selected clip.
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class ZhuangZhuang : HeroBase
{
	public ZhuangZhuang()
	{
		this.HType = GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang;
		this.AnimSpeed = 1.5f;
		this.WType = WeaponType.CottonCandyWeapon;
		this.PlanePos = new Vector3(0.1f, -1.1f, 0.14f);
		this.PaPerPlanePos = new Vector3(0f, 0.19f, 1f);
		this.NameIcon = "Role" + this.HType;
		this.ChipTypeName = "Fragment_Mianhuatang";
	}

	public override string GetBeAttackSoundName()
	{
		// ZhuangZhuang, ShuaZi and XiaoMei each have one hit clip and one cheer clip, so these
		// return fixed names.
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		// Two jump sounds here, against three for TUTU, BHFather and BHMother.
		return "Jump" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class BHMother : HeroBase
{
	public BHMother()
	{
		this.HType = GameLogicNew.RoleLogicNew.HeroType.TTMother;
		this.AnimSpeed = 1.2f;
		this.WType = WeaponType.MumWeapon;
		this.PlanePos = new Vector3(0f, -1.1f, 0f);
		this.PaPerPlanePos = new Vector3(0f, 0.08f, 0.23f);
		this.NameIcon = "Role" + this.HType;
		this.ChipTypeName = "Fragment_Mum";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 4);
	}

	public override string GetCheerSoundName()
	{
		return "Cheer" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class ShuaZi : HeroBase
{
	public ShuaZi()
	{
		this.HType = GameLogicNew.RoleLogicNew.HeroType.ShuaZi;
		this.AnimSpeed = 1.5f;
		this.WType = WeaponType.XiaoMingWeapon;
		this.PlanePos = new Vector3(0f, -1.15f, 0.14f);
		this.PaPerPlanePos = new Vector3(0f, 0.08f, 0.23f);
		this.NameIcon = "Role" + this.HType;
		this.ChipTypeName = "Fragment_Xiaoming";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}

public class XiaoMei : HeroBase
{
	public XiaoMei()
	{
		this.HType = GameLogicNew.RoleLogicNew.HeroType.XiaoMei;
		this.AnimSpeed = 1.2f;
		this.WType = WeaponType.MeiXianWeapon;
		this.PlanePos = new Vector3(0f, -1.22f, 0f);
		this.PaPerPlanePos = new Vector3(0f, 0f, 0.23f);
		this.NameIcon = "Role" + this.HType;
		this.ChipTypeName = "Fragment_Meixian";
	}

	public override string GetBeAttackSoundName()
	{
		return "BeAttack1";
	}

	public override string GetJumpSoundName()
	{
		return "Jump" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetCheerSoundName()
	{
		return "Cheer1";
	}

	public override string GetAppearSoundName()
	{
		return "Appear" + UnityEngine.Random.Range(1, 3);
	}

	public override string GetSelectedSoundName()
	{
		return "Selected1";
	}

	public override string GetJumpAnimName()
	{
		return "jump";
	}

	public override string GetLookBackAnimName()
	{
		return "LookBackAnim";
	}
}
