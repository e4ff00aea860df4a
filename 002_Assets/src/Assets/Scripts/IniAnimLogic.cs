/*
 * Plays the tiger and tomatoes intro clips with their sounds, then switches each one to its
 * follow-up clip.
 */
using UnityEngine;

public class IniAnimLogic : MonoBehaviour
{
    public Animation TigerAnim;

    public Animation TomatoesAnim;

    public void Invoke_Tiger()
    {
        TigerAnim.Play("InitTigerAnim");
        SoundController.m_pIns.PlaySoundByName("Tiger",false);
        // Schedules the follow-up clip once the intro clip's length in seconds has passed. Invoke
        // finds the method by its string name, so the string must match tigerPlayIdle.
        Invoke("tigerPlayIdle", TigerAnim["InitTigerAnim"].length);
    }

    private void tigerPlayIdle()
    {
        TigerAnim.Play("InitTigerAnim1");
    }

    public void Invoke_Tomatoes()
    {
        TomatoesAnim.Play("InitTomatoesAnim");
        SoundController.m_pIns.PlaySoundByName("Suger",false);
        // Uses the same timing as the tiger; the string must match tomatoesPlayIdle.
        Invoke("tomatoesPlayIdle", TomatoesAnim["InitTomatoesAnim"].length);
    }

    private void tomatoesPlayIdle()
    {
        TomatoesAnim.Play("InitTomatoesAnim1");
    }
}
