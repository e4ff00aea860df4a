// 道具图标在道具图集（ATLAS_TYPE.ITEM_ATLAS）中的精灵名
public static class ItemAtlasType
{
	/// <summary>
	/// Each value repeats its constant's name; the value, not the identifier, is the sprite name.
	/// </summary>
	public const string ICPMagnet = "ICPMagnet";
	public const string ICPDash = "ICPDash";
	public const string ICPJump = "ICPJump";
	public const string IBPlane = "IBPlane";
	public const string ICPHealHP = "ICPHealHP";
	public const string ICPPlane = "ICPPlane";
	public const string IBDash = "IBDash";
	public const string ICPShield = "ICPShield";
	public const string ICPLottery = "ICPLottery";
}
