/*
 * Drives two mail confirmation pops that share one backdrop, commonPop, which is shown and hidden
 * together with whichever pop is toggled.
 */
using UnityEngine;

public class MailPopTip : MonoBehaviour {

	[SerializeField] private GameObject receiveAllAwardPop;
	[SerializeField] private GameObject deleteAllReadPop;
	[SerializeField] private GameObject commonPop;

	void Awake() {
		// Only the two pops are registered with PopPackageLogic; commonPop is not.
		PopPackageLogic.m_pIns.RegistTip (receiveAllAwardPop);
		PopPackageLogic.m_pIns.RegistTip (deleteAllReadPop);
	}

	public void Invoke_CancleDeleteAllCheckedMail() {
		MailViewManager.m_pIns.RefreshShow ();
		SoundController.m_pIns.PlaySoundByName ("Button");
		deleteAllReadPop.SetActive (false);
		commonPop.SetActive (false);
	}

	public void Invoke_ConfirmDeleteAllCheckedMail() {
		// The cancel handler is given for both callback arguments, so whichever one runs hides the
		// pops and refreshes the mail view.
		MailManager.Instance.DeleteAllCheckedMail(Invoke_CancleDeleteAllCheckedMail,Invoke_CancleDeleteAllCheckedMail);
	}

	public void Invoke_CloseAcceptAllSuccessPop() {
		SoundController.m_pIns.PlaySoundByName ("Button");
		receiveAllAwardPop.SetActive (false);
		commonPop.SetActive (false);
	}

	public void SetReceiveTipShow(bool _state) {
		receiveAllAwardPop.SetActive (_state);
		commonPop.SetActive (_state);
	}

	public void SetDeleteTipShow(bool _state) {
		deleteAllReadPop.SetActive (_state);
		commonPop.SetActive (_state);
	}
}
