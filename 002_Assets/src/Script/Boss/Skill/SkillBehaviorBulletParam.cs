// 子弹技能参数："子弹预制名;数量;间隔秒;速度;伤害"
public class SkillBehaviorBulletParam : SkillBehaviorParamBase
{
    public string BulletName;
    public int Count;
    public float Interval;
    public float Speed;
    public int Strength;

    public override void Parse(string str)
    {
        // A null string leaves every field at its default and Param unset.
        if (str == null)
        {
            return;
        }

        base.Parse(str);
        string[] ary = str.Split(';');
        BulletName = ary[0];
        Count = int.Parse(ary[1]);
        // Decimals are read with the invariant culture, so "0.5" parses the same in any locale.
        Interval = float.Parse(ary[2], System.Globalization.CultureInfo.InvariantCulture);
        Speed = float.Parse(ary[3], System.Globalization.CultureInfo.InvariantCulture);
        Strength = int.Parse(ary[4]);
    }

    public override void ProvideParamStr()
    {
        base.ProvideParamStr();
        // Rebuilds the five fields in the same order Parse reads them.
        _param = BulletName + ";" + Count + ";" + Interval + ";" + Speed + ";" + Strength;
    }
}
