/*
 * A ScriptableObject asset that holds strings set in the inspector and exposes each one through a
 * read-only property of matching name.
 */
using UnityEngine;

/// <summary>
/// The CreateAssetMenu attribute adds "IAPSound" to the editor's Create menu, and new assets
/// default to the file name IAPSoundSOInfo.
/// </summary>
[CreateAssetMenu(fileName = "IAPSoundSOInfo", menuName = "IAPSound")]
public class IAPSoundSO : ScriptableObject
{
	/// <summary>
	/// Each string is serialized into the asset and edited in the inspector; the getters below
	/// return the stored value unchanged.
	/// </summary>
	[SerializeField]	protected string specialOfferGift;					
	[SerializeField]	protected string summerGift;						
	[SerializeField]	protected string daShengGift;						
	[SerializeField]	protected string goddessGift;						
	[SerializeField]	protected string godGift;							
	[SerializeField]	protected string princessGift; 					
	/// <summary>
	/// The three VIP entries are separate fields placed between the gift fields, so they cannot be
	/// indexed by level.
	/// </summary>
	[SerializeField]	protected string vip1;								
	[SerializeField]	protected string wizardGift;						
	[SerializeField]	protected string vip2;								
	[SerializeField]	protected string keNanGift;						
	[SerializeField]	protected string vip3;								
	[SerializeField]	protected string playboyGift;						
	[SerializeField]	protected string clownGift;						
	[SerializeField]	protected string marsGift;							
	[SerializeField]	protected string magicGift;						


	/// <summary>
	/// There are no setters, so values change only by editing the asset.
	/// </summary>
	public string SpecialOfferGift
    {
        get { return specialOfferGift; }
    }

	public string SummerGift
    {
        get { return summerGift; }
    }

	public string DaShengGift
    {
        get { return daShengGift; }
    }

	public string GoddessGift
    {
        get { return goddessGift; }
    }

	public string GodGift
    {
        get { return godGift; }
    }

	public string PrincessGift
    {
        get { return princessGift; }
    }

	public string Vip1
    {
        get { return vip1; }
    }

	public string WizardGift
    {
        get { return wizardGift; }
    }

	public string Vip2
    {
        get { return vip2; }
    }

	public string KeNanGift
    {
        get { return keNanGift; }
    }

	public string Vip3
    {
        get { return vip3; }
    }

	public string PlayboyGift
    {
        get { return playboyGift; }
    }

	public string ClownGift
    {
        get { return clownGift; }
    }

	public string MarsGift
    {
        get { return marsGift; }
    }

	public string MagicGift
    {
        get { return magicGift; }
    }

}
