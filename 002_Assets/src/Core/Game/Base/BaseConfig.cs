/*
 * Holds the music, sound and tutorial on/off settings. Each has a change event and is stored as 1
 * or 0 under its own key through LocalInfoLogic. The setters are private, so changes go through
 * the Set methods. A setter only acts when the value really changes, then stores it, raises the
 * event and writes it out.
 */
using System;

public class SimpleGameConfigBase
{
    /// <summary>
    /// The empty delegates let the setters invoke the events with no subscribers without a null
    /// check.
    /// </summary>
    public System.Action<bool> OnMusicStateChange = delegate {};
    public System.Action<bool> OnSoundStateChange = delegate {};
    public System.Action<bool> OnTutorialStateChange = delegate {};
    private bool musicState;
    private bool soundState;
    private bool tutorialState;

    /// <summary>
    /// The fields start false and the constructor goes through the setters. A true argument
    /// therefore raises its event and writes 1, while a false one does nothing.
    /// </summary>
    public SimpleGameConfigBase(bool _musicState = true, bool _soundState = true, bool _tutorialState = false)
    {
        this.MusicState = _musicState;
        this.SoundState = _soundState;
        this.TutorialState = _tutorialState;
    }

    public bool MusicState
    {
        get
        {
            return this.musicState;
        }
        private set
        {
            // Setting the same value again is a no-op: no event and no write.
            if (this.musicState != value)
            {
                this.musicState = value;
                this.OnMusicStateChange(value);
                // GameConfig's parameterless constructor reads this key back to restore the
                // setting.
                LocalInfoLogic.m_pIns.SetInt("MusicState", value ? 1 : 0);
            }
        }
    }

    public bool SoundState
    {
        get
        {
            return this.soundState;
        }
        private set
        {
            if (this.soundState != value)
            {
                this.soundState = value;
                this.OnSoundStateChange(value);
                LocalInfoLogic.m_pIns.SetInt("SoundState", value ? 1 : 0);
            }
        }
    }

    public bool TutorialState
    {
        get
        {
            return this.tutorialState;
        }
        private set
        {
            if (this.tutorialState != value)
            {
                this.tutorialState = value;
                this.OnTutorialStateChange(value);
                LocalInfoLogic.m_pIns.SetInt("TutorialState", value ? 1 : 0);
            }
        }
    }

    public void SetSoundState(bool _soundState)
    {
        this.SoundState = _soundState;
    }
    public void SetMusicState(bool _musicState)
    {
        this.MusicState = _musicState;
    }
    public void  SetTutorialState(bool _tutorialState)
    {
        this.TutorialState = _tutorialState;
    }
}
