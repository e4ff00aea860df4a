// 第1关引导对话的步骤（LevelTutorialBase.DialogIndex）
public enum TUTORIAL_LV1
{
	/// <summary>
	/// Explicit value 5; renumbering changes which dialog step matches.
	/// </summary>
	STEP_5_TAKE_LEVEL_8_RESULT = 5,
}
