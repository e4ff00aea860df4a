/*
 * String-keyed storage for int, string, float and bool values, where each getter takes a default,
 * plus a key check and deletion of one key or all keys.
 */
using UnityEngine;

public interface IDataSaveLoad  
{
	void SetInt(string _key, int _value);
	int GetInt(string _key, int _defaultValue);
	
	void SetString(string _key, string _value);
	string GetString(string _key,string _defaultValue);
	
	void SetFloat(string _key,float _value);
	float GetFloat(string _key,float _defaultValue);
	
	bool HasKey(string _key);
	 
	void DeleteKey(string _key);
	void DeleteAll();

    void SetBool(string _key, bool _value);
    bool GetBool(string _key, bool _defaultValue);
}
