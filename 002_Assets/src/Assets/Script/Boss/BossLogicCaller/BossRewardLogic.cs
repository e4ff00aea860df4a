/*
 * Spawns boss reward objects around the transform held in Trans. DropRewards chooses the drop from
 * the reward type: a jewel on a hit, one of three random small drops, or a treasure item on a
 * kill. Coin drops go through SetCoinLogic, which takes a pooled object by tag, places it relative
 * to Trans and sets its state. Trans must be assigned before DropRewards runs, because every
 * branch reads it.
 */
using UnityEngine;

public class BossRewardLogic : MonoBehaviour, IBossRewardLogic
{

    private Transform trans;
    /// <summary>
    /// Every spawn position below is an offset from this transform, so it must point at the boss
    /// before any drop.
    /// </summary>
    public Transform Trans { get { return trans; } set { trans = value; } }
    // =================================================================================================
    // ChangedForBoss
    public virtual void DropRewards(REWARD_TYPE type)
    {
        switch (type)
        {
            case REWARD_TYPE.HitReward:  //命中金币
                {
                    // Unlike the other branches, a hit builds a new jewel from a prefab instead of
                    // taking a pooled scene object, and puts it straight into the Jewel_Sorb
                    // state.
                    GameObject jewel = (GameObject)Instantiate(PrefabInterface.m_pIns.GetJewelPrefab(0), trans.position, Quaternion.identity);
                    jewel.SendMessage("SetState", JewelState.Jewel_Sorb);
                    break;
                }
            case REWARD_TYPE.SmallReward:
                {
                    // With int arguments the upper bound is excluded, so this yields 0, 1 or 2,
                    // giving each of the three small drops one chance in three.
                    int randomNum = Random.Range(0, 3);
                    if (randomNum == 0)
                    {
                        // 生成道具，吃了以后可以时空扭转
                        GameObject _obj = MySceneManager.m_pIns.GetGameObj("ItemSpin");
                        // If GetGameObj returns null, this drop is skipped and nothing is spawned.
                        if (_obj != null)
                        {
                            _obj.SetActive(true);
                            // Places the item three units in front of the boss, facing the same
                            // way the boss faces.
                            _obj.transform.position = trans.position + trans.forward * 3;
                            _obj.transform.rotation = trans.rotation;
                        }
                    }
                    else if (randomNum == 1)
                    {
                        // Lays out five green coins in a cross: three units up, down, right and
                        // left of the boss, and one in the centre.
                        SetCoinLogic("CoinGreen", trans.up * 3);
                        SetCoinLogic("CoinGreen", trans.up * -3);
                        SetCoinLogic("CoinGreen", trans.right * 3);
                        SetCoinLogic("CoinGreen", trans.right * -3);
                        SetCoinLogic("CoinGreen", Vector3.zero);
                    }
                    else
                    {
                        // Uses the same cross offsets for four blue coins, and puts a red coin at
                        // the left offset.
                        SetCoinLogic("CoinBlue", trans.up * 3);
                        SetCoinLogic("CoinBlue", trans.up * -3);
                        SetCoinLogic("CoinBlue", trans.right * 3);
                        SetCoinLogic("CoinBlue", trans.right * -3);
                        SetCoinLogic("CoinRed", trans.right * -3);
                    }
                    break;
                }
            case REWARD_TYPE.DeathReward: // 宝箱（用于击杀boss）
                {
                    GameObject chestGlodGo = MySceneManager.m_pIns.GetGameObj("ItemTreasure");
                    chestGlodGo.SetActive(true);
                    chestGlodGo.transform.position = trans.position;
                    chestGlodGo.transform.rotation = trans.rotation;
                    break;
                }
            default:
                {
                    // An unhandled type logs a warning and still drops one green coin at the boss.
                    Debug.LogWarning("DropRewards error: type:" + type);
                    GameObject item = MySceneManager.m_pIns.GetGameObj("CoinGreen");
                    item.SetActive(true);
                    item.transform.position = trans.position;
                    item.transform.rotation = Quaternion.identity;
                    break;
                }
        }
    }

    #region help funtions
    /// <summary>
    /// Activates a pooled object by tag and places it at trans.position + _correctFactor + one unit
    /// forward. For example, trans.up * 3 puts the coin three units above the boss and one unit in
    /// front of it.
    /// </summary>
    protected void SetCoinLogic(string _objTag, Vector3 _correctFactor)
    {
        GameObject coin = MySceneManager.m_pIns.GetGameObj(_objTag);
        coin.SetActive(true);
        coin.transform.position = trans.position + _correctFactor + trans.forward * 1;
        coin.transform.rotation = Quaternion.identity;
        // SendMessage calls SetState on the coin's components, passing Coin_Sorb.
        coin.SendMessage("SetState", CoinState.Coin_Sorb);
    }
    #endregion
}
