// 技能--水果额外加分(SkillEV)
public class FruitExScore : SkillBase
{
    public override void Init()
    {
        // The type is chosen first, then the shared base setup runs.
        CurSkillType = SkillType.FruitExScore;
        base.Init();
    }
}
