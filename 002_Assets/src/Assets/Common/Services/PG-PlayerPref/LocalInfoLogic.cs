// 游戏的本地存档键值（实例形式），实际存取交给加密的 PGPlayerPrefs
public class LocalInfoLogic
{
	/// <summary>
	/// Shared instance created eagerly; every method passes the same key straight to PGPlayerPrefs.
	/// </summary>
	public static LocalInfoLogic m_pIns = new LocalInfoLogic();

	public int GetInt(string _key, int _default = 0) { return PGPlayerPrefs.GetInt(_key, _default); }
	public void SetInt(string _key, int _value) { PGPlayerPrefs.SetInt(_key, _value); }
	/// <summary>
	/// Unlike GetInt and GetBool, the string and float getters have no default argument, so callers
	/// must supply one.
	/// </summary>
	public string GetString(string _key, string _default) { return PGPlayerPrefs.GetString(_key, _default); }
	public void SetString(string _key, string _value) { PGPlayerPrefs.SetString(_key, _value); }
	public float GetFloat(string _key, float _default) { return PGPlayerPrefs.GetFloat(_key, _default); }
	public void SetFloat(string _key, float _value) { PGPlayerPrefs.SetFloat(_key, _value); }
	/// <summary>
	/// Bools are stored as ints, true as 1 and false as 0, and any nonzero value reads back as
	/// true; a key written by SetInt(key, 5) gives GetBool true.
	/// </summary>
	public bool GetBool(string _key, bool _default = false) { return PGPlayerPrefs.GetInt(_key, _default ? 1 : 0) != 0; }
	public void SetBool(string _key, bool _value) { PGPlayerPrefs.SetInt(_key, _value ? 1 : 0); }
	public bool HasKey(string _key) { return PGPlayerPrefs.HasKey(_key); }
	public void DeleteKey(string _key) { PGPlayerPrefs.DeleteKey(_key); }
	public void DeleteAll() { PGPlayerPrefs.DeleteAll(); }
}
