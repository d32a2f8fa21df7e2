/*
 * Shows a skill name and description in a popup that scales in from nothing and scales out before
 * being destroyed. The description box width is chosen from the text's height: 300 when short, 350
 * when the text would be taller than 70.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipSkill : BaseToolTip
{
	private static float MAX_HEIGHT = 70f;

	private static float STANDARD_WIDTH = 300f;

	private static float PREFERRED_WIDTH = 350f;

	[SerializeField]
	private Text m_TxtName;

	[SerializeField]
	private Text m_TxtDesc;

	[SerializeField]
	private LayoutElement m_LayoutElementDesc;

	/// <summary>
	/// Falls back to the Chuacomota label when desc is null or empty. If the text is more than 70
	/// tall at the current width, the box widens to 350 so it wraps into fewer lines; otherwise it
	/// uses 300.
	/// </summary>
	public void fillData(Vector3 worldPoint, string itemName, string desc)
	{
		m_TxtName.text = itemName;
		string text = ScriptLocalization.Chuacomota;
		m_TxtDesc.text = (string.IsNullOrEmpty(desc) ? text : desc);
		if (m_TxtDesc.preferredHeight > MAX_HEIGHT)
		{
			m_LayoutElementDesc.preferredWidth = PREFERRED_WIDTH;
		}
		else
		{
			m_LayoutElementDesc.preferredWidth = STANDARD_WIDTH;
		}
		StartCoroutine(Util.PopupScale(m_RectContent.gameObject, Vector3.one));
	}

	/// <summary>
	/// Scales the content down to zero, then destroys the popup when the animation ends.
	/// </summary>
	public override void onClose()
	{
		StartCoroutine(Util.PopupScale(m_RectContent.gameObject, Vector3.zero, false, new CallFunc(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		})));
	}

	public static void showYourSelf(Vector3 worldPoint, string itemName, string desc)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Util.createPrefab("Prefabs/ToolTip/ToolTipInfoSkill")) as GameObject;
		gameObject.transform.SetParent(Util.CanvasPopupPanel);
		ToolTipSkill component = gameObject.GetComponent<ToolTipSkill>();
		component.fillData(worldPoint, itemName, desc);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
