/*
 * Grid cell for one shop entry. fillData shows the item, price and optional level, VIP and system
 * labels, then checkIn decides whether the entry may be clicked. For entries other than sell
 * entries (shopType 0), a price type of 0 or a stock of 0 sets a warning, which onClick shows as a
 * toast instead of running the callback from onClickSuccessCB.
 */
using com.proto;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemController : MonoBehaviour
{		
	[SerializeField]
	private ItemGift m_ItemGift;

	[SerializeField]
	private Image m_ImgPrice;

	[SerializeField]
	private Text m_TxtItemName;
	
	[SerializeField]
	private Text m_TxtSystem;

	[SerializeField]
	private Text m_TxtPrice;
	
	[SerializeField]
	private Text m_TxtShape;
	
	[SerializeField]
	private Text m_TxtVip;
	
	[SerializeField]
	private Text m_TxtLvl;
	
	[SerializeField]
	private GameObject m_GoShape;

	[SerializeField]
	private GameObject m_GoNotForSale;

	[SerializeField]
	private GameObject m_GoOutOfStock;

	public delegate void ShopItemDelegate();

	private ShopItemDelegate m_ClickSucceesCB;
	private ShopModel m_Model;

	/// <summary>
	/// Non-empty means clicks are blocked; checkIn rebuilds it on every fillData.
	/// </summary>
	private string m_Warning = string.Empty;

	public ShopItemController()
	{
	}

	public void onClickSuccessCB(ShopItemDelegate func)
	{
		m_ClickSucceesCB = func;
	}

	public void onClick()
	{
		// Clicks before the first fillData do nothing.
		if(m_Model == null)
			return;

		if(!string.IsNullOrEmpty(m_Warning))
		{
			Util.ShowToast(m_Warning, 2.0f);
		}
		else if(m_ClickSucceesCB != null)
		{
			m_ClickSucceesCB();
		}
	}
	
	public void fillData(ShopModel model)
	{
		m_Model = model;

		Util.hide(m_TxtVip.transform.parent.gameObject);
		Util.hide(m_TxtLvl.transform.parent.gameObject);

		m_ItemGift.fillData(model.itemModel.type, model.itemModel.imgId, model.itemModel.rank, model.numberUsedToShow, string.Empty, false);
		m_TxtItemName.text = model.itemModel.itemName;
		m_ImgPrice.sprite = Util.createPriceType(model.priceType);
		m_TxtPrice.text = model.price + string.Empty;
		// The label depends only on whether shopType is 0.
		m_TxtShape.text = model.shopType == 0 ? I2.Loc.ScriptLocalization.Ban1 : I2.Loc.ScriptLocalization.Mua1;
		
		int level = model.levelToShow;
		if(level > 0)
		{
			Util.show(m_TxtLvl.transform.parent.gameObject);
			m_TxtLvl.text = level + string.Empty;
		}
		
		if(model.vipRequired > 0)
		{
			Util.show(m_TxtVip.transform.parent.gameObject);
			m_TxtVip.text = model.vipRequired + string.Empty;
		}

		Util.show(m_GoShape);
		Util.hide(m_TxtSystem.gameObject);
		
		// A valid system index with a non-empty name replaces the shape label with a colored
		// system label.
		int index = ToolTipReview.getSysIndex(model.itemModel);
		if(index != -1)
		{
			string sys = ToolTipReview.getSysName(model.itemModel.type, index);
			if(!string.IsNullOrEmpty(sys))
			{
				Util.hide(m_GoShape);
				Util.show(m_TxtSystem.gameObject);

				string rgb = "#FFFFFF";
				// An index outside typeColor keeps the text white.
				if(index >=0 && index < Util.typeColor.Length)
				{
					rgb = "#" + Util.typeColor[index];
				}

				m_TxtSystem.text = Util.StringColor(I2.Loc.ScriptLocalization.He + " " + sys, rgb);
			}
		}
		
		checkIn();
	}
	
	/// <summary>
	/// Warnings and markers are reset first, because the same cell is filled again with other
	/// entries. Price type is checked before stock, and only a stock of exactly 0 counts as out of
	/// stock.
	/// </summary>
	private void checkIn()
	{
		Util.hide(m_GoNotForSale);
		Util.hide(m_GoOutOfStock);
		m_Warning = string.Empty;

		if(m_Model == null)
			return;
			
		if(m_Model.shopType == 0)
			return;

		if(m_Model.priceType == 0)
		{
			Util.show(m_GoNotForSale);
			m_Warning = I2.Loc.ScriptLocalization.Cuahangkhongbanvatphamnay;
			return;
		}

		if(m_Model.shopNumber == 0)
		{
			Util.show(m_GoOutOfStock);
			m_Warning = I2.Loc.ScriptLocalization.Vatphamhethang;
			return;
		}
	}
}
