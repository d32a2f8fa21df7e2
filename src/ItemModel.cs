/*
 * Base item record used by the reward and shop code: ids, type, price, rank, count and
 * description. Callers take a ShallowCopy of catalog entries before setting fields such as number
 * or level, and checkUsing compares this item's id with the player's equipped id for the slot its
 * type maps to.
 */
using System.Collections.Generic;


public class ItemModel {
	public const string MASK_ROUND = "round";
	public const string MASK_PIECE = "piece";
	public int idItem;
	public int character;
	public int type;
	public int priceType;
	public int imgId;
	public int rank;
	public long number;
	public long price;
	private string desc;
	public string itemName = "Item";
	public ItemModel() {
		// A type of -1 matches no branch in checkUsing, so a fresh item never reads as in use.
		this.type = -1;
	}
	
	public ItemModel ShallowCopy()
	{
		// MemberwiseClone copies the fields; any reference fields stay shared with the source.
		return (ItemModel)this.MemberwiseClone();
	}

	public bool checkUsing() {
		bool isUsing = false;
		// These codes match RewardModel's: 4 avatar, 17 hero, 7 bomb, 12 pet, 20 gadget; any other
		// type returns false.
		if (this.type == 4) {
			isUsing = UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.AVATAR) == this.idItem;
		} else if (this.type == 17) {
			isUsing = UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.CHARACTER) == this.idItem;
		} else if (this.type == 7) {
			isUsing = UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.BOMB_ID) == this.idItem;
		} else if (this.type == 12) {
			isUsing = UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.PET) == this.idItem;
		} else if (this.type == 20) {
			// Gadgets span several slots, so each GADGET slot is checked and the first match ends
			// the loop.
			foreach (KeyValuePair<int, GadgetStruct> entry in PlayerAvatar.GADGET) {
				if (UserModel.getInstance().mAvatar.getAvatarId(entry.Value.access_Id) == this.idItem) {
					isUsing = true;
					break;
				}
			}
		}
		return isUsing;
	}

	public virtual string Desc { get { return desc;} set { desc = value;}}
}
