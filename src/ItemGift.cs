/*
 * Draws one reward or map tile. One fillData overload numbers a map tile and picks an enabled or
 * hidden border. The other fills icon, mask, border, quantity, name and element label from a
 * reward type, image id and rank through parseFromType. Clicks reach onClick and go to the
 * callback set by onClickCallback, if any.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ItemGift : BaseItemUI {

    [SerializeField] private Text m_TxtQty;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private LayoutElement m_LeIcon;
    [SerializeField] private LayoutElement m_LeName;
	[SerializeField] private GameObject m_GoMystique;
	[SerializeField] private GameObject m_GoPointCenter;
	[SerializeField] private GameObject m_TypeElement;

	public int mMapId;
    bool mIsEnable = false;
	private BaseItemUIDelegate m_ClickCB;

    public void fillData(int mapId,bool isEnable){
		mMapId = mapId;

        string prefix = string.Empty;
        // Pads to two digits from the zero-based id: mapId 4 shows "05", mapId 9 shows "10".
        if(mapId <9){
            prefix = "0";
        }
        m_TxtName.text = prefix + (mMapId+1);
        int mapIcon = mMapId+1;
        if(mapIcon>13){
            mapIcon = mMapId +1-13;
        }
        mIsEnable = isEnable;
        if(!isEnable){
            m_ImgBorder.sprite = Util.createSprite("Images/EquipScene/bgr_item_lable_hide");
        } else {
            m_ImgBorder.sprite = Util.createSprite("Images/EquipScene/bgr_item_lable");
        }
    }
	public void lockUpgradePet() {
		m_GoMystique.SetActive (true);
	}

    public void fillData(int rewardType, int imgId, int rank, long number = 0, string nameItem = "", bool needShowTypeElement = false, int typeElement = -1)
    {
		// Image id -1 shows the mystique overlay and returns early, so every other field keeps its
		// previous content.
		if (imgId == -1) {
			Util.show (m_GoMystique);
			return;
		} else {
			Util.hide (m_GoMystique);
		}

        ItemTexture texture = parseFromType(rewardType, imgId, rank);
        m_ImgMask.sprite = texture.maskSprite;
        if (texture.iconSprite != null) {
            m_ImgItem.sprite = texture.iconSprite;
            Util.show (m_LeIcon.gameObject);
        } else {
            Util.hide (m_LeIcon.gameObject);
        }
        m_ImgBorder.sprite = texture.borderSprite;

		// Zero or negative quantities hide the count; reward type 13 is shown as e.g. "+500Exp".
		if (number > 0) {
			Util.show (m_TxtQty.gameObject);
            if(rewardType == 13){
                m_TxtQty.text = "+"+number+"Exp";
            }else {
                m_TxtQty.text = number + "";
            }
		} else {
			Util.hide (m_TxtQty.gameObject);
		}

        if (string.IsNullOrEmpty(nameItem))
        {
            Util.hide(m_LeName.gameObject);
        } else
        {
            Util.show(m_LeName.gameObject);
            m_TxtName.text = nameItem;
        }

        if (needShowTypeElement)
        {
            showTypeElement(rewardType, typeElement);
        }else
        {
            Util.hide(m_TypeElement);
        }
    }
	
    public void onClickCallback(BaseItemUIDelegate func) {
        m_ClickCB = func;
    }

    public void onClick() {
        if (m_ClickCB != null) {
            m_ClickCB();
        }
    }

	public Vector3 CenterWorldPos
	{
		get
		{
			return m_GoPointCenter.transform.position;
		}
	}

	/// <summary>
	/// The name column takes the same preferred width as the icon.
	/// </summary>
	public void setIconSize(float width = 100, float height = 100) {
        m_LeIcon.preferredWidth = width;
        m_LeIcon.preferredHeight = height;
        m_LeName.preferredWidth = width;
    }

    public void showTypeElement(int type, int typeElement)
    {
        // Only reward types 7 and 8 show the element label; any other type hides it even when
        // asked for.
        if(type == 8 || type == 7) {
            m_TypeElement.GetComponentInChildren<Text>().text = Util.StringColor(Util.getNameElementType(typeElement), Util.getColorType(typeElement).ToString());
            Util.show(m_TypeElement);
        } else {
            Util.hide(m_TypeElement);
        }
    }
}
