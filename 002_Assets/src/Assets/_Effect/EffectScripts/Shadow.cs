/*
 * Keeps a shadow object under the role. Each LateUpdate it casts a ray down from one unit above
 * the role and places the object 0.1 above the hit point. It stays where it is if nothing is hit
 * within 100 units or the hit is tagged as the camera root.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	public static Shadow m_pIns = null;
    private RaycastHit hit;
    private int layerMask;

    protected Renderer _render;

	void Awake()
	{
		m_pIns = this;
	}

    void Start()
    {
        // Shifting and then inverting makes the raycast test every layer except the coin layer.
        layerMask = 1 << Common.COIN_LAYER;
        layerMask = ~layerMask;
    }

    void LateUpdate()
    {
        Vector3 pos = RoleControl.m_pIns.transform.position;
        pos += Vector3.up;
        if (Physics.Raycast(pos, -Vector3.up, out hit, 100, layerMask))
        {
            if (!hit.transform.CompareTag(CommonStr.Instance.CameraRoot))
            {
                transform.position = hit.point + new Vector3(0, 0.1f, 0);
            }
        }
    }

    public void SetRenderEnable(bool able)
    {
        render.enabled = able;
    }

    protected Renderer render
    {
        get
        {
            if (null == _render)
            {
                _render = GetComponent<Renderer>();
            }
            return _render;
        }
    }
}
