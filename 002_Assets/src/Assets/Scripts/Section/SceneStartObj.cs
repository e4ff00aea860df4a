/*
 * Controls a start-scene object that holds serialized animation and parent references and keeps at
 * most one coin object at a time under CoinRoot. ScenStartController calls Init to detach and
 * place it, then Reset to remove its current coins.
 */
using UnityEngine;

public class SceneStartObj : MonoBehaviour, ISceneStart
{
    [SerializeField]
    private Animation paperPlaneAnim;

    [SerializeField]
    private Animation paperStartAnim;

    [SerializeField]
    private GameObject planeParentObj;
    public GameObject m_StartRoadSceneObj;
    private Vector3[] m_PosArray;
    private Quaternion[] m_RotationArr;

    public Animation PaperPlaneAnim
    {
        get { return paperPlaneAnim; }
    }

    public Animation PaperStartAnim
    {
        get { return paperStartAnim; }
    }

    public GameObject PlaneParentObj
    {
        get { return planeParentObj; }
    }

    public GameObject CoinRoot;
    public GameObject CoinPrefab;
    public GameObject DoubleCoinPrefab;
    private GameObject curCoinObj;

	// Use this for initialization
    public void Init()
    {
        this.transform.parent = null;
        // With the parent cleared, this local position is the world position (0, 0, -4.95).
        this.gameObject.transform.localPosition = new Vector3(0.0f, 0, -4.95f);
    }

    public void CreateStartCoins(bool _isNPC = false)
    {
        // Only one coin object is kept: any earlier one is destroyed before the new one is made,
        // and NPC mode uses DoubleCoinPrefab instead of CoinPrefab.
        if (curCoinObj != null)
        {
            UnityEngine.Object.Destroy(curCoinObj);
        }
        curCoinObj = GameObject.Instantiate(_isNPC ? DoubleCoinPrefab : CoinPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        curCoinObj.transform.parent = CoinRoot.transform;
        curCoinObj.transform.localPosition = Vector3.zero;
    }

    public void Reset()
    {
        // Only removes coins; CreateStartCoins has to be called again to show new ones.
        if (curCoinObj != null)
        {
            UnityEngine.Object.Destroy(curCoinObj);
        }
    }
}
