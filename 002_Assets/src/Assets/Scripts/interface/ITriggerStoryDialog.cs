/// <summary>
/// Runs story dialog logic for an index that defaults to -1.
/// </summary>
public interface ITriggerStoryDialog
{
	void StoryDialogLogic(int _index = -1);
}
