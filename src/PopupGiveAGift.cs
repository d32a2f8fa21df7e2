/*
 * Sends a gift to a friend. The player picks a gift (onChooseGift, the first by default) and an
 * amount; onGive sends GiveAGiftForFriend. The reply (98, aNumber[0] = the new intimacy total,
 * [1] the gold left) updates the friend and the gold, goes to the caller's callback and closes the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using com.proto;

/// <summary>
/// Keeps the chosen gift id and the friend id from ShowYourSelf, sends them with the typed amount,
/// and waits for reply 98 to apply the result. Nothing changes locally until that reply arrives,
/// and the popup stays open on bad input.
/// </summary>
public class PopupGiveAGift : GameStateListener {
    [SerializeField] private InputField m_IpNumber;
    [SerializeField] private Text m_TxtGift;
    [SerializeField] private GameObject m_GoContent;

    private long m_FriendId;
    private int m_GiftId = 1;
    private Action<int> m_OnSuccess;

    public void onChooseGift(int giftId) {
        m_GiftId = giftId;
        m_TxtGift.text = ScriptLocalization.Quatang + " " + giftId;
    }

    public void onGive() {
        long number;
        // Any text that isn't a whole number, or any amount of zero or less, shows the toast and
        // sends nothing; for example "abc", "0" and "-3" are all refused.
        if (!long.TryParse(m_IpNumber.text, out number) || number <= 0) {
            Util.ShowToast(ScriptLocalization.Banchuanhapsoluong, 2f);
            return;
        }
        Game.GetInstance().session.GiveAGiftForFriend(m_FriendId, m_GiftId, number);
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 98) {
            CommonVector vector = K2Socket1.parse<CommonVector>(data);
            int point = (int)vector.aNumber[0];
            // If the friend is not in the cached friend list, the intimacy update is skipped; the
            // gold, toast and callback still run.
            FriendModel friend = UserModel.getInstance().friendUser.GetFiendById(m_FriendId);
            if (friend != null) {
                friend.pointIntimate = point;
            }
            // Gold is set only when the reply carries a second number.
            if (vector.aNumber.Count > 1) {
                UserModel.getInstance().SetGold(vector.aNumber[1]);
            }
            Util.ShowToast(ScriptLocalization.Tangquathanhcong, 2f);
            // The callback receives the new intimacy total before the closing animation starts.
            if (m_OnSuccess != null) {
                m_OnSuccess(point);
            }
            onClose();
        }
    }

    void Start() {
        // Puts the default gift id 1 on the label, so a gift shows before the player picks one.
        onChooseGift(m_GiftId);
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
    }

    public static void ShowYourSelf(long friendId, Action<int> onSuccess) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/HomeScene/PopupGiveAGift")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        PopupGiveAGift popup = go.GetComponent<PopupGiveAGift>();
        popup.m_FriendId = friendId;
        popup.m_OnSuccess = onSuccess;
    }
}
