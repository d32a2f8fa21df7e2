/*
 * Shows the player's experience toward the next level in a tooltip anchored to a source element. A
 * left mouse press outside the panel destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipTopBar : MonoBehaviour
{
	public Transform toolTip;

	public Text content;

	public GameObject panelOutSide;

	public RectTransform rectContent;

	public void initToolTip(GameObject clone)
	{
		RectTransform component = clone.GetComponent<RectTransform>();
		ToolTipChild component2 = toolTip.GetComponent<ToolTipChild>();
		// The text reads current experience over the ExpUserUpLevel requirement for the level
		// after the current one.
		content.text = UserModel.getInstance().mLevel.getExp() + " / " + BombConstant.ExpUserUpLevel(UserModel.getInstance().mLevel.getLevel() + 1);
		// Offset is the source element's full height plus a 10-unit gap.
		component2.padding = new Vector2(0f, component.sizeDelta.y + 10f);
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
	/// Destroys the tooltip when the left button is held outside the panel's screen rectangle,
	/// measured with Camera.main.
	/// </summary>
	private void DestroyIfClickedOutside(GameObject panel)
	{
		if (Input.GetMouseButton(0) && panel.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(panel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
