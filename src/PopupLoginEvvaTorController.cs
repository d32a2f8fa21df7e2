/*
 * Drives the login and register popup. It prefills the login fields from the saved profile, slides
 * the login and register panels in and out, and forwards button presses to GGHttpRequest for
 * guest, password, Facebook, register and account-link requests. currType, set by
 * ShowPopupEvvaTor, decides whether the register button registers a new account or links the
 * current one.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PopupLoginEvvaTorController : MonoBehaviour {
	public InputField inputUserNameLogin;
	public InputField inputPassLogin;
	public InputField inputUserNameRegister;
	public InputField inputPassRegister;
	public InputField inputRePass;
	public GameObject[] btnFaceBook;
	public Text txt_BtnRegister;
	public GameObject content;
	public GameObject loginPanel;
	public GameObject registerPanel;
	/// <summary>
	/// Panels slide 660 units off to either side and back to the origin: the login panel exits left
	/// and the register panel exits right.
	/// </summary>
	Vector3 posOutLeft = new Vector3(-660, 0, 0);
	Vector3 posOutRight = new Vector3(660, 0, 0);
	Vector3 posIn = new Vector3(0, 0, 0);
	int currType = 1; //type = 1: register normal, type =2:register for serve Login normal
	
	// Use this for initialization
	void Start ()
	{
		// Normal login prefers the linked username over the plain one. Guest and Facebook logins
		// fill the fields only when a linked username exists, and then also copy the saved
		// password.
		if (UserModel.getInstance().mSave.loginType.Equals(SaveData.LOGIN_NORMAL)) {
			if(string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink)){
				if(string.IsNullOrEmpty(UserModel.getInstance().mSave.username)){
					inputUserNameLogin.text = string.Empty;
				}else{
					inputUserNameLogin.text = UserModel.getInstance().mSave.username;
				}
			}else{
				inputUserNameLogin.text = UserModel.getInstance().mSave.usernameLink;
			}
			inputPassLogin.text = UserModel.getInstance().mSave.password;
		}else if(UserModel.getInstance().mSave.loginType.Equals(SaveData.LOGIN_PLAYNOW) || UserModel.getInstance().mSave.loginType.Equals(SaveData.LOGIN_FACEBOOk)){
			if(!string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink)){
				inputUserNameLogin.text = UserModel.getInstance().mSave.usernameLink;
				inputPassLogin.text = UserModel.getInstance().mSave.password;
			}
		}
		for (int i = 0; i < btnFaceBook.Length; i++) {
			btnFaceBook[i].SetActive(true);
		}
	}

	public void ClosePopupEvvaTor(){
		Util.hide(content);
	}

	public void ShowPopupEvvaTor(int type){
		// Type 0 keeps the previous currType, so calling ShowPopupEvvaTor(2) and then
		// ShowPopupEvvaTor(0) still makes a later register click link the account. Other types
		// show the popup without moving any panel and leave RegisterClick doing nothing.
		if (type != 0) {
			currType = type;
		}
		Util.show (content);
		if(type == 0){
			OnLoginPanel();
		}else if(type == 1){
			txt_BtnRegister.text = I2.Loc.ScriptLocalization.Dangky;
			OnRegisterPanel();
		}
		else if(type == 2)
		{
			txt_BtnRegister.text = I2.Loc.ScriptLocalization.Chuyendoi;
			OnRegisterPanel();
		}
	}

	public void ShowPopupEvvatorAfterRegister(){
		// Copies the just-registered name and password into the login fields, so the user can log
		// in without retyping them.
		inputUserNameLogin.text = inputUserNameRegister.text;
		inputPassLogin.text = inputPassRegister.text;
		OnLoginPanel ();
	}


	public void OnRegisterPanel(){
		inputUserNameRegister.text = string.Empty;
		inputPassRegister.text = string.Empty;
		inputRePass.text = string.Empty;
		Util.MoveGameObject (loginPanel, posOutLeft, 0.2f, GoEaseType.Linear, null);
		Util.MoveGameObject (registerPanel, posIn, 0.2f, GoEaseType.BackOut, null);
		// Resets the scroll content to its start position, so a reopened panel does not keep its
		// old offset.
		registerPanel.GetComponent<ScrollRect> ().content.anchoredPosition = Vector2.zero;
	}
	
	public void OnLoginPanel(){
		Util.MoveGameObject (registerPanel, posOutRight, 0.2f, GoEaseType.Linear, null);
		Util.MoveGameObject (loginPanel, posIn, 0.2f, GoEaseType.BackOut, null);
		loginPanel.GetComponent<ScrollRect> ().content.anchoredPosition = Vector2.zero;
	}
	
	public void loginGuest(){
		GGHttpRequest.getInstance().playNow();
	}
	
	public void login(){
		// Credentials are saved before the request is sent, so they stay stored even if the login
		// fails.
		UserModel.getInstance().mSave.password = inputPassLogin.text;
		UserModel.getInstance().mSave.username = inputUserNameLogin.text;
		UserModel.getInstance().mSave.save();
		GGHttpRequest.getInstance ().LoginChosseSever(inputUserNameLogin.text, inputPassLogin.text);
	}

	public void RegisterClick(){
		string str = string.Empty;
		string Nhapmatkhaukhongchinhxac = I2.Loc.ScriptLocalization.Nhapmatkhaukhongchinhxac;
		str = Nhapmatkhaukhongchinhxac;
		// Both modes save the typed credentials and differ only in the request: 1 calls Register
		// and 2 calls LinkAcc. A password mismatch only shows a toast and sends nothing.
		if (currType == 1) {
			if (inputPassRegister.text.Equals (inputRePass.text)) {
				UserModel.getInstance ().mSave.password = inputPassRegister.text;
				UserModel.getInstance ().mSave.username = inputUserNameRegister.text;
				UserModel.getInstance ().mSave.save ();
				GGHttpRequest.getInstance ().Register (inputUserNameRegister.text, inputPassRegister.text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			} else {
				Util.ShowToast(str, 2);
			}
		} else if (currType == 2) {
			if (inputPassRegister.text.Equals (inputRePass.text)) {
				UserModel.getInstance().mSave.password = inputPassRegister.text;
				UserModel.getInstance().mSave.username = inputUserNameRegister.text;
				UserModel.getInstance().mSave.save();
				GGHttpRequest.getInstance().LinkAcc (inputUserNameRegister.text, inputPassRegister.text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			} else {
				Util.ShowToast(str, 2);
			}
		}
	}

	public void LoginByFacebook(){
		FBUtilities.facebook.Login(new FBUtilities.FBUtilitiesDelegate(loginCallBack));
	}

	private void loginCallBack(object data) {
		// Ignores its argument and reads the id and token from FBUtilities.facebook.
		GGHttpRequest.getInstance().LoginFaceBook(FBUtilities.facebook.Id, FBUtilities.facebook.Token);
	}
	public void ForgetPassword(){
		Application.OpenURL("https://portal.example/oauth/accounts/mobile/LostPassword.aspx");
	}
	// Update is called once per frame
	void Update () {
	}
}
