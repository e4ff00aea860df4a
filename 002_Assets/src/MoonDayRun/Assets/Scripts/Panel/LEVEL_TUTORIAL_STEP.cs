// 第2关引导在角色界面的步骤（LevelTutorialBase.DialogIndex）：3 升级，4 道具，7 返回
public enum LEVEL_TUTORIAL_STEP
{
	STEP_THREE = 3,
	STEP_FOUR = 4,
	STEP_SEVEN = 7,
}
