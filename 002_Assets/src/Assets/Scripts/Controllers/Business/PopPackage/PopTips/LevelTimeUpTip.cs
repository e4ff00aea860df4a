/*
 * Time-up popup that shows a count of seconds and, on confirm, runs the level-failure sequence
 * before closing.
 */
using UnityEngine;

public class LevelTimeUpTip : MonoBehaviour {

	[SerializeField] private UILabel timeTxt;

	public void Show(int _time)
	{
		timeTxt.SetText(_time + "秒");
		gameObject.SetActive(true);
		UpgradeTutorial.Instance.LevelLoseTutorial();
	}

    public void Invoke_OK()
	{
		// Ends the run, swaps to the level-finish panel, scores the run and records the level as
		// failed, sets up the finish panel in failure mode, then clears the pool.
		GameUIController.m_pIns.RealDeath();

		// 闯关失败
		UILogic.m_pIns.ExPanel ();
		UILogic.m_pIns.BringIn (PANEL_NAME.LEVELFINISH_PANEL);
        GameUIController.m_pIns.ComputeScore( false);
		LevelRunningInfoManager.Instance.FailLevel(LevelStatistic.m_pIns.CurLevelRunningInfo);
        LevelFinishPanel.m_pIns.Init( false);
        PoolManager.Instance.Destroy();

		gameObject.SetActive (false);
		SoundController.m_pIns.PlaySoundByName ("Button");
	}
}
