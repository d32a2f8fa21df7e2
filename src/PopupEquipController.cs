/*
 * Runs the equipment popup, where the player browses characters, bombs, pets, costumes, symbols
 * and UFOs, and equips or upgrades them. Clicking a tab reloads two avatar snapshots from
 * UserModel.mAvatar, builds row data with getDataShow and hands it to one of three pooled lists.
 * The cell binders set up in InitGridPool route item clicks back to ItemClick, ItemSymbolClick or
 * ItemUFOClick. Equip actions write the chosen slot into both the listAvatarShow preview and
 * UserModel.mAvatar, redraw stats through ProcessInfoAvatar and send SetClothes. Upgrade and list
 * requests go out through the session, and ProcessKEvent handles their replies by updating the
 * inventory and rebuilding the visible list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using com.proto;

/// <summary>
/// The TAB_ ids below must match the id values on the TabButton children of tabGroup, because Start
/// and TabOnClick compare them directly.
/// </summary>
public class PopupEquipController : GameStateListener {
	/// <summary>
	/// Spawns the popup under the shared popup canvas and stores the requested tab. Unity runs
	/// Start after Instantiate returns, so Start's TabOnClick(currTab) opens this tab instead of
	/// tab 0.
	/// </summary>
	public static void showYourSelf(int tabId = TAB_CHARACTER) {
		GameObject popup = Instantiate (Util.createPrefab ("Prefabs/ShopScene/PopupEquip")) as GameObject;
		popup.transform.SetParent (Util.CanvasPopupPanel);
		popup.GetComponent<PopupEquipController> ().currTab = tabId;
	}

	public const int TAB_CHARACTER = 0;
	public const int TAB_BOOM = 1;
	public const int TAB_PET = 2;
	public const int TAB_AVATAR = 3;
	public const int TAB_JADE_TABLE = 4;
	public const int TAB_GADGET = 5;
	public const int TAB_SYMBOL = 6;
	public const int TAB_UFO = 7;

	public CanvasAvatarUI mPlayerControl;
	/// <summary>
	/// m_PoolItem serves the character, bomb, pet and costume tabs, while m_PoolSymbol and
	/// m_PoolUfo sit inside their own panels and are filled only for their tabs.
	/// </summary>
	public VerticalPoolGroup m_PoolItem;
	public VerticalPoolGroup m_PoolSymbol;
	public VerticalPoolGroup m_PoolUfo;

	/// <summary>
	/// listAvatarCurr holds the outfit as it was when the current tab opened, and listAvatarShow
	/// holds the outfit being previewed. TabOnClick reloads both from UserModel.mAvatar, and the
	/// tooltip equip actions change listAvatarShow.
	/// </summary>
	PlayerAvatar listAvatarCurr = new PlayerAvatar();
	PlayerAvatar listAvatarShow = new PlayerAvatar();
	List<object> listGroup = new List<object>();

	int currentTab;

	public Text txt_hp;

	public Text txt_atk;

	/// <summary>
	/// Indexes 0, 1 and 2 show the length, speed and bomb ranges, so the array needs at least three
	/// entries.
	/// </summary>
	public CharacterIndex[] infoHero;

	public Transform tabGroup;

	public GameObject content;

	/// <summary>
	/// Set by showYourSelf before Start runs and by TabOnClick afterwards. getDataShow and the
	/// event handlers rebuild the list for whichever tab it names.
	/// </summary>
	public int currTab;

	public GameObject iconX2Exp;

	[SerializeField]
	PanelGadget m_PanelGadget;

	public GameObject panelSymbol;
	public GameObject panelUfo;

	/// <summary>
	/// Builds a tooltip anchored on iconX2Exp. Its text is NumberX2Exp from the user's level data
	/// followed by a localized suffix.
	/// </summary>
	public void showX2Count(){
		GameObject npopup = Util.createPrefab ("Prefabs/ToolTip/ToolTipCommon") as GameObject;
		GameObject popup = GameObject.Instantiate (npopup) as GameObject;
		popup.transform.SetParent (Util.CanvasPopupPanel);
		string contentX2 = I2.Loc.ScriptLocalization.Tran;
		popup.GetComponent<ToolTipCommon> ().initToolTip (iconX2Exp, "" + UserModel.getInstance().mLevel.NumberX2Exp + contentX2);
	}

	/// <summary>
	/// The order of steps matters here. First the outgoing hero is read from listAvatarCurr, and
	/// its current costume is stored as that hero's last avatar in the catalogue. Only then does
	/// UserModel switch to the hero from listAvatarShow and take that hero's stored last avatar.
	/// listAvatarCurr itself is not updated here.
	/// </summary>
	public void changeHero()
	{
		int charID = listAvatarShow.getAvatarId(PlayerAvatar.CHARACTER);
		int heroLastCharacter = listAvatarCurr.getAvatarId(PlayerAvatar.CHARACTER);

		int lavt = listAvatarCurr.getAvatarId(PlayerAvatar.AVATAR);
		DatabaseModel.getInstance().dataHero[heroLastCharacter].setLastAvatar(lavt);

		UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.CHARACTER, charID);
		UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.AVATAR, DatabaseModel.getInstance().dataHero[charID].getLastAvatar());

		m_PoolItem.setAdapter(getDataShow(currTab), true);
	}

	/// <summary>
	/// Packs items into rows of up to step entries for the pooled list. With five items and step 2,
	/// the rows hold items 0–1, 2–3 and 4; the short last row is kept thanks to the j &lt;
	/// lst.Count check. Each row takes its type from its first item, and an empty list yields no
	/// rows.
	/// </summary>
	private List<object> setDataPool(List<ItemModel> lst, int step = 2){
		List<object> lstReturn = new List<object>();

		for (int i = 0; i < lst.Count; i+=step)
		{
			EquipModel itemtmp = new EquipModel(lst[i].type, "");
			for (int j = i; j < i + step; j++)
			{
				if (j < lst.Count)
				{
					itemtmp.lstItemModel.Add(lst[j]);
				}
			}
			lstReturn.Add(itemtmp);
		}
		return lstReturn;
	}

	/// <summary>
	/// Uses the same grouping as the ItemModel overload but fills lstSymbolModel.
	/// </summary>
	private List<object> setDataPool(List<SymbolModel> lst, int step = 2){
		List<object> lstReturn = new List<object>();

		for (int i = 0; i < lst.Count; i+=step)
		{
			EquipModel itemtmp = new EquipModel(lst[i].type, "");
			for (int j = i; j < i + step; j++)
			{
				if (j < lst.Count)
				{
					itemtmp.lstSymbolModel.Add(lst[j]);
				}
			}
			lstReturn.Add(itemtmp);
		}
		return lstReturn;
	}

	/// <summary>
	/// Uses the same grouping again but fills lstUFOModel.
	/// </summary>
	private List<object> setDataPool(List<UFOModel> lst, int step = 2){
		List<object> lstReturn = new List<object>();

		for (int i = 0; i < lst.Count; i+=step)
		{
			EquipModel itemtmp = new EquipModel(lst[i].type, "");
			for (int j = i; j < i + step; j++)
			{
				if (j < lst.Count)
				{
					itemtmp.lstUFOModel.Add(lst[j]);
				}
			}
			lstReturn.Add(itemtmp);
		}
		return lstReturn;
	}

	/// <summary>
	/// Returns the row list for one tab in display order. The bomb and character tabs list owned
	/// items first. If any catalogue entry has no inventory item with the same imgId, a localized
	/// header row follows, then level-0 copies of those entries. Tabs with no case here, such as
	/// TAB_GADGET and TAB_JADE_TABLE, get an empty list.
	/// </summary>
	public List<object> getDataShow (int currTab)
	{
		List<object> returnData = new List<object> ();
		switch (currTab) {
		case TAB_BOOM:
			{
				List<ItemModel> lstItemBom = UserModel.getInstance().inventory.getListItem(EquipModel.TYPE_BOOM);
				returnData.AddRange(setDataPool(lstItemBom));

				// Matching is by imgId: a catalogue bomb counts as present when any inventory bomb
				// shares its image id.
				List<ItemModel> lstBombNoExist = new List<ItemModel>();
				foreach(BombModel item in DatabaseModel.getInstance().dictBomb.Values)
				{
					bool exitst = false;
					for (int i = 0; i < lstItemBom.Count; i++)
					{
						if (lstItemBom[i].imgId == item.imgId)
						{
							exitst = true;
							break;
						}

					}
					if (exitst == false)
					{
						// level is set to 0 on the ShallowCopy result, not on the catalogue entry.
						// ItemClick opens a tooltip only for levels above 0, so clicking these
						// rows shows nothing.
						BombModel tmpItem = (BombModel)item.ShallowCopy();
						tmpItem.level = 0;
						lstBombNoExist.Add(tmpItem);
					}
				}

				if (lstBombNoExist.Count > 0)
				{
					string namefalse = I2.Loc.ScriptLocalization.Bomchuasohuu;
					returnData.Add(new EquipModel(0, namefalse));
					returnData.AddRange(setDataPool(lstBombNoExist));
				}
			}break;
		case TAB_PET:
			{
				// Pets are shown one per row (step 1) in three groups. Inventory pets with level
				// above 0 come first. Inventory pets with level 0 or below follow under one
				// header, and catalogue pets missing from the inventory under another.
				List<ItemModel> listPet = new List<ItemModel>();

				listPet.AddRange(UserModel.getInstance().inventory.getListItem(EquipModel.TYPE_PET));

				// Moves level-0 inventory pets with more fragments forward before they are split
				// off below.
				listPet = SortFragmentAscend(listPet, EquipModel.TYPE_PET);

				List<ItemModel> lstPetNoExist = new List<ItemModel>();

				foreach (PetModel pet in DatabaseModel.getInstance().dataPet.Values)
				{
					bool exitst = false;
					for (int i = 0; i < listPet.Count; i++)
					{
						PetModel syma = (PetModel)listPet[i];
						if (syma.imgId == pet.imgId)
						{
							exitst = true;
							break;
						}
						
					}
					if (exitst == false)
					{
						PetModel petModel = (PetModel)pet.ShallowCopy();
						petModel.level = 0;
						lstPetNoExist.Add(petModel);
					}
				}

				List<ItemModel> listAvatarTmp = new List<ItemModel>();
				// Removing elements while walking forward needs the i-- so that the element
				// shifted into slot i is not skipped. For example, with levels [0, 0, 3] both
				// zeros move to listAvatarTmp and the 3 stays.
				for (int i = 0; i < listPet.Count; i++)
				{
					PetModel avtav = (PetModel)listPet[i];
					if (avtav.level <= 0)
					{
						listAvatarTmp.Add(listPet[i]);
						listPet.RemoveAt(i);
						i--;
					}
				}

				if(listPet.Count > 0)
				{
					returnData.AddRange(setDataPool(listPet, 1));
				}

				if (listAvatarTmp.Count > 0)
				{
					string name = I2.Loc.ScriptLocalization.Manhthucung;
					returnData.Add(new EquipModel(0, name));
					returnData.AddRange(setDataPool(listAvatarTmp, 1));
				}

				if (lstPetNoExist.Count > 0)
				{
					string namefalse = I2.Loc.ScriptLocalization.Thucungchuasohuu;
					returnData.Add(new EquipModel(0, namefalse));
					returnData.AddRange(setDataPool(lstPetNoExist, 1));
				}
			}
			break;
		case TAB_AVATAR:
			{
				// Costumes are limited to the character in listAvatarCurr, both for the inventory
				// list and for the catalogue scan. They are grouped like pets, but two per row.
				List<ItemModel> listAvatar = new List<ItemModel>();
				
				listAvatar.AddRange(UserModel.getInstance().inventory.GetListAvatarByCharacter2(listAvatarCurr.getAvatarId(PlayerAvatar.CHARACTER)));
				
				listAvatar = SortFragmentAscend(listAvatar, EquipModel.TYPE_AVATAR);

				List<ItemModel> lstAvatarNoExist = new List<ItemModel>();

				foreach (AvatarModel avatar in DatabaseModel.getInstance().dataSetAvatar.Values)
				{
					// Catalogue costumes for other characters are skipped. A match also needs both
					// the same imgId and the same character.
					if (avatar.character != listAvatarCurr.getAvatarId(PlayerAvatar.CHARACTER))
					     continue;
					bool exitst = false;
					for (int i = 0; i < listAvatar.Count; i++)
					{
						AvatarModel syma = (AvatarModel)listAvatar[i];
						if (syma.imgId == avatar.imgId && syma.character == avatar.character )
						{
							exitst = true;
							break;
						}

					}
					if (exitst == false)
					{
						AvatarModel avatarModel = (AvatarModel)avatar.ShallowCopy();
						avatarModel.level = 0;
						lstAvatarNoExist.Add(avatarModel);
					}
				}

				List<ItemModel> listAvatarTmp = new List<ItemModel>();
				for (int i = 0; i < listAvatar.Count; i++)
				{
					AvatarModel avtav = (AvatarModel)listAvatar[i];
					if (avtav.level <= 0)
					{
						listAvatarTmp.Add(listAvatar[i]);
						listAvatar.RemoveAt(i);
						i--;
					}
				}

				if(listAvatar.Count > 0)
				{
					returnData.AddRange(setDataPool(listAvatar));
				}

				if (listAvatarTmp.Count > 0)
				{
					string name = I2.Loc.ScriptLocalization.Manhtrangphuc;
					returnData.Add(new EquipModel(0, name));
					returnData.AddRange(setDataPool(listAvatarTmp));
				}

				if (lstAvatarNoExist.Count > 0)
				{
					string namefalse = I2.Loc.ScriptLocalization.Trangphucchuasohuu;
					returnData.Add(new EquipModel(0, namefalse));
					returnData.AddRange(setDataPool(lstAvatarNoExist));
				}
			}
			break;
		case TAB_CHARACTER:
			{
				// Lists owned heroes first, then a header and level-0 copies of each catalogue
				// hero whose imgId is not in the inventory.
				List<ItemModel> listChar = UserModel.getInstance().inventory.getListItem(EquipModel.TYPE_HERO);
				returnData.AddRange(setDataPool(listChar));
				
				List<ItemModel> lstCharNoExist = new List<ItemModel>();
				foreach (HeroModel item in DatabaseModel.getInstance().dataHero.Values)
				{
					bool exitst = false;
					for (int i = 0; i < listChar.Count; i++)
					{
						if (listChar[i].imgId == item.imgId)
						{
							exitst = true;
							break;
						}
						
					}
					if (exitst == false)
					{
						HeroModel tmpChar = (HeroModel)item.ShallowCopy();
						tmpChar.level = 0;
						lstCharNoExist.Add(tmpChar);
					}
				}
				
				if (lstCharNoExist.Count > 0)
				{
					string namefalse = I2.Loc.ScriptLocalization.Nhanvatchuasohuu;
					returnData.Add(new EquipModel(0, namefalse));
					returnData.AddRange(setDataPool(lstCharNoExist));
				}
			}
			break;
		case TAB_SYMBOL:
			{
				// Owned symbols come from mSymbol and the rest from dicSymbolNoExist, which the
				// reply to event 144 fills. The UFO case below does the same with mUFO and event
				// 148. Both color their header text with Util.StringColor.
				returnData.AddRange(setDataPool(UserModel.getInstance().mSymbol.getListItem()));

				List<SymbolModel> listSymbolTmp = new List<SymbolModel>();
				foreach(KeyValuePair<int, SymbolModel> kp in UserModel.getInstance().mSymbol.dicSymbolNoExist)
				{
					listSymbolTmp.Add(kp.Value);
				}

				if (listSymbolTmp.Count > 0)
				{
					string namefalse = I2.Loc.ScriptLocalization.Danhhieuchuusohuu;
					returnData.Add(new EquipModel(0, Util.StringColor(namefalse, "#34B9D5")));
					returnData.AddRange(setDataPool(listSymbolTmp));
				}
			}break;
		case TAB_UFO:
			{
				returnData.AddRange(setDataPool(UserModel.getInstance().mUFO.getListItem()));
				
				List<UFOModel> listUFOTmp = new List<UFOModel>();
				foreach(KeyValuePair<int, UFOModel> kp in UserModel.getInstance().mUFO.dicUFONoExist)
				{
					listUFOTmp.Add(kp.Value);
				}
				
				if (listUFOTmp.Count > 0)
				{
					string namefalse = I2.Loc.ScriptLocalization.Diabaychuasohuu;
					returnData.Add(new EquipModel(0, Util.StringColor(namefalse, "#34B9D5")));
					returnData.AddRange(setDataPool(listUFOTmp));
				}
			}break;
		}
		return returnData;
	}
	/// <summary>
	/// obj must be a boxed int, since it is unboxed with (int)obj; Start binds each tab with its id
	/// and calls this with currTab. Both avatar snapshots are reloaded from UserModel.mAvatar here,
	/// so any preview in listAvatarShow that was not written to UserModel is dropped on a tab
	/// switch.
	/// </summary>
	public void TabOnClick(object obj)
	{
		currTab = (int)obj;

		listGroup.Clear();
		listAvatarCurr.setData (UserModel.getInstance ().mAvatar.getData ());
		listAvatarShow.setData (UserModel.getInstance ().mAvatar.getData ());

		// Each child of tabGroup is expected to carry a TabButton. Only the one whose id equals
		// currTab gets its shown image.
		foreach(Transform t in tabGroup)
		{
			TabButton tab =  t.GetComponent<TabButton>();
			if (tab.id == currTab)
			{
				tab.TabShowImage();
			} else tab.TabHideImage();
		}

		// All optional panels are hidden first, so that only the one matching the new tab is shown
		// again in the switch below.
		m_PanelGadget.hideYourself ();
		Util.hide (panelSymbol);
		Util.hide (panelUfo);

        // The symbol and UFO tabs use their own pools, so the shared item pool is hidden for them.
        if (currTab != TAB_SYMBOL && currTab != TAB_UFO)
        {
			Util.show (m_PoolItem.gameObject);
			m_PoolItem.setAdapter(getDataShow(currTab), true);
        }
        else
        {
			Util.hide (m_PoolItem.gameObject);
        }

		// Only the pet, gadget, symbol and UFO tabs need extra work. The pet tab also starts the
		// "Tab_Pet" guide scene.
		switch (currTab) {
		case TAB_BOOM:
			break;
		case TAB_PET:
			GuideManager.getInstance().initGuideScene("Tab_Pet");
			break;
		case TAB_AVATAR:
			break;
		case TAB_CHARACTER:
			break;
		case TAB_GADGET:
			m_PanelGadget.showYourself();
			break;
		case TAB_SYMBOL:
			Util.show (panelSymbol);
			m_PoolSymbol.setAdapter (getDataShow (currTab), true);
			break;
		case TAB_UFO:
			Util.show (panelUfo);
			m_PoolUfo.setAdapter (getDataShow (currTab), true);
			break;
		}
	}

	/// <summary>
	/// Each pool gets three callbacks: one binds an EquipModel row to its cell and wires the click
	/// handlers, one picks the cell prefab, and one gives the cell size. The prefab and size
	/// callbacks use the same tests, so a row's prefab and height stay paired. Start calls this
	/// before TabOnClick, so the callbacks exist before the first setAdapter.
	/// </summary>
	void InitGridPool() {
		m_PoolItem.howToUseCellData(delegate( GameObject go, object data ) {
			var item = go.GetComponent<BaseItemEquipGroup>();
			EquipModel idata = (EquipModel)data;
			item.onClickCB = ItemClick;
			// Every row gets ItemClick. Character rows also get the unlock callback, rows of type
			// 12 get both upgrade callbacks, and rows of type 4 get only UpgradeCB.
			if (idata.type == EquipModel.TYPE_HERO)
			{
				item.onBuyHeroCB = UnlockHeroCB;
			}
			else if (idata.type == 12) {
				item.onUpgradeCB = UpgradeCB;
				item.onUpgradeStarPetCB = UpgradeStarPetCB;

			}
			else if (idata.type == 4) {
				item.onUpgradeCB = UpgradeCB;
			}

			item.fillData ((EquipModel)data);
		});

		m_PoolItem.howToUseCellPrefab(delegate( int index ) {
			EquipModel idata = (EquipModel)m_PoolItem.getCellData(index);
			// Rows with a non-empty barrier, and rows of any other type, fall through to prefab 4.
			if (string.IsNullOrEmpty(idata.barrier))
			{
				if(idata.type == EquipModel.TYPE_AVATAR) return m_PoolItem.getCellPrefab (0);
				else if (idata.type == EquipModel.TYPE_BOOM) return m_PoolItem.getCellPrefab (1);
				else if (idata.type == EquipModel.TYPE_HERO) return m_PoolItem.getCellPrefab (2);
				else if (idata.type == EquipModel.TYPE_PET) return m_PoolItem.getCellPrefab (3);
			}

			return m_PoolItem.getCellPrefab (4);
		});
		
		m_PoolItem.howToUseCellSize(delegate( int index )
		{
			EquipModel equipModel = (EquipModel)m_PoolItem.getCellData(index);
			if (string.IsNullOrEmpty(equipModel.barrier))
			{
				// Heights per row type are 210 for costumes, 130 for bombs, 250 for characters and
				// 255 for pets. Everything else is 80 tall, and all cells are 685 wide.
				if(equipModel.type == EquipModel.TYPE_AVATAR) return new Vector2(685,210);
				else if (equipModel.type == EquipModel.TYPE_BOOM) return new Vector2(685,130);
				else if (equipModel.type == EquipModel.TYPE_HERO) return new Vector2(685,250);
				else if (equipModel.type == EquipModel.TYPE_PET) return new Vector2(685,255);
			}
			
			return new Vector2 (685, 80);
		});

		// Symbol rows route clicks to ItemSymbolClick. A row with an empty barrier uses prefab 0
		// at 638 by 184, and any other row uses prefab 1 at 638 by 80.
		m_PoolSymbol.howToUseCellData(delegate( GameObject go, object data ) {
			var item = go.GetComponent<BaseItemEquipGroup>();
			EquipModel idata = (EquipModel)data;
			item.onSymbolClickCB = ItemSymbolClick;

			item.fillData ((EquipModel)data);
		});

		m_PoolSymbol.howToUseCellPrefab(delegate( int index ) {
			EquipModel idata = (EquipModel)m_PoolSymbol.getCellData(index);
			if (string.IsNullOrEmpty(idata.barrier))
			{
				return m_PoolSymbol.getCellPrefab (0);
			}
			
			return m_PoolSymbol.getCellPrefab (1);
		});

		m_PoolSymbol.howToUseCellSize(delegate( int index )
		{
			EquipModel equipModel = (EquipModel)m_PoolSymbol.getCellData(index);
			if (string.IsNullOrEmpty(equipModel.barrier))
			{
				return new Vector2(638,184);
			}
			
			return new Vector2 (638, 80);
		});


		// UFO rows use the same prefab and size rules as the symbol pool, with clicks routed to
		// ItemUFOClick.
		m_PoolUfo.howToUseCellData(delegate( GameObject go, object data ) {
			var item = go.GetComponent<BaseItemEquipGroup>();
			EquipModel idata = (EquipModel)data;
			item.onUFOClickCB = ItemUFOClick;
			
			item.fillData ((EquipModel)data);
		});
		
		m_PoolUfo.howToUseCellPrefab(delegate( int index ) {
			EquipModel idata = (EquipModel)m_PoolUfo.getCellData(index);
			if (string.IsNullOrEmpty(idata.barrier))
			{
				return m_PoolUfo.getCellPrefab (0);
			}
			
			return m_PoolUfo.getCellPrefab (1);
		});
		
		m_PoolUfo.howToUseCellSize(delegate( int index )
		                           {
			EquipModel equipModel = (EquipModel)m_PoolUfo.getCellData(index);
			if (string.IsNullOrEmpty(equipModel.barrier))
			{
				return new Vector2(638,184);
			}
			
			return new Vector2 (638, 80);
		});
	}

	// Use this for initialization
	void Start () 
	{
		// Asks the server for the symbol and UFO lists only when their cache entries, 144 and 148,
		// have expired. Those are the same numbers ProcessKEvent stores when the replies arrive
		// and fill mSymbol and mUFO.
		if (UserModel.getInstance ().ExpiredTimeCache(144))
		{
			Game.GetInstance().session.GetListSymbol();
		}

		if (UserModel.getInstance ().ExpiredTimeCache(148))
		{
			Game.GetInstance().session.GetListUFO();
		}

		// Labels each tab by its id and binds its click to TabOnClick with that id. The symbol tab
		// (id 6) stays active only when the I2 current language is "Vietnamese".
		foreach(Transform t in tabGroup)
		{
			TabButton tab =  t.GetComponent<TabButton>();
			
			if (tab.id == 0) tab.nameLable = I2.Loc.ScriptLocalization.Nhanvat;
			else if (tab.id == 1) tab.nameLable = I2.Loc.ScriptLocalization.Bom;
			else if (tab.id == 2) tab.nameLable = I2.Loc.ScriptLocalization.Thucung;
			else if (tab.id == 3) tab.nameLable = I2.Loc.ScriptLocalization.Title_Trangphuc;
			else if (tab.id == 4) tab.nameLable = I2.Loc.ScriptLocalization.Nhanvat;
			else if (tab.id == 5) tab.nameLable = I2.Loc.ScriptLocalization.Phukien;
			else if (tab.id == 6){
				tab.nameLable = I2.Loc.ScriptLocalization.Danhhieu;
				if(I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
				tab.gameObject.SetActive(true);
				else
				tab.gameObject.SetActive(false);
			}
			else if (tab.id == 7){
				tab.nameLable = I2.Loc.ScriptLocalization.ufo;
			}

			tab.onClick = new CallFunc(TabOnClick, tab.id);
		}
		
		// InitGridPool runs first, so the pools have their callbacks when TabOnClick fills one.
		InitGridPool ();
		TabOnClick(currTab);

		// Slides content to the origin over 0.5 seconds. The "PopupEquip" guide scene starts only
		// when the move finishes.
		StartCoroutine(Util.PopupMove(content, Vector3.zero, true, new CallFunc(delegate{
			GuideManager.getInstance().initGuideScene("PopupEquip");
		}),0.5f));

		if (UserModel.getInstance().mLevel.NumberX2Exp > 0) {
			iconX2Exp.SetActive(true);
		}
		else {iconX2Exp.SetActive(false);}

		// A gadget slot change redraws the stats and sends the full avatar array to the server. A
		// gadget upgrade only redraws.
		m_PanelGadget.onSlotChangeCallback (delegate {
			ProcessInfoAvatar ();
			Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);
		});

		m_PanelGadget.gadgetUpgradeCB = new CallFunc (delegate {
			ProcessInfoAvatar ();
		});

		ProcessInfoAvatar ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Dispatches on the runtime type of the clicked model and opens a tooltip only for items with
	/// level above 0. The equip buttons write the slot into both listAvatarShow and
	/// UserModel.mAvatar, rebuild the list and redraw the stats. They then send SetClothes with
	/// UserModel's full avatar array.
	/// </summary>
	public void ItemClick(ItemModel obj)
	{
		if (obj is BombModel)
		{
			BombModel model = (BombModel)obj;
			if (model.level > 0)
			{
				string label1 = string.Empty;
				string name = string.Empty;
				string useLabel = I2.Loc.ScriptLocalization.Sudung;
				string capDo = I2.Loc.ScriptLocalization.Capdo1;
				// The first button's label is empty when the bomb is already in use.
				label1 = model.checkUsing()? string.Empty : useLabel;

				name = capDo + " " + model.level + "\n" + model.Desc;

				string label2 = I2.Loc.ScriptLocalization.Nangcap;

				ToolTipReview.showYourself(Vector3.zero, model.type, model.imgId, model.rank, model.itemName, name, ToolTipReview.getSysIndex(model), new string[]{label1, label2}, new BaseToolTip.BaseToolTipDelegate[]{
					delegate{
						listAvatarShow.setAvatarIndex(PlayerAvatar.BOMB_ID, model.idItem);
						listAvatarShow.setAvatarIndex(PlayerAvatar.BOMB_IMAGE, model.imgId);

						UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.BOMB_ID, model.idItem);
						UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.BOMB_IMAGE, model.imgId);
						m_PoolItem.setAdapter(getDataShow(currTab), true);
						ProcessInfoAvatar ();
						Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);
					},
					delegate {
						// At max level the upgrade button shows a toast. Otherwise
						// UpgradeBoomController opens, and its completion callback rebuilds the
						// list and the stats.
						if (model.IsMaxLevel) {
							string mess = I2.Loc.ScriptLocalization.Bomdatcaptoida;
							Util.ShowToast (mess, 2);
						} else {
							UpgradeBoomController.showYourSelf (0, model, new CallFunc(delegate{
								m_PoolItem.setAdapter(getDataShow(currTab), false);
								ProcessInfoAvatar ();
							}));
						}
					}
				});
			}
		}
		else if (obj is AvatarModel)
		{
			AvatarModel model = (AvatarModel)obj;
			// A missing fragment record counts as 0 fragments in the tooltip text.
			AvatarFragmentModel checkerQuantity = UserModel.getInstance().inventory.getAvatarFragment(model.idItem);
			long quantity = 0;
			if (checkerQuantity != null){
				quantity = checkerQuantity.number;
			}
			if (model.level > 0)
			{
				string label1 = string.Empty;
				string name = string.Empty;
				string useLabel = I2.Loc.ScriptLocalization.Sudung;
				string capDo = I2.Loc.ScriptLocalization.Capdo1;
				string surLabel = I2.Loc.ScriptLocalization.Soluongmanhghep;
				string mauLabel = I2.Loc.ScriptLocalization.Mau;
				string tancongLabel = I2.Loc.ScriptLocalization.Tancong;
				string moiCap = I2.Loc.ScriptLocalization.Moicap;
				label1 = model.checkUsing()? string.Empty : useLabel;

				// For example, a level-2 costume with 15 fragments shows its level, then 15 over
				// FragmentAvatarUpLevel(2, rank). Total HP and total attack follow, each with its
				// per-level gain in brackets.
				name = capDo + " " + model.level + "\n" + surLabel + " " + quantity
					+ "/" + BombConstant.FragmentAvatarUpLevel(model.level, model.rank)+ "\n" + mauLabel + " " + model.getTotalHp() + " [+" + model.sHp + moiCap + "]" + "\n" + tancongLabel + " " + model.getTotalAtk() + " [+" + model.sAtk + moiCap + "]";

				string label2 = I2.Loc.ScriptLocalization.Nangcap;

				ToolTipReview.showYourself(Vector3.zero, model.type, model.imgId, model.rank, model.itemName, name, ToolTipReview.getSysIndex(model), new string[]{label1, label2}, new BaseToolTip.BaseToolTipDelegate[]{
					delegate{
						listAvatarShow.setAvatarIndex(PlayerAvatar.AVATAR, model.idItem);

						UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.AVATAR, model.idItem);
						m_PoolItem.setAdapter(getDataShow(currTab), true);
						ProcessInfoAvatar ();
						Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);
					},
					delegate {
						UpgradeCB(model);
					}
				});
			}
		}
		else if (obj is PetModel){
			PetModel model = (PetModel)obj;

			if (model.level > 0)
			{
				string label1 = string.Empty;
				string name = string.Empty;
				string label3 = string.Empty;
				string label4 = string.Empty;
				label1 = I2.Loc.ScriptLocalization.Ghobo;
				name = I2.Loc.ScriptLocalization.Sudung;
				label3 = I2.Loc.ScriptLocalization.Nangcap;
				label4 = I2.Loc.ScriptLocalization.Nangcapsao;
				
				// The first pet button is a toggle: it unequips when the pet is in use and equips
				// it otherwise.
				string label2 = model.checkUsing()? label1 : name;

				ToolTipReviewPet.showYourself(Vector3.zero, model, new string[]{label2, label3, label4}, new BaseToolTip.BaseToolTipDelegate[]{
					delegate{

						// Unequipping writes 0 into the PET slot. Equipping also copies the pet's
						// petLv into LEVEL_PET, in both the preview and UserModel.
						if(model.checkUsing())
						{
							listAvatarShow.setAvatarIndex(PlayerAvatar.PET, 0);
							UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.PET, 0);
						}
						else{
							listAvatarShow.setAvatarIndex(PlayerAvatar.PET, model.idItem);
							listAvatarShow.setAvatarIndex(PlayerAvatar.LEVEL_PET, model.petLv);
							UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.PET, model.idItem);
							UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.LEVEL_PET, model.petLv);
						}
						m_PoolItem.setAdapter(getDataShow(currTab), true);
						ProcessInfoAvatar ();
						Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);
					},
					delegate {
						// Uses the same level check and food popup as the pet branch of UpgradeCB.
						if (model.level < BombConstant.LEVEL_PET_MAX)
						{
							GameObject npopup = Util.createPrefab("Prefabs/EquipScene/PopupPetFood") as GameObject;
							GameObject popup = (GameObject)Instantiate(npopup);
							popup.transform.SetParent(Util.CanvasPopupPanel);
							popup.GetComponent<PopupPetFoodController>().Init(model);
						}
						else 
						{
							string mess = I2.Loc.ScriptLocalization.Thucungdadatcapmax;
							Util.ShowToast(mess, 2);
						}
					},
					delegate{
						UpgradeStarPetCB(model);
					}
				});
			}
		}
		else if (obj is HeroModel)
		{
			HeroModel hero = (HeroModel)obj;
			// The hero's stored last costume is read from the catalogue when the tooltip opens,
			// not when the button is pressed.
			int lastAvatar = DatabaseModel.getInstance().dataHero[hero.idItem].getLastAvatar();
			if (hero.level > 0)
			{
				string label1 = string.Empty;
				string name = string.Empty;
				string useLabel = I2.Loc.ScriptLocalization.Sudung;
				string capDo = I2.Loc.ScriptLocalization.Capdo1;
				string surLabel = I2.Loc.ScriptLocalization.Soluongmanhghep;
				string mauLabel = I2.Loc.ScriptLocalization.Mau;
				string tancongLabel = I2.Loc.ScriptLocalization.Tancong;
				string moiCap = I2.Loc.ScriptLocalization.Moicap;
				string kinhnghiem = I2.Loc.ScriptLocalization.Kinhnghiem;
				string kynang = I2.Loc.ScriptLocalization.Kynang;
				label1 = hero.checkUsing()? string.Empty : useLabel;

				name = capDo + " " + hero.level 
					+ "\n" + kinhnghiem + " " + hero.exp + "/" + BombConstant.ExpHeroUpLevel(hero.level)
					+ "\n" + mauLabel + " " + hero.getTotalHp() + " [+" + hero.sHp + moiCap + "]" 
					+ "\n" + tancongLabel + " " + hero.getTotalAtk() + " [+" + hero.sAtk + moiCap + "]"
					+ "\n" + kynang + " " + hero.nameSkill + "\n" + hero.descSkill;

				ToolTipReview.showYourself(Vector3.zero, hero.type, hero.imgId, hero.rank, hero.itemName, name, ToolTipReview.getSysIndex(hero), new string[]{label1}, new BaseToolTip.BaseToolTipDelegate[]{
					delegate{
						// listAvatarShow must hold the new character before changeHero runs,
						// because changeHero reads it. infoHero is set to the hero's base ranges
						// here, then ProcessInfoAvatar overwrites it with base plus outfit
						// bonuses.
						listAvatarShow.setAvatarIndex(PlayerAvatar.CHARACTER, hero.idItem);
						listAvatarShow.setAvatarIndex(PlayerAvatar.AVATAR, lastAvatar);
						this.changeHero();
						infoHero[0].setData(hero.length_min, hero.length_max);
						infoHero[1].setData(hero.speed_min, hero.speed_max);
						infoHero[2].setData(hero.boom_min, hero.boom_max);
						ProcessInfoAvatar ();
					Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);

					}
				});
			}
		}
	}

	/// <summary>
	/// Redraws the character preview from listAvatarShow and computes the outfit's stats with
	/// UserCharacterModel. infoHero[0..2] shows the hero's base length, speed and bomb ranges plus
	/// the outfit's additions. For example, a base length of 1 to 3 with bonuses of 1 and 2 shows 2
	/// to 5. The hero is looked up in the inventory by the CHARACTER slot of listAvatarShow.
	/// </summary>
	void ProcessInfoAvatar(){
		mPlayerControl.initAvatar( listAvatarShow.arrAvatar.ToArray() );

		UserCharacterModel characterOld = new UserCharacterModel ();
		characterOld.ProcessHpAtkData (listAvatarCurr);
		
		UserCharacterModel newCharacter = new UserCharacterModel ();
		newCharacter.ProcessHpAtkData (listAvatarShow);

		string atkLabel = "" + newCharacter.TotalAtk();
		string hpLabel = "" + newCharacter.TotalHp();

		HeroModel currHero = UserModel.getInstance ().inventory.getHero (listAvatarShow.getAvatarId(PlayerAvatar.CHARACTER));
		
		infoHero [0].setData (currHero.length_min + newCharacter.addLengthMin, currHero.length_max + newCharacter.addLengthMax);
		infoHero [1].setData (currHero.speed_min + newCharacter.addSpeedMin, currHero.speed_max + newCharacter.addSpeedMax);
		infoHero [2].setData (currHero.boom_min + newCharacter.addBoomMin, currHero.boom_max + newCharacter.addBoomMax);

		txt_hp.text = hpLabel;
		txt_atk.text = atkLabel;
	}
	/// <summary>
	/// Opens the purchase popup. When its callback runs, the hero is added at level 1, along with
	/// its default costume at level 1 and a costume fragment record holding 0. listAvatarCurr then
	/// points at the new hero and default costume, and the preview is redrawn. Finally
	/// TabOnClick(0) reloads both snapshots from UserModel.mAvatar and rebuilds the character list
	/// without redrawing mPlayerControl.
	/// </summary>
	void UnlockHeroCB(ItemModel obj)
	{
		HeroModel hero = (HeroModel)obj;
		ShopModel buy = new ShopModel(EquipModel.TYPE_HERO, obj);
		
		PopupBuyItem.showYourSelf(buy, true, (ShopModel model, long number) => {
			
			HeroModel heroModel = (HeroModel)hero.ShallowCopy();
			heroModel.level = 1;
			
			UserModel.getInstance().inventory.addInventer(heroModel);
			
			AvatarModel avatarModel = (AvatarModel)DatabaseModel.getInstance().dataSetAvatar[heroModel.avatarIdDef].ShallowCopy();
			avatarModel.level = 1;
			
			AvatarFragmentModel listAvatarTmp = new AvatarFragmentModel(avatarModel);
			listAvatarTmp.number = 0;
			
			UserModel.getInstance().inventory.addInventer(listAvatarTmp);
			UserModel.getInstance().inventory.addInventer(heroModel);
			UserModel.getInstance().inventory.addInventer(avatarModel);
			
			listAvatarCurr.setAvatarIndex(PlayerAvatar.CHARACTER, model.itemModel.idItem);
			listAvatarCurr.setAvatarIndex(PlayerAvatar.AVATAR, hero.avatarIdDef);
			mPlayerControl.initAvatar( listAvatarCurr.arrAvatar.ToArray() );
			TabOnClick(0);
		});
	}

	/// <summary>
	/// Checks fragments locally before sending UpgradeStarPet; the server's answer arrives as event
	/// 134. An owned pet (level above 0) needs a star below STAR_PET_MAX and at least
	/// FragmentPetUpStar(star, rank) fragments. A pet that is not owned is checked with star - 1
	/// and has no star cap. A missing fragment record counts as 0, so the request goes out only
	/// when the required amount is 0 or less.
	/// </summary>
	void UpgradeStarPetCB(ItemModel obj)
	{
		PetModel avatarModel = (PetModel)obj;

		PetFragmentModel checkerQuantity = UserModel.getInstance().inventory.getPetFragment(avatarModel.idItem);
		long quantity = 0;
		if (checkerQuantity != null){
			quantity = checkerQuantity.number;
		}
		if (avatarModel.level > 0)
		{
			if (avatarModel.star < BombConstant.STAR_PET_MAX)
			{
				if (quantity >= BombConstant.FragmentPetUpStar(avatarModel.star, avatarModel.rank))
				{
					Game.GetInstance().session.UpgradeStarPet(avatarModel.idItem);
				}
				else 
				{
					string srkhongdumanhghep = I2.Loc.ScriptLocalization.Khongdumanhghep;
					Util.ShowToast (srkhongdumanhghep, 2);	
				}
			}
			else{
				string mess = I2.Loc.ScriptLocalization.Thucungdadatcapmax;
				Util.ShowToast(mess, 2);
			}
		}
		else {
			if (quantity >= BombConstant.FragmentPetUpStar(avatarModel.star-1, avatarModel.rank))
			{
				Game.GetInstance().session.UpgradeStarPet(avatarModel.idItem);
			}
			else 
			{
				string srkhongdumanhghep = I2.Loc.ScriptLocalization.Khongdumanhghep;
				Util.ShowToast (srkhongdumanhghep, 2);	
			}
		}
	}

	/// <summary>
	/// A costume below LEVEL_AVATAR_MAX needs (level + 1) * 10 * rank fragments; for example, level
	/// 2 and rank 3 need 3 * 10 * 3 = 90. If the fragment record is missing or too small, a toast
	/// shows and nothing is sent; otherwise UpgradeClothes goes out and its reply is event 135. A
	/// pet below LEVEL_PET_MAX opens the pet food popup, and any other model type does nothing.
	/// </summary>
	void UpgradeCB(ItemModel obj)
	{
		if (obj is AvatarModel)
		{
			AvatarModel avatarModel = (AvatarModel)obj;
			if (avatarModel.level < BombConstant.LEVEL_AVATAR_MAX)
			{
				int needAmount = (avatarModel.level+1)*10*avatarModel.rank;
				long quantity = 0;
				AvatarFragmentModel checkerQuantity = UserModel.getInstance().inventory.getAvatarFragment(avatarModel.idItem);
				if (checkerQuantity == null){
					string srkhongdumanhghep = I2.Loc.ScriptLocalization.Khongdumanhghep;
					Util.ShowToast (srkhongdumanhghep, 2);
					return;
				}
				quantity = checkerQuantity.number;
				if (quantity >= needAmount)
				{
					Game.GetInstance().session.UpgradeClothes(avatarModel.character, avatarModel.idItem);
				}
				else
				{
					string srkhongdumanhghep = I2.Loc.ScriptLocalization.Khongdumanhghep;
					Util.ShowToast (srkhongdumanhghep, 2);
				}
			}
			else{
				string mess = I2.Loc.ScriptLocalization.Trangphucdadatcapmax;
				Util.ShowToast(mess, 2);
			}
		}
		else if (obj is PetModel)
		{
			PetModel petModel = (PetModel)obj;
			if (petModel.level < BombConstant.LEVEL_PET_MAX)
			{
				GameObject npopup = Util.createPrefab("Prefabs/EquipScene/PopupPetFood") as GameObject;
				GameObject popup = (GameObject)Instantiate(npopup);
				popup.transform.SetParent(Util.CanvasPopupPanel);
				popup.GetComponent<PopupPetFoodController>().Init(petModel);
			}
			else 
			{
				string mess = I2.Loc.ScriptLocalization.Thucungdadatcapmax;
				Util.ShowToast(mess, 2);
			}
		}
	}

	/// <summary>
	/// An owned symbol, found by id in mSymbol, gets one toggle button. It unequips by writing 0,
	/// or equips by writing the symbol's id, into the SYMBOL slot of both avatars. A symbol that is
	/// not owned shows its description, then the localized label and currNumber, with no buttons
	/// (-1, null, null).
	/// </summary>
	void ItemSymbolClick (SymbolModel data) {
		if (data == null) {
			return;
		}

		if (UserModel.getInstance().mSymbol.getSymbolById(data.id) != null) {
			string label2 = string.Empty;
			string label3 = I2.Loc.ScriptLocalization.Sudung;
			string label4 = I2.Loc.ScriptLocalization.Ghobo;
			label2 = data.checkUsing()? label4 : label3;

			ToolTipReview.showYourself(Vector3.zero, data.type, data.id, 0, data.name, data.des
			                           , ToolTipReview.getSysIndex(data), new string[]{label2}, new BaseToolTip.BaseToolTipDelegate[]{
					delegate{
						if(data.checkUsing())
						{
							listAvatarShow.setAvatarIndex(PlayerAvatar.SYMBOL, 0);
							UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.SYMBOL, 0);
						}
						else{
							listAvatarShow.setAvatarIndex(PlayerAvatar.SYMBOL, data.id);
							UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.SYMBOL, data.id);
						}
						m_PoolSymbol.setAdapter(getDataShow(currTab), true);
						mPlayerControl.initAvatar( listAvatarShow.arrAvatar.ToArray() );
						ProcessInfoAvatar ();
						Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);
					}
				});

		} else {
			string name = string.Empty;
			string label1 = I2.Loc.ScriptLocalization.Dahoanthanh;
			name = data.des + "\n" + label1 + data.currNumber;
			ToolTipReview.showYourself(Vector3.zero, data.type, data.id, 0, data.name, name
			                           , -1, null, null);
		}
	}

	/// <summary>
	/// Only UFOs found in mUFO open a tooltip, and clicks on others do nothing. If the UFO is
	/// already in use, the first button leaves the slot as it is but still rebuilds the list,
	/// redraws and sends SetClothes. The second button opens PopupUFO, whose result comes back as
	/// event 149.
	/// </summary>
	void ItemUFOClick (UFOModel data) {
		if (data == null) {
			return;
		}
		
		if (UserModel.getInstance().mUFO.getUFOById(data.idItem) != null) {
			string label2 = string.Empty;
			string label3 = string.Empty;
			string label4 = I2.Loc.ScriptLocalization.Sudung;
			label2 = data.checkUsing()? string.Empty : label4;
			label3 = I2.Loc.ScriptLocalization.Nangcap;
			
			ToolTipReview.showYourself(Vector3.zero, data.type, data.idItem, 0, data.itemName, string.Empty
			                           , ToolTipReview.getSysIndex(data), new string[]{label2, label3}, new BaseToolTip.BaseToolTipDelegate[]{
					delegate{
						if(data.checkUsing()){
							
						}else{
							int id = data.idItem;
							listAvatarShow.setAvatarIndex(PlayerAvatar.UFO, id);
							UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.UFO, id);
						}
						m_PoolUfo.setAdapter(getDataShow(currTab), true);
						mPlayerControl.initAvatar( listAvatarShow.arrAvatar.ToArray() );
						ProcessInfoAvatar ();
						Game.GetInstance().session.SetClothes (UserModel.getInstance().mAvatar.arrAvatar);
					},
					delegate{
						GameObject npopup = Util.createPrefab("Prefabs/EquipScene/PopupUFO") as GameObject;
						GameObject popup = (GameObject)Instantiate(npopup);
						popup.transform.SetParent(Util.CanvasPopupPanel);
						popup.GetComponent<PopupUFO>().Init(data);
					}
			});
			
		}
	}


	
	/// <summary>
	/// Slides content down by 800 over 0.5 seconds, then destroys the popup and starts the
	/// "EndEquipPetDone" guide scene.
	/// </summary>
	public void CloseOnClick()
	{
		StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate{
			Destroy(this.gameObject);
			GuideManager.getInstance().initGuideScene("EndEquipPetDone");
		}), 0.5f));
	}

	/// <summary>
	/// Reorders the list in place and returns the same list. At each position holding a level-0
	/// item, it scans the later level-0 items and swaps in any with more fragments. After each
	/// swap, hero is updated, so later comparisons use the new occupant and larger fragment counts
	/// end up first. Owned items keep their places, and pairs where either fragment record is
	/// missing are not compared. For example, level-0 pets with 3, 8 and 5 fragments become 8, 3, 5
	/// after i = 0 and 8, 5, 3 after i = 1.
	/// </summary>
	List<ItemModel> SortFragmentAscend(List<ItemModel> lstData, int key)
	{
		for (int i = 0; i < lstData.Count; i++)
		{
			if (key == EquipModel.TYPE_PET)
			{
				PetModel hero = (PetModel)lstData[i];
				if (hero.level <= 0)
				{
					for (int j = i + 1; j < lstData.Count; j++)
					{
						PetModel heroToCompare = (PetModel)lstData[j];
						if (heroToCompare.level <= 0)
						{
							PetFragmentModel carrFragment = UserModel.getInstance().inventory.getPetFragment(hero.idItem);
							PetFragmentModel carrFragmentToCompare = UserModel.getInstance().inventory.getPetFragment(heroToCompare.idItem);
							if (carrFragment == null || carrFragmentToCompare == null)
							{
								continue;
							}
							if (carrFragmentToCompare.number > carrFragment.number)
							{
								ItemModel tempp = lstData[i];
								lstData[i] = lstData[j];
								lstData[j] = tempp;
								hero = (PetModel)lstData[i];
							}
						}
					}
				}
			}
			else if (key == EquipModel.TYPE_AVATAR)
			{
				AvatarModel hero = (AvatarModel)lstData[i];
				if (hero.level <= 0)
				{
					for (int j = i + 1; j < lstData.Count; j++)
					{
						AvatarModel heroToCompare = (AvatarModel)lstData[j];
						if (heroToCompare.level <= 0)
						{
							AvatarFragmentModel carrFragment = UserModel.getInstance().inventory.getAvatarFragment(hero.idItem);
							AvatarFragmentModel carrFragmentToCompare = UserModel.getInstance().inventory.getAvatarFragment(heroToCompare.idItem);
							if (carrFragment == null || carrFragmentToCompare == null)
							{
								continue;
							}
							if (carrFragmentToCompare.number > carrFragment.number)
							{
								ItemModel tempp = lstData[i];
								lstData[i] = lstData[j];
								lstData[j] = tempp;
								hero = (AvatarModel)lstData[i];
							}
						}
					}
				}
			}
		}
		return lstData;
	}
	
	/// <summary>
	/// Handles server replies after the base class has seen them. Each reply is a CommonVector
	/// whose aNumber list is read by fixed position, and most handlers end by rebuilding the
	/// current list and stats.
	/// </summary>
	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		// For event 134, aNumber holds the pet id, the new star and the new fragment count. A star
		// of 0 adds the catalogue pet at level 1; otherwise the inventory pet takes the new star.
		// Either way, the pet's fragment record then takes the new count.
		if (eventId == 134)
		{
			CommonVector param = K2Socket1.parse<CommonVector>(data);
			
			int petId = (int) param.aNumber[0];
			int newStar = (int) param.aNumber[1];
			int newFragments = (int) param.aNumber[2];
			
			if (newStar == 0)//chua co trong inventory
			{
				PetModel newData = (PetModel)DatabaseModel.getInstance().dataPet[petId].ShallowCopy();
				newData.star = newStar;
				newData.level = 1;
				string message = string.Empty;
				string mess3 = I2.Loc.ScriptLocalization.Bandasohuutrangphucmoi;
				message = mess3;
				Util.ShowToast(message, 2);
				
				UserModel.getInstance().inventory.addInventer(newData);
			}
			else
			{
				PetModel newData = UserModel.getInstance().inventory.getPet(petId);
				newData.star = newStar; 
				string message = string.Empty;
				string mess3 = I2.Loc.ScriptLocalization.Nangcaplensao;
				string mess4 = I2.Loc.ScriptLocalization.Thanhcong;
				message = mess3 + newStar.ToString() + mess4;
				Util.ShowToast(message, 2);
			}

			PetFragmentModel fragmentModel = UserModel.getInstance().inventory.getPetFragment(petId);
			if (fragmentModel != null)
			{
				fragmentModel.number = newFragments;
			}
			UserModel.getInstance().inventory.addInventer(fragmentModel);
			m_PoolItem.setAdapter(getDataShow(currTab), false);
			ProcessInfoAvatar();
		}
		else if (eventId == 135)
		{
			// For event 135, aNumber holds an upgrade type, the costume id, gold, the new level
			// and the new fragment count. The gold value is applied before anything else.
			CommonVector param = K2Socket1.parse<CommonVector>(data);
			
			long typeUpgrade = param.aNumber[0];
			int avatarId = (int) param.aNumber[1];
			long gold = param.aNumber[2];
			int newLevel = (int) param.aNumber[3];
			int newFragments = (int) param.aNumber[4];
			UserModel.getInstance().SetGold(gold);
			AvatarModel data2 = new AvatarModel();
			UnityEngine.Debug.Log(newLevel);
			List<ItemModel> listAvatarTmp2 = UserModel.getInstance().inventory.getListItem(EquipModel.TYPE_AVATAR);
			// a costume made from bought fragments is not owned yet: it is taken from the catalogue
			if (UserModel.getInstance().inventory.getAvatar(avatarId) == null)
				listAvatarTmp2.Add(DatabaseModel.getInstance().dataSetAvatar[avatarId]);
			
			
			// For type 1, the costume found in the list is copied, given the new level and stored.
			// One toast shows for a new level above 1 and another for level 1 or below. Any other
			// type keeps the costume as it is, updates its fragment count and shows a different
			// toast.
			if (typeUpgrade == 1)
			{
				for (int i = 0; i < listAvatarTmp2.Count; i++)
				{
					if (newLevel > 1)
					{
						if (avatarId == listAvatarTmp2[i].idItem)
						{
							data2 = (AvatarModel)listAvatarTmp2[i].ShallowCopy();
							string message = string.Empty;
							string mess3 = I2.Loc.ScriptLocalization.Nangcaptrangphuclencapdo;
							string mess4 = I2.Loc.ScriptLocalization.Thanhcong;
							message = mess3 + newLevel.ToString() + mess4;
							Util.ShowToast(message, 2);
							break;
						}
					}
					else
					{
						if (avatarId == listAvatarTmp2[i].idItem)
						{
							data2 = (AvatarModel)listAvatarTmp2[i].ShallowCopy();
							string mess = string.Empty;
							string mess3 = I2.Loc.ScriptLocalization.Bandasohuutrangphucmoi;

							
							mess = mess3;
							Util.ShowToast(mess, 2);
							break;
						}
					}
				}
				
				data2.level = newLevel;
				AvatarFragmentModel fragmentModel = UserModel.getInstance().inventory.getAvatarFragment(data2.idItem);
				fragmentModel.number = newFragments;
				UserModel.getInstance().inventory.addInventer(data2);
				UserModel.getInstance().inventory.addInventer(fragmentModel);
				ProcessInfoAvatar();
				m_PoolItem.setAdapter(getDataShow(currTab), false);
			}
			else
			{
				
				data2 = UserModel.getInstance().inventory.getAvatar(avatarId);
				AvatarFragmentModel fragmentModel = UserModel.getInstance().inventory.getAvatarFragment(data2.idItem);
				fragmentModel.number = newFragments;
				UserModel.getInstance().inventory.addInventer(data2);
				UserModel.getInstance().inventory.addInventer(fragmentModel);
				ProcessInfoAvatar();
				m_PoolItem.setAdapter(getDataShow(currTab), false);
				string mess = string.Empty;
				string mess1 = I2.Loc.ScriptLocalization.Nangcaptrangphucthatbai;
				
				mess = mess1;
				Util.ShowToast(mess, 2);
			}
		}
		else if (eventId == 137)
		{
			// For event 137, aNumber holds the pet id, the new level and the new exp, then pairs
			// of food id and count. After the first three values are removed, the loop's inner i++
			// plus its own step read two values per pair. For example, [10, 2, 11, 0] sets food 10
			// to 2 and food 11 to 0, and unknown food ids are skipped.
			CommonVector param = K2Socket1.parse<CommonVector>(data);
			
			int petId = (int) param.aNumber[0];
			int newlevel = (int) param.aNumber[1];
			long newExp = param.aNumber[2];
			PetModel newData = (PetModel)UserModel.getInstance().inventory.getPet(petId).ShallowCopy();
			newData.level = newlevel; 
			newData.exp = newExp;

			UserModel.getInstance().inventory.addInventer(newData);
			param.aNumber.RemoveRange(0, 3);
			
			//map vao local
			for (int i = 0; i < param.aNumber.Count; i++)
			{
				//type
				int idFoodItem = (int)param.aNumber[i++];
				//number
				PetFoodModel food = UserModel.getInstance().inventory.getPetFood(idFoodItem);
				if (food != null)
				{

					food.number = param.aNumber[i];
				}
			}
			string mess = string.Empty;
			string mess4 = I2.Loc.ScriptLocalization.Nangcaothucungthanhcong;
			
			mess = mess4;
			Util.ShowToast(mess, 2);
			m_PoolItem.setAdapter(getDataShow(currTab), false);
			ProcessInfoAvatar ();
		}
		else if (eventId == 183)
		{
			// For event 183, aNumber holds the pet id, the new petLv and the new count of the
			// GEM_OMEGA item. If this pet is the one equipped in listAvatarShow, LEVEL_PET is
			// updated in both avatars so the preview and the saved outfit agree.
			CommonVector param = K2Socket1.parse<CommonVector>(data);
			
			int petId = (int) param.aNumber[0];
			int newlevel = (int) param.aNumber[1];
			long omega = param.aNumber[2];
			UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA).number = omega;

			PetModel newData = (PetModel)UserModel.getInstance().inventory.getPet(petId);
			
			UnityEngine.Debug.Log("petID " + petId + " " + newlevel);
			
			newData.petLv = newlevel; 
			
			if (listAvatarShow.getAvatarId(PlayerAvatar.PET) == petId)
			{
				listAvatarShow.setAvatarIndex(PlayerAvatar.LEVEL_PET, newlevel);
				UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.LEVEL_PET, newlevel);
			}
			m_PoolItem.setAdapter(getDataShow(currTab), true);
			ProcessInfoAvatar();
			// This relies on the pet tooltip still being open under its default clone name. If
			// that tooltip is gone, the animation is skipped.
			GameObject toolTipPet = GameObject.Find("ToolTipReviewPet(Clone)");
			if (toolTipPet != null)
			{
				StartCoroutine(toolTipPet.GetComponent<ToolTipReviewPet>().upgradeSuccess());
			}
		}
		else if (eventId == 149)
		{
			// For event 149, aNumber holds the UFO id, the new attack and the new hp, followed by
			// stone id and count pairs read two at a time as in event 137. dicUFO is indexed
			// directly, so the id has to be present in it.
			CommonVector param = K2Socket1.parse<CommonVector>(data);
			
			int ufoId = (int) param.aNumber[0];
			int newAtk = (int) param.aNumber[1];
			int newHp = (int) param.aNumber[2];
			UFOModel newData = UserModel.getInstance().mUFO.dicUFO[ufoId];
			newData.atk = newAtk; 
			newData.hp = newHp; 

			param.aNumber.RemoveRange(0, 3);
			
			//map vao local
			for (int i = 0; i < param.aNumber.Count; i++)
			{
				//type
				int idFoodItem = (int)param.aNumber[i++];
				//number
				StoneModel food = UserModel.getInstance().inventory.getStone(idFoodItem);
				if (food != null)
				{
					food.number = param.aNumber[i];
				}
			}
			Util.ShowToast(I2.Loc.ScriptLocalization.Nangcapdiabaythanhcong, 2);
			m_PoolUfo.setAdapter(getDataShow(currTab), true);
			ProcessInfoAvatar ();
		}
		else if(eventId == 144)
		{
			CommonVector req = K2Socket1.parse<CommonVector>(data);
			
			// Stores cache data under 144, the same number Start passes to ExpiredTimeCache. This
			// handler does not rebuild the symbol pool; the new entries appear on the next
			// TabOnClick or symbol equip.
			UserModel.getInstance().setDataCache(144, 5, null);
			
			// Records vary in width. Each one is id, status, require, currNumber, and the reads
			// inside advance i by 3 while the for step adds 1, giving 4 per record. If an id is
			// missing from dataSymbol, its remaining values are skipped.
			for(int i = 0; i< req.aNumber.Count; i+=1)
			{
				//id
				SymbolModel testSymbol = new SymbolModel();
				testSymbol.id = (int)req.aNumber[i++];
				bool found = false;
				foreach(SymbolModel item in DatabaseModel.getInstance().dataSymbol.symbol)
				{
					if (item.id == testSymbol.id)
					{
						found = true;
						testSymbol = item.ShallowCopy();
						//status
						testSymbol.status = (int)req.aNumber[i++];
						//require
						testSymbol.require = (int)req.aNumber[i++];
						//number
						testSymbol.currNumber = (int)req.aNumber[i];

						// A status of 1 adds the symbol to the owned set. Any other value goes
						// through addSymbolNoExist.
						if (testSymbol.status == 1)
						{
							UserModel.getInstance().mSymbol.addSymbol(testSymbol);
						}
						else
						{
							UserModel.getInstance().mSymbol.addSymbolNoExist(testSymbol);
						}
						break;
					}
				}
				if (!found)
				{
					i += 2;
				}
			}

		}
		else if(eventId == 148)
		{
			CommonVector req = K2Socket1.parse<CommonVector>(data);
			
			UserModel.getInstance().setDataCache(148, 5, null);
			
			// For event 148, each UFO takes six values: id, attack, hp, price type, price and
			// status, so twelve values describe two UFOs. Status 0 goes through addUFONoExist and
			// any other value through addUFO. Each id is looked up directly in dictUfo.
			for(int i = 0; i< req.aNumber.Count; i+=6)
			{
				//id
				UFOModel testSymbol = DatabaseModel.getInstance().dictUfo[(int)req.aNumber[i]].ShallowCopy();
				testSymbol.atk = (int)req.aNumber[i+1];
				testSymbol.hp = (int)req.aNumber[i+2];
				testSymbol.priceType = (int)req.aNumber[i+3];
				testSymbol.price = (int)req.aNumber[i+4];
				int status = (int)req.aNumber[i+5];
				if(status == 0){
					UserModel.getInstance().mUFO.addUFONoExist(testSymbol);
				}else{
					UserModel.getInstance().mUFO.addUFO(testSymbol);
				}
			}
			ProcessInfoAvatar();
		}
	}
}
