/*
 * Shows a description tooltip anchored to a source element, growing its panel only vertically when
 * the text is taller than 25. A left mouse press outside the panel destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipTopBoss : MonoBehaviour
{
	public Transform toolTip;

	public Text content;

	public GameObject panelOutSide;

	public RectTransform rectContent;

	public void initToolTip(GameObject clone, string descr)
	{
		RectTransform component = clone.GetComponent<RectTransform>();
		ToolTipChild component2 = toolTip.GetComponent<ToolTipChild>();
		content.text = descr;
		// Width is kept; only the height grows by the overflow. For example, text 40 tall adds 15
		// to the panel height, and the content rectangle is made the same size.
		if (content.preferredHeight > 25f)
		{
			panelOutSide.GetComponent<RectTransform>().sizeDelta = new Vector2(panelOutSide.GetComponent<RectTransform>().sizeDelta.x, panelOutSide.GetComponent<RectTransform>().sizeDelta.y + (content.preferredHeight - 25f));
			rectContent.sizeDelta = panelOutSide.GetComponent<RectTransform>().sizeDelta;
		}
		// Offset equals the source element's height with no extra gap.
		component2.padding = new Vector2(0f, component.sizeDelta.y);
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

	private void DestroyIfClickedOutside(GameObject panel)
	{
		if (Input.GetMouseButton(0) && panel.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(panel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
