/*
 * Every three seconds, spawns the first prefab of PrefabInterface's effect list at the role and
 * parents it to the role. It then shifts the effect 10 up and 35 forward in local space, plus a
 * random sideways offset.
 */
using UnityEngine;

public class LightingBuild : MonoBehaviour
{
    private float m_Timer = 0;
    public GameObject Camera;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_Timer += Time.deltaTime;
        if (m_Timer > 3.0f)
        {
            m_Timer = 0;
            Vector3 pos = RoleControl.m_pIns.gameObject.transform.position;
            GameObject tempObj = GameObject.Instantiate(PrefabInterface.m_pIns.m_EffectList[0], pos, Quaternion.identity) as GameObject;

            tempObj.transform.parent = RoleControl.m_pIns.gameObject.transform;
            // This is the integer overload of Random.Range, so the offset is a whole number from
            // -15 to 14.
            float random = Random.Range(-15, 15);
            tempObj.transform.localPosition += new Vector3(random, 10, 35);
        }
    }
}
