/*
 * Reads the UID, name and icon from local storage when first built through Singleton;
 * RegistSuccess replaces all three from the server JSON and saves them under the same keys, so an
 * empty UID means registration has not succeeded here.
 */
using LitJson;

/// <summary>
/// 用户帐户：注册成功后由服务器分配 UID，昵称与头像一起存档，重启后仍在
/// </summary>
public class UserAccount
{
	public static UserAccount Instance
	{
		get { return Singleton<UserAccount>.Instance; }
	}

	private UserAccount()
	{
		UID = LocalInfoLogic.m_pIns.GetString("UserAccountUID", string.Empty);
		UName = LocalInfoLogic.m_pIns.GetString("UserAccountName", string.Empty);
		UIconID = LocalInfoLogic.m_pIns.GetString("UserAccountIcon", string.Empty);
	}

	public string UID { get; private set; }

	public string UName { get; private set; }

	public string UIconID { get; private set; }

	public bool IsRegisted
	{
		get { return !string.IsNullOrEmpty(UID); }
	}

	/// <summary>
	/// 注册成功：服务器回复 u_id、name、icon
	/// </summary>
	public void RegistSuccess(JsonData _json)
	{
		// All three fields are set before any is saved.
		UID = _json["u_id"].ToString();
		UName = _json["name"].ToString();
		UIconID = _json["icon"].ToString();
		LocalInfoLogic.m_pIns.SetString("UserAccountUID", UID);
		LocalInfoLogic.m_pIns.SetString("UserAccountName", UName);
		LocalInfoLogic.m_pIns.SetString("UserAccountIcon", UIconID);
	}
}
