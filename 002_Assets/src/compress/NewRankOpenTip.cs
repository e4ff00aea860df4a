/*
 * Toggles a one-off notice; closing destroys the GameObject instead of hiding it.
 */
using UnityEngine;

public class NewRankOpenTip : MonoBehaviour {

    #region 函数
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseTip()
    {
        Destroy(this.gameObject);
    }
    #endregion

}
