/*
 * One balance of the shop's money bar: the icon of its price type and the player's amount of it
 * (gold or gems), refreshed each time the shop shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyHandler : MonoBehaviour {
    public TypeUtil.TYPE priceType;

    [SerializeField] private Image m_ImgIcon;
    [SerializeField] private Text m_TxtNumber;

    public void show() {
        Util.show(gameObject);
        m_ImgIcon.sprite = Util.createPriceType((int)priceType);
        if (priceType == TypeUtil.TYPE.GOLD) {
            m_TxtNumber.text = UserModel.getInstance().getGold() + "";
        } else if (priceType == TypeUtil.TYPE.DIAMOND) {
            m_TxtNumber.text = UserModel.getInstance().getGem() + "";
        }
    }

    public void hide() {
        Util.hide(gameObject);
    }
}
