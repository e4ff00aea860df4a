/// <summary>
/// Reduces a timer by a whole number of minutes.
/// </summary>
public interface ITestBoxTimer
{
	void ReduceTime(int _minutes);
}
