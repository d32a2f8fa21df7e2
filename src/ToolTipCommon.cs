using UnityEngine;

public class ToolTipCommon : MonoBehaviour {

	public Transform toolTip;
	public UnityEngine.UI.Text content;
	public GameObject panelOutSide;	// Panel bên ngoài
	public RectTransform rectContent;

	public void initToolTip(GameObject clone, string descr){

		RectTransform rTrans = clone.GetComponent<RectTransform> ();

		ToolTipChild toolTipCom = toolTip.GetComponent<ToolTipChild> ();

		content.text = descr;

		// The width check compares preferredWidth, and the panel is widened by preferredWidth
		// minus 125.
		if (content.preferredWidth >  125) {
			panelOutSide.GetComponent <RectTransform> ().sizeDelta =  new Vector2 (panelOutSide.GetComponent <RectTransform> ().sizeDelta.x + (content.preferredWidth - 125), panelOutSide.GetComponent <RectTransform> ().sizeDelta.y);
		    rectContent.sizeDelta = panelOutSide.GetComponent <RectTransform> ().sizeDelta;
		}

		// Half the height of the clicked element, as in ToolTipChat.
		toolTipCom.padding = new Vector2 (0, rTrans.sizeDelta.y - (rTrans.sizeDelta.y / 2));
		toolTipCom.pivot = rTrans.pivot;
		toolTipCom.initPos (clone.transform.position);
	}


	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {

		if (panelOutSide) {

			// click bên ngoài panel ToolTip thì destroy()
			DestroyIfClickedOutside(panelOutSide);	
		}
	}

	// click bên ngoài panel ToolTip thì destroy()
	private void DestroyIfClickedOutside(GameObject panel)
	{
		if (Input.GetMouseButton(0) && panel.activeSelf &&  
		    !RectTransformUtility.RectangleContainsScreenPoint(
			panel.GetComponent<RectTransform>(),
			Input.mousePosition,
			Camera.main))
		{

			Destroy (gameObject);
		}
	}
}
