/*
 * A ScriptableObject asset that holds strings set in the inspector and exposes each one through a
 * read-only property of matching name.
 */
using UnityEngine;

/// <summary>
/// The CreateAssetMenu attribute adds "RoleSound" to the editor's Create menu, and new assets
/// default to the file name RoleSoundSOInfo.
/// </summary>
[CreateAssetMenu(fileName = "RoleSoundSOInfo", menuName = "RoleSound")]
public class RoleSoundSO : ScriptableObject
{	
	[SerializeField]	protected string enterClothPanel;					
	[SerializeField]	protected string lvUpgrade;						
	[SerializeField]	protected string getCloth;							
	[SerializeField]	protected string kitchenPanel; 					
	[SerializeField]	protected string kitchenPanelEx;					
	[SerializeField]	protected string accCook;							
	[SerializeField]	protected string fullCrit;							


	/// <summary>
	/// A get-only wrapper, so runtime code cannot change the stored string.
	/// </summary>
	public string EnterClothPanel
    {
        get { return enterClothPanel; }
    }

	public string LvUpgrade
    {
        get { return lvUpgrade; }
    }

	public string GetCloth
    {
        get { return getCloth; }
    }

	public string KitchenPanel
    {
        get { return kitchenPanel; }
    }

	public string KitchenPanelEx
    {
        get { return kitchenPanelEx; }
    }

	public string AccCook
    {
        get { return accCook; }
    }

	public string FullCrit
    {
        get { return fullCrit; }
    }
}
