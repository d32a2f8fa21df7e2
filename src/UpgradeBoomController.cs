/*
 * Drives a popup with three tabs: upgrading a bomb with materials and an optional lucky stone,
 * buying and selling materials for atomic, and upgrading gadgets through the nested UpgradeGadget
 * panel. Clicks on grid cells go to ItemClick, which fills the upgrade slots or the shop detail
 * panel. Clicks on filled slots go to SlotClick, which puts the item back. Both change inventory
 * counts through addInventer before the grids are rebuilt, so the grids show what is left.
 * Requests go out through the game session, and answers come back through ProcessKEvent, which
 * parses a CommonVector of numbers for each event id and updates inventory, gold and atomic.
 * fillData must run once on a new instance, which showYourSelf does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using com.proto;

public class UpgradeBoomController : GameStateListener {
	/// <summary>
	/// Tab ids are compared against each TagsScript.ID; the numeric order differs from the
	/// declaration order, with the shop tab at 1.
	/// </summary>
	public const int TAB_BOMB = 0;
	public const int TAB_GADGET = 2;
	public const int TAB_SHOP = 1;

	public InventoryManager gridPoolBoom;
	public InventoryManager gridPoolInventoryUpgrade;
	public InventoryManager gridPoolInventoryShop;

	public Transform tabGroup;
	public GameObject content;
	public GameObject panelShop;
	public GameObject panelSlot;

	/// <summary>
	/// Set when a bomb upgrade is sent or event 142 arrives, and cleared only by UnlockClose; while
	/// it is true, tab, item, slot and close clicks return at once.
	/// </summary>
	private bool processing = false;
    /// <summary>
    /// Starts at -1, so the first TabOnClick from fillData never matches and always builds a tab.
    /// </summary>
    private int currTab = -1;

    /// <summary>
    /// Executed after a bomb upgrade reply or a gadget level change has been applied.
    /// </summary>
    private CallFunc upgradeSuccessCallback = null;
    public Text txt_Name;
    public Text txt_Automic;
    public Text txt_Desc;
    public Text txt_SL;
    public Text txt_TotalAutomic;
    public Text txt_Btn;
    public Button addBtn;
    public Button subBtn;
    public Button buyBtn;

    /// <summary>
    /// The quantity chosen in the shop panel and its upper bound; SLMax is set only when a held
    /// material is opened for selling.
    /// </summary>
    private int currSL;
    private int SLMax;

	private List<object> lstMaterialShop = new List<object>();
	/// <summary>
	/// The material shown in the shop detail panel, set by ItemClick on the shop tab and set to
	/// null by every tab switch.
	/// </summary>
	private MaterialModel itemExchange;

	/// <summary>
	/// The bomb in the upgrade slot; its level and bombType drive the cost, the percent and the
	/// material filter.
	/// </summary>
	private BombModel itemBomb;

	private ItemConsumeModel itemConsumLucky;

	public SlotUpgradeController itemUpgrade;
	public SlotUpgradeController itemLucky;
    public SlotUpgradeController[] slotMaterials;
    public Text txt_Curr_Lvl;
    public Text txt_Cost;
    public Text txt_Percent;
	
    /// <summary>
    /// A flat bonus added to the shown percent: 30 while a lucky stone is slotted and 0 otherwise.
    /// It also serves as the flag that stops a second stone from being placed.
    /// </summary>
    private float percentLucky = 0.0f;
	public GameObject aniUpgrade;
        
    [SerializeField]
    public UpgradeGadget m_UpgradeGadget;

    [SerializeField]
    public GameObject m_GoUpgradeBoom;

    public void fillData(int tabId, object focus, CallFunc callback = null) {
        // Only a non-null callback replaces the stored one.
        if(callback != null) {
            upgradeSuccessCallback = callback;
        }

        // Each bomb cell is highlighted when its data matches the focus bomb by both idItem and
        // imgId, not by reference.
        gridPoolBoom.gridPoolControl.howToUseCellData(delegate(GameObject go, object data) {
			ItemBoomEquipController item = go.GetComponent<ItemBoomEquipController>();

			item.InitData((ItemModel)data, true);
            if(focus is BombModel)
            {
                BombModel _itemBom = (BombModel)data;
                BombModel _bomb = (BombModel)focus;
                if(_itemBom.idItem == _bomb.idItem && _itemBom.imgId == _bomb.imgId) {
                    item.FocusItem();
                }
            }

			item.onClickCB = new BaseItemEquip.BaseItemEquipDelegate(ItemClick);
		});

		gridPoolInventoryShop.gridPoolControl.howToUseCellData(delegate(GameObject go, object data) {
			ItemInventory item = go.GetComponent<ItemInventory>();
			item.fillData((ItemModel)data, true, false);
			item.onClickCallBack(delegate(ItemModel model) {
				ItemClick(model);
			});
		});

		gridPoolInventoryUpgrade.gridPoolControl.howToUseCellData(delegate(GameObject go, object data) {
			ItemInventory item = go.GetComponent<ItemInventory>();
			item.fillData((ItemModel)data, true, true);
			item.onClickCallBack(delegate(ItemModel model) {
				ItemClick(model);
			});
		});

        // Every tab child needs a TagsScript; its callback routes to TabOnClick, which ignores
        // clicks on the tab that is already open.
        foreach(Transform tab in tabGroup) {
            TagsScript tag = tab.GetComponent<TagsScript>();
            tag.callback(delegate(int id) {
                TabOnClick(id);
            });
        }
        // The tab is built before the focus is applied, because TabOnClick clears itemBomb and
        // empties the slots, which would wipe a focus set earlier.
        TabOnClick(tabId);
        if(focus != null) {
            if(focus is BombModel) {
                ItemClick((BombModel)focus);
            } else if(focus is ItemGadgetModel) {
                m_UpgradeGadget.fillUpgrade((ItemGadgetModel)focus, true);
            }
        }

        StartCoroutine(Util.PopupMove(content, Vector3.zero, true, null));
	}

	private void TabOnClick(int id) {
        if(processing) {
            return;
        }

        //Click lan 2 phai return luon
        if(currTab == id) {
            return;
        }
        currTab = id;

        // Both selections are dropped on every tab change; on the bomb tab, ResetInfoUpgrade also
        // releases any slotted items.
        itemBomb = null;
        itemExchange = null;

        foreach(Transform o in tabGroup) {
			TagsScript tag = o.GetComponent<TagsScript>();
            if(tag.ID == TAB_BOMB) {
                tag.Label = I2.Loc.ScriptLocalization.Bom;
            } else if (tag.ID == TAB_GADGET) {
                tag.Label = I2.Loc.ScriptLocalization.Phukien;
            }
			if(tag.ID == currTab) {
				tag.turnOn();
			} else {
				tag.turnOff();
			}
		}

        // Every panel is hidden first, so each case only has to show its own.
        Util.hide(panelSlot);
        Util.hide(panelShop);
        Util.hide(m_GoUpgradeBoom);
        m_UpgradeGadget.hide();

		switch (currTab) {
        case TAB_BOMB:
            ResetInfoUpgrade();
            Util.show(panelSlot);
            Util.show(m_GoUpgradeBoom);
            Util.show(gridPoolBoom.transform.gameObject);
            Util.hide(gridPoolInventoryShop.transform.gameObject);
            // On the bomb tab, the material grid shows all materials plus lucky stones, and the
            // bomb grid lists the type 7 pool.
            gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(), true);
            gridPoolBoom.gridPoolControl.setAdapter(UserModel.getInstance().inventory.getListItemPool(7), true);
        break;
        case TAB_GADGET:
            m_UpgradeGadget.show();
        break;
        case TAB_SHOP:
            // materials to buy (the shop list, from 130) and to sell (the ones held)
            ResetInfoShop();
            Util.show(panelShop);
            Util.hide(gridPoolBoom.transform.gameObject);
            Util.show(gridPoolInventoryShop.transform.gameObject);
            // The shop grid is not filled here; ProcessKEvent rebuilds gridPoolInventoryShop and
            // updates prices when event 130 arrives.
            gridPoolInventoryUpgrade.gridPoolControl.setAdapter(UserModel.getInstance().inventory.getListItemPool(8), true);
            Game.GetInstance().session.GetListCostMaterial();
        break;
		}
	}

	private void ItemClick(object obj)
	{
        if(processing) {
            return;
        }
        // The clicked model is copied with ShallowCopy before its number is changed, and the
        // changed copy is then passed to addInventer.
        ItemModel model = (ItemModel)obj;
        MaterialModel itemMaterial = null;

		if (model.type == 7) {
			// The previous bomb is kept so that a refused click can restore it.
			BombModel bomb = null;
			if (itemBomb != null) {
				bomb = (BombModel)itemBomb.ShallowCopy();
			}

			itemBomb = (BombModel)model.ShallowCopy();

			// A bomb at BOMB_LEVEL_MAX is refused with a toast, and itemBomb goes back to the
			// earlier bomb, or to null if there was none.
			if (itemBomb.level >= BombConstant.BOMB_LEVEL_MAX) {
                string txt = I2.Loc.ScriptLocalization.Bomdatcaptoida;
				Util.ShowToast(txt, 2f);
				itemBomb = bomb;
				return;
			}
		} else if (model.type == 8) {
			itemMaterial = (MaterialModel)model.ShallowCopy();
        } else if (model.type == 3) {
			// Only one lucky stone can be slotted; a click while one is placed is ignored.
			if (percentLucky != 0.0f) {
				return;
			}
			itemConsumLucky = (ItemConsumeModel)model.ShallowCopy();

			percentLucky = 30.0f;


			// One stone is taken from the copy's count and handed to addInventer, so the rebuilt
			// grid shows one fewer; SlotClick adds it back.
			itemConsumLucky.number--;
			itemLucky.InitSlot(itemConsumLucky);
			itemLucky.onclick = new CallFunc(SlotClick, itemConsumLucky);

			UserModel.getInstance().inventory.addInventer(itemConsumLucky);

            gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(), false);
        }
        if(currTab == TAB_BOMB)
        {
            /////Lua chon Bomb
            if (itemBomb != null && itemBomb.level < BombConstant.BOMB_LEVEL_MAX) {
                txt_Curr_Lvl.text = itemBomb.level.ToString();
                txt_Cost.text = BombConstant.GoldUpgradeBomb(itemBomb.rank, (itemBomb.level + 1)).ToString();
                // Choosing a different bomb empties the material slots, because those materials
                // were matched to the previous bomb's type.
                if(itemUpgrade.datas != null && itemUpgrade.datas.idItem != itemBomb.idItem)
                {
                    for (int i = 0; i < slotMaterials.Length; i++) {
                        slotMaterials[i].GetComponentInChildren<Text>().text = string.Empty;
                        if(slotMaterials[i].gameObject.activeSelf)
                            slotMaterials[i].SlotClick();
                    }

                }

                Util.show(itemUpgrade.gameObject);
                itemUpgrade.InitSlot(itemBomb);
                itemUpgrade.onclick = new CallFunc(SlotClick, itemBomb);

                // The grid now shows only materials whose materialType equals this bomb's
                // bombType, plus lucky stones.
                gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(itemBomb.bombType), false);

                ScrollToBoomUpgrade();

            }

            if (itemMaterial != null && itemBomb != null) {
                // A material of another type is refused with a toast. A matching one goes into the
                // first inactive slot, and if every slot is active the click does nothing.
                if (itemMaterial.materialType == itemBomb.bombType) {
                    for (int i = 0; i < slotMaterials.Length; i++) {
                        if (slotMaterials[i].gameObject.activeSelf == false) {
                            // The held count drops by one for each placed material; for example,
                            // holding 3 leaves 2 shown in the grid.
                            itemMaterial.number--;
                            slotMaterials[i].InitSlot(itemMaterial);
                            slotMaterials[i].onclick = new CallFunc(SlotClick, itemMaterial);

                            UserModel.getInstance().inventory.addInventer(itemMaterial);

                                gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(itemBomb.bombType), false);

                            break;
                        }
                    }
                } else {
                    string txt = I2.Loc.ScriptLocalization.Nguyenlieukhongcunghe;
                    Util.ShowToast(txt, 1.5f);
                }
            } else if (itemBomb == null) {
                string txt = I2.Loc.ScriptLocalization.Banchuachonbomtinhluyen;
                Util.ShowToast(txt, 2f);
            }
            // The percent is recomputed after every bomb-tab click, so newly slotted materials
            // show their share at once.
            if (itemBomb != null && itemBomb.level < BombConstant.BOMB_LEVEL_MAX) {
                ProcessPercent(itemBomb.level);
            }
        }
        else
        {
            /////Lua chon Shop
            itemExchange = itemMaterial;
            Util.show(buyBtn.gameObject);
            addBtn.enabled = true;
            subBtn.enabled = true;
            txt_Name.text = itemExchange.itemName;
            txt_Automic.text = itemExchange.atomic + "";
            txt_Desc.text = itemExchange.Desc;
            // A held material opens in sell mode, with the quantity capped at the held count. A
            // count of zero opens buy mode, which leaves SLMax as it was; AddClick does not check
            // SLMax in that mode.
            if (itemExchange.number > 0)
            {
                string tx = I2.Loc.ScriptLocalization.Ban;
                txt_Btn.text = tx;
                currSL = 1;
                txt_SL.text = currSL + "";
                // The total is quantity times unit price; for example, atomic 15 at quantity 1
                // shows 15.
                txt_TotalAutomic.text = (currSL * itemExchange.atomic).ToString();
                SLMax = (int)itemExchange.number;
            }
            else if (itemExchange.number == 0)
            {
                string tx = I2.Loc.ScriptLocalization.Mua;
                txt_Btn.text = tx;
                currSL = 1;
                txt_SL.text = currSL + "";
                txt_TotalAutomic.text = (currSL * itemExchange.atomic).ToString();
            }
        }
	}

    private void SlotClick(object obj) {
        if(processing) {
            return;
        }
        ItemModel model = (ItemModel)obj;
        // Removing the bomb zeroes the labels, calls SlotClick on every active material slot, and
        // restores the unfiltered material list.
        if (model.type == 7) {
			BombModel bomb = (BombModel)model;
            itemBomb = null;

            txt_Curr_Lvl.text = "0";
            txt_Percent.text = "0.00%";
			txt_Cost.text = "0";

            if(itemUpgrade.iconBoom) {
                Util.hide(itemUpgrade.iconBoom.gameObject);
            }

			for (int i = 0; i < slotMaterials.Length; i++) {
                slotMaterials[i].GetComponentInChildren<Text>().text = string.Empty;
				if (slotMaterials[i].gameObject.activeSelf) {
                    slotMaterials[i].SlotClick();
                }
            }

            gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(), true);
		} else if (model.type == 8) {
			// A returned material increments the held entry. If none is held, a copy of the
			// dictMaterial entry is incremented and passed to addInventer instead.
			MaterialModel material = UserModel.getInstance().inventory.getMaterial(model.idItem);
			if (material == null) {
				material = (MaterialModel)DatabaseModel.getInstance().dictMaterial[model.idItem].ShallowCopy();
			}
			material.number++;

			UserModel.getInstance().inventory.addInventer(material);
			if (itemBomb != null) {
				ProcessPercent(itemBomb.level);
				gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(itemBomb.bombType), false);
			} else {
				gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(), true);
			}
		} else if (model.type == 3) {
			// Returning the stone restores its count and resets percentLucky to 0, which allows a
			// stone to be placed again.
			itemConsumLucky.number++;

			UserModel.getInstance().inventory.addInventer(itemConsumLucky);
			percentLucky = 0.0f;

			if (itemBomb != null) {
				ProcessPercent(itemBomb.level);
				gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(itemBomb.bombType), false);
			} else {
				gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(), false);
			}
		}
    }

    public void ResetInfoShop()
    {
        // The quantity buttons stay disabled and the buy button hidden until a shop item is
        // clicked.
        addBtn.enabled = false;
        subBtn.enabled = false;

        txt_Name.text = string.Empty;
        txt_Automic.text = "0";
        txt_Desc.text = string.Empty;
        txt_SL.text = "0";
        txt_TotalAutomic.text = string.Empty;

        currSL = 0;
        SLMax = 0;

        Util.hide(buyBtn.gameObject);
    }

	public void ResetInfoUpgrade()
	{
		txt_Curr_Lvl.text = "0";
		txt_Percent.text = "0.00%";
		txt_Cost.text = "0";

        // Each filled slot, whether the bomb, the lucky stone (while percentLucky is non-zero) or
        // an active material, gets its SlotClick called so its item is released.
        if (itemUpgrade.gameObject.activeSelf) {
            itemUpgrade.SlotClick();
        }

        if (percentLucky != 0.0f) {
            itemLucky.SlotClick();
        }

		for (int i = 0; i < slotMaterials.Length; i++) {
            slotMaterials[i].GetComponentInChildren<Text>().text = string.Empty;
			if (slotMaterials[i].gameObject.activeSelf) {
                slotMaterials[i].SlotClick();
            }
        }
	}

    private void ProcessPercent(int lvlBomb) {
		if (itemUpgrade.gameObject.activeSelf) {
			// The point requirement for the next level comes from dictUpgradeBommb, keyed by
			// lvlBomb + 1.
			int upgradeRequired = DatabaseModel.getInstance().dictUpgradeBommb[lvlBomb + 1].requirePoint;
			float percent = 0.0f;

			for (int i = 0; i < slotMaterials.Length; i++) {
				if (slotMaterials[i].gameObject.activeSelf) {
					MaterialModel material = (MaterialModel)slotMaterials[i].datas;
					// Each material is rounded to a whole percent on its own. With a requirement
					// of 80 and 25 points, 31.25 rounds to 31; two such materials give 62, and a
					// lucky stone adds 30 to show "92%".
					float materialPercent = Mathf.Round((float)material.point / (float)upgradeRequired * 100.0f);
					percent += materialPercent;

					slotMaterials[i].GetComponentInChildren<Text>().text = "+ " + materialPercent + " %";
				}
			}

			txt_Percent.text = (percent + percentLucky).ToString() + "%";
		}
	}

    void Start()
    {

    }

    void Update()
    {

    }

    public void BuyClick()
    {
        // The same button sells when the material is held and buys when the count is 0, and a
        // quantity of 0 is refused in both modes.
        if (itemExchange.number > 0)
        {
            if (currSL == 0)
            {
                string t = I2.Loc.ScriptLocalization.Banchuanhapsoluong;
                Util.ShowToast(t, 2f);
                return;
            }
            string tt = I2.Loc.ScriptLocalization.Naykhong;
            string t1 = I2.Loc.ScriptLocalization.Banchacchanmuanguyenlieu;
            Util.ShowConfirm(t1 + Util.StringColor(itemExchange.itemName, "#00CC00") + tt, new CallFunc(() => Game.GetInstance().session.SellMaterial(itemExchange.idItem, currSL)), null);
        }
        else if (itemExchange.number == 0)
        {
            if (currSL == 0)
            {
                string t = I2.Loc.ScriptLocalization.Banchuanhapsoluong;
                Util.ShowToast(t, 2f);
                return;
            }
            // A purchase needs atomic of at least unit price times quantity; for example, 15 × 4
            // requires 60.
            if (UserModel.getInstance().atomic.getAtomic() < itemExchange.atomic * currSL)
            {
                string t = I2.Loc.ScriptLocalization.BankhongduAtomic;
                Util.ShowToast(t, 2f);
                return;
            }
            string tt = I2.Loc.ScriptLocalization.Naykhong;
            string t1 = I2.Loc.ScriptLocalization.Banchacchanmuanguyenlieu;
            Util.ShowConfirm(t1 + Util.StringColor(itemExchange.itemName, "#00CC00") + tt, new CallFunc(() => Game.GetInstance().session.BuyMaterial(itemExchange.idItem, currSL)), null);
        }
    }

    public void AddClick()
    {
        if (itemExchange.number > 0)
        {
            // Sell mode stops at SLMax; buy mode has no upper limit.
            if (currSL < SLMax)
            {
                currSL++;
                txt_SL.text = currSL + "";
            }
        }
        else
        {
            currSL++;
            txt_SL.text = currSL + "";
        }
        txt_TotalAutomic.text = (currSL * itemExchange.atomic).ToString();
    }

    public void SubClick()
    {
        // The quantity never goes below 0.
        if (currSL > 0)
        {
            currSL--;
            txt_SL.text = currSL + "";
            txt_TotalAutomic.text = (currSL * itemExchange.atomic).ToString();
        }
    }

    public void UpgradeClick()
    {
		bool enoughtMaterial = false;
		// The bomb slot being active is the test that a bomb has been chosen.
		if (!itemUpgrade.gameObject.activeSelf)
		{
            string txt = I2.Loc.ScriptLocalization.Banchuachonbomnangcap;
            Util.ShowToast(txt, 2f);
            return;
		}

		// At least one material slot must be active.
		for (int i = 0; i < slotMaterials.Length; i++) {
			if (slotMaterials[i].gameObject.activeSelf) {
				enoughtMaterial = true;
				break;
			}
		}

		if (enoughtMaterial) {
            List<int> lstMaterial = new List<int>();
			for (int i = 0; i < slotMaterials.Length; i++) {
				if (slotMaterials[i].gameObject.activeSelf) {
					// The ids of the placed materials are sent in slot order.
					lstMaterial.Add(slotMaterials[i].GetData().idItem);
				}
			}
            if(UserModel.getInstance().getGold() >= BombConstant.GoldUpgradeBomb(itemBomb.rank, (itemBomb.level + 1)))
            {
				Debug.Log("Gui roi");
                // From here, processing blocks input until UnlockClose runs after a server event.
                processing = true;
				// Gold is deducted locally before any reply; on success, upgradeAnimation
				// overwrites it with the gold value from the server.
				UserModel.getInstance().SetGold(UserModel.getInstance().getGold() - BombConstant.GoldUpgradeBomb(itemBomb.rank, (itemBomb.level + 1)));
                // The last argument is 1 when a lucky stone is slotted and 0 otherwise.
                if(percentLucky == 0) {
					Game.GetInstance().session.UpgradeBomb(itemBomb.idItem, lstMaterial, 0);
                } else {
					Game.GetInstance().session.UpgradeBomb(itemBomb.idItem, lstMaterial, 1);
				}
            } else {
                string txt = I2.Loc.ScriptLocalization.Bankhongduvangnangcap;
                Util.ShowToast(txt, 2f);
            }
		} else {
            string txt = I2.Loc.ScriptLocalization.Banchuachonbomnangcap;
            Util.ShowToast(txt, 2f);
		}
    }

    public List<object> getListMaterialToUpgrade(int typeBomb = 0) { //0->LAY HET
		List<object> newList = new List<object>();

		List<object> lstMaterial = UserModel.getInstance().inventory.getListItemPool(8);

		// With a typeBomb argument, only materials whose materialType equals it are kept.
		if (typeBomb != 0) {
			for (int i = 0; i < lstMaterial.Count; i++) {
				MaterialModel material = (MaterialModel)lstMaterial[i];
                if (material.materialType == typeBomb) {
					newList.Add(material);
				}
			}
		} else {
			newList.AddRange(lstMaterial);
		}

		// Lucky stones from the type 3 pool are always appended after the materials, whatever the
		// filter.
		List<object> lstItemConsume = UserModel.getInstance().inventory.getListItemPool(3);

        foreach(object m in lstItemConsume) {
			ItemConsumeModel item = (ItemConsumeModel)m;
			if (item.idItem == ItemConsumeModel.LUCKY_STONE) {
				newList.Add(item);
			}
        }

		return newList;
	}

	private void ScrollToBoomUpgrade() {
		List<object> lstBoom = UserModel.getInstance().inventory.getListItemPool(7);
		if (itemBomb != null) {
			// The grid falls back to the first cell when the bomb is not found in the pool.
			int scrollToIndex = 0;
			for (int i = 0; i < lstBoom.Count; i++) {
				BombModel boom = (BombModel)lstBoom[i];
				if (itemBomb.idItem == boom.idItem && itemBomb.imgId == boom.imgId) {
					scrollToIndex = i;
					break;
				}
			}
			gridPoolBoom.gridPoolControl.scrollTo(scrollToIndex, 0.02f, false, true);
		}
	}

	public void CloseOnClick() {
        if(processing) {
            return;
        }
		// The panel slides down by 800 units; only after the slide does it reset both panels, so
		// slotted items are released before the object is destroyed.
		StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
			ResetInfoShop();
			ResetInfoUpgrade();
			Destroy(gameObject);
		})));
	}

	public IEnumerator upgradeAnimation(CommonVector comm)
	{
		// Slotted materials disappear 0.2 s after the animation starts, and the result is applied
		// 2.5 s later.
		aniUpgrade.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < slotMaterials.Length; i++)
		{
			if (slotMaterials[i].gameObject.activeSelf)
			{
                Util.hide(slotMaterials[i].gameObject);
			}
		}

		yield return new WaitForSeconds(2.5f);
		// The layout is status, then on success level, gold, one more value and then id/count
		// pairs. For example, [1, 4, 9000, x, 2, 5] gives level 4, gold 9000, and material 2 with
		// count 5.
		long status = comm.aNumber[0];
		if (status == 1) {
			comm.aNumber.RemoveAt(0);

			itemBomb.level = (int)comm.aNumber[0];
            UserModel.getInstance().inventory.addInventer(itemBomb);
			UserModel.getInstance().SetGold(comm.aNumber[1]);

			// This removes level, gold and the value after them, leaving only the pairs.
			comm.aNumber.RemoveRange(0, 3);

			// The index advances twice per pass, reading an id and then its count.
			for (int i = 0; i < comm.aNumber.Count; i++) {
				MaterialModel material = new MaterialModel();
				material = (MaterialModel)DatabaseModel.getInstance().dictMaterial[(int)comm.aNumber[i++]].ShallowCopy();
				material.number = (int)comm.aNumber[i];

				UserModel.getInstance().inventory.addInventer(material);
			}

			txt_Curr_Lvl.text = itemBomb.level.ToString();
			txt_Percent.text = "0.00%";
			txt_Cost.text = BombConstant.GoldUpgradeBomb(itemBomb.rank, itemBomb.level + 1).ToString();

			Util.hide(itemLucky.iconMaterial.gameObject);
			percentLucky = 0.0f;

            string txt = I2.Loc.ScriptLocalization.Nangcapthanhconglevel;
			Util.ShowNotify(txt + itemBomb.level.ToString() + "!", null);

		} else {
			txt_Percent.text = "0.00%";
            string txt = I2.Loc.ScriptLocalization.Nangcapthatbai;
			Util.ShowNotify(txt, null);
		}

        // Both grids are rebuilt after either outcome, using itemBomb.bombType for the material
        // filter.
        gridPoolBoom.gridPoolControl.setAdapter(UserModel.getInstance().inventory.getListItemPool(7), true);
        gridPoolInventoryUpgrade.gridPoolControl.setAdapter(getListMaterialToUpgrade(itemBomb.bombType), false);

        if(upgradeSuccessCallback != null) {
            upgradeSuccessCallback.execute();
        }
	}

    private IEnumerator UnlockClose() {
        // Each server event starts its own four-second timer, and the first to finish clears
        // processing.
        yield return new WaitForSeconds(4f);
        processing = false;
    }

    private IEnumerator UpgradeGadgetProcess(CommonVector comm) {
        // The layout is gadget id, new level and gold; gold is applied at once, and the level
        // after the 2.5 s animation.
        int id = (int)comm.aNumber[0];
        int level = (int)comm.aNumber[1];
        UserModel.getInstance().SetGold(comm.aNumber[2]);

        m_UpgradeGadget.showAnimation();

        yield return new WaitForSeconds(2.5f);

        ItemGadgetModel gadget = UserModel.getInstance().inventory.getItemGadget(id);
        // If the gadget is not in the inventory, no level is set and the callback does not run.
        if(gadget != null) {
            gadget.Level = level;
            m_UpgradeGadget.setAdapter(false, false);
            m_UpgradeGadget.fillUpgrade(gadget);
            string txt = I2.Loc.ScriptLocalization.Nangcapthanhcong;
            Util.ShowToast(txt, 2f);

            if(upgradeSuccessCallback != null) {
                upgradeSuccessCallback.execute();
            }
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == 130)
        {
			CommonVector comm = K2Socket1.parse<CommonVector>(data);
            // The numbers come in triples of material id, the price for the held entry and the
            // price for the database entry. For example, [5, 10, 12] sets the held material 5 to
            // 10 and dictMaterial[5] to 12.
            for(int i = 0; i < comm.aNumber.Count / 3; i++) {
                int index = i * 3;
				List<ItemModel> lstHaveMaterial = UserModel.getInstance().inventory.getListItem(8);
				for (int j = 0; j < lstHaveMaterial.Count; j++)
				{
					MaterialModel material = (MaterialModel)lstHaveMaterial[j];
					if (material.idItem == comm.aNumber[index])
					{
                        material.atomic = (int)comm.aNumber[index + 1];
					}
				}
                DatabaseModel.getInstance().dictMaterial[(int)comm.aNumber[index]].atomic = (int)comm.aNumber[index + 2];
            }

            lstMaterialShop.Clear();
            // The shop list reads dictMaterial keys 1 to Count, so the keys must run without gaps
            // from 1.
            for(int i = 1; i <= DatabaseModel.getInstance().dictMaterial.Count; i++) {
                lstMaterialShop.Add(DatabaseModel.getInstance().dictMaterial[i]);
            }
            gridPoolInventoryShop.gridPoolControl.setAdapter(lstMaterialShop, true);
        }
		else if (eventId == 131 || eventId == 133)
		{
			CommonVector comm = K2Socket1.parse<CommonVector>(data);

			// The layout is the atomic balance followed by id/count pairs; for example, [500, 3,
			// 4] sets atomic to 500 and material 3 to a count of 4.
			UserModel.getInstance().atomic.SetAtomic((int)comm.aNumber[0]);
			comm.aNumber.RemoveAt(0);

			for (int i = 0; i < comm.aNumber.Count; i++)
			{
				MaterialModel material = new MaterialModel();
				material = (MaterialModel)DatabaseModel.getInstance().dictMaterial[(int)comm.aNumber[i++]].ShallowCopy();
				material.number = (int)comm.aNumber[i];

				UserModel.getInstance().inventory.addInventer(material);
			}

			ResetInfoShop();

			gridPoolInventoryUpgrade.gridPoolControl.setAdapter(UserModel.getInstance().inventory.getListItemPool(8), false);
		}
		else if (eventId == 132)
		{
			CommonVector comm = K2Socket1.parse<CommonVector>(data);
			StartCoroutine(upgradeAnimation(comm));
		} else if (eventId == 142) {
            CommonVector comm = K2Socket1.parse<CommonVector>(data);
            // The gadget panel is locked here; fillUpgrade clears isLock when UpgradeGadgetProcess
            // refreshes it.
            processing = true;
            m_UpgradeGadget.isLock = true;
			StartCoroutine(UpgradeGadgetProcess(comm));
		}
        // This runs for every event the listener receives, including ids not handled above.
        StartCoroutine(UnlockClose());
    }

    public static void showYourSelf(int tabId = 0, object focus = null, CallFunc callbackSuccess = null) {
        // Builds the popup under the popup canvas and fills it; tabId selects the starting tab,
        // and focus may be a BombModel or an ItemGadgetModel.
        GameObject o = Instantiate(Util.createPrefab("Prefabs/ShopScene/PopupUpgradeBoom")) as GameObject;
        o.transform.SetParent(Util.CanvasPopupPanel);
        o.GetComponent<UpgradeBoomController>().fillData(tabId, focus, callbackSuccess);
    }
}

/// <summary>
/// Lists the gadgets from inventory pool 20, shows the chosen gadget's level and next-level gold
/// cost, and sends upgrade requests; the owning controller locks it and refreshes it on a reply.
/// </summary>
public class UpgradeGadget : MonoBehaviour {
    [SerializeField]
    private GameObject m_PanelLeft;
    [SerializeField]
    private BaseItemUI m_BaseItemUI;
    [SerializeField]
    private Text m_TxtCurrentLevel;
    [SerializeField]
    private Text m_TxtGold;
    [SerializeField]
    private Text m_TxtNothing;
    [SerializeField]
    private GridPoolGroup m_GridPool;

    [SerializeField]
    private GameObject m_GoAnimation;

    private ItemGadgetModel m_Model;

    private bool m_InitPool = false;
    private string m_Warning = string.Empty;

    /// <summary>
    /// While true, onUpgrade and grid clicks are refused; fillUpgrade resets it to false.
    /// </summary>
    public bool isLock = false;

    /// <summary>
    /// The cost shown for the next level, which onUpgrade compares against current gold.
    /// </summary>
    private long goldUpgrade = 0L;

    public void onItemUpgradeClick() {
    }

    public void onUpgrade() {
        if(isLock) {
            string t = I2.Loc.ScriptLocalization.Phukiendangtrongquatrinhnangcap;
            Util.ShowToast(t, 2f);
            return;
        }
        if(m_Model == null) {
            string t = I2.Loc.ScriptLocalization.Haychonphukiennangcap;
            Util.ShowToast(t, 2f);
            return;
        }

        string t1 = I2.Loc.ScriptLocalization.Bankhongduvang;
        // For example, with gold 900 and a cost of 1000, the warning is set and a toast is shown
        // instead of a request.
        m_Warning = UserModel.getInstance().getGold() < goldUpgrade ? t1 : string.Empty;

        // The max-level check comes before the gold warning, so a max-level gadget never shows the
        // gold message.
        if(m_Model.IsMaxLevel) {
            string t = I2.Loc.ScriptLocalization.Phukiendatcaptoida;
            Util.ShowToast(t, 2f);
        } else if(string.IsNullOrEmpty(m_Warning)) {
            Game.GetInstance().session.upgradeGadget(m_Model.idItem);
        } else {
            Util.ShowToast(m_Warning, 2f);
        }
    }

    public void hide() {
        Util.hide(m_PanelLeft);
        m_GridPool.setAdapter(new List<object>(), true);
        m_TxtNothing.text = string.Empty;
    }

    public void show() {
        Util.show(m_PanelLeft);
        initData();
    }

    public void hideAnimation() {
        Util.hide(m_GoAnimation);
    }

    public void showAnimation() {
        Util.show(m_GoAnimation);
    }

    private void initData() {
        // The selection is dropped each time the panel opens, so no cell is highlighted until one
        // is clicked.
        m_Model = null;
        hideAnimation();
        Util.hide(m_BaseItemUI.gameObject);

        m_TxtCurrentLevel.text = "0";
        m_TxtGold.text = "0";

        // The cell binder is registered only once, even though show runs on every tab visit. It
        // reads m_Model when each cell is bound, so calling setAdapter again updates the
        // highlight.
        if(!m_InitPool) {
            m_InitPool = true;
            m_GridPool.howToUseCellData(delegate(GameObject go, object data) {
                bool isFocus = false;
                ItemGadgetModel model = (ItemGadgetModel)data;

                if(m_Model != null) {
                    if (m_Model.idItem == model.idItem && m_Model.imgId == model.imgId) {
                        isFocus = true;
                    }
                }

                GadgetItem item = go.GetComponent<GadgetItem>();
                item.fillData(model, isFocus);
                item.onClickCallback(delegate (ItemGadgetModel model_) {
                    if(isLock) {
                        return;
                    }
                    if(model_.IsMaxLevel) {
                        Util.ShowToast(I2.Loc.ScriptLocalization.Phukiendatcaptoida, 2f);
                    } else {
                        fillUpgrade(model_);
                    }
                });
            });
		}

        setAdapter();
    }

    public void setAdapter(bool toFirst = true, bool enableScrollToIdx = false) {
        // Type 20 items are cast to ItemGadgetModel by the binder.
        List<object> lstGadget = UserModel.getInstance().inventory.getListItemPool(20);
        m_GridPool.setAdapter(lstGadget, toFirst);

        m_TxtNothing.text = string.Empty;
		// An empty list shows a message and skips scrolling.
		if (lstGadget.Count <= 0) {
            string t = I2.Loc.ScriptLocalization.Bankhongcophukien;
			m_TxtNothing.text = t;
			return;
        }

        // Scrolls to the gadget that matches m_Model by idItem and imgId, or to index 0 if none
        // matches.
        if(m_Model != null && enableScrollToIdx) {
			int scrollToIndex = 0;
			for (int i = 0; i < lstGadget.Count; i++) {
                ItemGadgetModel item = (ItemGadgetModel)lstGadget[i];
                if (m_Model.idItem == item.idItem && m_Model.imgId == item.imgId) {
					scrollToIndex = i;
					break;
				}
			}
            m_GridPool.scrollTo(scrollToIndex, 0.02f, false, true);
        }
    }

    public void fillUpgrade(ItemGadgetModel model, bool enableScrollToIdx = false) {
        m_Model = model;

        isLock = false;

        Util.show(m_BaseItemUI.gameObject);
        m_BaseItemUI.setItemAllTexture(20, model.imgId, model.rank);
        m_TxtCurrentLevel.text = model.Level + string.Empty;

        // For a gadget at level 3 that is not at max level, the cost is goldUpgrade(4, rank); at
        // max level, the current level is priced.
        int level = model.IsMaxLevel ? model.Level : model.Level + 1;
        goldUpgrade = ItemGadgetModel.goldUpgrade(level, model.rank);
        m_TxtGold.text = goldUpgrade + string.Empty;
        // The grid is rebound without jumping to the top, so the new selection is highlighted in
        // place.
        setAdapter(false, enableScrollToIdx);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
