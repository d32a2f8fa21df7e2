/*
 * The constructor loads the device's saved login from PlayerPrefs, and save writes every field
 * back under keys made of KEY plus the field name. Missing keys fall back to LOGIN_NORMAL, 0,
 * empty strings, "new" for udid and "vi" for language. savePassworld stores the password alone,
 * and save calls it last.
 */
using UnityEngine;

/// <summary>
/// The account remembered on this device (UserModel.mSave), kept in PlayerPrefs.
/// </summary>
public class SaveData
{
	/// <summary>
	/// These are the values of loginType.
	/// </summary>
	public const int LOGIN_NORMAL = 0;
	public const int LOGIN_PLAYNOW = 1;
	public const int LOGIN_FACEBOOk = 2;
	/// <summary>
	/// This prefix starts every key, so the username is stored under "SaveData#username".
	/// </summary>
	private const string KEY = "SaveData#";

	public int loginType;
	public int autoLogin;
	public string username;
	public string password;
	public string usernameLink;
	public string sessionID;
	public string phone;
	public string email;
	// "new" until the login server gave one
	public string udid;
	public string language;
	/// <summary>
	/// This is kept as a long in memory, but it goes through GetInt and SetInt. The constructor
	/// widens the int, and save casts it back down.
	/// </summary>
	public long isForeign;

	public SaveData()
	{
		loginType = PlayerPrefs.GetInt(KEY + "loginType", LOGIN_NORMAL);
		autoLogin = PlayerPrefs.GetInt(KEY + "autoLogin", 0);
		username = PlayerPrefs.GetString(KEY + "username", string.Empty);
		password = PlayerPrefs.GetString(KEY + "password", string.Empty);
		usernameLink = PlayerPrefs.GetString(KEY + "usernameLink", string.Empty);
		sessionID = PlayerPrefs.GetString(KEY + "sessionID", string.Empty);
		phone = PlayerPrefs.GetString(KEY + "phone", string.Empty);
		email = PlayerPrefs.GetString(KEY + "email", string.Empty);
		udid = PlayerPrefs.GetString(KEY + "udid", "new");
		language = PlayerPrefs.GetString(KEY + "language", "vi");
		isForeign = PlayerPrefs.GetInt(KEY + "isForeign", 0);
	}

	public void save()
	{
		PlayerPrefs.SetInt(KEY + "loginType", loginType);
		PlayerPrefs.SetInt(KEY + "autoLogin", autoLogin);
		PlayerPrefs.SetString(KEY + "username", username);
		PlayerPrefs.SetString(KEY + "usernameLink", usernameLink);
		PlayerPrefs.SetString(KEY + "sessionID", sessionID);
		PlayerPrefs.SetString(KEY + "phone", phone);
		PlayerPrefs.SetString(KEY + "email", email);
		PlayerPrefs.SetString(KEY + "udid", udid);
		PlayerPrefs.SetString(KEY + "language", language);
		PlayerPrefs.SetInt(KEY + "isForeign", (int)isForeign);
		savePassworld();
	}

	/// <summary>
	/// This writes only the password key, so it can be stored without rewriting the other fields.
	/// </summary>
	public void savePassworld()
	{
		PlayerPrefs.SetString(KEY + "password", password);
	}
}
