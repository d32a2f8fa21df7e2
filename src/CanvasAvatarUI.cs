/*
 * The dressed character preview: initAvatar takes the player's avatar slots (PlayerAvatar
 * indices) and draws the worn costume, the bomb and the pet.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAvatarUI : MonoBehaviour {
    [SerializeField] private Image m_ImgAvatar;
    [SerializeField] private Image m_ImgBomb;
    [SerializeField] private Image m_ImgPet;

    public int[] avatarIds;

    public void initAvatar(int[] avatarIds) {
        this.avatarIds = avatarIds;
        m_ImgAvatar.sprite = Util.createSpriteAvatar(getId(PlayerAvatar.AVATAR));
        m_ImgBomb.sprite = Util.createSpriteBomb(getId(PlayerAvatar.BOMB_IMAGE));
        int pet = getId(PlayerAvatar.PET);
        if (pet > 0) {
            Util.show(m_ImgPet.gameObject);
            m_ImgPet.sprite = Util.createSpritePet(pet, true);
        } else {
            Util.hide(m_ImgPet.gameObject);
        }
    }

    private int getId(int slot) {
        return slot < avatarIds.Length ? avatarIds[slot] : 0;
    }
}
