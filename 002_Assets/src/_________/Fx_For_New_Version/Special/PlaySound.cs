/*
 * Plays the assigned clip through SoundController each time the object is enabled; it does nothing
 * when no clip is set.
 */
using UnityEngine;

/// <summary>
/// 希望播放声音简单写PlaySound，需要播放声音的动画添加PlaySound类
/// </summary>
public class PlaySound : MonoBehaviour {


    /// <summary>
    /// 动画音效
    /// </summary>
    public AudioClip AudioClip;

    void OnEnable()
    {
        if (AudioClip != null)
            SoundController.m_pIns.PlaySound(AudioClip, false);
    }
}
