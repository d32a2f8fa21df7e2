/*
 * Popup that lists inventory items in a pooled grid and returns the BombModel picked. A static
 * showYourSelf instantiates the prefab under the popup canvas, fills the grid and then sets the
 * callback, which is only read at click time. Awake parks the content off screen, Start slides it
 * in, and onClose slides it back before destroying the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupBoomAll : MonoBehaviour {

	public delegate void PopupBoomAllDelegate(BombModel model);

    [SerializeField] private GameObject m_GoContent;
	[SerializeField] private GridPoolGroup m_GridPool;
	private PopupBoomAllDelegate onSelectSuccessCallback;

	private Vector2 v2_target = new Vector2(0f, 640f);

	private bool isInitPool = false;
	// Use this for initialization
	void Start () {
		StartCoroutine(Util.PopupMove(m_GoContent, Vector3.zero, true));
	}
	
	public void onClose() {
		StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(()=>{
			Destroy(gameObject);
		})));
	}

	public void fillData(bool ignoreUsed) {
        initPool();
        List<object> data = UserModel.getInstance().inventory.getListItemPool(7, ignoreUsed);
		m_GridPool.setAdapter(data);
	}

	/// <summary>
	/// Drops items whose id is in ignoreIds: ids 3, 5 and 8 with ignoreIds [5] leave 3 and 8.
	/// </summary>
	public void fillData(List<int> ignoreIds) {
		initPool();
        List<ItemModel> items = UserModel.getInstance().inventory.getListItem(7);
		List<object> data = new List<object>();
		for (int i = 0; i < items.Count; i++) {
			if (!ignoreIds.Contains(items[i].idItem)) {
				data.Add(items[i]);
			}
		}
		m_GridPool.setAdapter(data);
	}

	private void initPool() {
		// The cell binder is set once per popup, so calling fillData again only swaps the data.
		if (!isInitPool) {
			m_GridPool.howToUseCellData((GameObject go, object data) => {
                ItemBoomEquipController item = go.GetComponent<ItemBoomEquipController>();
                item.InitData((ItemModel)data, true);
                item.onClickCB = ((ItemModel model) => {
                    // Picks that are not a BombModel, or made with no callback set, do nothing and
                    // the popup stays open.
                    if (onSelectSuccessCallback != null && model is BombModel)
                    {
                        onSelectSuccessCallback((BombModel)model);
                        onClose();
                    }
                });
            });

			isInitPool = true;
		}
	}

	private static PopupBoomAll create() {
		GameObject popup = Instantiate(Util.createPrefab("Prefabs/Common/PopupBoomAll")) as GameObject;
		popup.transform.SetParent(Util.CanvasPopupPanel);
		return popup.GetComponent<PopupBoomAll>();
	}

	public static void showYourSelf(bool ignoreUsed = true, PopupBoomAllDelegate onSelectSuccessCallback = null) {
		PopupBoomAll popup = create();
		popup.fillData(ignoreUsed);
		popup.onSelectSuccessCallback = onSelectSuccessCallback;
	}

	public static void showYourSelf(List<int> ignoreIds, PopupBoomAllDelegate onSelectSuccessCallback = null) {
		PopupBoomAll popup = create();
		popup.fillData(ignoreIds);
		popup.onSelectSuccessCallback = onSelectSuccessCallback;
	}

	void Awake() {
		m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
