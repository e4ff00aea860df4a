/*
 * Positions, shows and hides an animated finger pointer over a row of boxes, and registers its
 * object with PopPackageLogic at Start.
 */
using UnityEngine;

public class FingerRootManager : MonoBehaviour
{
    [SerializeField]
    private Animation fingerRootAnim;

    private void Start()
    {
        PopPackageLogic.m_pIns.AllPackageParObjLst.Add(fingerRootAnim.gameObject);
    }

    public void ShowFinger(BOX_INDEX_TYPE _index)
    {
        fingerRootAnim.gameObject.SetActive(true);
        // Each box index moves 114.2 units right of a 30-unit offset, so index 2 gives x = 258.4.
        fingerRootAnim.transform.localPosition = new Vector3((int)_index * 114.2f + 30f, -8f, 0);
    }

    public void HideFinger()
    {
        if (IsFingerShowing)
        {
            fingerRootAnim.gameObject.SetActive(false);
        }
    }

    public bool IsFingerShowing
    {
        get
        {
            return fingerRootAnim.gameObject.activeSelf;
        }
    }
}
