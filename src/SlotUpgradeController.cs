/*
 * Slot that shows one item by type, as a bomb avatar or a sprite, and on click hides the sprite
 * and runs the assigned onclick.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotUpgradeController : MonoBehaviour
{
	public Image iconMaterial;
	public CanvasAvatarUI iconBoom;
	public CallFunc onclick;
	public ItemModel datas;
	
	public void InitSlot(ItemModel data)
	{
		datas = data;
		
		// Each branch needs its component assigned. Types other than BOMB, MATERIAL and GEM leave
		// every icon as it was.
		if(iconBoom && data.type == (int)TypeUtil.TYPE.BOMB)
		{
			Util.show(iconBoom.gameObject);
			// A fresh PlayerAvatar with fake data gets only its bomb image set to this item, so
			// the avatar shows that bomb.
			PlayerAvatar mPlayer = new PlayerAvatar();
			mPlayer.createFakeData();
			mPlayer.setAvatarIndex(PlayerAvatar.BOMB_IMAGE, datas.imgId);
				
			iconBoom.initAvatar(mPlayer.arrAvatar.ToArray());
		}
		else if(iconMaterial && data.type == (int)TypeUtil.TYPE.MATERIAL)
		{
			Util.show(iconMaterial.gameObject);
			iconMaterial.sprite = Util.createSpriteMaterial(data.idItem);
		}
		else if (iconMaterial && data.type == (int)TypeUtil.TYPE.GEM)
		{
			Util.show(iconMaterial.gameObject);
			iconMaterial.sprite = Util.createSpriteItem(datas.type, datas.imgId);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public ItemModel GetData()
	{
		return datas;
	}
	
	public void SlotClick()
	{
		// Only the sprite icon is hidden; a shown bomb avatar stays visible.
		if(iconMaterial)
		{
			Util.hide(iconMaterial.gameObject);
		}
		if(onclick != null)
		{
			onclick.execute();
		}
	}
}
