/*
 * Plays a timed run of small firework effects at five fixed offsets. They are scheduled through a
 * shared invoke manager that takes parameters, and pending ones are cancelled when the component
 * is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FireworkEffectBase : MonoBehaviour
{
    #region ABOUT VARIABLE
    /// <summary>
    /// Keys must run from 1 to Count without gaps, since ShowEffect looks them up by loop counter.
    /// </summary>
    private static IDictionary<int, Vector3> effectPositionMap = new Dictionary<int, Vector3>()
    {
        { 1, new Vector3(0, 248, 0) },
        { 2, new Vector3(-146, 189, 0) },
        { 3, new Vector3(79, 318, 0) },
        { 4, new Vector3(-140, 318, 0) },
        { 5, new Vector3(180, 150, 0) },
    };
    [SerializeField]
    private float effectInterval = 0.8f;
    public float EffectInterval
    {
        get { return effectInterval; }
    }
    #endregion

    #region ABOUT FUNCTION
    public virtual void ShowEffect(bool _isUp)
    {
        for (int i = 1; i <= effectPositionMap.Count; i++)
        {
            // With the default 0.8 interval, the five bursts fire at 0.8, 1.6, 2.4, 3.2 and 4.0
            // seconds.
            Singleton<InvokeManagerWithParam<Vector3, bool>>.Instance.Invoke(effectInterval * i, createEffect, effectPositionMap[i], _isUp);
        }
    }

    private void OnDisable()
    {
        Singleton<InvokeManagerWithParam<Vector3, bool>>.Instance.CancelInvoke(createEffect, true);
    }

    private void createEffect(Vector3 _pos, bool _isUp)
    {
        GameObject effect = null;
        effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL, false);
        effect.transform.parent = transform;
        if (_isUp)
        {
            effect.transform.localPosition = transform.localPosition + _pos;
        }
        else
        {
            // The lower variant uses the same offset shifted 335 units down.
            effect.transform.localPosition = transform.localPosition + _pos + new Vector3(0, -335, 0);
        }
        SoundController.m_pIns.PlaySoundByName("FireWork", false);
        // Each effect and its sound play once; the effect object is destroyed 1.5 seconds after it
        // is created.
        Destroy(effect, 1.5f);
    }
    #endregion
}
