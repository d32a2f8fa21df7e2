/*
 * Sets an enemy row's avatar sprite and element label from the monster id via Util lookups. A
 * click instantiates the PopupSysTable prefab and parents it under the shared popup canvas; the
 * enemy id plays no part in the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAvarEnemyController : MonoBehaviour
{
	public Image icon;
	public Text element;

	public void InitItem(int idEnemy)
	{
		icon.sprite = Util.CreateSpriteAvatarMonster(idEnemy);
		element.text = Util.getNameElementType(Util.GetTypeElementMonster(idEnemy));
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ItemClick()
	{
		Object target1 = Util.createPrefab("Prefabs/ActionScene/PopupSysTable");
		GameObject itemPrefMenu = Instantiate(target1) as GameObject;
		itemPrefMenu.transform.SetParent(Util.CanvasPopupPanel);
	}
}
