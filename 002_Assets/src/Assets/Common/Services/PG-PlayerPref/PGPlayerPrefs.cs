using UnityEngine;

public class PGPlayerPrefs
{

    public PGPlayerPrefs() { }

    /// <summary>
    /// Stores an int value with encryption
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetInt(string key , int value) {
        PlayerPrefs.SetInt(ExMethod.Base64Encry(key) , ExMethod.IntEncry(value));
    }

    /// <summary>
    /// Returns an int value with Decryption . If the value doesn't exist , it will return defaulInt
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaulInt"></param>
    /// <returns></returns>
    public static int GetInt(string key , int defaulInt) {
        // Keys are stored only in encoded form, so every method must encode the same way or HasKey
        // and DeleteKey miss entries.
        string Key = ExMethod.Base64Encry(key);
        // This check tells a missing entry apart from a stored value, so defaulInt is returned
        // only when nothing was saved.
        if (PlayerPrefs.HasKey(Key)) {
            return ExMethod.IntDecry(PlayerPrefs.GetInt(Key));
        }
        return defaulInt;
    }

    /// <summary> /// Stores a string value with encryption
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public static void SetString(string key , string value) {
        PlayerPrefs.SetString(ExMethod.Base64Encry(key) , ExMethod.Base64Encry(value));
    }

    /// <summary>
    /// Returns a string value with Decryption . If the value doesn't exist , it will return defaulStr
    /// </summary>
    public static string GetString(string key , string defaulStr) {
        string Key = ExMethod.Base64Encry(key);
        if (PlayerPrefs.HasKey(Key)) {
            return ExMethod.Base64Decry(PlayerPrefs.GetString(Key));
        }
        return defaulStr;
    }

    /// <summary>
    /// Stores a float value with encryption
    /// </summary>
    public static void SetFloat(string key , float value) {
        // The float is stored as encoded text in a string entry, so it must be read back with
        // GetFloat, not GetInt.
        PlayerPrefs.SetString(ExMethod.Base64Encry(key) , ExMethod.Base64Encry(value.ToString()));
    }

    /// <summary>
    /// Returns a float value with Decryption . If the value doesn't exist , it will return defaulFloat
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaulFloat"></param>
    /// <returns></returns>
    public static float GetFloat(string key , float defaulFloat) {
        string Key = ExMethod.Base64Encry(key);
        if (PlayerPrefs.HasKey(Key)) {
            string strValue = ExMethod.Base64Decry(PlayerPrefs.GetString(Key));
            // ToString above and Parse here both use the current culture, so a value saved under
            // one decimal separator may not parse under another.
            return float.Parse(strValue);
        }
        return defaulFloat;
    }

    /// <summary>
    /// Returns true if key exists in the preferences.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool HasKey(string key) {
        return PlayerPrefs.HasKey(ExMethod.Base64Encry(key));
    }

    /// <summary>
    /// Removes key and its corresponding value from the preferences.
    /// </summary>
    /// <param name="key"></param>
    public static void DeleteKey(string key) {
        PlayerPrefs.DeleteKey(ExMethod.Base64Encry(key));
    }

    /// <summary>
    /// Removes all keys and values from the preferences. Use with caution.
    /// </summary>
    public static void DeleteAll() {
        // This clears every PlayerPrefs entry, including ones written directly without an encoded
        // key.
        PlayerPrefs.DeleteAll();
    }
}
