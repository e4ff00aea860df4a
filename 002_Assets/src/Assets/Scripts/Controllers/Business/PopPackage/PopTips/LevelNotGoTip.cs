/*
 * Simple notice popup: Show opens it and Invoke_OK closes it with a button sound.
 */
using UnityEngine;

public class LevelNotGoTip : MonoBehaviour {

    public void Show()
	{
		gameObject.SetActive(true);
	}
	
    public void Invoke_OK()
	{
		gameObject.SetActive(false);
		SoundController.m_pIns.PlaySoundByName ("Button");
	}
	
}
