// 第2关引导对话的步骤（LevelTutorialBase.DialogIndex）：第7步去厨房
public enum TUTORIAL_LV2
{
	/// <summary>
	/// Explicit value 7; renumbering changes which dialog step matches.
	/// </summary>
	TUTORIAL_LV2_TAKE_BOX = 7,
}
