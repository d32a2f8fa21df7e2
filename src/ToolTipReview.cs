/*
 * A popup for reviewing an item. showYourself instantiates the prefab under the popup canvas,
 * stores up to three action callbacks and calls fillData, which slides the content in from the
 * left, fills the icon, name, type and sys lines and a description, caps wide text, and shows one
 * button per non-empty label. onClick runs the callback at its index and then destroys the object.
 * onClose slides the content out to the right and destroys the object once the move ends.
 */
using UnityEngine;

public class ToolTipReview : BaseToolTip {
	
	[SerializeField]private ItemGift m_ItemGift;
	[SerializeField]private UnityEngine.UI.Text m_TxtName;
	[SerializeField]private UnityEngine.UI.Text m_TxtType;
	[SerializeField]private UnityEngine.UI.Text m_TxtDesc;
	[SerializeField]private GameObject m_GoContent;
	[SerializeField]private GameObject m_GoAction;
	private static float PREFERRED_WIDTH = 540;
	BaseToolTip.BaseToolTipDelegate[] m_ActionCBs = new BaseToolTip.BaseToolTipDelegate[3];
	private static Vector2 v2_in = new Vector2 (-950, 0);
	private static Vector2 v2_out = new Vector2 (950, 0);

	public void fillData(Vector3 worldPoint, int rewardType, int imgId, int rank, string itemName, string desc, int sys = -1, string[] labelActions = null){

		m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_in;
		StartCoroutine (Util.PopupMove(m_GoContent, Vector3.zero, true, null, 0.5f));

		m_ItemGift.fillData (rewardType, imgId, rank, 0, string.Empty, false, -1);
		m_TxtName.text = itemName;
		string typeName = getTypeName (rewardType);
		string sysName = getSysName (rewardType, sys);
		string textType = I2.Loc.ScriptLocalization.Loai;	// "Loại";
		string textSys = I2.Loc.ScriptLocalization.He;	// "Hệ";
		// Each part appears only when its name is non-empty. E.g. type 7 with sys 1 gives the type
		// label and name, then a new line with the sys label and Util.typeBomb[1]. An unlisted
		// type with sys -1 gives an empty string.
		m_TxtType.text = (string.IsNullOrEmpty (typeName) ? "" : (textType + " " + typeName)) + (string.IsNullOrEmpty (sysName) ? "" : ("\n" + textSys + " " + sysName));
		if (!string.IsNullOrEmpty (desc)) {
			m_TxtDesc.text = desc;
		}
		else {
			string textSource = I2.Loc.ScriptLocalization.Nguon;	// "Nguồn";
			m_TxtDesc.text = "[" + textSource + " " + UserModel.getInstance ().userName + "]";
		}
		// When the text's natural width is over 540, the LayoutElement's preferred width is pinned
		// to 540, so the layout sizes it at that width and not at its natural width.
		if (m_TxtType.preferredWidth > PREFERRED_WIDTH) {
			m_TxtType.GetComponent <UnityEngine.UI.LayoutElement>().preferredWidth = PREFERRED_WIDTH;
		}
		if (m_TxtDesc.preferredWidth > PREFERRED_WIDTH) {
			m_TxtDesc.GetComponent <UnityEngine.UI.LayoutElement>().preferredWidth = PREFERRED_WIDTH;
		}
		if (labelActions == null) {
			Util.hide (m_GoAction);
		}
		else {
			Util.show (m_GoAction);
			int cntShow = 0;
			// Buttons are matched to labels by child index. Extra children, and those whose label
			// is null or empty, stay hidden; if none is shown, the action bar is hidden as well.
			for (int i = 0; i < m_GoAction.transform.childCount; i ++){
				GameObject goButton = m_GoAction.transform.GetChild (i).gameObject;
				Util.hide (goButton);

				if (i < labelActions.Length) {
					string label = labelActions [i];

					if (!string.IsNullOrEmpty (label)) {
						cntShow ++;
						Util.show (goButton);
						goButton.GetComponentInChildren <UnityEngine.UI.Text>().text = label;	
					}
				}
			}
			if (cntShow == 0) {
				Util.hide ( m_GoAction);
			}
		}
	}

	public void onClickCallback(BaseToolTip.BaseToolTipDelegate[] onActionCallbacks){
		// Every slot is cleared first, so slots past the end of the passed array, or all three
		// when it is null, end up empty; entries after the third are ignored.
		for (int i = 0; i < m_ActionCBs.Length; i ++){
			m_ActionCBs [i] = null;
			if (onActionCallbacks != null) {
				if (i < onActionCallbacks.Length) {
					m_ActionCBs[i] = onActionCallbacks [i];
				}
			}
		}
	}
	public void onClick(int index) {
		if (index < 0 || index >= m_ActionCBs.Length) {
			return;
		}

		if (m_ActionCBs[index] != null) {
			m_ActionCBs[index].Invoke ();
		}
		// base.onClose destroys the object at once, without the slide-out in the override below.
		base.onClose ();
	}

