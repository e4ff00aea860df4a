/// <summary>
/// Registers ITimeDriver instances, using TIME_DRIVE_TYPE.NORMAL by default, and unregisters them.
/// </summary>
public interface ITimeDriverComponent
{
	void Regist(ITimeDriver _driver, TIME_DRIVE_TYPE _driveType = TIME_DRIVE_TYPE.NORMAL);

	void UnRegist(ITimeDriver _driver);
}
