/*
 * Shows or hides this popup; Invoke_NO always hides it, while Show sets visibility from its
 * argument.
 */
using UnityEngine;

public class IOSPayingTip : MonoBehaviour {	

    public void Invoke_NO()
	{
		gameObject.SetActive(false);
	}
	
	public void Show(bool _show)
	{
		gameObject.SetActive(_show);
	}
	
}
