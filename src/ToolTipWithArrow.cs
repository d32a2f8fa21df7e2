/*
 * BaseToolTip places a content rect near a world point. checkPos anchors the rect to the parent's
 * bottom-left corner, takes the first point UIAdjust.PixelAdjustPoint returns, adds the padding,
 * and then shifts the rect back inside the canvas. ToolTipRankDetail adds one row per rank id to a
 * scroll view, sizes its content to the rows up to a height of 640, and places itself with
 * checkPosLR.
 */
using UnityEngine;

public class BaseToolTip : MonoBehaviour {

	public delegate void BaseToolTipDelegate ();
	[SerializeField]protected RectTransform m_RectContent;

	[SerializeField]protected Vector2 m_Padding = Vector2.zero;
	[SerializeField]protected Vector2 m_Pivot = Vector2.right * 0.5f;	// m_Pivot của widget cần nhấn base tooltip
	protected void normalizeUIAnchor(RectTransform rectTrans){
		rectTrans.anchorMin = Vector2.zero;
		rectTrans.anchorMax = Vector2.zero;
		rectTrans.pivot = m_Pivot;
	}


	/// <summary>
	/// A rect whose top is above maxY moves down by that overshoot; otherwise a rect whose bottom
	/// is below zero moves up. E.g. top 700 with maxY 640 gives -60, and bottom -15 gives 15.
	/// </summary>
	protected float calOffsetY(float yTop, float yBottom, float maxY){
		if (yTop > maxY) {
			return - (yTop - maxY);
		}
		if (yBottom < 0) {
			return - yBottom;
		}
		return 0;
	}
	protected float calOffsetX(float xLeft, float xRight, float maxX){
		if (xRight > maxX) {
			return - (xRight - maxX);
		}
		if (xLeft < 0) {
			return - xLeft;
		}
		return 0;
	}
	
	protected void checkPos(Vector3 worldPoint){
		normalizeUIAnchor (m_RectContent);
		Canvas canvas = GetComponentInParent<Canvas> ();
		RectTransform rectParent = canvas.GetComponent<RectTransform> ();

		Vector2[] convertV2 = UIAdjust.PixelAdjustPoint (m_RectContent.anchorMin, m_RectContent.anchorMax, worldPoint, canvas);
		m_RectContent.anchoredPosition = convertV2 [0] + m_Padding;

		RectStruct rectS = (RectStruct)m_RectContent;

		// The offsets are added to the current position, so a rect that ends 30 past the right
		// edge moves 30 to the left.
		float offsetX = m_RectContent.anchoredPosition.x + calOffsetX (rectS.xLeft, rectS.xRight, rectParent.rect.width);
		float offsetY = m_RectContent.anchoredPosition.y + calOffsetY (rectS.yTop, rectS.yBottom, rectParent.rect.height);
		
		m_RectContent.anchoredPosition = new Vector2 (offsetX, offsetY);
	}
	public virtual void onClose(){
		Destroy (gameObject);
	}
	protected virtual void Start(){}
	protected virtual void Update(){}
}

public class ToolTipRankDetail : ToolTipWithArrow {
	public void fillData(int[] rankIds, Vector3 worldPoint){
		UnityEngine.UI.ScrollRect scrollRect = m_RectContent.GetComponent <UnityEngine.UI.ScrollRect>();
		for (int i = 0; i < rankIds.Length; i ++) {
			int idx = rankIds [i];
			// Each id indexes dataRank directly and is also passed on to its row.
			RankModel config = DatabaseModel.getInstance ().dataRank [idx];

			string name = "";
			string rankName = name + config.rankName;
			ItemRankChild.showYourSelf (scrollRect.content, idx, rankName, config.trophy, config.max);
		}

		Canvas.ForceUpdateCanvases ();
		float contentW = scrollRect.content.rect.width;
		float contentH = scrollRect.content.rect.height;
		if (contentH > 640) {
			contentH = 640;	// max height 640s
		}
		m_RectContent.sizeDelta = new Vector2 (contentW, contentH);

		checkPosLR (worldPoint, -4f, -190f);
	}

	public static void showYourSelf(int[] rankIds, Vector3 worldPoint){
		GameObject cloned = Instantiate (Util.createPrefab("Prefabs/ToolTip/TipRankDetail")) as GameObject;
		cloned.transform.SetParent (Util.CanvasPopupPanel);

		cloned.GetComponent <ToolTipRankDetail> ().fillData(rankIds, worldPoint);
	}
}
