/*
 * Shows up to two action buttons, review and use, placed near a world point through the base
 * checkPos. onClick runs the callback that matches the button's tag, then destroys the tooltip
 * whatever the tag was.
 */
using UnityEngine;
public class ToolTipAction : BaseToolTip {
	[SerializeField]private GameObject m_GoReview;
	[SerializeField]private GameObject m_GoUse;

	private BaseToolTip.BaseToolTipDelegate m_ReviewCB;
	private BaseToolTip.BaseToolTipDelegate m_UseCB;
	public void onClick(string tag){
		if (tag.Equals ("review")) {
			if (m_ReviewCB != null) {
				m_ReviewCB();
			}
		}
		else if (tag.Equals ("use")) {
			if (m_UseCB != null) {
				m_UseCB();
			}
		}
		Destroy (gameObject);
	}
	public void onReviewCallback(BaseToolTip.BaseToolTipDelegate func){
		m_ReviewCB = func;
	}
	public void onUseCallback(BaseToolTip.BaseToolTipDelegate func){
		m_UseCB = func;
	}
	public void fillData(Vector3 worldPoint, string labelReview, string labelUse)
	{
		Util.hide (m_GoReview);
		Util.hide (m_GoUse);
		if (!string.IsNullOrEmpty (labelReview)) {
			Util.show (m_GoReview);
			m_GoReview.GetComponentInChildren <UnityEngine.UI.Text> ().text = labelReview;
		}

		if (!string.IsNullOrEmpty (labelUse)) {
			Util.show (m_GoUse);
			m_GoUse.GetComponentInChildren <UnityEngine.UI.Text> ().text = labelUse;
		}

		// The layout is refreshed after buttons are shown or hidden, so checkPos measures the
		// content at its new size.
		Canvas.ForceUpdateCanvases ();
		checkPos (worldPoint);
	}
	void Start(){}
	void Update(){}
}
