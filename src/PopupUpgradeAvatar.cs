/*
 * Confirmation popup for upgrading an avatar item. Init fills the name, current and next level,
 * price and percentage from the model, then scales the content in. Confirming runs upgradeClick
 * and destroys the popup at once. Closing scales the content out and destroys the popup after the
 * 0.5 second animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupUpgradeAvatar : MonoBehaviour {
	#region share variable
	private AvatarModel datas;
	
	public CallFunc upgradeClick;
	
	public Text name;
	public Text currLvl, nextLvl, price;
	public Text percent;
	public Image icon, boder;

	public GameObject content;
	#endregion
	
	#region init
	public void Init(AvatarModel data) {
		datas = data;
		
		name.text = datas.itemName;
		currLvl.text = datas.level.ToString ();
		nextLvl.text = (datas.level + 1).ToString ();
		// The price is for the level being reached (level + 1), while the percentage is looked up
		// by the current level.
		price.text = BombConstant.GoldAvatarUpLevel (datas.rank, datas.level + 1).ToString();
		percent.text = BombConstant.PercentAvatarUpLevel (datas.level) + " %";
		icon.sprite = Util.createSpriteItem (datas.type, datas.imgId);
		boder.sprite = Util.createSpriteBorder (datas.rank, "round");
		
		StartCoroutine(PopupShow());
	}
	#endregion

	#region action
	public void UpgradeAvatarClick() {
		// With no upgradeClick set, the button does nothing and the popup stays open.
		if (upgradeClick != null) {
			upgradeClick.execute ();
			Destroy(gameObject);
		}
	}
	
	public void CloseOnClick() {
		StartCoroutine(PopupHide());
	}
	#endregion
	
	#region coroutine
	IEnumerator PopupShow() {
		// A very short wait comes before the 0.5 second scale-in starts.
		yield return new WaitForSeconds(.001f);
        Util.ScaleGameObject(content, Vector3.one, 0.5f, GoEaseType.BackOut);
    }
	
	IEnumerator PopupHide() {
        Util.ScaleGameObject(content, Vector3.zero, 0.5f, GoEaseType.BackIn);
        yield return new WaitForSeconds(.5f);
		Destroy(gameObject);
	}
	#endregion

	#region monobehavior
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
}
