/*
 * Report of a player: their avatar and name, the list of reasons (OPTIONS_1 from chat), one picked
 * with onChooseOption (the first by default) and a free text. onSend sends userReport with the
 * picked reason's index and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopupReport : MonoBehaviour {
    /// <summary>
    /// A new list is built on each get, so the reason texts follow the current localization
    /// language.
    /// </summary>
    public static List<string> OPTIONS_1 {
        get { return new List<string> { ScriptLocalization.Ngontudakich, ScriptLocalization.Dungphammemgianlan }; }
    }

    [SerializeField] private Image m_ImgAvatar;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtOptions;
    [SerializeField] private InputField m_IpFeedback;
    [SerializeField] private GameObject m_GoContent;

    private long m_UserId;
    /// <summary>
    /// fillData replaces this with the caller's list when one is given. Otherwise it stays empty
    /// and no reason lines are drawn.
    /// </summary>
    private List<string> m_Options = new List<string>();
    /// <summary>
    /// This is the index into m_Options of the picked reason, and userReport sends it unchanged.
    /// </summary>
    private int m_Option;

    public void fillData(int avatarId, string name, long userId, List<string> options) {
        m_ImgAvatar.sprite = Util.createUserAvatar(avatarId);
        m_TxtName.text = name;
        m_UserId = userId;
        if (options != null) {
            m_Options = options;
        }
        // Picking 0 by default draws the list. With an empty list nothing is drawn and 0 is still
        // sent.
        onChooseOption(0);
    }

    /// <summary>
    /// The whole text is rebuilt. The picked line gets "&gt; " and the others two spaces, so index
    /// 1 of options A and B gives "  A\n&gt; B\n". An index outside the list marks no line.
    /// </summary>
    public void onChooseOption(int index) {
        m_Option = index;
        string text = string.Empty;
        for (int i = 0; i < m_Options.Count; i++) {
            text += (i == m_Option ? "> " : "  ") + m_Options[i] + "\n";
        }
        m_TxtOptions.text = text;
    }

    public void onSend() {
        // The success toast shows right after sending, without waiting for a reply.
        Game.GetInstance().session.userReport(m_UserId, m_Option, m_IpFeedback.text);
        Util.ShowToast(ScriptLocalization.Thanhcong, 2f);
        onClose();
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public static void showYourself(int avatarId, string name, long userId, List<string> options) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/HomeScene/PopupReport")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        // fillData runs straight after instantiation, before Start.
        go.GetComponent<PopupReport>().fillData(avatarId, name, userId, options);
    }
}
