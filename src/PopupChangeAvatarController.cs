/*
 * Standalone avatar popup. Start registers the grid binder, requests avatar status and slides in.
 * The status reply builds the list, and ItemClick confirms purchases or switches, whose results
 * return through ProcessKEvent. It follows the same avatar flow as HistoryPlayer, but its prompts
 * join text without spaces and owned avatars reuse the purchase prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using com.proto;
using System.Collections.Generic;

public class PopupChangeAvatarController : GameStateListener
{
    public GameObject content;

    public GridPoolGroup groupItem;

    /// <summary>
    /// Rows handed to the grid; items from each status reply are added to it.
    /// </summary>
    List<object> lstAvatar = new List<object>();

    void Start()
    {
        // The binder is set before the status request, so the reply can bind cells when it
        // arrives.
        groupItem.howToUseCellData((GameObject go, object data) => {
            ItemUserAvatar script = go.GetComponent<ItemUserAvatar>();
            UserAvatarModel model = (UserAvatarModel)data;
            script.InitItem(model, new CallFunc(ItemClick, data));
        });
        Game.GetInstance().session.UserAvatarStatus();
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null));
    }

    void Update()
    {

    }

    /// <summary>
    /// Slides content down and destroys the popup only after the animation's callback runs.
    /// </summary>
    public void CloseClick()
    {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(()=> {
            Destroy(gameObject);
        })));
    }

    /// <summary>
    /// Locked items use gold when priceType is 1 and gems otherwise. On confirm, the local balance
    /// is checked; if it is enough, BuyUserAvatar is sent and the item is marked unlocked before
    /// the reply. If it is short, a second confirm calls TopBarController.GoldAddClick.
    /// </summary>
    public void ItemClick(object data)
    {
        UserAvatarModel item = (UserAvatarModel)data;
        if (!item.unlocked)
        {
            if (item.priceType == 1)
            {
                string strC1 = LocalizationManager.GetTranslation("Banmuonmuaavatarnay");//"Bạn muốn mua Avatar này";
                string strGold = LocalizationManager.GetTranslation("Vang");
                string strBankhongduvang = LocalizationManager.GetTranslation("Bankhongduvang");
                string strBancomuonmuavang = LocalizationManager.GetTranslation("Bancomuonmuathemvang");
                Util.ShowConfirm(strC1 + "<color=\"#00FF36FF\">" + item.price.ToString() + "</color>" + strGold,
                 new CallFunc(() =>
                {
                    if (UserModel.getInstance().getGold() >= item.price)
                    {
                        Game.GetInstance().session.BuyUserAvatar(item.idItem);
                        item.unlocked = true;
                    }
                    else
                    {
                        Util.ShowConfirm(strBankhongduvang + "\n" + strBancomuonmuavang,
                        new CallFunc(() => {
                            TopBarController top = FindObjectOfType<TopBarController>();
                            top.GoldAddClick();
                        }),
                        null,
                        "Đồng ý",
                        "Hủy");
                    }
                }),
                 null,
                 "Đồng ý",
                 "Hủy");
            }
            else
            {
                string strBanmuonmuaavatarnay = LocalizationManager.GetTranslation("Banmuonmuaavatarnay");//"Bạn muốn mua Avatar này";
                string strGem = LocalizationManager.GetTranslation("Kimcuong");
                string strbankhongdukimcuong = LocalizationManager.GetTranslation("Bankhongdungocdemua");
                string strBancomuomuadukimcuong = LocalizationManager.GetTranslation("Bancomuonmuakimcuong");
                Util.ShowConfirm(strBanmuonmuaavatarnay + "<color=\"#00FF36FF\">" + item.price.ToString() + "</color>" + strGem,
                    new CallFunc(() =>
                {
                    if (UserModel.getInstance().getGem() >= item.price)
                    {
                        Game.GetInstance().session.BuyUserAvatar(item.idItem);
                        item.unlocked = true;
                    }
                    else
                    {
                        Util.ShowConfirm(strbankhongdukimcuong + "\n" + strBancomuomuadukimcuong,
                        new CallFunc(() => {
                            TopBarController top = FindObjectOfType<TopBarController>();
                            top.GoldAddClick();
                        }),
                        null,
                        "Đồng ý",
                        "Hủy");
                    }
                }),
                 null,
                 "Đồng ý",
                 "Hủy");
            }
        }
        else
        {
            // Owned but not current: on confirm, the same BuyUserAvatar request is sent with the
            // id. Tapping the current avatar does nothing.
            if (item.idItem != UserModel.getInstance().mAvatar.getAvatarId(PlayerAvatar.USER_AVATAR))
            {
                string strBanmuonmuaavatarnay = LocalizationManager.GetTranslation("Banmuonmuaavatarnay");//"Bạn muốn mua Avatar này";
                Util.ShowConfirm(strBanmuonmuaavatarnay,
                new CallFunc(() => {
                    Game.GetInstance().session.BuyUserAvatar(item.idItem);
                    }),
                null,
                "Đồng ý",
                "Hủy");
            }
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == 139)
        {
            CommonVector cv = K2Socket1.parse<CommonVector>(data);
            // Reads flat triples of id, price type and price, one triple per pass through the two
            // inner i++ and the loop step. For example, [5,1,200] adds avatar 5 costing 200 of
            // type 1. Price 0 marks an item unlocked, and entries with price type 0 are skipped.
            for (int i = 0; i < cv.aNumber.Count; i++)
            {
                UserAvatarModel item = new UserAvatarModel();
                item.idItem = (int)cv.aNumber[i++];
                item.imgId = item.idItem;
                item.itemName = DatabaseModel.getInstance().getUserAvatarById(item.idItem).itemName;
                item.priceType = (int)cv.aNumber[i++];
                item.price = cv.aNumber[i];
                if (item.price == 0)
                {
                    item.unlocked = true;
                }
                if (item.priceType != 0)
                {
                    lstAvatar.Add(item);
                }
            }
            groupItem.setAdapter(lstAvatar);
        }
        else if (eventId == 138)
        {
            CommonVector cv = K2Socket1.parse<CommonVector>(data);

            // aNumber[1] picks gold when it is 1 and gems otherwise, for the value in aNumber[2].
            // aNumber[0] becomes the user avatar, and the grid is rebound so ticks and badges are
            // redrawn.
            if (cv.aNumber[1] == 1)
            {
                UserModel.getInstance().SetGold(cv.aNumber[2]);
            }
            else
            {
                UserModel.getInstance().SetGem(cv.aNumber[2]);
            }
            UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.USER_AVATAR, (int)cv.aNumber[0]);

            groupItem.setAdapter(lstAvatar);
        }
    }
}
