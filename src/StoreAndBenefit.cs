/*
 * A popup with a store tab and a VIP benefit tab sharing a VIP progress header. showYourSelf
 * instantiates it and calls fillData, which slides the content in, opens the requested tab and
 * fills the header. Start, which runs after that, picks a recharge tip and shrinks the benefit
 * panel when no tip shows. An UPDATE_VIP event refills it on the benefit tab, and onClose slides
 * it out and then destroys it.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;
using com.proto;

public class StoreAndBenefit : GameStateListener
{
    public static int PANEL_STORE = 0;
    public static int PANEL_BENEFIT = 1;
    /// <summary>
    /// Off-screen position, used as the start of the slide in and the end of the slide out.
    /// </summary>
    private static Vector2 v2_target = new Vector2(0, 640);
    [SerializeField] private UnityEngine.UI.Text m_TxtVipExists;
    [SerializeField] private UnityEngine.UI.Text m_TxtVipNext;
    [SerializeField] private UnityEngine.UI.Text m_TxtProcess;
    [SerializeField] private UnityEngine.UI.Text m_TxtGemRemain;
    [SerializeField] private Image m_ImgProcess;
    [SerializeField] private GameObject m_GoContent;
    [SerializeField] private GameObject m_GoTitleVip;
    [SerializeField] private GameObject m_GoActionStore;
    [SerializeField] private GameObject m_GoActionBenefit;
    [SerializeField] private PanelStore m_PanelStore;
    [SerializeField] private PanelBenefit m_PanelBenefit;
    [SerializeField] private GameObject m_GoTipFirst;
    [SerializeField] private GameObject m_GoTipSecond;
    public ScrollRect scrollRect;
    /// <summary>
    /// Each tab shows the other tab's action button, so the visible button switches tabs.
    /// </summary>
    private static PopupFirstRecharge.PopupFirstRechargeDelegate aar;

    private void hideAll()
    {
        Util.hide(m_GoActionStore);
        Util.hide(m_GoActionBenefit);
        m_PanelStore.onHide();
        m_PanelBenefit.onHide();
    }
    /// <summary>
    /// The first-recharge popup is checked only when the store tab opens.
    /// </summary>
    public void onStore()
    {
        hideAll();
        Util.show(m_GoActionBenefit);
        m_PanelStore.onShow();
        checkShowFirstRecharge();
    }
    public override void ProcessKEvent(int eventId, byte[] data) { 
        base.ProcessKEvent(eventId, data);
        if (eventId == (int)PROTOCOL.UPDATE_VIP) {
            fillData(PANEL_BENEFIT);
        }
    }
    public void onBenefit()
    {
        hideAll();
        Util.show(m_GoActionStore);
        m_PanelBenefit.onShow();
    }

    public void onClose()
    {
        StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(delegate() {
            Destroy(gameObject);
        }), 0.5f));
    }

    private void fillData(int panel)
    {
        // Snaps the content off-screen before the slide so that a refill on UPDATE_VIP replays the
        // entry animation.
        m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
        StartCoroutine(Util.PopupMove(m_GoContent, new Vector3(0f, -10,0f), true, null));
        

        if (panel == PANEL_STORE)
        {
            onStore();
        }
        else if (panel == PANEL_BENEFIT)
        {
            onBenefit();
        }

        m_TxtVipExists.text = UserModel.getInstance().VIP + "";
        // At or above the last tier the header shows the maximum-level text and a full bar.
        // Otherwise it shows progress toward the next tier, so 300 loaded gems against a 500
        // requirement give "300/500", a fill of 0.6 and 200 remaining.
        if (UserModel.getInstance().VIP >= DatabaseModel.getInstance().dataVIPBenefit.Keys.Last())
        {
            foreach (Transform child in m_GoTitleVip.transform)
                Util.hide(child.gameObject);

            Util.show(m_TxtVipExists.transform.parent.gameObject);
            Util.show(m_ImgProcess.transform.parent.gameObject);
            Util.show(m_TxtGemRemain.gameObject);
            string temp = I2.Loc.ScriptLocalization.CapViptoida;
            m_TxtGemRemain.text = temp;
            m_ImgProcess.fillAmount = 1f;
            m_TxtProcess.text = "100%";

        }
        else
        {
            int nextVip = UserModel.getInstance().VIP + 1;
            long currentControl = UserModel.getInstance().GemLoaded;
            long requireControl = DatabaseModel.getInstance().dataVIPBenefit[nextVip].gem;
            long remain = requireControl - currentControl;

            m_TxtProcess.text = currentControl + "/" + requireControl;
            m_ImgProcess.fillAmount = (float)currentControl / (float)requireControl;
            m_TxtGemRemain.text = remain + "";
            m_TxtVipNext.text = nextVip + "";
            
        }
    }

    /// <summary>
    /// The flag is cleared only in the popup's callback, so it stays set until that callback runs.
    /// </summary>
    private void checkShowFirstRecharge()
    {
        if (MiniModel.Instance.ShowFirstRechargeInStore)
        {
            PopupFirstRecharge.showYourself(false, delegate() {
                MiniModel.Instance.ShowFirstRechargeInStore = false;
            });
        }
    }

    public static void showYourSelf(int panel)
    {
        GameObject go_store = Instantiate(Util.createPrefab("Prefabs/ShopIAP/StoreAndBenefit")) as GameObject;
        go_store.transform.SetParent(Util.CanvasPopupPanel);
        go_store.GetComponent<StoreAndBenefit>().fillData(panel);
    }
    /// <summary>
    /// Gem loading steps for the "recharge more" tip, in ascending order.
    /// </summary>
    private static readonly long[] stepGem =
    {
        100, 500, 1000, 1500, 2500, 5000, 10000
    };

    void Start()
    {
        Util.hide(m_GoTipFirst);
        Util.hide(m_GoTipSecond);
        // No gems loaded shows the first tip. Below the last step, the gap to the first step above
        // the loaded amount is shown, so 700 gives a step of 1000 and 300. At 10000 or more
        // neither tip shows.
        if (UserModel.getInstance().GemLoaded <= 0)
        {
            Util.show (m_GoTipFirst);
        } else if (UserModel.getInstance().GemLoaded < stepGem[stepGem.Length - 1])
        {
            long temp = 0;
            for (int i = 0; i < stepGem.Length; i++)
            {
                if (UserModel.getInstance().GemLoaded < stepGem[i])
                {
                    temp = stepGem[i] - UserModel.getInstance().GemLoaded;
                    break;
                }
            }
            if (temp > 0)
            {
                Util.show(m_GoTipSecond);
                Text[] texts = m_GoTipSecond.GetComponentsInChildren<Text>();
                string word = I2.Loc.ScriptLocalization.Napthem;
                texts[0].text = word + temp;
            }
        }
        // With no tip the tip row is hidden and the benefit content is resized to fill its space.
        if (!m_GoTipFirst.activeSelf && !m_GoTipSecond.activeSelf)
        {
            Util.hide(m_GoTipFirst.transform.parent.gameObject);
            m_PanelBenefit.resize(false);
        }
    }

    void Update()
    {

    }
}
