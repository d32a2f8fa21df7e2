/*
 * Change-password popup. changePwd checks that the repeat matches the new password and uses the
 * linked username when one is saved. It sends the request over HTTP and starts a MAX_TIME_DELAY
 * lock only if changePassWord returns true. For the change-pass key, RequestHttpComplete clears
 * the lock and shows the server's desc; on status 0 it also saves newPwd and closes. While locked,
 * changing and closing only show a waiting toast.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using I2.Loc;

public class PopupChangePwd : GameStateListener {

	[SerializeField] private InputField m_OldPwd;
	[SerializeField] private InputField m_NewPwd;
	[SerializeField] private InputField m_RepeatPwd;
	[SerializeField] private GameObject m_GoContent;
    
	private static float MAX_TIME_DELAY = 4;
	/// <summary>
	/// Kept in a field because the reply arrives later and the value is saved only on success.
	/// </summary>
	private string newPwd;
	private float m_TimeDelay;
	private string m_Warning = "Tiến trình đổi mật khẩu đang được xử lý, bạn hãy đợi chút nhé!";
    
	/// <summary>
	/// Index 0 focuses the new-password field, 1 the repeat field; other values do nothing.
	/// </summary>
	public void nextInput(int index) {
        if (index == 0) {
            m_NewPwd.ActivateInputField();
        }
        if (index == 1) {
            m_RepeatPwd.ActivateInputField();
        }
	}

    public void changePwd() {
        string WarningTienTrinhDoiMatKhau = ScriptLocalization.TientrinhdoimatkhaudangxulyBanhaydoi;
        m_Warning = WarningTienTrinhDoiMatKhau;
		if(m_TimeDelay > 0){
			Util.ShowToast(m_Warning,2);
			return;
		}
		string oldPwd = m_OldPwd.text;
		newPwd = m_NewPwd.text;
		string repeatPwd = m_RepeatPwd.text;

		if (!repeatPwd.Equals(newPwd)) {
            string MatKhauKhongKhop = ScriptLocalization.Matkhaunhaplaikhongkhop;
			Util.ShowToast(MatKhauKhongKhop, 2.0f);
			return;
		}

		string username = UserModel.getInstance().mSave.username;
		string linkUsername = UserModel.getInstance().mSave.usernameLink;

		if (!string.IsNullOrEmpty(linkUsername)) {
			username = linkUsername;
		}
		bool isRequestSucess = GGHttpRequest.getInstance().changePassWord(username, oldPwd, newPwd);

		// When changePassWord returns false no lock starts, so another attempt is allowed at once.
		if (isRequestSucess) {
			m_TimeDelay = MAX_TIME_DELAY;
		}

	}
	
	public void onClose() {
        string DangXuLy = ScriptLocalization.TientrinhdoimatkhaudangxulyBanhaydoi;
        m_Warning = DangXuLy;
        if (m_TimeDelay > 0){
			Util.ShowToast(m_Warning,2);
			return;
		}
		StartCoroutine(Util.PopupScale(m_GoContent,Vector3.zero,false, new CallFunc(()=>{
			Destroy(gameObject);
		})));
	}

	public override void RequestHttpComplete (string key, string text)
	{
		base.RequestHttpComplete (key, text);
		if (key.Equals(GGHttpRequest.HTTP_CHANGE_PASS)) {
			// Clearing the lock first lets onClose below close the popup instead of showing the
			// toast.
			m_TimeDelay = 0;
			
			JSONNode json = JSONNode.Parse(text);
			int status = json["status"].AsInt;
			string message = json["desc"].Value;

            Util.ShowToast(message,2);
			if (status == 0) {
				UserModel.getInstance().mSave.password = newPwd;
				UserModel.getInstance().mSave.savePassworld();
				onClose();
			}
		}

	}

	public static void showYourSelf() {
		GameObject popup = Instantiate(Util.createPrefab("Prefabs/Common/PopupChangePwd")) as GameObject;
		popup.transform.SetParent(Util.CanvasPopupPanel);
	}

    // Use this for initialization
    void Start() {
		m_GoContent.transform.localScale = Vector3.zero;
		StartCoroutine(Util.PopupScale(m_GoContent,Vector3.one,true));
	}
    
    // Update is called once per frame
    void Update() {
		// Counts the lock down per frame, clamped at zero.
		if(m_TimeDelay > 0){
			m_TimeDelay -= Time.deltaTime;
			if(m_TimeDelay <= 0){
				m_TimeDelay = 0;
			}
		}
    }
}
