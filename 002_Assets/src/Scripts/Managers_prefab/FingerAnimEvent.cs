/*
 * Plays the "hand" sound through SoundController when _event_fingerhit_start is called.
 */
using UnityEngine;

public class FingerAnimEvent : MonoBehaviour
{
    public void _event_fingerhit_start()
    {
        SoundController.m_pIns.PlaySoundByName("hand",false);
    }
}
