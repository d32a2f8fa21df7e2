/*
 * Runs the login screen: it prepares shared managers and tracking, then drives either the built-in
 * form panels or an EvvaTor popup, chosen in Awake by whether the current language is
 * "Vietnamese". Login, register, link and guest requests go out through GGHttpRequest, and every
 * reply comes back into RequestHttpComplete, which branches on the request key. The first-config
 * reply prefills fields and may log in automatically. A login reply saves session data, builds the
 * server list, then opens the upgrade panel or requests the resource pack, whose bundles
 * DownloadAndCache fetches one at a time while Update shows progress. startGame connects the
 * socket to the selected server, and ProcessKEvent handles the socket events that follow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using com.proto;
using System;
using I2.Loc;
using UnityEngine.UI;

public class LoginScene : GameStateListener
{

	public GameObject panelLogin;
	public GameObject panelServer;
	public GameObject panelStart;
	public GameObject panelUpdate;

	public GameObject panelForm;
	public GameObject panelRegister;
	public GameObject panelLogin2;
	/// <summary>
	/// Created on the first showListServer call and reused afterwards by re-showing and
	/// re-initialising it.
	/// </summary>
	GameObject panelListServer=null;

	public GameObject helpBtn;
	public GameObject logoutBtn;
	public GameObject hotLine;

	/// <summary>
	/// Filled from the "servers" array of a successful login reply; selectServer takes a position
	/// in this list, not a server id.
	/// </summary>
	public List<ServerModel> listServer=new List<ServerModel>();

	public Text currentServer;
	public Text currentDownload;
	public InputField inputHost;
    public InputField inputPort;
	public InputField inputUserName;
	public InputField inputPass;
	public InputField inputRePass;
	public InputField inputPhone;
	public InputField inputFullName;
	public InputField inputCmnd;
	public InputField inputEmail;
	public InputField inputBirth;
	public InputField inputDateCmnd;
	public InputField inputAddrCmnd;
	public InputField inputUserNameLogin;
	public InputField inputPassLogin;
	public Text labelAction;
    public GameObject btnDoiTaiKhoan;
    public GameObject btnCloseUpgrade;
    public Text labelUpgrade;
    public GameObject btnFaceBook;

    /// <summary>
    /// Set in Awake, which Unity runs before Start, so Start and every later handler see the final
    /// value. True switches all form handling to the EvvaTor popup; false uses panelLogin and
    /// panelForm.
    /// </summary>
    private bool showEvvaTor;

    
    private string appId = "YOUR_IOS_APP_ID";                 // iOS only
    private string packageAndroid = "YOUR_ANDROID_APP_ID";
    private string devKeyAppsflyers = "YOUR_APPSFLYER_DEV_KEY";
    /// <summary>
    /// When true, Start creates no EvvaTor popup, and the first-config reply does not open the
    /// login panel or form.
    /// </summary>
    public bool skipForm;
    private FBUtilities fbUtilites;

    /// <summary>
    /// Queue of bundles missing from the cache. Its head is the bundle being downloaded, and while
    /// it is non-empty both showListServer and startGame do nothing.
    /// </summary>
    List<AssetVersion> lstAssetDownload = new List<AssetVersion>();
    PopupLoginEvvaTorController evvaTor;
    GameObject help;
    private int currentLogin;
    /// <summary>
    /// Taken from the first-config reply. When true, the register form also shows the full name,
    /// ID, email and birth fields.
    /// </summary>
    bool registerFull = false;

    private string currentPassword;

    /// <summary>
    /// Set from latestVersionUrl in a login reply that announces a different version; upgradeClient
    /// opens it.
    /// </summary>
    private string url_upgrade;

    /// <summary>
    /// Resets the shared models before anything reads them, then sets up the login UI and tracking.
    /// </summary>
    void Start()
    {
        PlayerPrefs.SetInt("InGame", 1);
        UserModel.Reset();
        MiniModel.Reset();
        FBUtilities.Reset();
        UserModel model = UserModel.getInstance();
        // The popup is instantiated only once, guarded by the null check, and parented to
        // Util.CanvasPanel. Without EvvaTor the Facebook button is shown instead.
        if (showEvvaTor)
        {
            // Hiển thị EvvaTor Login Popup
            if (!skipForm && evvaTor == null)
            {
                UnityEngine.Object panelLoginEvvaTor = Util.createPrefab("Prefabs/EvvaTor/PopupLoginEvvaTor");
                GameObject temp = Instantiate(panelLoginEvvaTor) as GameObject;
                evvaTor = temp.GetComponent<PopupLoginEvvaTorController>();
                evvaTor.transform.SetParent(Util.CanvasPanel);
            }
        }
        else
        {
            btnFaceBook.SetActive(true);
        }

        processTrackingAppslyer();
		processTrackingValuePotion();
     }

	public void processTrackingValuePotion()
	{
		ValuePotionManager.Initialize();
		ValuePotionManager.TrackEvent ("login");
	}
	public void processTrackingAppslyer()
	{
		AppsFlyer.setAppsFlyerKey (devKeyAppsflyers);
		// The Android package value is what is passed as the app id here.
		AppsFlyer.setAppID (packageAndroid);
	}

	public override void Awake()
	{
		// The two prefabs are created only when no object with that name exists. Instantiate
		// appends "(Clone)" to the name, so the rename is what lets later GameObject.Find calls,
		// such as the one in createNetWork, locate them.
		base.Awake();
		
		if (GameObject.Find("GGSoundManager") == null) {
			UnityEngine.Object n = Util.createPrefab ("Prefabs/Common/GGSoundManager");
			GameObject ggSoundManager = Instantiate (n) as GameObject;
			ggSoundManager.name = "GGSoundManager";//only change name
		}

		if (GameObject.Find("NetController") == null) {
			UnityEngine.Object n = Util.createPrefab ("Prefabs/Common/NetController");
			GameObject ggSoundManager = Instantiate (n) as GameObject;
			ggSoundManager.name = "NetController";//only change name
		}
		
		// Music starts only after the sound manager above is guaranteed to exist.
		GGSoundManager.getInstance().playMusic(MiniModel.Instance.getTheme(true));

        if (LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            showEvvaTor = true;
        }
        else{
            showEvvaTor = false;

        }

    }



	public void nextInput(int index)
	{
		
	}

	public bool check14Age(){
		// Accepts inputBirth only in the form dd/mm/yyyy: exactly three "/"-separated parts of 2,
		// 2 and 4 characters, each parsing to a positive integer. Otherwise it notifies and
		// returns false.
		string checkflag=ScriptLocalization.Ngaysinhtheodinhdang;
		string noti2=ScriptLocalization.Ngaysinhkhonghople;
		string birthtext=this.inputBirth.text.Trim();
		string[] tmp=birthtext.Split(new string[]{"/"},StringSplitOptions.None);
		int d=0, m=0, y=0;
		Debug.Log(tmp.Length);
		if(tmp.Length <3 || tmp.Length >3){
            Util.ShowNotify( checkflag);
			return false;
		}else if(tmp[0].Length !=2 || tmp[1].Length !=2 ||tmp[2].Length !=4){
            Util.ShowNotify(checkflag);
			return false;
		}else if(!int.TryParse(tmp[0],out d) || !int.TryParse(tmp[1],out m) || !int.TryParse(tmp[2],out y) || d<=0 || m<=0 || y<=0){
            Util.ShowNotify(noti2);
			return false;
		}

		// Age is the current year minus y, lowered by one when this year's birthday has not yet
		// come, meaning an earlier month, or the same month with an earlier day. For example, a
		// year difference of 14 before the birthday becomes 13 and fails the check.
		int curr=System.DateTime.Now.Year - y;
		if(System.DateTime.Now.Month < m || (System.DateTime.Now.Month == m && System.DateTime.Now.Day < d)) curr--;
		string noti3=ScriptLocalization.Banchuadu14tuoi;
		string noti4=ScriptLocalization.Tendaydunguoigiamho;
		string noti5=ScriptLocalization.Cmtnguoigiamho;
		string noti6=ScriptLocalization.Dienthoainguoigiamho;
		string noti7=ScriptLocalization.Ngaysinhnguoigiamho;
		string noti8=ScriptLocalization.NgaycapCMTnguoigiamho;
		string noti9=ScriptLocalization.NoicapCMTnguoigiamho;
        if (curr < 14)
        {

            // When the user is under 14, the notify callback clears the six personal fields and
            // sets their placeholders to the localized texts noti4 to noti9.
            Util.ShowNotify(noti3, new CallFunc(() =>
            {
                inputFullName.text = string.Empty;
                inputCmnd.text = string.Empty;
                inputPhone.text = string.Empty;
                inputBirth.text = string.Empty;
                inputDateCmnd.text = string.Empty;
                inputAddrCmnd.text = string.Empty;

                this.inputFullName.placeholder.GetComponent<Text>().text = noti4; 
                this.inputCmnd.placeholder.GetComponent<Text>().text = noti5; 
                this.inputPhone.placeholder.GetComponent<Text>().text = noti6; 
                this.inputBirth.placeholder.GetComponent<Text>().text = noti7; 
                this.inputDateCmnd.placeholder.GetComponent<Text>().text = noti8; 
                this.inputAddrCmnd.placeholder.GetComponent<Text>().text = noti9;
                }));
            return false;
		}
		return true;
	}

    /// <summary>
    /// hàm hiển thị Form Phần đăng nhập cũ
    /// </summary>
    /// <param name="type">Type.</param>
	public void showForm(int type){
        // Every optional field is hidden first, and then type re-enables only the ones it needs.
        // labelAction.text also works as the mode marker that btnFormAction and closeForm compare
        // against localized strings, so it must be set exactly to these ScriptLocalization values.
        // A type outside 0 to 2 leaves only the hidden fields and an unchanged label.
        if (!this.showEvvaTor)
        {
            this.panelLogin.SetActive(false);
            this.panelForm.SetActive(true);
            
            this.inputRePass.gameObject.SetActive(false);
            
            this.inputPhone.gameObject.SetActive(false);
            
            this.inputFullName.gameObject.SetActive(false);
            
            this.inputCmnd.gameObject.SetActive(false);
            
            this.inputEmail.gameObject.SetActive(false);
            
            this.inputBirth.gameObject.SetActive(false);
            
            this.inputDateCmnd.gameObject.SetActive(false);
            
            this.inputAddrCmnd.gameObject.SetActive(false);
            
            // type
            // 0 - Đăng nhập
            // 1 - Đăng ký
            // 2 - Chuyển đổi
            if (type == 0)
            {
                string login = ScriptLocalization.Dangnhap;
                this.labelAction.text = login;
                this.panelLogin2.SetActive(true);
                this.panelRegister.SetActive(false);
            }
            else if (type == 1)
            {
                this.panelLogin2.SetActive(false);
                this.panelRegister.SetActive(true);
                this.inputRePass.gameObject.SetActive(true);
                string register = ScriptLocalization.Dangky;
                this.labelAction.text = register; 
                this.inputUserName.text = string.Empty;
                this.inputPass.text = string.Empty;
                this.inputRePass.text = string.Empty;

                // The extra fields appear only in register mode (type 1), never in link mode (type
                // 2).
                if (this.registerFull)
                {
                    this.inputFullName.gameObject.SetActive(true);
                    this.inputCmnd.gameObject.SetActive(true);
                    this.inputEmail.gameObject.SetActive(true);
                    this.inputBirth.gameObject.SetActive(true);
                }

            } else if (type == 2)
            {
                this.panelLogin2.SetActive(false);
                this.panelRegister.SetActive(true);
                this.inputRePass.gameObject.SetActive(true);
                string chuyendoi = ScriptLocalization.Chuyendoi;
                this.labelAction.text = chuyendoi;
                this.inputUserName.text = string.Empty;
                this.inputPass.text = string.Empty;
                this.inputRePass.text = string.Empty;
            }
        }// Nếu sử dụng EvvaTor thì hiển thị Form EvvaTor
        else if (evvaTor){
            // When EvvaTor is in use but no popup was created (skipForm), nothing is shown.
            evvaTor.ShowPopupEvvaTor(type);
        }
		
	}
	
	//button close form
	public void closeForm(){

        // Link mode only hides the form and does not reopen panelLogin. That keeps the user on the
        // screen reached after a guest login, where link mode is offered.
        if (!this.showEvvaTor)
        {
            string label = this.labelAction.text;
            //Neu trong trường hợp đăng ký là chuyển đổi
            if (label.Equals(ScriptLocalization.Chuyendoi))
            {
                this.panelForm.SetActive(false);
            }
            else
            {
                this.panelForm.SetActive(false);
                this.panelLogin.SetActive(true);
            }
        }else if (evvaTor){
            // The EvvaTor popup handles its own return view.
            this.evvaTor.ShowPopupEvvatorAfterRegister();
        }

	}
	

	public void showListServer(){
		// Blocked while any bundle is still queued for download.
		if(lstAssetDownload.Count ==0){
			if((panelListServer!=null)){
				panelListServer.SetActive(true);
				panelListServer.GetComponent<PanelListServerControl>().InitListServer(listServer);
			}else{
				panelListServer=PanelListServerControl.ShowYourSelt(listServer);
			}
			panelStart.SetActive(true);
		}
	}
	public void closeListServer(){
		panelListServer.SetActive(false);
	}
	/// <summary>
	/// loadRes comes from the first-config reply. When it is set, the pack request's reply arrives
	/// as HTTP_PACK and drives the bundle download; otherwise panelStart opens straight away.
	/// </summary>
	public void getResouces(){
		//kiểm tra version
		if (UserModel.getInstance().loadRes)
			GGHttpRequest.getInstance().getResouces();
		else
			downloadAssetDone();
	}

    public void upgradeClient()
    {
        Application.OpenURL(url_upgrade);
    }
    public void cancleUpgrade()
    {
        // Dismissing the optional upgrade continues with the resource step that the login reply
        // skipped when it showed panelUpdate.
        this.panelUpdate.SetActive(false);
         this.getResouces();
    }
    public void LoginByFacebook(){

		// Once the Facebook login succeeds, its id and token are sent on; the server's answer
		// returns as HTTP_LOGIN_FB.
		FBUtilities.facebook.Login((object data) =>
		{
			GGHttpRequest.getInstance().LoginFaceBook(FBUtilities.facebook.Id, FBUtilities.facebook.Token);
		});
	}

	public void Logout()
	{
		panelStart.SetActive(false);

        // nếu sử dụng form cũ
        if (!showEvvaTor)
        {
            panelLogin.SetActive(true);
        }
        else
        {
            showForm(0);
        }
		
		if(Game.GetInstance().session.IsSocketConnected()){
			
			// Clearing autoLogin and saving stops the next first-config reply from logging in
			// automatically.
			UserModel.getInstance().mSave.autoLogin=0;
			UserModel.getInstance().mSave.save();
			Game.GetInstance().session.DisconnectSocket();
			loadScene("TeamScene");
		}
	}
	
	public void HelpClick(){
		// The popup is built once under Util.CanvasPopupPanel; later clicks re-show it and call
		// Init again.
		if(help==null){
			UnityEngine.Object n = Util.createPrefab ("Prefabs/HomeScene/PopupHelpInfo");
			help = Instantiate(n) as GameObject;
			help.transform.SetParent(Util.CanvasPopupPanel);//this will make this NetController to be child of Canvas game object
			help.GetComponent<HelpInfoController>().Init();
		}else{
			Util.show(help);
			help.GetComponent<HelpInfoController>().Init();
		}
	}
	

	public void startGame(){
		string chuachonmaychu=string.Empty;
		chuachonmaychu=ScriptLocalization.Chuachonmaychu;
		// Requires an empty download queue and a non-empty currentServer label, which selectServer
		// sets.
		if(lstAssetDownload.Count ==0){
			if(currentServer.text.Length >0){
				createNetWork();
			}else{
				Util.ShowToast(chuachonmaychu, 2f);
			}
		}
	}

	public void btnFormAction(){
		// Picks the action by comparing labelAction.text with the localized labels set in
		// showForm. The credentials are stored in mSave before each request so that auto-login and
		// the field prefill in the first-config reply can reuse them. Login reads the separate
		// login-panel inputs; register and link read the form inputs.
		string label = this.labelAction.text;
		if(label.Equals(ScriptLocalization.Dangnhap)){
			UserModel.getInstance().mSave.password=inputPassLogin.text;
			UserModel.getInstance().mSave.username=inputUserNameLogin.text;
			
			UserModel.getInstance().mSave.save();

			GGHttpRequest.getInstance().LoginChosseSever(inputUserNameLogin.text, inputPassLogin.text);

		}else if(label.Equals(ScriptLocalization.Dangky)){
                // Register and link go ahead only when the password equals the retyped one;
                // otherwise a 2-second toast is shown. Their replies arrive as HTTP_REGISTER and
                // HTTP_LINK_ACC.
                if(inputPass.text.Equals(inputRePass.text)){
					UserModel.getInstance().mSave.password=inputPass.text;
					UserModel.getInstance().mSave.username=inputUserName.text;
					
					UserModel.getInstance().mSave.save();
					GGHttpRequest.getInstance().Register(inputUserName.text,inputPass.text,inputPhone.text, inputEmail.text, inputFullName.text,inputBirth.text,inputCmnd.text);
				}else{
					string checkflag=ScriptLocalization.Nhapmatkhaukhongchinhxac;
					Util.ShowToast(checkflag,2f);
				}
		}else if(label.Equals(ScriptLocalization.Chuyendoi)){
                if(inputPass.text.Equals(inputRePass.text)){
					UserModel.getInstance().mSave.password=inputPass.text;
					UserModel.getInstance().mSave.username=inputUserName.text;
					
					UserModel.getInstance().mSave.save();
					GGHttpRequest.getInstance().LinkAcc (inputUserName.text, inputPass.text, inputPhone.text, inputEmail.text, inputFullName.text, inputBirth.text, inputCmnd.text);
				}else{
					string checkflag=ScriptLocalization.Matkhaunhaplaikhongkhop;
					Util.ShowToast(checkflag,2f);
				}
		}
	}


	public void loginGuest(){
        // The reply arrives as HTTP_PLAYNOW.
        GGHttpRequest.getInstance().playNow();
	}



    /// <summary>
    /// Handles only the head of lstAssetDownload. On success it stores the bundle in
    /// GGAssetManager, removes the head and starts a fresh coroutine for the next entry, so three
    /// queued bundles take four runs, and the last finds the queue empty and calls
    /// downloadAssetDone. On error, the confirm button restarts the coroutine with the same head.
    /// </summary>
    IEnumerator DownloadAndCache()
    {

        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        string dangtai = string.Empty;
        string coloixayra = string.Empty;
        dangtai = ScriptLocalization.Dangtai;
        coloixayra = ScriptLocalization.Loikhitai;

        // Load the AssetBundle file from cache if it exists with the same version or download and store it in the cache

        if (lstAssetDownload.Count > 0)
        {
            string BundleURL = lstAssetDownload[0].url;
            int version = lstAssetDownload[0].version;
            string name = lstAssetDownload[0].name;
            currentDownload.text = dangtai + name;
            // Kept in the wwwDownload field so that Update can read its progress each frame.
            wwwDownload = WWW.LoadFromCacheOrDownload(BundleURL, version);
            
            
            {
                yield return wwwDownload;
                if (wwwDownload.error != null)
                {
                    Util.ShowConfirm(coloixayra + name + " " + wwwDownload.error, new CallFunc(() =>
                    {
                        StartCoroutine(DownloadAndCache());
                    }), null, "Đồng ý", "Hủy");
                }
                else
                {
					
                    AssetBundle bundle = wwwDownload.assetBundle;
					lstAssetDownload[0].bundle =  bundle;
					GGAssetManager.Instance.addAssetBundle(name,(lstAssetDownload[0]));
                    lstAssetDownload.RemoveAt(0);
                    Debug.Log("Download done " + name + " version " + version);
                    StartCoroutine(DownloadAndCache());

                }
            }
        }
        else
        {
            downloadAssetDone();
        }

    }

    public void downloadAssetDone()
    {
        panelStart.SetActive(true);
    }

   


    /// <summary>
    /// Copies the chosen server's host, port and id into the static ServerInfo and into the host
    /// and port inputs, which createNetWork reads back when panelServer is visible. An open server
    /// list is closed.
    /// </summary>
    public void selectServer(int id)
    {
        ServerModel server = listServer[id];
        UserModel.getInstance().serverId = server.id;
        currentServer.text = server.serverName;
        ServerInfo.mHost = server.ip;
        ServerInfo.mPort = server.port;
        ServerInfo.serverId = server.id;
        inputHost.text = "" + ServerInfo.mHost;
        inputPort.text = "" + ServerInfo.mPort;
        if (panelListServer && panelListServer.activeSelf)
        {
            panelListServer.GetComponent<PanelListServerControl>().CloseClick();
        }

        panelStart.SetActive(true);
    }

	/// <summary>
	/// pass1 and pass2 count presses of two buttons. Update shows panelServer only while pass1 is
	/// exactly 2 and pass2 exactly 3, so any further press hides it again. resetHack does not reset
	/// them.
	/// </summary>
	int pass1=0;

	public void hackPass1(){
		pass1++;
	}
	int pass2=0;

	public void hackPass2(){
		pass2++;
	}

	public void resetHack(){
		Util.ShowToast(GGHttpRequest.GetNetworkOperatorName(), 2f);
	}

	public void createNetWork(){
        
		// When panelServer is visible, the typed host and port override ServerInfo and are stored
		// in PlayerPrefs. int.Parse throws on an empty or non-numeric port, and then nothing after
		// it runs.
		if (panelServer.activeSelf)
		{
			ServerInfo.mHost=inputHost.text;
			ServerInfo.mPort=int.Parse(inputPort.text);
			PlayerPrefs.SetString("ServerHost",ServerInfo.mHost);
			PlayerPrefs.SetInt("ServerPort",(ServerInfo.mPort));
		}

		// When NetController is missing, this call only creates it and does not connect. Otherwise
		// the socket is disconnected and reconnected to ServerInfo when mConnected reports false.
		if(GameObject.Find("NetController")==null){
			UnityEngine.Object n = Util.createPrefab ("Prefabs/Common/NetController");
			GameObject controller = Instantiate (n) as GameObject;
			controller.name = "NetController";//only change name
		}else{
			Game.GetInstance().session.DisconnectSocket();
			UnityEngine.Debug.Log(Game.GetInstance().session.mConnected);
			if(!Game.GetInstance().session.mConnected){
				Game.GetInstance().mNetController.showLoadingNow();
				UnityEngine.Debug.Log("Host=="+ServerInfo.mHost+"||Port=="+ServerInfo.mPort);
				Game.GetInstance().session.Connect(ServerInfo.mHost,ServerInfo.mPort);		
			}
		}
	}
	WWW wwwDownload;
    public GameObject logoCP;
    bool sendFirst = false;
	void Update()
    {
		if(wwwDownload!=null){
			// Shows the head bundle's percent with format ".0". A progress of 0.5 gives "50.0%",
			// while 0.004 gives ".4%" with no leading zero. At progress 1 it shows the Danggianen
			// label with the name, and with an empty queue it clears the text.
			if(lstAssetDownload.Count >0 && wwwDownload.progress!=1f ){
				string BundleURL = lstAssetDownload[0].url;
				int version = lstAssetDownload[0].version;
				string name = lstAssetDownload[0].name;
				string dangtai=ScriptLocalization.Dangtai;
				currentDownload.text= dangtai+name+" "+(wwwDownload.progress*100).ToString(".0")+"%";
			}else{
				if(lstAssetDownload.Count >0){
					string name = lstAssetDownload[0].name;
					string danggiainen=ScriptLocalization.Danggianen;
					currentDownload.text = ScriptLocalization.Danggianen+name;
				}else{
					currentDownload.text = string.Empty;
				}
			}
		
		}
		// Re-evaluated every frame, so the panel follows the two counters.
		if(pass1==2 && pass2==3){
			panelServer.SetActive(true);
		}else{
			panelServer.SetActive(false);
		}

        // Phím chức năng
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
   
        // Sends the first-config request once, on the first frame with a NetController; sendFirst
        // prevents repeats. Its reply is handled under HTTP_SUBMITTING, whose retry button sends
        // it again.
        if (Game.GetInstance().mNetController!=null && !sendFirst) {
			sendFirst=true;
			GGHttpRequest.getInstance().getFirstConfig();
		}

	}

	public void checkVietNamClick(){
		UserModel.getInstance().mSave.save();
	}

	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Success - Check log for details");
		Debug.Log(string.Format("Success Response: OnHideUnity Called {0}\n", isGameShown));
		Debug.Log("Is game shown: " + isGameShown);
	}
	public override void RequestHttpComplete(string key, string text)
	{
		Debug.Log("HTTTTTTTTTTTTTTTTTTTTPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPPP");
		// The base handler runs first. The localized button texts are loaded up front because
		// several branches below share them.
		base.RequestHttpComplete(key, text);
		string dong=string.Empty;
		string khongketnoidduocmaychu=string.Empty;
		string thulai=string.Empty;
		string thoat=string.Empty;
		dong=ScriptLocalization.Dong;
		khongketnoidduocmaychu=ScriptLocalization.Khongketnoidenmaychu;
		thulai=ScriptLocalization.Thulai;
		thoat=ScriptLocalization.Thoat;
		if (key.Equals(GGHttpRequest.HTTP_LINK_ACC))
		{
			Debug.Log("=====>HTTP_LINK_ACC");
			var jsonNode = JSON.Parse(text);
			// Status 0 means success: the desc message is toasted and the form closed. Any other
			// status shows desc in a confirm with only a close button.
			int statusRequest = jsonNode["status"].AsInt;
			string msg = jsonNode["desc"].Value;
			if (statusRequest == 0)
			{
				Util.ShowToast(msg, 2f);
				closeForm();
			}
			else
			{
				Util.ShowConfirm(msg,null,null,dong,string.Empty);
			}

		}
		else if (key.Equals(GGHttpRequest.HTTP_REGISTER))
		{
			Debug.Log("=====>HTTP_REGISTER");
			var jsonNode = JSON.Parse(text);
			int statusRequest = jsonNode["status"].AsInt;
			string msg = jsonNode["desc"].Value;
			if (statusRequest == 0)
			{
				Util.ShowToast(msg, 2f);
                // nếu sử dụng Form cũ
                if (showEvvaTor == false)
                {
				// After a successful registration, the new credentials are copied into the login
				// inputs and the form switches to login mode, so the user can log in at once.
				this.inputUserNameLogin.text = this.inputUserName.text;
				this.inputPassLogin.text = this.inputPass.text;
                this.showForm(0);
                }
                // nếu sử dụng evvaTor
                else if (evvaTor)
                {
                    this.evvaTor.ShowPopupEvvatorAfterRegister();
                }
			}
			else
			{
				Util.ShowConfirm(msg, null, null, "Đồng ý", "Hủy");
			}

		}
		else if (key.Equals(GGHttpRequest.HTTP_SUBMITTING))
		{

			Debug.Log("=====>HTTP_SUBMITTING");
			// An empty reply offers a retry of the first-config request or quitting the app.
			if(text.Equals(string.Empty)){
				Util.ShowConfirm(khongketnoidduocmaychu,new CallFunc(()=>{
					GGHttpRequest.getInstance().getFirstConfig();
				}),new CallFunc(()=>{
					Application.Quit();
				}),thulai,thoat);
			}else{
			var jsonNode = JSON.Parse(text);
			// These flags persist in UserModel and this scene for the rest of the session. When
			// "on" is true, help and hotline are hidden; otherwise help is shown, and the hotline
			// only in Vietnamese.
			UserModel.getInstance().submitting = jsonNode["on"].AsBool;
			this.registerFull = jsonNode["registerFull"].AsBool;
			UserModel.getInstance().loadRes = jsonNode["loadRes"].AsBool;
			UserModel.getInstance().maxInput =  jsonNode["inputCount"].AsInt;
			if(UserModel.getInstance().submitting){
				helpBtn.SetActive(false);
				hotLine.SetActive(false);
			}else{
				helpBtn.SetActive(true);
				if(LocalizationManager.CurrentLanguage == "Vietnamese"){
					hotLine.SetActive(true);
				}else{
					hotLine.SetActive(false);
				}
			}
			Game.GetInstance().mNetController.hiddenLoading();

                // Nếu sử dụng form cũ
            if (!showEvvaTor)
            {
                // Prefill for the built-in form. A normal login prefers the linked username over
                // the plain one and always copies the password. Guest and Facebook logins prefill
                // only when a linked username exists.
                if (UserModel.getInstance().mSave.loginType.Equals(SaveData.LOGIN_NORMAL))
                    {
                    if (string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink))
                    {
                        if (string.IsNullOrEmpty(UserModel.getInstance().mSave.username))
                        {
                            inputUserNameLogin.text = string.Empty;
                        }
                        else
                        {
                            inputUserNameLogin.text = UserModel.getInstance().mSave.username;
                        }
                    }
                    else
                    {
                        inputUserNameLogin.text = UserModel.getInstance().mSave.usernameLink;
                    }
                    inputPassLogin.text = UserModel.getInstance().mSave.password;
                }
                else if (UserModel.getInstance().mSave.loginType.Equals(SaveData.LOGIN_PLAYNOW) || UserModel.getInstance().mSave.loginType.Equals(SaveData.LOGIN_FACEBOOk))
                {
                    if (!string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink))
                    {
                        inputUserNameLogin.text = UserModel.getInstance().mSave.usernameLink;
                        inputPassLogin.text = UserModel.getInstance().mSave.password;
                    }
                }
            }
				
			// With autoLogin 1 the saved login type is replayed. For a normal login under EvvaTor,
			// the popup's fields are used when the popup exists, otherwise the saved linked or
			// plain username.
			if(UserModel.getInstance().mSave.autoLogin==1){
				int type=UserModel.getInstance().mSave.loginType;
				if(type == SaveData.LOGIN_PLAYNOW){
					loginGuest();
				}else if(type == SaveData.LOGIN_FACEBOOk){
					Debug.Log("==RequestComplete==> type=facebook");
					LoginByFacebook();
				}else if(type == SaveData.LOGIN_NORMAL){
                    if (showEvvaTor && evvaTor)
                    {
                        GGHttpRequest.getInstance().LoginChosseSever(evvaTor.inputUserNameLogin.text, evvaTor.inputPassLogin.text);
                    }
                    else if (showEvvaTor)
                    GGHttpRequest.getInstance().LoginChosseSever(string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink) ? UserModel.getInstance().mSave.username : UserModel.getInstance().mSave.usernameLink, UserModel.getInstance().mSave.password);
                    else
                    GGHttpRequest.getInstance().LoginChosseSever(inputUserNameLogin.text, inputPassLogin.text);
                }
			}
            // The login UI is opened even when auto-login was started, unless skipForm is set.
            if(!skipForm)
            {
            // nếu sử dụng form cũ
            if (showEvvaTor == false)
            {
                 panelLogin.SetActive(true);
            }
            // nếu sử dụng EvvaTor
            else
            {
                showForm(0);
            }
            }
		}
		}else if (key.Equals(GGHttpRequest.HTTP_LOGIN) || key.Equals(GGHttpRequest.HTTP_LOGIN_FB) || key.Equals(GGHttpRequest.HTTP_PLAYNOW))
		{
			Debug.Log("=====>HTTP_LOGIN");
			var jsonNode = JSON.Parse(text);
			int statusRequest = jsonNode["status"].AsInt;
			string msg = jsonNode["desc"].Value;
			// Status 0 is success; any other status only shows desc in a confirm.
			if (statusRequest == 0)
			{
                    // đăng nhập thành công kiểm tra version bản cập nhập

                // nếu sử dụng form cũ
                if (!showEvvaTor)
                {
                this.panelForm.SetActive(false);
				this.panelLogin.SetActive(false);
                }
                    // nếu sử dụng EvvaTor
                else
                if (evvaTor)
                {
                    this.evvaTor.ClosePopupEvvaTor();
                }

					// Marks auto-login and records which of the three keys succeeded, so the next
					// first-config reply can replay the same login.
					UserModel.getInstance().mSave.autoLogin=1;
					if(key.Equals(GGHttpRequest.HTTP_LOGIN)){
						UserModel.getInstance().mSave.loginType=SaveData.LOGIN_NORMAL;
					}else if(key.Equals(GGHttpRequest.HTTP_LOGIN_FB)){
						UserModel.getInstance().mSave.loginType=SaveData.LOGIN_FACEBOOk;
					}else if(key.Equals(GGHttpRequest.HTTP_PLAYNOW)){
						UserModel.getInstance().mSave.loginType=SaveData.LOGIN_PLAYNOW;
					}						
					UserModel.getInstance().mSave.username=jsonNode["username"].Value;						
					UserModel.getInstance().mSave.sessionID=jsonNode["sessionId"].Value;
				UserModel.getInstance().mSave.usernameLink = jsonNode["usernameLink"].Value;
				// The server sends the literal string "null" for missing values, which is stored
				// as empty.
				if(jsonNode["mobile"].Value.Equals("null")){
					UserModel.getInstance().mSave.phone = string.Empty;
				}else{
					UserModel.getInstance().mSave.phone =jsonNode["mobile"].Value;
				}
				if(jsonNode["email"].Value.Equals("null")){
					UserModel.getInstance().mSave.email = string.Empty;
				}else{
					UserModel.getInstance().mSave.email =jsonNode["email"].Value;
				}
				// udid is replaced by the server's value only while it still holds "new".
				if(UserModel.getInstance().mSave.udid.Equals("new")){
					UserModel.getInstance().mSave.udid =jsonNode["udid"].Value;
				}
					// mSave is written to storage here only for a normal login.
					if(key.Equals(GGHttpRequest.HTTP_LOGIN))
						UserModel.getInstance().mSave.save();
                    UnityEngine.Object n = Util.createPrefab ("Prefabs/LoginScene/ItemServer");
					listServer.Clear();
					// Each address is split on ':' into ip and port, so "host:9000" gives port
					// 9000. Every entry flagged selected calls selectServer, so the last one wins.
					// When none is flagged and currentServer is still empty, the first server is
					// chosen.
					JSONArray arr = jsonNode["servers"].AsArray;
					listServer.Clear();
					for (int i = 0; i < arr.Count; i++) {
						int id=arr[i]["id"].AsInt;

						string adr=arr[i]["address"].Value;
						string name=arr[i]["name"].Value;

						ServerModel model=new ServerModel();
						model.id=id;
						model.serverName=name;
						string[] tmp=adr.Split(new char[]{':'},StringSplitOptions.RemoveEmptyEntries);
						model.ip=tmp[0];
						model.port=int.Parse(tmp[1]);
						if(arr[i]["new"].AsBool){
							model.newServer=true;
						}
						if(arr[i]["recentLogin"].AsBool){
							model.playing=true;
						}
						if(arr[i]["recommend"].AsBool){
							model.recommend=true;
						}
						if(arr[i]["selected"].AsBool){
							model.selected=true;
						}
						listServer.Add(model);
						if(model.selected){
							selectServer(i);
						}

					}
					if(listServer.Count >0 && string.IsNullOrEmpty(currentServer.text)){
						selectServer(0);
					}
					
					string version=jsonNode["latestVersion"].Value;
				Debug.Log("Version=="+version);
					bool isForceUpdate=jsonNode["forceUpdate"].AsBool;

				//Topups
				UserModel.getInstance().lstShowBuy.Clear();
				// lstShowBuy is cleared on every login and refilled from topUrls, unless that
				// value is the string "null".
				if(!jsonNode["topUrls"].Value.Equals("null") ){
					JSONArray arrTopup = jsonNode["topUrls"].AsArray;
					for (int i = 0; i < arrTopup.Count; i++) {
						string title=arrTopup[i]["title"].Value;

						string url=arrTopup[i]["url"].Value;
						UserModel.getInstance().lstShowBuy.Add(title,url);
						
					}
				}
				
				string capnhatphienban=ScriptLocalization.Capnhatphienban;
				string dacophienban=ScriptLocalization.Dacophienban;
				string bancocapnhat=ScriptLocalization.Bancocapnhat;
				string chualuugame=ScriptLocalization.BandungtaikhoanchoingayHaychuyentaikhoandangky;
				string dongy=ScriptLocalization.Dongy;
				string choitiep=ScriptLocalization.Choitiep;
				string dangtai=ScriptLocalization.Dangtai;
                // Any latestVersion other than "1.4.9" and "null" opens panelUpdate instead of
                // loading resources. On a forced update the close button is hidden, so
                // cancleUpgrade cannot continue to getResouces.
                if (!version.Equals("1.4.9") && !"null".Equals(version))
                {
				
						string BundleURL = jsonNode["latestVersionUrl"].Value;
                        url_upgrade = BundleURL;
                        if (isForceUpdate)
                        {
                        labelUpgrade.text = capnhatphienban+ version;
						                    btnCloseUpgrade.SetActive(false);
						
                        }
                        else
                        {
                        labelUpgrade.text = dacophienban + version +"\n"+bancocapnhat;
						
                        }
					panelUpdate.SetActive(true);

				}else{
					getResouces();
				}
                if (key.Equals(GGHttpRequest.HTTP_PLAYNOW)) {
                    // The PlayerPrefs flag makes the first guest login silent. Each later guest
                    // login without a linked account offers link mode (showForm(2)), hiding
                    // panelStart first under EvvaTor.
                    int firstTimeLoginPlaynow = PlayerPrefs.GetInt("playnow#first-time-login",0);
                    if (firstTimeLoginPlaynow == 0)
                    {
                        PlayerPrefs.SetInt("playnow#first-time-login", 1);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(UserModel.getInstance().mSave.usernameLink))
                         {

                           Util.ShowConfirm(chualuugame,
										 new CallFunc(() =>
										 {
											 if (showEvvaTor)
											 {
      
												 Util.hide(this.panelStart);
			   
											 }
											 showForm(2);
										 }), new CallFunc(() =>
                         {
                         }), dongy, choitiep);

                        }
                    }
                }
                // A non-empty desc is shown even after a successful login.
                if (!msg.Equals(string.Empty))
				{
					Util.ShowConfirm(msg, null, null, dong, string.Empty);
				}
			}
			else
			{
				Util.ShowConfirm(msg, null, null, dong, string.Empty);
			}
		}else if(key.Equals(GGHttpRequest.HTTP_PACK)){
			// The pack is processed only when the reply is non-empty and GGAssetManager holds no
			// assets yet, so bundles are loaded once per run of the asset manager.
			if(text.Length>0 && GGAssetManager.Instance.dictAsset.Count==0){
				var jsonPack = JSON.Parse(text);

            JSONArray arrUrl = jsonPack["assetFiles"].AsArray;
				string urlHost=jsonPack["urlPrefix"].Value;
				 string[] delimiterChars = {"_version_"};
				for (int i = 0; i < arrUrl.Count; i++)
				{
					// Each entry has the form name_version_N. For example, "ui_version_7" gives
					// name "ui" and version 7, and the URL is urlPrefix followed by the whole
					// entry.
					string dataValue = arrUrl[i].Value;
					string[] tmp=dataValue.Split(delimiterChars,StringSplitOptions.RemoveEmptyEntries);
					string name=tmp[0];
					int version=int.Parse(tmp[1]);
					string url= urlHost+dataValue;
					AssetVersion assetVersion=new AssetVersion();
					assetVersion.name=name;
					assetVersion.url=url;
					assetVersion.version=version;
					// A cached version that finishes loading at once is registered immediately.
					// One that is not done yet is disposed and queued, rather than waited on here.
					if(Caching.IsVersionCached(url,version)){
						Debug.Log("caching");
						wwwDownload = WWW.LoadFromCacheOrDownload(url,version);

						if(wwwDownload.isDone){
						AssetBundle bundle = wwwDownload.assetBundle;
						assetVersion.bundle=bundle;
							GGAssetManager.Instance.addAssetBundle(name,assetVersion);
						Debug.Log("Get cache "+name+" version "+version);
						}else{
							wwwDownload.Dispose();
							wwwDownload = null;
							lstAssetDownload.Add(assetVersion);
						}
					}else{
						lstAssetDownload.Add(assetVersion);
					}
                }
				// With items queued, panelStart is hidden until DownloadAndCache empties the queue
				// and calls downloadAssetDone.
				if(lstAssetDownload.Count >0){
					panelStart.SetActive(false);
					StartCoroutine(DownloadAndCache());
				}else{
					downloadAssetDone();
				}
			}else{
				downloadAssetDone();
			}
		}
	}
	public static string LOGIN_PREFIX = "login?";

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        // The base handler runs first, then the event id selects the reaction.
        base.ProcessKEvent(eventId,data);
		if(eventId == 50)
		{
			// A character avatar id of 0 opens the character-selection popup. Otherwise the guide
			// is marked done and GameSelectScene loads. The logout button is shown in both cases.
			if (UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.CHARACTER)==0)
			{
				UnityEngine.Object n = Util.createPrefab ("Prefabs/RoomScene/PopupSelectCharacter");
				GameObject createAvatarPopup = Instantiate(n) as GameObject;
				createAvatarPopup.transform.SetParent(Util.CanvasPopupPanel);//this will make this NetController to be child of Canvas game object
			}else
			{
				GuideManager.getInstance().setGuideDone(GuideManager.GUIDE_ALL_DONE);
				loadScene("GameSelectScene");
			}
			Util.show(logoutBtn);
		}else if(eventId == -1){
            // This event hides the manual server panel and starts the session login over the
            // socket.
            panelServer.SetActive(false);
			Game.GetInstance().session.loginSession();	
        }else if(eventId == 78){
			// Both inform lists are cleared before refilling, so each event replaces the previous
			// content. In each vector, aNumber[0] and aNumber[1] give the message and action
			// types, and aString[0..2] give title, content and action data. id is the position in
			// the whole list. Entries whose type is neither text nor image are dropped.
			com.proto.ListCommonVector list = K2Socket1.parse<com.proto.ListCommonVector>(data);
			MiniModel.Instance.lstInformText.Clear();
			MiniModel.Instance.lstInformImage.Clear();
			for(int i=0; i<list.aVector.Count; i++){
				com.proto.CommonVector cvInform = list.aVector[i];
				InformModel inform = new InformModel();
				inform.id = i;
				inform.msgType = (int) cvInform.aNumber [0];
				inform.actionType = (int) cvInform.aNumber [1];
				inform.title = cvInform.aString [0];
				inform.content = cvInform.aString [1];
				inform.actionData = cvInform.aString [2];
				if(inform.msgType == InformModel.MSG_TYPE_TEXT)
					MiniModel.Instance.lstInformText.Add(inform);
				else if(inform.msgType == InformModel.MSG_TYPE_IMAGE)
					MiniModel.Instance.lstInformImage.Add(inform);
			}
		}
    }
}
