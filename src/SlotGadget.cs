/*
 * One gadget slot on the player avatar, keyed by the serialized Id. fillData shows at most one of
 * the lock, add and item views. The choice depends on the unlock level and on the item and image
 * ids stored in the avatar through PlayerAvatar.GADGET[Id]. Tapping the item opens a tooltip whose
 * three actions remove, replace or upgrade it. Remove and replace write new ids to the avatar,
 * refill the slot and notify the owner.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;

public class SlotGadget : MonoBehaviour {
    public delegate void SlotGadgetDelegate();

    public CallFunc gadgetUpgradeSuccessCB;

    [SerializeField]
    private GameObject m_GoAdd;
    [SerializeField]
    private GameObject m_GoItem;
    [SerializeField]
    private GameObject m_GoLock;
    [SerializeField]
    private BaseItemUI m_BaseItemUI;

    [SerializeField]
    private Text m_TxtLvlUnlock;
    [SerializeField]
    private Text m_TxtLvlGadget;

    [SerializeField]
    private int Id;

    /// <summary>
    /// The owner's change listener, called after the slot's gadget is set or removed; when it is
    /// null, no one is notified.
    /// </summary>
    private SlotGadgetDelegate m_OnChangeCB;

    private ItemGadgetModel m_Model;
    public void onChangeCallback(SlotGadgetDelegate func)
    {
        m_OnChangeCB = func;
    }
    public void onClickAdd()
    {
        showPopupGadgetAll();
    }

    public void onClickItem()
    {
        if(m_Model == null) {
            return;
        }
        string remove = ScriptLocalization.Ghobo;
        string replace = ScriptLocalization.Thaythe;
        string upgrade = ScriptLocalization.Nangcap;

        // Labels and actions are paired by position: remove, replace, upgrade.
        ToolTipReview.showYourself(transform.position, 20, m_Model.imgId, m_Model.rank, m_Model.itemName, m_Model.Desc,
                                   -1, new string[] { remove, replace, upgrade },
                                   new BaseToolTip.BaseToolTipDelegate[] { removeGadget, replaceGadget, upgradeGadget });
    }

    public void fillData()
    {
        // All three views and m_Model are reset so a refill starts clean. If Id has no GADGET
        // entry, or the stored item is not in the inventory, the slot shows nothing.
        Util.hide (m_GoAdd);
		Util.hide (m_GoItem);
		Util.hide (m_GoLock);
        m_Model = null;

        checkUnlock();

        // checkUnlock shows the lock only when the player's level is below the level required for
        // this Id; an Id missing from dataUnlockGadget is never locked.
        if (m_GoLock.activeSelf)
        {
            return;
        }

        if (PlayerAvatar.GADGET.ContainsKey(Id))
        {
            GadgetStruct a = PlayerAvatar.GADGET[Id];
            int _idItem = UserModel.getInstance().mAvatar.getAvatarId(a.access_Id);
            int _imgId = UserModel.getInstance().mAvatar.getAvatarId(a.access_Image);
            // An item id of 0 or less shows the add view; removeGadget writes 0, so a removed slot
            // ends up here.
            if (_idItem > 0)
            {
                m_Model = UserModel.getInstance().inventory.getItemGadget(_idItem);
                if (m_Model != null)
                {
                    Util.show (m_GoItem);
                    m_BaseItemUI.setItemAllTexture(20, _imgId, m_Model.rank);
					m_TxtLvlGadget.text = m_Model.Level + string.Empty;
                }
            }
            else
            {
                Util.show (m_GoAdd);
            }
        }
    }

    private void checkUnlock()
    {
        if (DatabaseModel.getInstance().dataUnlockGadget.ContainsKey(Id))
        {
            int _lvl = DatabaseModel.getInstance().dataUnlockGadget[Id];
            if (UserModel.getInstance().mLevel.getLevel() < _lvl)
            {
                Util.show (m_GoLock);
                m_TxtLvlUnlock.text = "Lv. " + _lvl;
            }
        }
    }

    private void showPopupGadgetAll()
    {
        // If the list fetched with true is empty, a toast is shown instead. Its text depends on
        // whether the list fetched with false has any entries.
        List<object> _listGadget = UserModel.getInstance().inventory.getListItemPool(20, true);
        if (_listGadget.Count > 0)
        {
            PopupGadgetAll.showYourSelf(true, delegate (ItemGadgetModel model)
            {
                if (PlayerAvatar.GADGET.ContainsKey(Id))
                {
                    GadgetStruct a = PlayerAvatar.GADGET[Id];
                    // Both the item id and its image id are stored, because fillData reads both
                    // back to show the item.
                    UserModel.getInstance().mAvatar.setAvatarIndex(a.access_Id, model.idItem);
                    UserModel.getInstance().mAvatar.setAvatarIndex(a.access_Image, model.imgId);

                    fillData();
                    if (m_OnChangeCB != null)
                    {
                        m_OnChangeCB();
                    }
                }
            });

        }
        else
        {
            List<object> _listGadgetAll = UserModel.getInstance().inventory.getListItemPool(20, false);
            string _msg = string.Empty;
            string _msg1 = I2.Loc.ScriptLocalization.Toanbophukienduoclap;
            string _msg2 = I2.Loc.ScriptLocalization.Bankhongcophukiennao;
            _msg = _listGadgetAll.Count > 0 ? _msg1 : _msg2;
            Util.ShowToast(_msg, 2f);
        }
    }

    private void removeGadget()
    {
        if (PlayerAvatar.GADGET.ContainsKey(Id))
        {
            GadgetStruct a = PlayerAvatar.GADGET[Id];
            UserModel.getInstance().mAvatar.setAvatarIndex(a.access_Id, 0);
            UserModel.getInstance().mAvatar.setAvatarIndex(a.access_Image, 0);
            fillData();
            if (m_OnChangeCB != null)
            {
                m_OnChangeCB();
            }
        }
    }
    private void replaceGadget()
    {
        showPopupGadgetAll();
    }
    private void upgradeGadget()
    {
        // m_Model is set only while the item view is shown, which is the only time the tooltip
        // carrying this action can be opened.
        if (m_Model.IsMaxLevel)
        {
            string _msg = I2.Loc.ScriptLocalization.Phukiendatcaptoida;
            Util.ShowToast(_msg, 2f);
        }
        else
        {
            UpgradeBoomController.showYourSelf(2, m_Model, gadgetUpgradeSuccessCB);
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshes the level text every frame, so a change to m_Model.Level appears without
		// calling fillData.
		if(m_Model != null) {
			m_TxtLvlGadget.text = m_Model.Level + string.Empty;
		}
	}
}
