/*
 * Lays out one chat row: fillData hides both the plain text and the war-result panel, then shows
 * the one matching the message type, and contentSize reports the row's measured size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ItemChatClanWarController : MonoBehaviour {
    public Text contentChat;
    public Text resultWar;

    public GameObject panelClanWarClan;

    public const int CHAT_NORMAL = 0;
    public const int RESULT_WAR = 7;
    public void fillData(ChatModel model)
    {
        Util.hide(contentChat.gameObject);
        Util.hide(panelClanWarClan);
        // Message types other than these two leave both parts hidden.
        if (model.messageType == CHAT_NORMAL)
 	   {
		   Util.show(contentChat.gameObject);
		   contentChat.text = model.message;
	   }
       else if (model.messageType == RESULT_WAR)
	   {
		    Util.show(panelClanWarClan.gameObject);
		    resultWar.text = model.message;
	   }
    }

    public Vector2 contentSize

    {
        get
        {
            // Forces a layout pass so the rect reflects freshly set text.
            Canvas.ForceUpdateCanvases();
			Rect rect = gameObject.GetComponent<RectTransform>().rect;
			return new Vector2(rect.width,rect.height);
        }
    }

    void Start () {     
  }

  void Update () {
         
  }
}
