/*
 * Passes an AudioSource to AudioManager for playback, looping per m_bNeedLoop; Awake stores the
 * latest instance in m_pIns for static access.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
    public static MusicController m_pIns = null;
    public AudioSource[] m_audioSource;
    public bool m_bNeedLoop = true;

    void Start()  
    {
        
    }
    void Awake()
    {
        m_pIns = this;
    }
    public void PlayMusicByIndex(int MusicIndex)
    {
        
        // MusicIndex is one-based, so 1 reads element 0; an index of 0 or one past the array
        // length throws before the null check.
        if (m_audioSource[MusicIndex-1] != null && AudioManager.m_pIns != null)
        {
            
            AudioManager.m_pIns.SetSourceAndPlay(m_audioSource[MusicIndex-1],m_bNeedLoop);
        }
    }
    public void PlayOriginalMusic()
    {
        AudioSource pSource = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
        if ( pSource!= null && AudioManager.m_pIns != null)
        {

            AudioManager.m_pIns.SetSourceAndPlay(pSource,m_bNeedLoop);
        }
    }
}
