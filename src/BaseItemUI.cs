/*
 * Base of the item cells (ItemGift, ItemEventTrigger and the cells built on it). It holds the
 * border, mask and icon images and turns a reward type, image id and rank into their sprites;
 * fragments get the piece mask, everything else the round one.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseItemUI : MonoBehaviour {
    public delegate void BaseItemUIDelegate();

    [SerializeField] protected Image m_ImgBorder;
    [SerializeField] protected Image m_ImgMask;
    [SerializeField] protected Image m_ImgItem;

    protected ItemTexture parseFromType(int type, int imgId, int rank) {
        string mask = ItemModel.MASK_ROUND;
        if (type == RewardModel.PET_FRAGMENT || type == RewardModel.AVATAR_FRAGMENT) {
            mask = ItemModel.MASK_PIECE;
        }
        ItemTexture texture = new ItemTexture();
        texture.maskSprite = Util.createMask(mask);
        texture.iconSprite = Util.createSpriteItem(type, imgId);
        texture.borderSprite = Util.createSpriteBorder(rank, mask);
        return texture;
    }

    public void setItemAllTexture(int type, int imgId, int rank) {
        ItemTexture texture = parseFromType(type, imgId, rank);
        m_ImgMask.sprite = texture.maskSprite;
        m_ImgItem.sprite = texture.iconSprite;
        m_ImgBorder.sprite = texture.borderSprite;
    }

    protected virtual void Update() {
    }
}
