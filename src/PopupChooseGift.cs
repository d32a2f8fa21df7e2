/*
 * Shows the contents of a gift box in a pooled grid, lets the player pick one entry, and passes
 * the pick to a caller-supplied callback. InitPopup registers how each cell is drawn and sets the
 * title and description from the box id. For the egg box it builds the list at once from the pet
 * database. For every other box it asks the session for the contents. The reply comes back as
 * event 67 in ProcessKEvent, and ParseListItem turns it into display models for the grid. A cell
 * click records the type and id, and OpenClick hands them on only after something has been picked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupChooseGift : GameStateListener {
    public GridPoolGroup gridPool;
    public GameObject content;

    public Text title;
    public Text desc;

    public delegate void openChestCallback(ItemModel modelBox, int idSelected, int typeItemInBox);

    public openChestCallback openCB;

    /// <summary>
    /// Id of the last clicked cell, reported to the callback together with the box model.
    /// </summary>
    private int currIdSelected = 0;
    private ItemModel currModel;

    /// <summary>
    /// Shared data source for the grid. The egg branch of InitPopup and ParseListItem both append
    /// to it before calling setAdapter.
    /// </summary>
    private List<object> lstPoolData = new List<object>();
    /// <summary>
    /// Holds -1 until a cell is clicked. OpenClick treats any value above 0 as a valid selection.
    /// </summary>
    private int currTypeItemInBox = -1;

    public void InitPopup(ItemModel itemModel, openChestCallback callback = null) {
        this.currModel = itemModel;
        this.openCB = callback;
        // The cast in the cell callback is chosen by the box id captured from itemModel, so every
        // entry in lstPoolData must be the matching type. For an EGG box, for example, each entry
        // must be a PetFragmentModel, or the cast throws InvalidCastException.
        this.gridPool.howToUseCellData((_go, data) => {
            var itemInventory = _go.GetComponent<ItemInventory>();

            if (itemModel.idItem == ItemConsumeModel.EGG) {
                var petFrag = (PetFragmentModel) data;
                itemInventory.fillData(petFrag, true, false);
            }

            else if (itemModel.idItem == ItemConsumeModel.BOX_CLOTHING) {
                var avFrag = (AvatarFragmentModel) data;
                itemInventory.fillData(avFrag, true, false);
            }

            else if (itemModel.idItem == ItemConsumeModel.BOX_BOMB) {
                var bomb = (BombModel) data;
                itemInventory.fillData(bomb, true, false);
            }

            else if (itemModel.idItem == ItemConsumeModel.BOX_MYSTIQUE) {
                var item = (ItemConsumeModel) data;
                itemInventory.fillData(item, true, false);
            }

            else if (itemModel.idItem == ItemConsumeModel.BOX_GIFT_MARRY) {
                var avatar = (AvatarModel) data;
                itemInventory.fillData(avatar, true, false);
            }

            // Every cell click overwrites the selection, so the last clicked cell is the one that
            // gets opened.
            itemInventory.onClickCallBack((ItemModel model) => {
                currTypeItemInBox = model.type;
                currIdSelected = model.idItem;
            });
        });

        if (itemModel.idItem == ItemConsumeModel.EGG) {
            this.title.text = "ĐẬP TRỨNG";
            this.desc.text = "* Chọn thú cưng bạn muốn mở";
            // Each pet in the database is wrapped in a fragment whose number is fixed at 10,
            // whatever the player owns.
            foreach (var kvp in DatabaseModel.getInstance().dataPet) {
                PetModel pet = (PetModel) kvp.Value.ShallowCopy();
                PetFragmentModel petFragment = new PetFragmentModel(pet);
                petFragment.number = 10;
                lstPoolData.Add(petFragment);
            }

            // The grid is filled only inside the completion callback, after the scale-in animation
            // has finished.
            StartCoroutine(Util.PopupScale(this.content, Vector3.one, true, new CallFunc (() => {
                this.gridPool.setAdapter(lstPoolData);
            })));
            // This return skips the server request, because the egg list is built locally.
            return;
        } else if (itemModel.idItem == ItemConsumeModel.BOX_CLOTHING) {
            this.title.text = "MỞ HỘP TRANG PHỤC";
            this.desc.text = "* Chọn trang phục bạn muốn mở";
        } else if (itemModel.idItem == ItemConsumeModel.BOX_BOMB) {
            this.title.text = "MỞ HỘP BOOM";
            this.desc.text = "* Chọn boom bạn muốn mở";
        } else if (itemModel.idItem == ItemConsumeModel.BOX_MYSTIQUE) {
            this.title.text = "MỞ HỘP BÍ ẨN";
            this.desc.text = "* Chọn vật phẩm bạn muốn mở";
        } else if (itemModel.idItem == ItemConsumeModel.BOX_GIFT_MARRY) {
            this.title.text = "HỘP QUÀ CƯỚI";
            this.desc.text = "* Chọn trang phục cưới bạn muốn mở";
        }

        // For the other boxes the popup scales in empty. The grid is filled later, when event 67
        // arrives and reaches ParseListItem.
        Game.GetInstance().session.GetListItemChose(itemModel.idItem);
        StartCoroutine(Util.PopupScale(this.content, Vector3.one, true, null));

    }

    /// <summary>
    /// Maps each reward by its type to the model the cell renderer casts to. Types 11 and 10 become
    /// fragments that carry the reward's number. Type 3 becomes a consumable with that number. Type
    /// 7 is looked up by imgId. Type 4 is a set that takes its level from the reward. Any other
    /// type is skipped. An empty list leaves the grid untouched. A missing database key throws
    /// KeyNotFoundException.
    /// </summary>
    private void ParseListItem(List<RewardModel> lstReward) {
        if (lstReward.Count > 0) {
            for (int i = 0; i < lstReward.Count; i++) {
                if (lstReward[i].type == 11) {
                    AvatarModel eachset = (AvatarModel) DatabaseModel.getInstance().dataSetAvatar[lstReward[i].id].ShallowCopy();
                    AvatarFragmentModel eachFrag = new AvatarFragmentModel(eachset);
                    eachFrag.number = lstReward[i].number;
                    lstPoolData.Add(eachFrag);
                } else if (lstReward[i].type == 7) {
                    BombModel eachBomb = (BombModel) DatabaseModel.getInstance().dictBomb[lstReward[i].imgId].ShallowCopy();
                    // idItem is replaced with imgId, so clicking a bomb cell reports its imgId as
                    // the selected id.
                    eachBomb.idItem = eachBomb.imgId;
                    lstPoolData.Add(eachBomb);
                } else if (lstReward[i].type == 10) {
                    PetModel pet = (PetModel) DatabaseModel.getInstance().dataPet[lstReward[i].id].ShallowCopy();

                    PetFragmentModel eachPet = new PetFragmentModel(pet);

                    eachPet.number = lstReward[i].number;
                    lstPoolData.Add(eachPet);
                } else if (lstReward[i].type == 3) {
                    ItemConsumeModel itemConsume = (ItemConsumeModel) DatabaseModel.getInstance().dataItemConsume[lstReward[i].id].ShallowCopy();
                    itemConsume.number = lstReward[i].number;
                    lstPoolData.Add(itemConsume);
                } else if (lstReward[i].type == 4) {
                    AvatarModel eachset = (AvatarModel) DatabaseModel.getInstance().dataSetAvatar[lstReward[i].id].ShallowCopy();
                    // A type 4 reward must be an AvatarReward instance, or this cast throws
                    // InvalidCastException.
                    AvatarReward eachRwAvatar = (AvatarReward) lstReward[i];
                    eachset.level = eachRwAvatar.levelExist;
                    lstPoolData.Add(eachset);
                }
            }

            gridPool.setAdapter(lstPoolData);
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 67) {
            com.proto.CommonVector resultData = K2Socket1.parse<com.proto.CommonVector>(data);
            // The contents are parsed with the preview flag set to true.
            List<RewardModel> listReward = RewardModel.parseListReward(resultData.aNumber, true);
            ParseListItem(listReward);
            return;
        }
    }

    void Start() {

    }

    void Update() {

    }

    public void CloseClick() {
        StartCoroutine(Util.PopupScale(this.content, Vector3.zero, false, new CallFunc (() => {
            Destroy(this.gameObject);
        })));
    }

    public void OpenClick() {
        // When nothing has been picked yet, the button does nothing. After clicking a cell whose
        // model.type is 3, for example, the check passes and the popup opens that item.
        if (currTypeItemInBox <= 0) {
            return;
        }

        // The callback is optional. The popup closes whether or not one was given.
        if (openCB != null) {
            openCB(this.currModel, currIdSelected, currTypeItemInBox);
        }

        CloseClick();
    }

    /// <summary>
    /// Instantiates the prefab under the popup canvas and calls InitPopup in the same frame, before
    /// the component's Start runs.
    /// </summary>
    public static void ShowYourSelf(ItemModel itemModel, openChestCallback callback = null) {
        var prefab = Util.createPrefab("Prefabs/Common/PopupChooseGift");
        var instan = Instantiate(prefab) as GameObject;
        instan.transform.SetParent(Util.CanvasPopupPanel);
        instan.GetComponent<PopupChooseGift>().InitPopup(itemModel, callback);
    }
}
