/*
 * The mail inbox (kept and shown again by its opener). InitInbox asks for the mails (80); each is
 * a CommonVector: aNumber [id, read (0/1), attached reward list...], aString [title, content].
 * ReadClick shows a mail and marks it read (89); ReceiveClick takes its attached rewards (90,
 * answered with the reward list).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class MailController : GameStateListener {
    [SerializeField] private VerticalPoolGroup m_PoolMail;
    [SerializeField] private Text m_TxtContent;

    private List<CommonVector> m_Mails = new List<CommonVector>();

    public void InitInbox() {
        m_PoolMail.howToUseCellData(delegate(GameObject go, object data) {
            CommonVector mail = (CommonVector)data;
            go.GetComponentInChildren<Text>().text = (mail.aNumber[1] == 0 ? "* " : string.Empty) + mail.aString[0];
        });
        m_TxtContent.text = string.Empty;
        Game.GetInstance().session.getAllListInbox();
    }

    public void ReadClick(int index) {
        CommonVector mail = m_Mails[index];
        m_TxtContent.text = mail.aString[0] + "\n" + mail.aString[1];
        if (mail.aNumber[1] == 0) {
            mail.aNumber[1] = 1;
            Game.GetInstance().session.ReadMsg((int)mail.aNumber[0]);
            showList();
        }
    }

    public void ReceiveClick(int index) {
        Game.GetInstance().session.ReceivedMsgBonus((int)m_Mails[index].aNumber[0]);
    }

    private void showList() {
        m_PoolMail.setAdapter(new List<object>(m_Mails.ToArray()), true);
    }

    public void CloseClick() {
        Util.hide(gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 80) {
            m_Mails = K2Socket1.parse<ListCommonVector>(data).aVector;
            showList();
        } else if (eventId == 90) {
            PopupGift.ShowPopupReward(K2Socket1.parse<CommonVector>(data).aNumber);
        }
    }
}
