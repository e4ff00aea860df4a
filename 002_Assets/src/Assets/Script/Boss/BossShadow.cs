/*
 * Each LateUpdate casts a ray down from one unit above the boss, against every layer except the
 * coin layer. It puts this shadow 0.1 above the hit point and copies only the boss's yaw. When the
 * ray hits nothing within 100 units, the shadow stays where it is.
 */
using UnityEngine;

public class BossShadow : MonoBehaviour
{
    public Transform BossTrans;
    private RaycastHit hit;
    private int layerMask;

	void Start()
	{
        layerMask = 1 << Common.COIN_LAYER;
        layerMask = ~layerMask;
	}

	void LateUpdate()
	{
        Vector3 pos = BossTrans.position;
        pos += Vector3.up;
        if (Physics.Raycast(pos, -Vector3.up,out hit, 100, layerMask))
        {
            transform.position = hit.point +new Vector3(0, 0.1f, 0);
            transform.rotation = Quaternion.Euler(new Vector3(0, BossTrans.rotation.eulerAngles.y, 0));
        }
        
	}
}
