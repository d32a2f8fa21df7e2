/*
 * Renders one chat row by hiding all three variants and showing one of them: a clan entry for
 * channel 1 with a nonzero message type, otherwise a right-aligned bubble for the current user or
 * a left-aligned one for everyone else.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemChat : MonoBehaviour
{
	[SerializeField] ContentChat m_ChatMe;
	[SerializeField] ContentChat m_ChatOther;
	[SerializeField] ClanChat m_ClanChat;
	[SerializeField] VerticalLayoutGroup m_LayoutGroup;

	public delegate void ItemChatDelegate(ChatModel model);

	ItemChatDelegate m_OnClickCB;
	ChatModel m_Model;

	public void fillData(ChatModel model)
	{
		m_Model = model;

		// Hiding every variant first means a repeated fillData call never leaves a variant from an
		// earlier message visible.
		Util.hide(m_ChatMe.gameObject);
		Util.hide(m_ChatOther.gameObject);
		Util.hide(m_ClanChat.gameObject);
        
		string labelTime = Timer.getTimeDisplay2(model.timeCreated, "dd/MM/yyyy hh:mm tt");

		if (model.channel == 1 && model.messageType != 0)
		{
			Util.show(m_ClanChat.gameObject);
			m_ClanChat.fillData(model.userId, model.messageType, model.message);
		}
		else
			if (model.userId == UserModel.getInstance().userId)
			{
                Util.show(m_ChatMe.gameObject);
                m_LayoutGroup.childAlignment = TextAnchor.UpperRight;
                m_ChatMe.fillData(model.avatarId, model.vip, model.name, model.message, labelTime);
			}
			else
			{
                Util.show(m_ChatOther.gameObject);
                m_LayoutGroup.childAlignment = TextAnchor.UpperLeft;
                m_ChatOther.fillData(model.avatarId, model.vip, model.name, model.message, labelTime);
			}

	}

	public Vector2 contentSize
	{
		get
		{
            // Forcing a canvas update makes the rect reflect the content just filled rather than
            // the previous layout pass.
            Canvas.ForceUpdateCanvases();
			Rect rect = gameObject.GetComponent<RectTransform>().rect;

            return new Vector2(rect.width, rect.height);
		}
	}

	public void onClickCallback(ItemChatDelegate func)
	{
        m_OnClickCB = func;
	}

	public void onClick()
	{
		// Clicks that arrive before the first fillData are ignored.
		if (m_Model == null)
		{
			return;
		}

		if (m_OnClickCB != null)
		{
            m_OnClickCB(m_Model);
		}
	}
}
