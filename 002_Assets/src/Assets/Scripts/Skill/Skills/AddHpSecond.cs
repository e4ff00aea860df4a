// 技能--每隔 SkillEV 秒回复一点血
public class AddHpSecond : SkillBase
{
    public override void Init()
    {
        // Set before base.Init, so base setup runs with this type already in place.
        CurSkillType = SkillType.AddHpSecond;
        base.Init();
    }
}
