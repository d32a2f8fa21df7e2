/*
 * Marriage proposal to a friend: the player picks a ring (onChooseRing, the first by default) and
 * writes a message; onPropose sends RequestMarry. The friend answers later (119); the reply to the
 * proposal (184, N[gems left] after the ring) updates the gems and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using com.proto;

public class PopupMarries : GameStateListener {
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtRing;
    [SerializeField] private InputField m_IpMessage;
    [SerializeField] private GameObject m_GoContent;

    private long m_FriendId;
    private int m_RingId = 1;

    public void onChooseRing(int ringId) {
        m_RingId = ringId;
        m_TxtRing.text = ringId + "";
    }

    public void onPropose() {
        Game.GetInstance().session.RequestMarry(m_FriendId, m_RingId, m_IpMessage.text);
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 184) {
            CommonVector vector = K2Socket1.parse<CommonVector>(data);
            if (vector.aString.Count > 0) {
                return;   // a proposal to this player, not the reply
            }
            UserModel.getInstance().SetGem(vector.aNumber[0]);
            Util.ShowToast(ScriptLocalization.Thanhcong, 2f);
            onClose();
        }
    }

    void Start() {
        FriendModel friend = UserModel.getInstance().friendUser.GetFiendById(m_FriendId);
        m_TxtName.text = friend != null ? friend.name : string.Empty;
        onChooseRing(m_RingId);
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
    }

    public static void ShowYourself(long friendId) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/HomeScene/PopupMarries")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupMarries>().m_FriendId = friendId;
    }
}
