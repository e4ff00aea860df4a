/// <summary>
/// 单纯的时间驱动器接口（受可能暂停时间影响的）
/// </summary>
public interface ITimeDriver
{
	/// <summary>
	/// Drivers are registered through ITimeDriverComponent, which also sets their drive type.
	/// </summary>
	void TickUpdate(float _deltaTime);
}
