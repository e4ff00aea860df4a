using UnityEngine;

/// <summary>
/// Abstract description of one hero: type id, animation speed, weapon type, two plane offsets, icon
/// and chip names, plus getters for sound and animation clip names. Setters are protected, so only
/// subclass constructors fill the values.
/// </summary>
public abstract class HeroBase
{
	public int HType
	{
		get;
		protected set;
	}

	public float AnimSpeed
	{
		get;
		protected set;
	}

	public WeaponType WType
	{
		get;
		protected set;
	}

	public Vector3 PlanePos
	{
		get;
		protected set;
	}

	public Vector3 PaPerPlanePos
	{
		get;
		protected set;
	}

	public string NameIcon
	{
		get;
		protected set;
	}

	public string ChipTypeName
	{
		get;
		protected set;
	}

	public abstract string GetBeAttackSoundName();

	public abstract string GetJumpSoundName();

	public abstract string GetCheerSoundName();

	public abstract string GetAppearSoundName();

	public abstract string GetSelectedSoundName();

	public abstract string GetJumpAnimName();

	public abstract string GetLookBackAnimName();
}
