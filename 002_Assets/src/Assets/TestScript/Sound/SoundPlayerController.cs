/*
 * Plays and fades one AudioSource per hero type on this object. Start pairs the hero type names
 * with the object's AudioSources in order. PlaySoundByName looks up a clip, plays it on that
 * type's source and fades out the previously used type. Update then lowers the volume of each
 * fading source until it reaches zero, and fadingCount lets it skip all work while nothing is
 * fading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSoundState
{
    public AudioSource audioSource;
    public bool isFading;
    public float fadingSpeed;
}

public class SoundPlayerController : MonoBehaviour
{
    /// <summary>
    /// Set to whichever instance ran Awake last.
    /// </summary>
    public static SoundPlayerController m_pIns = null;
    void Awake()
    {
        m_pIns = this;        
    }

    private Dictionary<string, PlayerSoundState> playerSoundStates;

    private int fadingCount;

    private string currentPlayerSoundType = string.Empty;

    void Start()
    {
        AudioSource[] sources = this.gameObject.GetComponents<AudioSource>();
        // Needs at least one AudioSource per hero type; extra sources are left unused, and with
        // too few the dictionary is never created.
        if (RoleRunLogic.HeroTypeNameArr.Length <= sources.Length)
        {
            playerSoundStates = new Dictionary<string, PlayerSoundState>();

            for (int i = 0; i < RoleRunLogic.HeroTypeNameArr.Length; i++)
            {
                PlayerSoundState temp = new PlayerSoundState();
                temp.audioSource = sources[i];
                temp.isFading = false;
                playerSoundStates.Add(RoleRunLogic.HeroTypeNameArr[i], temp);
                temp = null;
            }
        }
        else
        {
            Debug.LogError(">>>>>>>>>>>>>>>>>>>Player's audio source less " + RoleRunLogic.HeroTypeNameArr.Length + "\t" + sources.Length);
        }
    }

    //给包括bgm在内的游戏中所有物体调用
    //播放声音
    public AudioClip PlaySoundByName(string _heroSoundName)
    {
        if (string.IsNullOrEmpty(_heroSoundName))
        {
            return null;
        }
        // The part before the first underscore, with the underscore added back, is the hero type:
        // "Hero_Jump_1" gives type "Hero_" and sound "Jump_1". The name must contain an
        // underscore.
        string[] heroTypeSoundName = _heroSoundName.Split('_');
        return PlaySoundByName(heroTypeSoundName[0] + "_", _heroSoundName.Substring(heroTypeSoundName[0].Length + 1));
    }

    //给玩家调用
    public AudioClip PlaySoundByName(string _heroType, string _soundName)
    {
        // Returns null only when both sound and music volume are zero; with just one channel
        // muted, the clip still plays.
        if (AudioManager.m_pIns.m_SoundVolume == 0 && AudioManager.m_pIns.m_MusicVolume == 0)
            return null;
        AudioClip tempClip = SoundController.m_pIns.GetSoundClipByName(_heroType + _soundName);
        if (null == tempClip)
            return null;

        PlayerSoundState state = null;
        // Keys are the HeroTypeNameArr entries, so the lookup finds a source only when the type
        // text matches one exactly.
        playerSoundStates.TryGetValue(_heroType, out state);
        if (state != null && state.audioSource != null)
        {
            if (AudioManager.m_pIns != null)
                state.audioSource.volume = AudioManager.m_pIns.m_SoundVolume;
            state.audioSource.Stop();
            state.audioSource.clip = tempClip;
            state.audioSource.Play();
            //若设置fading
            if (currentPlayerSoundType != string.Empty && _heroType != currentPlayerSoundType)
            {
                // Switching to another hero type fades out the old type's source; replaying the
                // same type just restarts its clip.
                FadeSoundByType(currentPlayerSoundType);
            }
            currentPlayerSoundType = _heroType;
        }
        else
        {
            Debug.LogError("PlaySoundByName>>>>>>>>>>>>>>>>>>>PlayerSoundState is null! ");
        }

        return tempClip;
    }

    public void FadeSoundByType(string _heroType = "")
    {
        if (_heroType == string.Empty) return;
        PlayerSoundState state = playerSoundStates[_heroType];
        if (state != null && state.audioSource != null)
        {
            state.isFading = true;
            state.fadingSpeed = 1f;
            // Counts each call, even for a source already fading, so the count can exceed the
            // number of fading sources; the reset in Update settles that.
            fadingCount++;
        }
        else
        {
            Debug.LogError("FadeSoundByType>>>>>>>>>>>>>>>>>>>PlayerSoundState is null! ");
        }
    }

    void Update()
    {
        //如果有物体正在做fading操作
        if (fadingCount > 0)
        {
            int isZeroCount = 0;
            for (int i = 0; i < RoleRunLogic.HeroTypeNameArr.Length; i++)
            {
                PlayerSoundState state = playerSoundStates[RoleRunLogic.HeroTypeNameArr[i]];
                if (state != null && state.audioSource != null && state.isFading)
                {
                    // fadingSpeed is 1 per second, so a source at volume 0.6 reaches zero in about
                    // 0.6 seconds.
                    state.audioSource.volume -= state.fadingSpeed * Time.deltaTime;
                    if (state.audioSource.volume <= 0)
                    {
                        state.isFading = false;
                        fadingCount--;
                    }
                }
                else
                {
                    isZeroCount++;
                }
            }
            // When no source is fading, the counter is forced to zero so Update stops looping.
            if (isZeroCount == RoleRunLogic.HeroTypeNameArr.Length)
            {
                fadingCount = 0;
            }
        }
    }

    public void FadAllSound()
    {
        for (int i = 0; i < RoleRunLogic.HeroTypeNameArr.Length; i++)
        {
            FadeSoundByType(RoleRunLogic.HeroTypeNameArr[i]);
        }
    }
}
