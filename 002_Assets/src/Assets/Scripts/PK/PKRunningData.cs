/*
 * Lazily created singleton that holds the running PK match's model, theme and turn IDs and the
 * finish distance that the progress bar reads. Init copies the IDs from a PKProgressInfo and asks
 * PKLogic for the road length; road picks are handed to PKLogic along with the same IDs. The
 * RoadNum2Change methods save SceneBuilder.RoadNumberToChange before a PK override and put it back
 * afterwards.
 */
using UnityEngine;
using LitJson;



public class PKRunningLogic
{

    /// <summary>
    /// Default finish distance, used until Init or SetRoadDistance replaces it.
    /// </summary>
    public float EndPointDis = 2250;

    public int CurModelID = -1;
    public int ThemeID = -1;
    public int TurnID = -1;


    private static readonly object lockHelper = new object();
    private static PKRunningLogic _pIns = null;
    public static PKRunningLogic m_pIns
    {
        // Double-checked lock, so concurrent first calls create only one instance.
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                        _pIns = new PKRunningLogic();
                }
            }
            return _pIns;
        }
    }

    /// <summary>
    /// Saved SceneBuilder value; -1 means nothing is saved.
    /// </summary>
    private int roadNum2Change = -1;


    private PKRunningLogic()
    {

    }

    /// <summary>
    /// 切换不同赛局时，使用此接口初始化。
    /// </summary>
    public void Init(PKProgressInfo _pkProgressInfoObj)
    {
        TurnID = _pkProgressInfoObj.CurTurnID;
        CurModelID = _pkProgressInfoObj.CurModelID;
        ThemeID = _pkProgressInfoObj.CurThemeID;
        EndPointDis = PKLogic.m_pIns.GetRoadDistance(CurModelID, TurnID);
    }
    /// <summary>
    /// 根据_roadNum和经济的状况，获得Road的ID
    /// </summary>
    /// <returns></returns>
    public RoadID RndRoadID(int _roadNum, RoadShapeType _shapeType)
    {
        RoadID tRetId = PKLogic.m_pIns.RndRoadID(CurModelID, ThemeID, TurnID, _roadNum, _shapeType);

        return tRetId;
    }

    public void SetRoadDistance()
    {
        EndPointDis = PKLogic.m_pIns.GetRoadDistance(CurModelID, TurnID);
    }

    public void SetRoadNum2Change()
    {
        // Restoring first keeps the saved value the original one: with an original of 5 and a PK
        // value of 3, a second call restores 5, saves 5 and sets 3 again, instead of saving 3.
        BackRoadNum2Change();
        SceneBuilder.RoadNumberToChange = PKLogic.m_pIns.GetRoadNum2Change(CurModelID, TurnID);
    }

    public void BackRoadNum2Change()
    {
        RestoreRoadNum2Change();
        roadNum2Change = SceneBuilder.RoadNumberToChange;
    }

    public void RestoreRoadNum2Change()
    {
        // Restores at most once per save, then marks the slot empty.
        if (roadNum2Change != -1)
        {
            SceneBuilder.RoadNumberToChange = roadNum2Change;
            roadNum2Change = -1;
        }
    }
}