	public override void onClose() {
		StartCoroutine (Util.PopupMove(m_GoContent, v2_out, false, new CallFunc (new CallFunc.CallBack2 (delegate() {
			Destroy (gameObject);
		})), 0.5f));

	}

	
	public static string getTypeName(int rewardType){
		string name = string.Empty;
		switch (rewardType) {
			// Types 1 and 2 share the currency name. Any type not listed returns an empty string,
			// which drops the type line in fillData.
			case 1: 
			case 2: {
				string text = I2.Loc.ScriptLocalization.Tiente;	// "Tiền tệ";
				name = text;
				break;
			}
			case 3: {
				string text = I2.Loc.ScriptLocalization.Vatphamsudung;	// "Vật phẫm sử dụng";
				name = text;
				break;
			}
			case 4: {
				string text = I2.Loc.ScriptLocalization.Title_Trangphuc;	// "Trang phục";
				name = text;
				break;
			}
			case 7: {
				string text = I2.Loc.ScriptLocalization.Bom;	// "Bom";
				name = text;
				break;
			}
			case 8: {
				string text = I2.Loc.ScriptLocalization.Khoangsan;	// "Khoáng sản";
				name = text;
				break;
			}
			case 9: {
				string text = I2.Loc.ScriptLocalization.Thucanchothucung;	// "Thức ăn cho thú cưng";
				name = text;
				break;
			}
			case 10: {
				string text = I2.Loc.ScriptLocalization.Manhthucung;	// "Mảnh thú cưng";
				name = text;
				break;
			}
			case 11: {
				string text = I2.Loc.ScriptLocalization.Manhtrangphuc;	// "Mảnh trang phục";
				name = text;
				break;
			}
			case 12: {
				string text = I2.Loc.ScriptLocalization.Thucung;	// "Thú cưng";
				name = text;
				break;
			}
			case 17: {
				string text = I2.Loc.ScriptLocalization.Nhanvat;	// "Nhân vật";
				name = text;
				break;
			}
			case 20: {
				string text = I2.Loc.ScriptLocalization.Phukien;	// "Phụ kiện";
				name = text;
				break;
			}
			case 28: {
				string text = I2.Loc.ScriptLocalization.Danhhieu;	// "Danh hiệu";
				name = text;
				break;
			}
			case 21: {
				string text = I2.Loc.ScriptLocalization.Huyhieu;	// "Huy hiệu";
				name = text;
				break;
			}
			case 22: {
				string text = I2.Loc.ScriptLocalization.Huychuong;	// "Huy chương";
				name = text;
				break;
			}
		}
		return name;
	}
	public static string getSysName(int rewardType, int sys){
		string name = string.Empty;
		// rewardType plays no part here; only the range check on sys decides, so -1 or an index
		// past the table gives an empty name.
		name = sys >= 0 && sys < Util.typeBomb.Length ? Util.typeBomb [sys] : string.Empty;
		return name;
	}


	public static int getSysIndex(object data){
		// Bomb models and rewards give bombType, and material models and rewards give
		// materialType. Any other object, or null, gives -1, which getSysName turns into no sys
		// line.
		if (data is BombModel) {
			return ( data as BombModel).bombType;
		}
		else if (data is BombReward) {
			return (data as BombReward).bombType;
		}
		else if (data is MaterialModel) {
			return (data as MaterialModel).materialType;
		}
		else if (data is MaterialReward) {
			return (data as MaterialReward).materialType;
		}
		return -1;
	}
	public static void showYourself(Vector3 worldPoint, int rewardType, int imgId, int rank, string itemName, string desc, int sys = -1, string[] labelActions = null, BaseToolTip.BaseToolTipDelegate[] onActionCallbacks = null){
		GameObject cloned = Instantiate (Util.createPrefab("Prefabs/ToolTip/ToolTipReview")) as GameObject;
		cloned.transform.SetParent (Util.CanvasPopupPanel);
		
		ToolTipReview tipCom = cloned.GetComponent <ToolTipReview> ();
		tipCom.onClickCallback (onActionCallbacks);
		tipCom.fillData (worldPoint, rewardType, imgId, rank, itemName, desc, sys, labelActions);
	}
}
