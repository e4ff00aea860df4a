/*
 * Static helpers for server requests: an MD5 digest of a UTF-8 string as hex text, and a dotted
 * version string turned into one integer.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class ServerCommon
{
    /// <summary>
    /// MD5加密算法
    /// </summary>
    /// <param name="strToEncrypt"></param>
    /// <returns></returns>
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, for example 10 gives "0a", so 16 hash
            // bytes make 32 characters and the final PadLeft never adds anything.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    /// <summary>
    /// 将exe的版本格式(1.0.1)转换为服务器设计的版本格式(1010)
    /// </summary>
    /// <param name="version"></param>
    /// <returns></returns>
    public static int versionValue(string version) 
    {
        if (version == string.Empty || version == null)
        {
            return 0;
        }
        else
        {
            string[] pointValue = version.Split('.');
            int value = 0;
            int curvalue = 1000;

            for (int i = 0; i < pointValue.Length; i++)
            {
                value += int.Parse(pointValue[i]) * curvalue;
                curvalue /= 10;
                if (curvalue == 1)
                {
                    break;
                }
            }
            
            return value;
        }
    }
    

}
