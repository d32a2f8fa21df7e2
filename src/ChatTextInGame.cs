using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text chat of a battle (GameScene.panelChat): lines come as event 15; a line typed here goes out
/// on the battle session (ChatText, svc 38) and the server sends it to the table as 15.
/// </summary>
public class ChatTextInGame : MonoBehaviour
{
	public const int MAX_LINE = 20;

	public InputField inputChat;
	public Text labelContent;
	public List<string> lstLine = new List<string>();
	private bool chatting;

	public void showChat()
	{
		gameObject.SetActive(true);
		showLines();
	}

	public void openChat()
	{
		chatting = true;
		inputChat.text = string.Empty;
	}

	public bool isChat()
	{
		return chatting && gameObject.activeInHierarchy;
	}

	public void fillData(string name, string msg, bool sameTeam)
	{
		lstLine.Add("<color=" + (sameTeam ? "#0BB7FE" : "#FF611B") + ">" + name + "</color>: " + msg);
		if (lstLine.Count > MAX_LINE)
		{
			lstLine.RemoveAt(0);
		}
		showLines();
	}

	void showLines()
	{
		labelContent.text = string.Join("\n", lstLine.ToArray());
	}

	public void SendClick()
	{
		string msg = inputChat.text.Trim();
		if (msg.Length > 0)
		{
			Game.GetInstance().sessionBattle.ChatText(msg);
			inputChat.text = string.Empty;
		}
		chatting = false;
	}

	public void CloseClick()
	{
		chatting = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (chatting && Input.GetKeyDown(KeyCode.Return) && inputChat.text.Trim().Length > 0)
		{
			SendClick();
		}
	}
}
