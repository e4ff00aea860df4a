/// <summary>
/// Runs tutorial dialog logic for an index that defaults to -1; only the first variant returns a
/// bool.
/// </summary>
public interface ITriggerTutorialDialog
{
	bool TutorialDialogLogic(int _index = -1);

	void TutorialDialogLogicNew(int _index = -1);
}
