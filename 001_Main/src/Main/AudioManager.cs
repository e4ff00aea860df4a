/*
 * Holds the music and sound volumes and plays one background music source at a time. The last
 * instance to wake becomes m_pIns. Handing in a new source stops the old one. The pause flag is
 * remembered, so a source handed in while paused starts only on SetPause(false).
 */
using UnityEngine;

// 音量与背景音乐：记录音乐/音效音量，播放 MusicController 交来的音乐源，可暂停
public class AudioManager : MonoBehaviour
{
	public static AudioManager m_pIns = null;

	public float m_MusicVolume = 0.35f;
	public float m_SoundVolume = 1f;

	private AudioSource curMusicSource = null;
	private bool isPause = false;

	void Awake()
	{
		m_pIns = this;
	}

	public void SetSourceAndPlay(AudioSource _source, bool _loop)
	{
		if (curMusicSource != null && curMusicSource != _source)
			curMusicSource.Stop();
		curMusicSource = _source;
		curMusicSource.loop = _loop;
		curMusicSource.volume = m_MusicVolume;
		if (!isPause)
			curMusicSource.Play();
	}

	public void UpdateMusicVolume(float _volume)
	{
		m_MusicVolume = _volume;
		if (curMusicSource != null)
			curMusicSource.volume = _volume;
	}

	public void UpdateSoundVolume(float _volume)
	{
		m_SoundVolume = _volume;
	}

	public void SetPause(bool _pause)
	{
		if (isPause == _pause)
			return;
		isPause = _pause;
		if (curMusicSource == null)
			return;
		if (_pause)
			curMusicSource.Stop();
		else
			curMusicSource.Play();
	}
}
