/*
 * Draws one avatar cell from a UserAvatarModel and forwards taps to a stored callback. The grids
 * in HistoryPlayer and PopupChangeAvatarController call InitItem from their cell binders.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemUserAvatar : MonoBehaviour {

    public Image icon;
    public Image tick;
    public Image iconPrice;
    public Text price, nameAvatar;
    public GameObject bgrPrice;

    CallFunc itemClick;


    // Use this for initialization
    void Start ()
    {
	
	}

    public void InitItem(object data, CallFunc callback = null)
    {
        UserAvatarModel model = (UserAvatarModel)data;
        icon.sprite = Util.createUserAvatar(model.idItem);
        nameAvatar.text = model.itemName;
        // The price badge with its currency icon appears only on locked items. The tick appears
        // only on the avatar currently set as the user avatar.
        if (model.unlocked)
        {
            Util.hide(bgrPrice.gameObject);
        }
        else
        {
            price.text = model.price.ToString();
            iconPrice.sprite = Util.createPriceType(model.priceType);
            Util.show(bgrPrice.gameObject);
        }
        if (model.idItem == UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR))
        {
            Util.show(tick.gameObject);
        }
        else
        {
            Util.hide(tick.gameObject);
        }

        // A null callback keeps the one stored earlier, so a rebind without a callback leaves
        // clicks unchanged.
        if(callback != null)
        {
            itemClick = callback;
        }
    }

    /// <summary>
    /// Does nothing until InitItem has stored a callback.
    /// </summary>
    public void AvatarClick()
    {
        if (itemClick != null)
        {
            itemClick.execute();
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
