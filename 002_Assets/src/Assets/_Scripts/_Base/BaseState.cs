/// <summary>
/// 通用状态类
/// </summary>
public class State<S>
{
	/// <summary>
	/// Current state value; the class's own methods have empty bodies and never assign it.
	/// </summary>
	public S CurState;

	public State ()
	{
	}

	protected void OnEnterState ()
	{
	}

	protected void OnEixtState ()
	{
	}

	public void Process ()
	{
	}
}
