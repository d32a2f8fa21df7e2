/*
 * Shows one gate in a boss map list with its name, earned stars and a selection background.
 * Clicking an unlocked gate highlights it, resets every sibling with a different id to the normal
 * background, and runs the optional callback. Clicking a locked gate only shows a localized toast
 * for 2 seconds. A gate whose type is TYPE_CURRENT selects itself during InitItem.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class ItemGateControl : MonoBehaviour {

	public Text name;
	public CallFunc onclick;
	public int id;
	public UnityEngine.UI.Image[] listStar;
	public Image bgr;
	GateBossModel model;
	public void InitItem(GateBossModel data)
	{
		model = data;
		id = data.id;
		name.text = Util.SpilitString(data.name, 15); 

		// Star i is shown only when currStar > i; with currStar 2 and three star images, the first
		// two show and the third is hidden.
		for (int i=0; i<listStar.Length; i++) {
			if(data.currStar > i)
			{
				listStar[i].gameObject.SetActive(true);
			}else{
				listStar[i].gameObject.SetActive(false);
			}
		}	

		bgr.sprite = Util.createSprite("Images/Common/Button/btn_type3_2");
		// Selecting the current gate here also fires onclick during initialization.
		if (data.type == GateBossModel.TYPE_CURRENT) {
			ItemOnClick();
		}
	}
	
	public void ItemOnClick(){
		if(model.type != GateBossModel.TYPE_LOCK)
		{
			bgr.sprite = Util.createSprite("Images/Common/Background/bgr_content_14");
			for (int i = 0; i < transform.parent.childCount; i++)
			{
				// Every sibling must carry ItemGateControl; siblings are told apart by id, not by
				// reference.
				ItemGateControl child = transform.parent.GetChild(i).GetComponent<ItemGateControl>();
				if(child.id != id)
				{
					child.bgr.sprite = Util.createSprite("Images/Common/Button/btn_type3_2");
				}
			}
			if(onclick != null)
			{
				onclick.execute ();
			}
		}
		else
		{
			string strError = I2.Loc.ScriptLocalization.Banchuaduocvaoainay;
			Util.ShowToast(strError, 2.0f);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
