/*
 * On hide, turns off its own object, plays the box animation and reports a single star to
 * LevelFinishPanel.
 */
using UnityEngine;

public class LevelStarAnim : MonoBehaviour
{
    public Animation BoxAnim;

    public void HideThis()
    {
        gameObject.SetActive(false);
        BoxAnim.Play();
        LevelFinishPanel.m_pIns.GetLevelStar(1);
    }
}
