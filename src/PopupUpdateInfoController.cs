/*
 * Shows a popup for editing the saved email and phone. While FirstTimes is 0, Save sends
 * updateProfile and starts a 4-second lock that blocks both saving and closing. The HTTP reply
 * clears the lock; on status 0 it saves the fields, sets FirstTimes to 1 and closes. Once
 * FirstTimes is 1, Save opens the portal page and closes instead.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PopupUpdateInfoController : GameStateListener {
	public GameObject content;
	public InputField inputEmail;
	public InputField inputPhoneNumber;
	public Text userName;
	/// <summary>
	/// Seconds the popup stays locked after a request; Update counts m_TimeDelay down and stops at
	/// 0.
	/// </summary>
	static float MAX_TIME_DELAY = 4;
	float m_TimeDelay = 0;
	string m_Warning = "Tiến trình liên kết tài khoản đang được xử lý, bạn hãy đợi chút nhé!";
	// Use this for initialization
	void Start () {
		inputEmail.text = UserModel.getInstance().mSave.email;
		inputPhoneNumber.text = UserModel.getInstance().mSave.phone;
		// Shows the linked name only when it is set and differs from the plain username.
		if(!UserModel.getInstance().mSave.username.Equals(UserModel.getInstance().mSave.usernameLink) 
			&& !string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink)){
			userName.text = UserModel.getInstance().mSave.usernameLink;
		}else{
			userName.text = UserModel.getInstance().mSave.username;
		}
		// Starts at zero scale so the coroutine can grow the popup to full size over 0.5 seconds.
		content.transform.localScale = Vector3.zero;
		StartCoroutine(Util.PopupScale(content, Vector3.one, true, null, 0.5f));
	}

	void Update(){
		if(m_TimeDelay > 0){
			m_TimeDelay -= Time.deltaTime;
			if(m_TimeDelay <= 0){
				m_TimeDelay = 0;
			}
		}
	}

	public void onClose(){
		string Tientrinhlienketdangxulyb = I2.Loc.ScriptLocalization.TientrinhlienketdangxulyBanhaydoi;
		m_Warning = Tientrinhlienketdangxulyb;
		if(m_TimeDelay > 0){
			Util.ShowToast(m_Warning, 2);
		}
		else{
			StartCoroutine(Util.PopupScale(content, Vector3.zero, false, new CallFunc(new CallFunc.CallBack2(delegate() {
				Destroy(this.gameObject);
			})), 0.5f));
		}
	}

	public void SaveOnClick(){
		string Tientrinhlienketdangxulyb = I2.Loc.ScriptLocalization.TientrinhlienketdangxulyBanhaydoi;
		m_Warning = Tientrinhlienketdangxulyb;
		if(PlayerPrefs.GetInt("FirstTimes",0) == 0){
			if(m_TimeDelay > 0){
				Util.ShowToast(m_Warning, 2);
				return;
			}
			string userId = UserModel.getInstance().mSave.username;
			string usernameLink = UserModel.getInstance().mSave.usernameLink;
			string pass = UserModel.getInstance().mSave.password;
			string email = inputEmail.text;
			string phone = inputPhoneNumber.text;
			if(!string.IsNullOrEmpty(usernameLink)){
				userId = usernameLink;
			}
			// The lock starts only when updateProfile returns true; on false the user can retry at
			// once.
			bool status = GGHttpRequest.getInstance().updateProfile(email, phone,userId, pass);
			if(status == true){
				m_TimeDelay = MAX_TIME_DELAY;
			}
		}else if(PlayerPrefs.GetInt("FirstTimes",0) == 1){
			UpdateInfo();
			onClose();
		}
	}

	public void UpdateInfo(){
		Application.OpenURL("http://portal.example");
	}

	public static void showYourSelf()
	{
		GameObject content = (GameObject) Instantiate(Util.createPrefab ("Prefabs/EvvaTor/PopupUpdateInfoEvvaTor"));
		content.transform.SetParent(Util.CanvasPopupPanel);
	}

	public override void RequestHttpComplete(string key,string text)
	{
		base.RequestHttpComplete(key, text);
		if(key.Equals(GGHttpRequest.HTTP_UPDATE_PROFILE)){
			// Any reply clears the lock and shows the server's desc text, even when status is not
			// 0.
			m_TimeDelay = 0;
			JSONNode o = JSONNode.Parse(text);
			int status = o["status"].AsInt;
			string desc = o["desc"].Value;
			Util.ShowToast(desc, 2);
			if(status==0){
				UserModel.getInstance().mSave.email = inputEmail.text;
				UserModel.getInstance().mSave.phone = inputPhoneNumber.text;
				UserModel.getInstance().mSave.save();
				PlayerPrefs.SetInt("FirstTimes", 1);
				onClose();
			}
		}
	}
}
