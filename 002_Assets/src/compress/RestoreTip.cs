/*
 * Reports the result of restoring purchases: Show picks the completed or failed message, and OK
 * hides it.
 */
using UnityEngine;

public class RestoreTip : MonoBehaviour
{
    public UILabel Desc;
    public void Show(bool _state,bool _success=false)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            if (_success)
            {
                Desc.SetText("恢复购买完成");
            }
            else
            {
                Desc.SetText("恢复购买失败");
            }
        }
    }
    public void Invoke_OK()
    {
        Show(false);
    }
}
