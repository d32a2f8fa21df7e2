/*
 * Shows the maps of one world tab in a grid and lets the room host pick one. Start builds the grid
 * pool, hooks every TabButton to TabOnClick and opens the forest tab. TabOnClick highlights the
 * chosen tab and reloads that tab's maps from DatabaseModel. Picking a cell sends the map to the
 * server only when the player is host, then hides the popup, which init and close slide in and
 * out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapModelUI
{
	public int idMap;
	public int unlock_level;
	public string nameMap;
}
public class PopupListMap : MonoBehaviour
{
	/// <summary>
	/// Tab ids, compared with each TabButton's id and passed to DatabaseModel.getMapListMap.
	/// </summary>
	public const int TAB_FOREST = 0;
	public const int TAB_ICE = 1;
	public const int TAB_DESERT = 2;
	public const int TAB_CANDY = 3;
	public const int TAB_VOLCANO = 4;
	private int tabCurr;

	public RectTransform scrollRect;
	public RectTransform layoutRect;
	public Transform tabGroup;
	public GameObject content;

	List<MapModelUI> lstMap = new List<MapModelUI>();
	mapPool poolMap;

	void TabOnClick(object id)
	{
		tabCurr = (int)id;
		
		for (int i = 0; i < tabGroup.childCount; i++)
		{
			TabButton tab = tabGroup.GetChild(i).GetComponent<TabButton>();
			if (tab.id == tabCurr)
			{
				tab.TabShowScale();
			}
			else
			{
				tab.TabHideScale();
			}
		}
		
		lstMap.Clear();
		List<MapModel> lstMapDatabase = DatabaseModel.getInstance().getMapListMap(tabCurr);
		for (int i = 0; i < lstMapDatabase.Count; i++)
		{
			MapModelUI m = new MapModelUI();
			m.idMap = lstMapDatabase[i].id;
			// Maps are labelled by their 1-based position in the tab, so the third map of a tab
			// reads "3".
			m.nameMap = (i+1) + "";
			m.unlock_level = lstMapDatabase[i].unlock_level;
			lstMap.Add(m);
		}
		poolMap.SetListData(lstMap);
	}

	/// <summary>
	/// Grid of 140-unit square cells with 10 units of spacing and a constraint count of six.
	/// </summary>
	class mapPool : PoolingGrid<MapModelUI>
	{
		public PopupListMap controller;
		public override Vector2 GetCellSize()
		{
			return new Vector2(140, 140);
		}

		public override Vector2 GetSpacing()
		{
			return new Vector2(10f, 10f);
		}

		public override int GetConstraintCount()
		{
			return 6;
		}

		public override string GetPrefabName()
		{
			return "Prefabs/Game/Team/ItemTypeMap";
		}

		public override void SetItemData(GameObject go, MapModelUI data)
		{
			ItemListMapControl im = go.GetComponent<ItemListMapControl>();
			im.onClick = new CallFunc(controller.ChosseMap, data.idMap);
			im.Init(data.idMap, data.nameMap, data.unlock_level);
		}
	}

	void Start ()
	{
		if (poolMap == null)
		{
			poolMap = new mapPool();
			poolMap.InitPool(scrollRect, layoutRect, poolMap.VERTICAL, true);
			poolMap.controller = this;	
		}

		for (int i = 0; i < tabGroup.childCount; i++)
		{
			TabButton tab = tabGroup.GetChild(i).GetComponent<TabButton>();
			tab.onClick = new CallFunc(TabOnClick, tab.id);
		}

		TabOnClick(TAB_FOREST);
	}

	public void init()
	{
		StartCoroutine(PopupShow());
	}

	void Update()
	{
	}

	public void close()
	{
		StartCoroutine(PopupHide());
	}

	public void ChosseMap(object idMap)
	{
		// A player who is not host gets a toast, and the popup stays open.
		if (UserModel.getInstance().roomModel.isHost())
		{
			Game.GetInstance().session.chosseMap((int)idMap);
			close();
		}
		else
		{
			string message = I2.Loc.ScriptLocalization.Bankhongphaichuphong;
			Util.ShowToast(message, 2f);	
		}
	}

	private IEnumerator PopupShow()
	{
		yield return new WaitForSeconds(0.001f);
		Util.MoveGameObject(content, new Vector3(0f, -16, 1), 0.5f, GoEaseType.BackEaseOut);
	}
	
	private IEnumerator PopupHide()
	{
		Util.MoveGameObject(content, new Vector3(0f, -650, 1), 0.5f, GoEaseType.BackEaseIn);
		yield return new WaitForSeconds(0.5f);
		// Hides rather than destroys the popup, so init can show it again.
		Util.hide(gameObject);
	}
}
