/*
 * Base for pooled effects that time their own life. Init parents the effect, resets the timers and
 * plays the optional clip. Update counts scaled time and hands the object back to PoolManager
 * under its path once DestroyTime passes or a requested Destroy comes due.
 */
using UnityEngine;

//为创建动态特效提供便利。
//类需要继承这个基类。进行必要的操作，指示销毁时间，触发条件。
public class FxBase : MonoBehaviour
{
    protected float _timing; 				//计时器，用于指示是否达到销毁时间
    public float DestroyTime = 3; 			//每次特效触发的总时长
    protected string _path;
    protected float _destroyTiming;
    protected float _destroyDelay;
    protected bool _destroy;

    public AudioClip AudioClip;

    private bool _init;

    public virtual void Init(Transform transParent, string path)
    {
        _path = path;
        
        if (transParent != null)
        {
            // Detaching first and then reparenting keeps the world scale at one whatever the
            // parent's scale is.
            transform.parent = null;
            transform.localScale = Vector3.one;
            transform.parent = transParent;
        }
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        
        _destroyTiming = 0;
        _timing = 0;
        _destroy = false;
        _init = true;

        if (AudioClip != null)
            SoundController.m_pIns.PlaySound(AudioClip, false);
    }


    public virtual void Update()
    {
        _timing += Time.deltaTime;
        if (_timing >= DestroyTime)
        {
            // End resets _timing, so the next lifetime starts counting from zero.
            End();
        }
        if (_destroy)
        {
            _destroyTiming += Time.deltaTime;
            if (_destroyTiming >= _destroyDelay)
            {
                // The flag is cleared after End so this branch fires once per Destroy call.
                End();
                _destroy = false;
                _destroyTiming = 0;
            }
        }
    }

    public virtual void End()
    {
        PoolManager.Instance.ReturnResource(_path, gameObject);
        _destroyTiming = 0;
        transform.parent = null;
        _timing = 0;
    }

    public virtual void Destroy(float delay = 0)
    {
        _destroyTiming = 0;
        _destroy = true;
    }

    void OnEnable()
    {
        if (_init)
            return;
        // When the object is enabled without Init having run since its last disable, it sets
        // itself up with no parent and an empty path.
        Init(null, string.Empty);
    }

    void OnDisable()
    {
        _init = false;
    }
}
