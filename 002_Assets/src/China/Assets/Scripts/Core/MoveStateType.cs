/// <summary>
/// None, MoveStateRunning and MoveStateNone are valued 0 to 2, so None and MoveStateNone are
/// distinct values.
/// </summary>
public enum MoveStateType
{
	None,
	MoveStateRunning,
	MoveStateNone
}
