/*
 * Gift-code entry. sendGiftCode rejects empty input with a toast and otherwise sends the code
 * through the session. The reply, event 124, opens the reward popup from its numbers and shows its
 * first string as a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGiftCode : GameStateListener{

	public InputField inputText;

	// Use this for initialization
	void Start () {

	}

	public void close(){
		GameObject.Destroy(this.gameObject);
	}

	public void sendGiftCode(){
		var toSend = this.inputText.text;
        // Only empty input is rejected. A code made of spaces is sent as typed.
        if(string.IsNullOrEmpty(toSend))
        {
            string str = I2.Loc.ScriptLocalization.Banchuanhapmaquatang;
            Util.ShowToast(str, 2f);
            return;
        }

		Game.GetInstance().session.SendGiftCode(toSend);
	}

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == 124)
        {
            // nhan duoc goi tin gift_code
            var resultCommon = K2Socket1.parse<com.proto.CommonVector>(data);
            Debug.Log(resultCommon.aNumber.Count);
            PopupGift.ShowPopupReward(resultCommon.aNumber);
            // Concatenating with an empty string turns a null entry into an empty string. The
            // reply must still carry at least one string, or indexing throws.
            string str = "" + resultCommon.aString[0];
            Util.ShowToast(str, 2f);
        }
    }
}
