/*
 * Notice popup whose two handlers each quit the application through Application.Quit.
 */
using UnityEngine;

public class NewDeviceIDTip : MonoBehaviour {

    public void Invoke_CloseGame()
	{
		Application.Quit();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Invoke_CloseNewDeviceIDPanel() {
		gameObject.SetActive(false);
		Application.Quit();
	}
	
}
