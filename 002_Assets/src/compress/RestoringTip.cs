/*
 * Plain visibility toggle for a restoring notice, with no other state.
 */
using UnityEngine;

public class RestoringTip : MonoBehaviour
{
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }
}
