/*
 * Typed preference store keyed by T, with defaults of false, 0, 0 and 0.0f for bool, int, long and
 * float, and an empty string for strings. It also offers key checks, deletion of one key or all
 * keys, and an explicit Save. Unlike IDataSaveLoad, it uses generic keys and supports long values.
 */
using UnityEngine;
public interface IPrefs<T> 
{
    void SetBool(T _key, bool _value);
    bool GetBool(T _key, bool _defaultValue=false);

    void SetInt(T _key, int _value);
    int GetInt(T _key, int _defaultValue=0);

    void SetLong(T _key, long _value);
    long GetLong(T _key, long _defaultValue=0);

    void SetFloat(T _key, float _value);
    float GetFloat(T _key, float _defaultValue=0.0f);

    void SetString(T _key, string _value);
    string GetString(T _key, string _defaultValue="");

    bool HasKey( T _key );
	
	void DeleteKey( T _key );
    void DeleteAll();
	
	void Save();
    
}
