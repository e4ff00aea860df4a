// 新手引导的开关与进度；进度存档在 "TutorialProgress"
public class TutorialControl
{
	public static TutorialControl m_pIns
	{
		get { return Singleton<TutorialControl>.Instance; }
	}

	/// <summary>
	/// Kept in memory only, unlike the saved progress.
	/// </summary>
	public bool IsTutorialEnable { get; set; }

	// 当前对话的序号
	public int TutorialIndex { get; set; }

	public TUTORIAL_STAGE TutorialProgress
	{
		// Read from storage on each access, with STORY when nothing is saved yet.
		get { return (TUTORIAL_STAGE)LocalInfoLogic.m_pIns.GetInt("TutorialProgress", (int)TUTORIAL_STAGE.STORY); }
	}

	public void SwitchTutorialProgress(TUTORIAL_STAGE _stage)
	{
		// Saved at once, so the getter returns the new stage right away.
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)_stage);
	}
}
