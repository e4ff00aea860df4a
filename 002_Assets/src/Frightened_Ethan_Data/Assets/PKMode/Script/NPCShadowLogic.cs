/*
 * Keeps an NPC's shadow on the ground beneath it. Each LateUpdate casts a ray down from one unit
 * above the NPC, ignoring the coin layer, and places the shadow 0.1 above the hit; when nothing is
 * hit, the shadow stays where it was.
 */
using UnityEngine;

public class NPCShadow : MonoBehaviour
{
    public PKControl CurCtrl;
    private RaycastHit hit;
    private int layerMask;
    void Start()
    {
        layerMask = 1 << Common.COIN_LAYER;
        layerMask = ~layerMask;
    }

    void LateUpdate()
    {
        Vector3 tmpPos = CurCtrl.transform.position;
        tmpPos += Vector3.up;
        if (Physics.Raycast(tmpPos, -Vector3.up, out hit, 100,layerMask))
        {
            transform.position = hit.point + new Vector3(0, 0.1f, 0);
        }
    }

    public void SetRenderEnable(bool able)
    {
        GetComponent<Renderer>().enabled = able;
    }
}
