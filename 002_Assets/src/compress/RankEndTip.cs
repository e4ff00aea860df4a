/*
 * End-of-ranking notice that is destroyed on close; its mail button also opens mail through a
 * lazily created EnterMailLogic.
 */
using UnityEngine;

public class RankEndTip : MonoBehaviour {


    #region 函数

    private IMail _curMailLogic;

    private IMail curMailLogic
    {
        get
        {
            if (_curMailLogic == null)
            {
                _curMailLogic = new EnterMailLogic();
            }
            return _curMailLogic;
        }
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseTip()
    {
        Destroy(this.gameObject);
    }

    public void Invoke_GoToMail()
    {
        // Destroy takes effect at the end of the frame, so the mail call below still runs.
        Destroy(this.gameObject);
        curMailLogic.EnterMail(true, PANEL_NAME.INIT_PANEL);
    }

    #endregion


}
