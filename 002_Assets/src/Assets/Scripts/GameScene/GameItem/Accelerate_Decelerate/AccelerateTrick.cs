/*
 * Track object holding the speed, distance and factor of a speed-change zone, filled by Init from
 * an AccelerateInfo. While a camera sees it, it scrolls its material's texture V offset over time.
 */
using UnityEngine;

//加速度/减速度机关
public class AccelerateTrick : MonoBehaviour
{

    public AccelerateType AType;

    public float ZDistance;
    public float ZSpeed;
    public float SpeedFactor;
    public float UVAnimSpeed = 0.5f;

    private Material mat;
    private bool activeUVAnim;

    // Update is called once per frame
    void Update()
    {
        if (activeUVAnim)
        {
            anim4UV();
        }

    }

    private void anim4UV()
    {
        // Offset comes from absolute time, so the scroll resumes at the matching position after
        // the object becomes visible again.
        mat.mainTextureOffset = new Vector2(0, -Time.time * UVAnimSpeed);
    }

    private void OnBecameVisible()
    {
        if (mat == null)
        {
            // Renderer.material yields this object's own material instance; it is fetched once and
            // reused.
            mat = this.GetComponent<Renderer>().material;
        }
        activeUVAnim = true;
    }

    private void OnBecameInvisible()
    {
        activeUVAnim = false;
    }

    public void Init(AccelerateInfo _info)
    {
        this.AType = _info.AType;
        this.ZDistance = _info.ZDistance;
        this.ZSpeed = _info.ZSpeed;
        this.SpeedFactor = _info.SpeedFactor;
        this.UVAnimSpeed = _info.UVAnimSpeed;
    }
}
