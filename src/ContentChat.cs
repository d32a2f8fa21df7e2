/*
 * Fills one chat bubble with avatar, name plus an optional coloured VIP suffix, time and message,
 * then picks a bubble width from the text's natural width.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentChat : MonoBehaviour
{
	[SerializeField] Image m_ImgAvatar;
	[SerializeField] Text m_TxtName;
	[SerializeField] Text m_TxtChat;
	[SerializeField] Text m_TxtTime;
	[SerializeField] LayoutElement m_LeChat;

	static float WIDTH1 = 350;
	static float WIDTH2 = 600;
	static float WIDTH3 = 800;
	static float STEP = 2;

	public void fillData(int avatarId, int vip, string name, string message, string labelTime)
	{
		m_ImgAvatar.sprite = Util.createUserAvatar(avatarId);
		string vipstr = vip > 0 ? " " + "VIP" + vip : string.Empty;
		m_TxtName.text = name + Util.StringColor(vipstr, "#FFEA00");

		fillTime(labelTime);

		// The layout element is disabled before measuring, so preferredWidth is the text's
		// unconstrained width; short messages leave it disabled.
		m_LeChat.enabled = false;
		m_TxtChat.text = message;
		float messageLength = m_TxtChat.preferredWidth;

		// Later checks overwrite earlier ones, so the widest tier reached wins: a width of 1300
		// passes 700 and 1200 but not 1600, giving 600.
		if (messageLength >= WIDTH1 * STEP)
		{
			setPreferenceWidth(WIDTH1);
		}
		if (messageLength >= WIDTH2 * STEP)
		{
            setPreferenceWidth(WIDTH2);
		}
		if (messageLength >= WIDTH3 * STEP)
		{
            setPreferenceWidth(WIDTH3);
		}
	}

	void setPreferenceWidth(float width)
	{
		m_LeChat.enabled = true;
        m_LeChat.preferredWidth = width;
	}

	public void fillTime(string labelTime)
	{
		m_TxtTime.text = labelTime;
	}
}
