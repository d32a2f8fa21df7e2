/*
 * Shows a text message in a panel that slides in from the left and slides out to the right before
 * being destroyed. A LayoutElement is switched on only when the text is taller than 480.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipText : BaseToolTip
{
	private static float PREFERRED_HEIGHT = 480f;

	private static Vector2 v2_in = new Vector2(-950f, 0f);

	private static Vector2 v2_out = new Vector2(950f, 0f);

	[SerializeField]
	private Text m_Text;

	[SerializeField]
	private LayoutElement m_LeText;

	public override void onClose()
	{
		StartCoroutine(Util.PopupMove(m_RectContent.gameObject, v2_out, false, new CallFunc(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		})));
	}

	/// <summary>
	/// The slide-in starts from the left offset before the text is set.
	/// </summary>
	public void fillData(string message, TextAnchor alignment)
	{
		m_RectContent.anchoredPosition = v2_in;
		StartCoroutine(Util.PopupMove(m_RectContent.gameObject, Vector3.zero, true));
		m_Text.text = message;
		m_Text.alignment = alignment;
		// Forces a layout pass so preferredHeight reflects the new text and alignment before it is
		// compared.
		Canvas.ForceUpdateCanvases();
		// The LayoutElement stays off for text up to 480 tall and is turned on only above that.
		m_LeText.enabled = false;
		if (m_Text.preferredHeight > PREFERRED_HEIGHT)
		{
			m_LeText.enabled = true;
		}
	}

	public static void showYourSelf(string message, TextAnchor alignment = TextAnchor.MiddleCenter)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Util.createPrefab("Prefabs/ToolTip/ToolTipText")) as GameObject;
		gameObject.transform.SetParent(Util.CanvasPopupPanel);
		gameObject.GetComponent<ToolTipText>().fillData(message, alignment);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
