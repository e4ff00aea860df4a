/*
 * Loads clips from Resources once per name and plays each on a pool of AudioSources added to this
 * object, growing the pool whenever none is free. A source counts as busy until the end time
 * stored for it in endTimeMap rather than by asking the source, so stopping sets that time to 0.
 */
using System.Collections.Generic;
using UnityEngine;

// 音效播放：按名字从 Resources/Sound 取音效，用一组音源播放，可按名字或音效停止
public class SoundController : MonoBehaviour
{
	public static SoundController m_pIns = null;

	private readonly Dictionary<string, AudioClip> clipMap = new Dictionary<string, AudioClip>();
	private readonly List<AudioSource> sourceLst = new List<AudioSource>();
	private readonly Dictionary<AudioSource, float> endTimeMap = new Dictionary<AudioSource, float>();

	void Awake()
	{
		m_pIns = this;
	}

	public AudioClip GetSoundClipByName(string _name)
	{
		if (string.IsNullOrEmpty(_name))
			return null;
		AudioClip clip;
		if (!clipMap.TryGetValue(_name, out clip))
		{
			clip = Resources.Load<AudioClip>("Sound/" + _name);
			// A missing clip is cached as null too, so the same name is not loaded again.
			clipMap[_name] = clip;
		}
		return clip;
	}

	// _bRepeat 为 false 时，同一音效还在播放就不再重复播放
	public AudioClip PlaySoundByName(string _name, bool _bRepeat = true)
	{
		AudioClip clip = GetSoundClipByName(_name);
		PlaySound(clip, _bRepeat);
		return clip;
	}

	public void PlaySound(AudioClip _clip, bool _bRepeat = true)
	{
		if (_clip == null)
			return;
		AudioSource idle = null;
		foreach (AudioSource source in sourceLst)
		{
			bool busy = Time.realtimeSinceStartup < endTimeMap[source];
			if (busy && !_bRepeat && source.clip == _clip)
				return;
			if (!busy && idle == null)
				idle = source;
		}
		if (idle == null)
		{
			idle = gameObject.AddComponent<AudioSource>();
			sourceLst.Add(idle);
		}
		idle.clip = _clip;
		idle.loop = false;
		// Plays at full volume when no AudioManager exists.
		idle.volume = AudioManager.m_pIns != null ? AudioManager.m_pIns.m_SoundVolume : 1f;
		idle.Play();
		// A 2.5 s clip started at realtime 10 frees its source at 12.5.
		endTimeMap[idle] = Time.realtimeSinceStartup + _clip.length;
	}

	public void StopSound(string _name)
	{
		StopSound(GetSoundClipByName(_name));
	}

	public void StopSound(AudioClip _clip)
	{
		if (_clip == null)
			return;
		foreach (AudioSource source in sourceLst)
		{
			if (source.clip == _clip)
			{
				source.Stop();
				endTimeMap[source] = 0f;
			}
		}
	}
}
