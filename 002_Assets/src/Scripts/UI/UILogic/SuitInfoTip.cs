/*
 * Shows and hides the suit info tip by toggling its own object.
 */
using UnityEngine;

public class SuitInfoTip : MonoBehaviour {

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_Close()
    {
        gameObject.SetActive(false);
    }
}
