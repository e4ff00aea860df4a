/*
 * On Start, logs the shop item map value for PayType.Item6 at error level.
 */
using UnityEngine;

public class IAPPopLogic : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.LogError("dsdsds:" + PayManager.m_pIns.ShopItemMap.GetValueByKey(PayType.Item6));
    }
}
