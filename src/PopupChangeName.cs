/*
 * Rename popup. onChangeName rejects an empty name, clears the field, runs the caller's callback,
 * sends the rename request and starts a MAX_TIME_DELAY lock. While the lock runs, both renaming
 * and closing only show a waiting toast. Update counts the lock down, and any event reaching
 * ProcessKEvent clears it; event 66 also closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopupChangeName : GameStateListener {
    public delegate void PopupChangeNameDelegate();
    
    [SerializeField] private Text m_TxtNameCurr;
    [SerializeField] private InputField m_IpNameNew;
    [SerializeField] private GameObject m_GoContent;

	private PopupChangeNameDelegate onChangeNameCallback;


	private static float MAX_TIME_DELAY = 3;
	private float m_TimeDelay;
    private string m_Warning = "Tiến trình đổi tên đang được xử lý, bạn hãy đợi chút nhé!";

	public void onClose(){
        string WarningChangeName = ScriptLocalization.TientrinhdoitenduocxulyBanhaydoi;
        m_Warning = WarningChangeName;
		if(m_TimeDelay > 0){
			Util.ShowToast(m_Warning,2);
			return;
		}
		StartCoroutine(Util.PopupScale(m_GoContent,Vector3.zero,false, new CallFunc(()=>{
			Destroy(gameObject);
		})));
	}

	public void onChangeName() {
        string WarningChangeName = ScriptLocalization.TientrinhdoitenduocxulyBanhaydoi;
        m_Warning = WarningChangeName;
		if(m_TimeDelay > 0){
			Util.ShowToast(m_Warning,2);
			return;
		}
		string strName = m_IpNameNew.text;
		// The field is cleared before the empty check, so a rejected entry is wiped too.
		m_IpNameNew.text = string.Empty;
		if(string.IsNullOrEmpty(strName)) {
            string KhongDuocDeTrong = ScriptLocalization.Tennhanvatkhongdetrong;
			Util.ShowToast(KhongDuocDeTrong,2);
			return;
		}

		// The callback runs before the request is sent and regardless of what the server answers.
		if (onChangeNameCallback != null) {
			onChangeNameCallback();
		}

		Game.GetInstance ().session.useItemChangeName (strName);

		m_TimeDelay = MAX_TIME_DELAY;
	}
    
	public static void showYourSelf(PopupChangeNameDelegate onChangeNameCallback) {
		GameObject popup = Instantiate(Util.createPrefab("Prefabs/Common/PopupChangeName")) as GameObject;
		popup.transform.SetParent(Util.CanvasPopupPanel);
		popup.GetComponent<PopupChangeName>().onChangeNameCallback = onChangeNameCallback;

	}

	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);
		// Clearing the lock first lets onClose below pass its lock check and close.
		m_TimeDelay = 0;
		if (eventId == 66) {
			onClose();
		}
	}

    // Use this for initialization
    void Start() {
		m_GoContent.transform.localScale = Vector3.zero;
		StartCoroutine(Util.PopupScale(m_GoContent,Vector3.one,true));
        string TenHienTai = ScriptLocalization.Tenhientai;
        m_TxtNameCurr.text = TenHienTai + Util.StringColor(UserModel.getInstance().userName, "#FF8800");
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
