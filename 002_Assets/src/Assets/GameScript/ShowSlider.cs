/*
 * Floating health bar for a CanBeAttacked object, bound by that object's Awake before Start runs
 * here. Each frame it shows current HP over the HP captured in Start. It also sits 2 units above
 * the target, copies the camera's rotation and fades out.
 */
using UnityEngine;

/// <summary>
/// canbeattacked show hp value
/// </summary>
public class ShowSlider : MonoBehaviour
{
    private GameObject target;
    private CanBeAttacked targetHP;
    private int hpValue;
    private NGUISlider _slider;

    /// <summary>
    /// bind the attacked target
    /// </summary>
    /// <param name="_canbeAttacked"></param>
    public void Init(CanBeAttacked _canbeAttacked)
    {
        targetHP = _canbeAttacked;
        target = _canbeAttacked.gameObject;
    }

    /// <summary>
    /// The slider is expected on the first child and is cached after the first lookup.
    /// </summary>
    private NGUISlider slider {
        get {
            if (null == _slider)
                _slider = transform.GetChild(0).GetComponent<NGUISlider>();
            return _slider;
        }
    }

    private float _timer;

    /// <summary>
    /// Clamped at 0 and mirrored into the slider's alpha. ResetTime's value of 1 shows the bar
    /// fully, and Update fades it to hidden over about one second.
    /// </summary>
    private float timer {
        get {
            return _timer;
        }
        set {
            _timer = value;
            if (_timer < 0f)
                _timer = 0f;
            slider.alpha = _timer;
        }
    }

    void Start()
    {
        // Captured once as the full-HP reference, so the bar starts full.
        hpValue = targetHP.HPValue;
        gameObject.transform.localScale = targetHP.HPScale;
        slider.alpha = 0;
    }

    void Update()
    {
        slider.value = (float)targetHP.HPValue / hpValue;
        transform.position = target.transform.position + new Vector3(0, 2, 0);
        transform.rotation = CameraController.m_pIns.MainCamera.transform.rotation;
        timer -= Time.deltaTime;
    }

    public void ResetTime()
    {
        timer = 1;
    }
}
