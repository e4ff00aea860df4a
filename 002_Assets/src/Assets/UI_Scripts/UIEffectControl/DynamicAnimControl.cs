/*
 * Wraps the sibling Animation component so clips load on demand. Play, both CrossFade overloads
 * and the indexer first pass the component and the subclass's curKey to AnimResourceManager, which
 * adds the named clip if it is missing, and then forward the call to Unity. Stop and the playing
 * checks go straight to the component.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public abstract class DynamicAnimControl : MonoBehaviour 
{
    protected Animation curAnim;

    void Awake()
    {
        curAnim = GetComponent<Animation>();
    }

    /// <summary>
    /// Subclasses override this to choose the resource folder and cache prefix for their clips.
    /// </summary>
    protected virtual string curKey { get; set; }
    public virtual void CrossFade(string _animClipName)
    {
        Singleton<AnimResourceManager>.Instance.AddAnimClip(ref curAnim, curKey, _animClipName);
        curAnim.CrossFade(_animClipName);
    }

    public virtual void CrossFade(string _animClipName, float _fadeLength)
    {
        Singleton<AnimResourceManager>.Instance.AddAnimClip(ref curAnim, curKey, _animClipName);
        curAnim.CrossFade(_animClipName, _fadeLength);
    }

    public virtual void Play(string _animClipName)
    {
        Singleton<AnimResourceManager>.Instance.AddAnimClip(ref curAnim, curKey, _animClipName);
        curAnim.Play(_animClipName);
    }

    public virtual void Stop()
    {
        curAnim.Stop();
    }

    public virtual AnimationState this[string _animClipName]
    {
        get
        {
            return Singleton<AnimResourceManager>.Instance.AddAnimClip(ref curAnim, curKey, _animClipName);
        }
    }

    public virtual bool isPlaying
    {
        get
        {
            return curAnim.isPlaying;
        }
    }

    public virtual bool IsPlaying(string _animClipName)
    {
        return curAnim.IsPlaying(_animClipName);
    }

    /// <summary>
    /// Reads the state straight from curAnim, so the clip must already have been added by Play,
    /// CrossFade or the indexer; otherwise the indexer yields no state.
    /// </summary>
    public void PlaySpeed(string _animClipName, float _speed)
    {
        curAnim[_animClipName].speed = _speed;
    }
}
