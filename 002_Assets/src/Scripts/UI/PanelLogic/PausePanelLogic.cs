/*
 * Pausing ends any running countdown. When the film-ad view is enabled, pausing also shows that
 * section and lowers the common buttons to make room. Resuming reverses the scale tween, restores
 * the main panel and restarts the countdown.
 */
using UnityEngine;

public class PausePanelLogic : BaseWin
{
	public static PausePanelLogic m_pIns = null;
	[SerializeField]
	protected Transform commonRoot;
	[SerializeField]
	protected Transform filmADRoot;

	private void Awake()
	{
		m_pIns = this;
	}
    private void OnEnable()
    {
        if(null != CountDownLogic.m_pIns)
            CountDownLogic.m_pIns.CountDownEnd();

		if(Singleton<RoleGiftManager>.Instance.EnableFilmADView)
			commonRoot.localPosition = new Vector3(0f, -91f, 0f);

		else commonRoot.localPosition = Vector3.zero;

		filmADRoot.gameObject.SetActive(Singleton<RoleGiftManager>.Instance.EnableFilmADView);
    }

	public void Invoke_BackToGame()
	{
		UILogic.m_pIns.GameStartCloseUI();
		// This needs a TweenScale on this object or one of its children.
		transform.GetComponentInChildren<TweenScale>().PlayReverse();
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		CountDownLogic.m_pIns.CountDownStart();
		UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_BringLastPanelIn(){
		UILogic.m_pIns.BringLastPanelIn();
	}
}
