/*
 * First top-up offer. Opened at login, its recharge button leads to the store; opened from the
 * store it only closes. Closing either way runs the caller's callback.
 */
using UnityEngine;

public class PopupFirstRecharge : MonoBehaviour {
    public delegate void PopupFirstRechargeDelegate();

    [SerializeField] private GameObject m_GoContent;

    private bool m_AtLogin;
    private PopupFirstRechargeDelegate m_OnClose;

    public void onRecharge() {
        bool openStore = m_AtLogin;
        onClose();
        if (openStore) {
            StoreAndBenefit.showYourSelf(StoreAndBenefit.PANEL_STORE);
        }
    }

    public void onClose() {
        if (m_OnClose != null) {
            m_OnClose();
            m_OnClose = null;
        }
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    void Start() {
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
    }

    public static void showYourself(bool atLogin, PopupFirstRechargeDelegate onClose) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/ShopIAP/PopupFirstRecharge")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        PopupFirstRecharge popup = go.GetComponent<PopupFirstRecharge>();
        popup.m_AtLogin = atLogin;
        popup.m_OnClose = onClose;
    }
}
