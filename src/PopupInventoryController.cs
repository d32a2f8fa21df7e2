/*
 * Inventory popup that slides its content in, labels the tabs and fills a pooled grid with the
 * user's items for the selected tab. Tapping an item opens a tooltip with up to two actions.
 * Special items go through other popups, and plain items send a use request that starts a
 * three-second cooldown. While the cooldown runs, tab switches and further uses are refused with a
 * toast. m_ItemModel links each request to the server's reply, which arrives as event 66. That
 * reply sets the item's remaining count, applies side effects, shows the result, clears the
 * cooldown and rebuilds the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;
using com.proto;

public class PopupInventoryController : GameStateListener {

	[SerializeField]
	GameObject m_GoContent;

    [SerializeField]
    Transform m_TabGroup;

    [SerializeField]
	ScrollHelper m_ScrollHelper;

	[SerializeField]
	GridPoolGroup m_GridPool;
	/// <summary>
	/// Tab ids are matched against the TagsScript.ID of each child of m_TabGroup; TAB_All also
	/// lists STONE items, which have no tab of their own.
	/// </summary>
	public const int TAB_All = 0;
	public const int TAB_ITEM_CONSUME = 1;
	public const int TAB_FOOD = 2;
	public const int TAB_MATERIA = 3;
    public const int TAB_FRAGMENT = 4;
	/// <summary>
	/// Seconds of cooldown set by useItem; Update counts it down and the event-66 reply clears it
	/// early.
	/// </summary>
	private const float TIME_DELAY=3f;

	/// <summary>
	/// Off-screen anchored position: Start places the content here and slides it to zero, and
	/// onClose slides it back here before destroying the popup.
	/// </summary>
	Vector2 v2_target = new Vector2(0f, 640f);

	/// <summary>
	/// Re-clicking the current tab does nothing, and switching is refused while a use request is
	/// pending; index is the tab's child position, captured in initTab.
	/// </summary>
	void tabOnClick(int id, int index) {
		if (id == m_CurrentTab) {
			return;
		}
		if (m_TimeHander > 0) {
			string noti = ScriptLocalization.Haydoi;
			Util.ShowToast (noti, 2f);
			return;
		}
		m_CurrentTab = id;
		m_ScrollHelper.scrollToX(index, Vector2.zero, 0.2f, true);
        // Every tab child is assumed to carry a TagsScript; only the clicked tab is turned on.
        foreach (Transform tf in m_TabGroup) {
            TagsScript tagScript = tf.GetComponent<TagsScript>();
            if (tagScript.ID == id) {
                tagScript.turnOn();
            } else {
                tagScript.turnOff();
            }
        }
		setAdapter (false);
	}

	public void onClose() {
		StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(() => {
			Destroy(this.gameObject);
		}), 0.5f));
	}

	/// <summary>
	/// -1 matches no tab, so the first tabOnClick(TAB_All, 0) from Start is not swallowed by the
	/// same-tab check.
	/// </summary>
	private int m_CurrentTab = -1;

	/// <summary>
	/// Concatenates the inventory pools of the current tab's item types in a fixed order; a tab id
	/// with no case produces an empty grid.
	/// </summary>
	void setAdapter(bool toFirst=false) {
		List<object> data = new List<object>();
		switch (m_CurrentTab) {
		case TAB_All:
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.BOMB, false));
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.CHECK_IN_REWARD, false));
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.MATERIA, false));
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.BATTERY, false));
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.FOOT, false));
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.STONE, false));
			break;
		case TAB_ITEM_CONSUME:
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.BOMB, false));
			break;
		case TAB_FOOD:
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.CHECK_IN_REWARD, false));
			break;
		case TAB_MATERIA:
			data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.MATERIA, false));
			break;
        case TAB_FRAGMENT:
            data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.BATTERY, false));
            data.AddRange(UserModel.getInstance().inventory.getListItemPool((int)ItemType.FOOT, false));
            break;
		}
		m_GridPool.setAdapter(data, toFirst);
	}

	#region implemen

	/// <summary>
	/// Item whose use request awaits the server reply. It is set by useItem, OpenItemChose and
	/// OpenEgg, and by the change-name and trans-level popup callbacks. It is cleared once the
	/// reply has been applied.
	/// </summary>
	ItemModel m_ItemModel;

	#endregion

	/// <summary>
	/// Event 66 is the reply to an item use. aNumber[0] (coinStatus) is the item's remaining count
	/// and aNumber[1] is the value stored as NumberX2Exp. Both are removed, so only result numbers
	/// are left for the reward or trans-level handling below.
	/// </summary>
	public override void ProcessKEvent(int eventId, byte[] data) {
		base.ProcessKEvent(eventId, data);
		if (eventId == 66) {
			CommonVector msg = K2Socket1.parse<CommonVector>(data);
			int coinStatus = (int)msg.aNumber[0];
			msg.aNumber.RemoveAt(0);
			int currExp = (int)msg.aNumber[0];
			msg.aNumber.RemoveAt(0);
			UserModel.getInstance().mLevel.NumberX2Exp = currExp;
			if (m_ItemModel != null) {
				// Consumed amount: holding 5 and being told 3 remain gives number = 2.
				long number = m_ItemModel.number - coinStatus;
				m_ItemModel.number = coinStatus;
				UserModel.getInstance().inventory.addInventer(m_ItemModel);
				if (m_ItemModel.type == (int)ItemType.BOMB) {
                    string useSuccess = "";
                    string strUseSuccess = ScriptLocalization.Vatphamsudungthanhcong;
                    useSuccess = strUseSuccess;

                    // Opening gold chests also spends the same number of gold keys: 2 chests used
                    // with 4 keys leaves 2 keys.
                    if (m_ItemModel.idItem == ItemConsumeModel.CHEST_GOLD) {
						List<ItemModel> lstItem = UserModel.getInstance().inventory.getListItem((int)ItemType.BOMB);
						for (int i = 0; i < lstItem.Count; i++) {
							ItemModel item = lstItem [i];
							if (item.idItem == ItemConsumeModel.KEY_GOLD) {
								item.number -= number;
								UserModel.getInstance().inventory.addInventer (item);
							}
						}
					} else if (m_ItemModel.idItem == ItemConsumeModel.CHANGE_NAME) {
						// The new name comes back in aString[0] and is appended in orange to the
						// success toast.
						UserModel.getInstance().userName = msg.aString[0];
                        useSuccess += Util.StringColor(UserModel.getInstance().userName, "#FF8800");
					}
                    // Trans-level items pass the leftover numbers to an open PopupTransLevel,
                    // found by its clone name, and suppress the toast; other items show any
                    // leftover numbers as rewards.
                    if (m_ItemModel.idItem == ItemConsumeModel.TRANS_LEVEL_BOMB || m_ItemModel.idItem == ItemConsumeModel.TRANS_LEVEL_GADGET) {
                        GameObject roomBullet = GameObject.Find("PopupTransLevel(Clone)");
                        if (roomBullet != null) {
                            roomBullet.GetComponent<PopupTransLevel>().process(msg.aNumber, coinStatus);
                        }
                        useSuccess = "";
                    } else if (msg.aNumber.Count > 0){
                        PopupGift.ShowPopupReward(msg.aNumber);
                    }
                    if (!string.IsNullOrEmpty(useSuccess)) {
                        Util.ShowToast(useSuccess, 2f);
                    }
				}
				// Cleared so that a later event 66 with no pending request leaves every item
				// untouched.
				m_ItemModel = null;
			}
            // The grid is rebuilt on every reply, even when no item was pending.
            m_TimeHander = 0;
            this.setAdapter(false);
		}
	}

    /// <summary>
    /// Labels each tab by its ID and wires its click; index is copied per iteration so each closure
    /// keeps its own child position rather than the shared loop variable.
    /// </summary>
    void initTab() {
		for (int i = 0; i < m_TabGroup.childCount; i++) {
            Transform tabTF = m_TabGroup.GetChild(i);
			int index = i;
            TagsScript tag = tabTF.GetComponent<TagsScript>();
            if (tag.ID == TAB_All) {
                tag.Label = ScriptLocalization.Tatca;
            }
            else if (tag.ID == TAB_ITEM_CONSUME) {
                tag.Label = ScriptLocalization.Vatpham;
            }
            else if (tag.ID == TAB_FOOD) {
                tag.Label = ScriptLocalization.Thucpham;
            }
            else if (tag.ID == TAB_MATERIA) {
                tag.Label = ScriptLocalization.Khoangsan;
            }
            else if (tag.ID == TAB_FRAGMENT) {
                tag.Label = ScriptLocalization.Manhghep;
            }
            tabTF.GetComponent<TagsScript>().callback((int id)=>{
				tabOnClick(id, index);
			});
		}
	}

    /// <summary>
    /// Callback from PopupChooseGift for box items: records the item and sends the chosen option
    /// id, without starting the cooldown.
    /// </summary>
    public void OpenItemChose(ItemModel itemModel, int idSelected, int type) {
        m_ItemModel = itemModel;
        Game.GetInstance().session.useItemSelect(type, itemModel.idItem, idSelected);
    }

    public void OpenEgg(ItemModel itemModel, int idSelected, int type)
    {
        m_ItemModel = itemModel;
        Game.GetInstance().session.openEgg(itemModel.idItem, idSelected);
    }

    float m_TimeHander = 0;
    /// <summary>
    /// Slides the content in, binds each grid cell to an ItemInventory and then selects the All
    /// tab.
    /// </summary>
    void Start() {
		m_GoContent.GetComponent<RectTransform> ().anchoredPosition = v2_target;
		StartCoroutine(Util.PopupMove(m_GoContent ,Vector2.zero, true, null, 0.5f));
		initTab ();
		m_GridPool.howToUseCellData(delegate(GameObject go, object data) {
			ItemInventory script = go.GetComponent<ItemInventory>();
			script.fillData((ItemModel)data, false, true);
            script.onClickCallBack(delegate(ItemModel model) {
                string sudung = "";
                string dunghet = "";
                // Only BOMB items get action labels, and only when their use value is nonzero. A
                // use value of -1 also enables a bulk action: a stack of 23 gives 10, a stack of 7
                // uses all 7, and a stack of 1 leaves the second label empty.
                long number = 1;
                if (model.type == (int)ItemType.BOMB) {
                    ItemConsumeModel consumeModel = (ItemConsumeModel)model;
                    int use = consumeModel.use;
                    if (use != 0) {
                        string sud = ScriptLocalization.Sudung;
                        sudung = sud;
                        if (use == -1) {
                            if (model.number >= 10) {
                                number = 10;
                                string duXanaM = ScriptLocalization.Sudungx;
                                dunghet = duXanaM + number;
                            } else if (model.number > 1) {
                                number = model.number;
                                string dunHeT = ScriptLocalization.Dunghet;
                                dunghet = dunHeT + number;                                
                            }
                        }
                    }
                }
                // The first action handles special items or uses one; the second uses the bulk
                // amount computed above.
                ToolTipReview.showYourself(script.CenterWorldPos, model.type, model.imgId, model.rank, model.itemName, model.Desc, ToolTipReview.getSysIndex(model), new string[] { sudung, dunghet }, new BaseToolTip.BaseToolTipDelegate[] { delegate () {
                    if (model.idItem == ItemConsumeModel.CHANGE_NAME) {
                        // The item is recorded only when the change-name popup's callback runs, so
                        // the later event-66 reply is applied to it.
                        PopupChangeName.showYourSelf(delegate () {
                            m_ItemModel = model;
                        });
                    } else if (model.idItem == ItemConsumeModel.TRANS_LEVEL_BOMB || model.idItem == ItemConsumeModel.TRANS_LEVEL_GADGET) {
                        PopupTransLevel.showYourSelf(model.idItem, model.number, delegate(){
                            m_ItemModel = model;
                        });
                    } else if (model.idItem == ItemConsumeModel.BOX_CLOTHING || model.idItem == ItemConsumeModel.BOX_BOMB || model.idItem == ItemConsumeModel.BOX_MYSTIQUE || model.idItem == ItemConsumeModel.BOX_GIFT_MARRY) {
                        // Box items and eggs open a choice popup that calls back with the chosen
                        // id.
                        PopupChooseGift.ShowYourSelf(model, OpenItemChose);
                    } else if (model.idItem == ItemConsumeModel.EGG) {
                        PopupChooseGift.ShowYourSelf(model, OpenEgg);
                    } else {
                        useItem(model, 1);
                    }
                }, delegate () {
                    useItem(model, number);
                } });
			});
		});
		m_TimeHander = 0;
		this.tabOnClick (TAB_All, 0);
	}

	/// <summary>
	/// Only one plain use request may be in flight; the cooldown guards it until the reply or the
	/// timer ends.
	/// </summary>
	void useItem(ItemModel model, long number) {
		if (m_TimeHander <= 0) {
			m_ItemModel = model;
			m_TimeHander = TIME_DELAY;
			Game.GetInstance().session.useItem(model.idItem, number);
		} else {
			string noti = ScriptLocalization.Haydoi;
			Util.ShowToast(noti, 2f);
		}
	}

	void Update()
	{
		// Counts the cooldown down each frame and clamps it at zero.
		if(m_TimeHander > 0)
		{
			m_TimeHander -= Time.deltaTime;
			if (m_TimeHander <= 0) {
				m_TimeHander = 0f;
			}
		}
	}
}
