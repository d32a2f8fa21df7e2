/*
 * Positions a message tooltip next to a source UI element and grows its panel when the text
 * overflows a 76 by 20 base size. Each frame, a left mouse press outside the panel destroys the
 * tooltip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipTeam : MonoBehaviour
{
	public Transform toolTip;

	public Text content;

	public GameObject panelOutSide;

	public RectTransform rectContent;

	public void initToolTip(GameObject clone, string msg)
	{
		RectTransform component = clone.GetComponent<RectTransform>();
		ToolTipChild component2 = toolTip.GetComponent<ToolTipChild>();
		content.text = msg;
		// Each axis grows by its own overflow, and an axis that fits gets a negative delta. For
		// example, preferred text size 100 by 18 changes the panel by +24 in width and -2 in
		// height.
		if (content.preferredHeight > 20f || content.preferredWidth > 76f)
		{
			panelOutSide.GetComponent<RectTransform>().sizeDelta = new Vector2(panelOutSide.GetComponent<RectTransform>().sizeDelta.x + (content.preferredWidth - 76f), panelOutSide.GetComponent<RectTransform>().sizeDelta.y + (content.preferredHeight - 20f));
			rectContent.sizeDelta = panelOutSide.GetComponent<RectTransform>().sizeDelta;
		}
		// Vertical offset is half the source element's height plus a 10-unit gap, and the pivot is
		// copied so ToolTipChild places the tip relative to the source.
		component2.padding = new Vector2(0f, component.sizeDelta.y / 2f + 10f);
		component2.pivot = component.pivot;
		component2.initPos(clone.transform.position);
	}

	private void Start()
	{
	}

	private void Update()
	{
		if ((bool)panelOutSide)
		{
			DestroyIfClickedOutside(panelOutSide);
		}
	}

	/// <summary>
	/// Triggers on any frame the left button is held while the pointer is outside the panel's
	/// screen rectangle, as measured with Camera.main.
	/// </summary>
	private void DestroyIfClickedOutside(GameObject panel)
	{
		if (Input.GetMouseButton(0) && panel.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(panel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
