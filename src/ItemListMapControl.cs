/*
 * Shows one map entry with its name, an optional cover image and a lock overlay based on the
 * player's level. Clicks run the onClick callback only when the level requirement is met;
 * otherwise a toast names the required level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemListMapControl : MonoBehaviour {

	public int id;
	public Image cover;
	public Text nameMap;
	public CallFunc onClick;
	public GameObject objLock;
	public Text labelLevelUnlock;
	int levelUnlock;

	public void Init(int itemId, string name,int levelUnlock){
		id = itemId;
		nameMap.text = name;
		this.levelUnlock = levelUnlock;
		
		// Ids below 2000 keep the cover sprite already on the prefab.
		if (id >= 2000) {
			cover.sprite = Util.createSprite("Images/Map/Cover/" + id);
		}

		if (UserModel.getInstance().mLevel.getLevel () < levelUnlock) {
			objLock.SetActive(true);
			labelLevelUnlock.text = "Lvl. "+ levelUnlock;
		} else {
			objLock.SetActive(false);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnCick(){

		// The level is read again at click time, so a level gained after Init unlocks the click
		// even though the overlay is still shown.
		if (UserModel.getInstance ().mLevel.getLevel () >= levelUnlock) {
			if (onClick != null) {
				onClick.execute ();
			}
		} else {
			Util.ShowToast("Require level "+ levelUnlock,2f);
		}
	}
}
