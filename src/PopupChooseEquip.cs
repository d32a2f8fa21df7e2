/*
 * Lets the player fill a room's battle-item slots from their equipment inventory and empty them
 * again. Start gives every grid cell an ItemInventory tooltip whose single button puts the item
 * into the first free slot. It then paints the slot images from roomModel.lstIdEquip and fills the
 * grid only after the scale-in animation ends. Slot changes write straight into lstIdEquip, the
 * shared room state, and send the whole list to the server, whose EVENT_EQUIP_IN_BATTLE reply
 * fills empty slot images.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Logic cho phep truy cap kho vat pham 
/// </summary>
public class PopupChooseEquip : GameStateListener
{
    [SerializeField] private GameObject m_GoContent;
    [SerializeField] private GridPoolGroup m_GridPool;
    /// <summary>
    /// Slot images, one for each entry of roomModel.lstIdEquip at the same index; an empty slot has
    /// a null sprite.
    /// </summary>
    [SerializeField] private Image[] slotEquips;
    /// <summary>
    /// Boxed copy of the equipment list, because the grid adapter takes a list of object.
    /// </summary>
    private List<object> lstItemEquip = new List<object>();

    void Start()
    {
        m_GridPool.howToUseCellData((go, data) =>
        {
            ItemInventory script = go.GetComponent<ItemInventory>();
            script.fillData((ItemModel)data);
            script.onClickCallBack((model) =>
            {
                string message = string.Empty;
                // Only consumable items with a non-zero use value get a button label; every other
                // item keeps an empty label.
                if (model.type == (int)ItemType.ITEM_TYPE_CONSUME)
                {
                    int use = ((ItemConsumeModel)model).use;
                    if (use != 0)
                        message = I2.Loc.ScriptLocalization.Sudung;
                }

                ToolTipReview.showYourself(script.CenterWorldPos, model.type, model.imgId, model.rank,
                    model.itemName, model.Desc, ToolTipReview.getSysIndex(model), new string[] { message },
                    new BaseToolTip.BaseToolTipDelegate[] {
                        () => {
                            // A slot is free when its id is zero or negative. Example: with
                            // lstIdEquip {12, 0, 0}, choosing item 7 passes both checks and gives
                            // {12, 7, 0}; choosing 12 again shows the item-used toast instead.
                            bool isSlot = false;
                            for (int i = 0; i < UserModel.getInstance().roomModel.lstIdEquip.Length; i++)
                            {
                                if (UserModel.getInstance().roomModel.lstIdEquip[i] <= 0)
                                {
                                    isSlot = true;
                                    break;
                                }
                            }

                            if (!isSlot)
                            {
                                string message1 = I2.Loc.ScriptLocalization.Toast_FullSlot;
                                Util.ShowToast(message1, 2f);
                                return;
                            }

                            for (int i = 0; i < UserModel.getInstance().roomModel.lstIdEquip.Length; i++)
                            {
                                if (UserModel.getInstance().roomModel.lstIdEquip[i] == model.idItem)
                                {
                                    string message2 = I2.Loc.ScriptLocalization.Toast_ItemUsed;
                                    Util.ShowToast(message2, 2f);
                                    return;
                                }
                            }

                            // Fills only the first free slot, then sends the full list so the
                            // server gets every slot's state.
                            for (int i = 0; i < UserModel.getInstance().roomModel.lstIdEquip.Length; i++)
                            {
                                if (UserModel.getInstance().roomModel.lstIdEquip[i] <= 0)
                                {
                                    UserModel.getInstance().roomModel.lstIdEquip[i] = model.idItem;
                                    Game.GetInstance().session.ChooseBattleItem(UserModel.getInstance().roomModel.lstIdEquip.ToList());
                                    break;
                                }
                            }
                        }}
                    );
            });
        });

        // Slots with an id of zero or less keep the sprite set in the prefab.
        for (int i = 0; i < UserModel.getInstance().roomModel.lstIdEquip.Length; i++)
        {
            if (UserModel.getInstance().roomModel.lstIdEquip[i] > 0)
            {
                slotEquips[i].sprite = Util.createSpriteItem((int)ItemType.ITEM_TYPE_EQUIP, UserModel.getInstance().roomModel.lstIdEquip[i]);
            }
        }

        lstItemEquip.Clear();
        lstItemEquip.AddRange(UserModel.getInstance().inventory.getListItemEquip().OfType<object>());
        // The adapter is set in the animation's completion callback, so cells appear only after
        // the 0.3-second scale-in.
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true, new CallFunc(() =>
        {
            m_GridPool.setAdapter(lstItemEquip);
        }), 0.3f));
    }

    void Update()
    {

    }

    /// <summary>
    /// Empties one slot by index, both locally and on the server; idSlot must be a valid index into
    /// slotEquips and lstIdEquip.
    /// </summary>
    public void slotClick(int idSlot)
    {
        slotEquips[idSlot].sprite = null;
        UserModel.getInstance().roomModel.lstIdEquip[idSlot] = 0;
        Game.GetInstance().session.ChooseBattleItem(UserModel.getInstance().roomModel.lstIdEquip.ToList());
    }

    public void CloseClick()
    {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(() =>
        {
            Destroy(gameObject);
        }), 0.3f));
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == k2gs.KEvent.EVENT_EQUIP_IN_BATTLE)
        {
            com.proto.CommonVector inf = parse<com.proto.CommonVector>(data);
            // Entries are matched to slotEquips by position, and only slots that are still empty
            // and have a positive id get painted. This handler never clears a slot or writes
            // lstIdEquip.
            for (int i = 0; i < inf.aNumber.Count; i++)
            {
                int idEquip = (int)inf.aNumber[i];
                if (idEquip > 0 && slotEquips[i].sprite == null)
                {
                    slotEquips[i].sprite = Util.createSpriteItem((int)ItemType.ITEM_TYPE_EQUIP, idEquip);
                }
            }
        }
    }

    /// <summary>
    /// Creates the popup under the shared popup canvas; Unity then runs its Start.
    /// </summary>
    public static void ShowYourself()
    {
        GameObject popup = Instantiate(Util.createPrefab("Prefabs/RoomScene/PopupChooseEquip")) as GameObject;
        popup.transform.SetParent(Util.CanvasPopupPanel);
    }
}
