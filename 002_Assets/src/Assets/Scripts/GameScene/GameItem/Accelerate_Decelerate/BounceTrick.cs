/*
 * Bounce pad configured from a BounceTrickInfo: Init copies its values and switches the normal and
 * cloud visuals and the arrow object and collider. A triggered pad registers with the
 * BounceTrickManager singleton, which holds each pad once. The manager's Reset clears every pad's
 * IsTrigger and empties the list, and disabling a pad unregisters it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BounceTrick : MonoBehaviour
{
    public GameObject BounceNormalObj;
    public GameObject BounceCloudObj;

    public GameObject ArrowObj;

    public BounceType BType;
    public float ZSpeed;
    public float YHeight;
    public float SpeedFactor;
    public BounceEffectType BounceEffectType;
    public BounceArrowType BounceArrowType;
    public BoxCollider _arrowCollider;
    public bool CanChangeRow;

    public ROW_TYPE _rowType = ROW_TYPE.OLD;

    //上升状态
    public bool IsTrigger;

    public ROW_TYPE RowType
    {
        get { return _rowType; }
        set
        {
            _rowType = value;
        }
    }

    public void Init(BounceTrickInfo _info)
    {
        this.BType = _info.Type;
        this.ZSpeed = _info.Speed;
        this.YHeight = _info.Height;
        this.RowType = _info.RowType;
        this.CanChangeRow = _info.CanChangeRow;
        this.SpeedFactor = _info.SpeedFactor;

        this.BounceEffectType = _info.BounceEffectType;
        this.BounceArrowType = _info.BounceArrowType;

        // The normal visual is shown for both effect types; Cloud adds the cloud object, and any
        // other type leaves both unchanged.
        if (this.BounceEffectType == BounceEffectType.Normal)
        {
            if(this.BounceNormalObj != null)
                this.BounceNormalObj.SetActive(true);
            if (this.BounceCloudObj != null)
                this.BounceCloudObj.SetActive(false);
        }
        else if (this.BounceEffectType == BounceEffectType.Cloud)
        {
            if (this.BounceNormalObj != null)
                this.BounceNormalObj.SetActive(true);
            if (this.BounceCloudObj != null)
                this.BounceCloudObj.SetActive(true);
        }

        // The arrow collider is fetched from ArrowObj only when none is assigned yet.
        if (this._arrowCollider== null && ArrowObj != null)
        {
            this._arrowCollider = this.ArrowObj.GetComponent<BoxCollider>();
        }

        if (this.BounceArrowType == BounceArrowType.None)
        {
            if (this._arrowCollider != null)
                this._arrowCollider.enabled = false;
            if (this.ArrowObj != null)
                this.ArrowObj.gameObject.SetActive(false);
        }
        else
        {
            if (this._arrowCollider != null)
                this._arrowCollider.enabled = true;
            if (this.ArrowObj != null)
                this.ArrowObj.gameObject.SetActive(true);
        }
        // Every Init leaves the arrow unrotated.
        if (this.ArrowObj != null)
            this.ArrowObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);

        this.IsTrigger = false;
    }

    /// <summary>
    /// Registration lets the manager clear IsTrigger on its next Reset.
    /// </summary>
    public void NotifyTrigger()
    {
        IsTrigger = true;
        Singleton<BounceTrickManager>.Instance.Regist(this);
    }

    public void OnDisable()
    {
        IsTrigger = false;
        Singleton<BounceTrickManager>.Instance.UnRegist(this);
    }

    //Reset
    public void Reset()
    {
        IsTrigger = false;
    }
}

public class BounceTrickManager
{
    private IList<BounceTrick> bounceLst;
    /// <summary>
    /// Private constructor; pads reach the manager through
    /// Singleton&lt;BounceTrickManager&gt;.Instance.
    /// </summary>
    private BounceTrickManager()
    {
        bounceLst = new List<BounceTrick>();
    }

    public void Regist(BounceTrick _bounceTrick)
    {
        if (!bounceLst.Contains(_bounceTrick))
        {
            bounceLst.Add(_bounceTrick);
        }
    }

    public void UnRegist(BounceTrick _bounceTrick)
    {
        if (bounceLst.Contains(_bounceTrick))
        {
            bounceLst.Remove(_bounceTrick);
        }
    }


    //Reset
    public void Reset()
    {
        // Each pad's Reset only clears IsTrigger, and the list is then emptied, so pads must
        // register again on their next trigger.
        for (int i = 0; i < bounceLst.Count; i++)
        {
            bounceLst[i].Reset();
        }

        bounceLst.Clear();
    }
}
