/*
 * MonoBehaviour holding one public flag, m_bFlag, which starts true.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using LitJson;

/// <summary>  
/// 礼品兑换  
/// </summary>  
public class RedeemGift : MonoBehaviour
{
    public bool m_bFlag = true;
}
