/*
 * Forwards the music, sound and tutorial toggles to the game config in GameRunningData. Awake
 * publishes the instance through the static m_pIns.
 */
using UnityEngine;

public class SettingPanelLogic : MonoBehaviour
{
    void Awake()
    {
        m_pIns = this;
    }
    
    public static SettingPanelLogic m_pIns = null;
    
    public void Invoke_SetMusicState(bool _state)
    {
		GameRunningData.m_pIns.GameConfigInfo.SetMusicState(_state);
    }

    public void Invoke_SetSoundState(bool _state)
    {
		GameRunningData.m_pIns.GameConfigInfo.SetSoundState(_state);
    }

	public void Invoke_SetTutorialState(bool _state)
	{
		GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(_state);
	}
}
