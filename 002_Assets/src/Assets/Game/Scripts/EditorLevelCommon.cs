/*
 * Holds CurLevelId behind a lazily found singleton: Awake registers itself, otherwise Instance
 * looks up the object named PGIAPManager; the setter ignores its value and just clears the cache.
 */
using UnityEngine;

public class EditorLevelCommon : MonoBehaviour
{
    public int CurLevelId;

    private static EditorLevelCommon _instance;
    public static EditorLevelCommon Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("PGIAPManager");
                if (go != null)
                {
                    EditorLevelCommon com = go.GetComponent<EditorLevelCommon>();
                    _instance = com;
                }
            }
            return _instance;
        }
        set { _instance = null; }
    }


    void Awake()
    {
        _instance = this;
    }
}
