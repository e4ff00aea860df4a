// Boss技能参数基类：参数串以';'分隔，Parse解析，ProvideParamStr由字段拼回参数串
public class SkillBehaviorParamBase
{
    protected string _param;

    public string Param { get { return _param; } }

    public virtual void Parse(string str)
    {
        // Keeps the raw string, so Param returns exactly what was parsed.
        _param = str;
    }

    public virtual void ProvideParamStr()
    {
    }
}
