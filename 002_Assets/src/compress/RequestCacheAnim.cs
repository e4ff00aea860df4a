/*
 * Toggles a loading animation and, separately, a blocking mask; the mask follows _needMask even
 * when hiding.
 */
using UnityEngine;

public class RequestCacheAnim : MonoBehaviour {

    [SerializeField]
    private GameObject requestCacheMask;

    public void ShowRequestCacheAnim(bool _state, bool _needMask = false)
    {
        gameObject.SetActive(_state);
        requestCacheMask.SetActive(_needMask);
    }
}
