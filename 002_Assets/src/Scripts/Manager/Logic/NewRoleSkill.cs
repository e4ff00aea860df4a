// 角色技能（CSV/NewRoleSkill 的一行，列序同属性顺序）：四个技能的解锁等级、类型与参数
public class NewRoleSkill : IClassInit<NewRoleSkill>
{
	public int HeroType { get; set; }
	/// <summary>
	/// Each of the four slots repeats the same three columns in order: unlock level, skill type and
	/// parameter.
	/// </summary>
	public int UnlockLevel_1 { get; set; }
	public SkillType SkillType_1 { get; set; }
	public int SkillParam_1 { get; set; }
	public int UnlockLevel_2 { get; set; }
	public SkillType SkillType_2 { get; set; }
	public int SkillParam_2 { get; set; }
	public int UnlockLevel_3 { get; set; }
	public SkillType SkillType_3 { get; set; }
	public int SkillParam_3 { get; set; }
	public int UnlockLevel_4 { get; set; }
	public SkillType SkillType_4 { get; set; }
	public int SkillParam_4 { get; set; }
	/// <summary>
	/// The row is split on every comma, so the introduction text must contain none.
	/// </summary>
	public string SkillIntroduce { get; set; }

	public NewRoleSkill Init(string _param)
	{
		CSVTools.ParseData(this, _param.Split(','));
		return this;
	}
}
