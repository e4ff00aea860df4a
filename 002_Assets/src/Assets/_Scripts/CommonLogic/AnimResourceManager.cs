/*
 * Loads animation clips on demand and shares them across Animation components. A clip missing from
 * the component is looked up in a cache keyed by key name plus clip name. On a miss it is loaded
 * from Resources at Animation/<key>/<clip>, an instantiated copy is cached and the loaded asset is
 * unloaded. The cached copy is then added to the component under the clip name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//资源管理器，动画资源管理器
public class AnimResourceManager
{
    private IDictionary<string, AnimationClip> cacheMap = new Dictionary<string, AnimationClip>();

    private AnimResourceManager()
    {
    }

    string generalKey(string _keyName, string _animClipName)
    {
        return _keyName + _animClipName;
    }

    public AnimationState AddAnimClip(ref Animation _anim, string _keyName, string _animClipName)
    {
        try
        {
            if (_anim.GetClip(_animClipName) == null)
            {
                AnimationClip animClip = null;
                string key = generalKey(_keyName, _animClipName);
                if (!cacheMap.ContainsKey(key))
                {
                    animClip = Resources.Load<AnimationClip>("Animation/" + _keyName + "/" + _animClipName);
                    // Every later component asking for this key receives this same copy; the
                    // loaded asset itself is released on the next line.
                    cacheMap.Add(key, UnityEngine.Object.Instantiate(animClip));
                    Resources.UnloadAsset(animClip);
                }
                animClip = cacheMap[key];
                _anim.AddClip(animClip, _animClipName);
                return _anim[_animClipName];
            }
            return _anim[_animClipName];
        }
        catch (Exception e)
        {
            Debug.LogError("AddAnimClip Exception:\t\t" + e.ToString());
            throw new Exception("!!!!!!!!!!!!!!!!!!!");
        }
    }
}
