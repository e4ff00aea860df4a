/*
 * Publishes the most recently awakened CoinAnim through the static m_pIns.
 */
using UnityEngine;

public class CoinAnim : MonoBehaviour
{
    public static CoinAnim m_pIns = null;

    void Awake ()
    {
        m_pIns = this;
    }
}
