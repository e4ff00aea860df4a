/*
 * A ScriptableObject asset that holds strings set in the inspector and exposes each one through a
 * read-only property of matching name.
 */
using UnityEngine;

/// <summary>
/// The CreateAssetMenu attribute adds "CommonSound" to the editor's Create menu, and new assets
/// default to the file name CommonSoundSOInfo.
/// </summary>
[CreateAssetMenu(fileName = "CommonSoundSOInfo", menuName = "CommonSound")]
public class CommonSoundSO : ScriptableObject
{
	/// <summary>
	/// SerializeField saves each protected field in the asset and shows it in the inspector;
	/// subclasses can read the fields directly.
	/// </summary>
	[SerializeField]	protected string getCookMenu1;						
	[SerializeField]	protected string getCookMenu2;						
	[SerializeField]	protected string startRank1; 						
	[SerializeField]	protected string startRank2; 						
	[SerializeField]	protected string rankCookMaterial;					
	[SerializeField]	protected string rankNumber;						
	[SerializeField]	protected string rankStar;							
	[SerializeField]	protected string rankAnimal;						
	[SerializeField]	protected string rankAnswer;						
	[SerializeField]	protected string rankTrad;							
	/// <summary>
	/// The three lottery entries are separate fields, each with its own slot and getter.
	/// </summary>
	[SerializeField]	protected string cuLottery;						
	[SerializeField]	protected string agLottery;						
	[SerializeField]	protected string auLottery;						
	/// <summary>
	/// The four PK entries are separate fields rather than an array, so adding a fifth means adding
	/// both a field and a property.
	/// </summary>
	[SerializeField]	protected string pk1;								
	[SerializeField]	protected string pk2;								
	[SerializeField]	protected string pk3;								
	[SerializeField]    protected string pk4; 						
	[SerializeField]	protected string gemPanel;							
	[SerializeField]	protected string goldPanel;						
	[SerializeField]	protected string activityCenter;					
	[SerializeField]	protected string questionMode;						
	[SerializeField]	protected string itemPanel;						


	/// <summary>
	/// Every property is get-only, so runtime code reads what the asset holds but cannot change it.
	/// </summary>
	public string GetCookMenu1
    {
        get { return getCookMenu1; }
    }

	public string GetCookMenu2
    {
        get { return getCookMenu2; }
    }

	public string StartRank1
    {
        get { return startRank1; }
    }

	public string StartRank2
    {
        get { return startRank2; }
    }

	public string RankCookMaterial
    {
        get { return rankCookMaterial; }
    }

	public string RankNumber
    {
        get { return rankNumber; }
    }

	public string RankStar
    {
        get { return rankStar; }
    }

	public string RankAnimal
    {
        get { return rankAnimal; }
    }

	public string RankAnswer
    {
        get { return rankAnswer; }
    }

	public string RankTrad
    {
        get { return rankTrad; }
    }

	public string CuLottery
    {
        get { return cuLottery; }
    }

	public string AgLottery
    {
        get { return agLottery; }
    }

	public string AuLottery
    {
        get { return auLottery; }
    }

	public string PK1
    {
        get { return pk1; }
    }

	public string PK2
    {
        get { return pk2; }
    }

	public string PK3
    {
        get { return pk3; }
    }

    public string PK4
    {
        get { return pk4; }
    }

	public string GemPanel
    {
        get { return gemPanel; }
    }

	public string GoldPanel
    {
        get { return goldPanel; }
    }

	public string ActivityCenter
    {
        get { return activityCenter; }
    }

	public string QuestionMode
    {
        get { return questionMode; }
    }

	public string ItemPanel
    {
        get { return itemPanel; }
    }

}
