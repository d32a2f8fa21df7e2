/*
 * Popup that lets the player choose how many items of one inventory stack to sell, shows the total
 * price and sends the sale. fillData builds the view and sets the count to 1 through
 * onChangeNumber. The less/more buttons change the count by a tap or by holding: PointerDown,
 * Update→HoldOnMouse and PointerUp share the type, press-point, hold-time and distance fields.
 * onSell sends the request. When event 77 arrives, the popup lowers the stack, calls the callback
 * set by showYourSelf and closes itself.
 */
using System;
using com.proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PopupSellItem : GameStateListener
{
	[SerializeField]
	private ItemGift m_ItemGift;
	
	[SerializeField]
	private Text m_TxtName;
	
	[SerializeField]
	private Text m_TxtDetal;

	[SerializeField]
	private Text m_TxtNumber;
	
	[SerializeField]
	private Text m_TxtPriceTotal;
	
	[SerializeField]
	private Text m_TxtLevel;

	[SerializeField]
	private Image m_ImgLess;
	
	[SerializeField]
	private Image m_ImgMore;
	
	[SerializeField]
	private GameObject m_GoContent;
	
	public delegate void PopupSellItemDelegate(ShopModel model);
	
	private PopupSellItemDelegate m_SellSuccessCB;

	/// <summary>
	/// A release within TIME_CLICK counts as one tap, and holding until TIME_HOLD starts the
	/// repeat. A release between 0.2 and 0.3 s changes nothing.
	/// </summary>
	private static float TIME_HOLD = .3f;
	private static float TIME_CLICK = .2f;
	/// <summary>
	/// Chosen sell count, kept between 1 and the stack size by onChangeNumber.
	/// </summary>
	private long m_Number;
	private ShopModel m_Model;
	private Vector3 m_PointMouseDown;
	private float m_TimeHold;
	private float m_Distance;
	/// <summary>
	/// "less" or "more" while an arrow is pressed, empty after release and null before the first
	/// press. onChangeNumber treats both empty and null as a reset to 1.
	/// </summary>
	private string m_Type;
	
	public PopupSellItem()
	{
	}
	
	public void fillData(ShopModel model)
	{
		m_Model = model;
		
		// Hidden first, and shown again below only for a positive levelToShow.
		Util.hide(m_TxtLevel.transform.parent.gameObject);

		m_ItemGift.fillData(model.itemModel.type, model.itemModel.imgId, model.itemModel.rank, model.numberUsedToShow, string.Empty, false);
		m_TxtName.text = model.itemModel.itemName;

		int level = model.levelToShow;
		if(level > 0)
		{
			Util.show(m_TxtLevel.transform.parent.gameObject);
			m_TxtLevel.text = level + string.Empty;
		}	

		string sys = ToolTipReview.getSysName(model.itemModel.type, ToolTipReview.getSysIndex(model.itemModel));
		string type = ToolTipReview.getTypeName(model.itemModel.type);
		string detail = string.Empty;

		// With a stack of one there is nothing to choose, so both arrows are made fully
		// transparent and their EventTriggers disabled.
		if(model.itemModel.number > 1)
		{
			m_ImgLess.color = new Color(1, 1, 1, 1);
			m_ImgLess.GetComponent<EventTrigger>().enabled = true;

			m_ImgMore.color = new Color(1, 1, 1, 1);
			m_ImgMore.GetComponent<EventTrigger>().enabled = true;
		}
		else
		{
			m_ImgLess.color = new Color(1, 1, 1, 0);
			m_ImgLess.GetComponent<EventTrigger>().enabled = false;

			m_ImgMore.color = new Color(1, 1, 1, 0);
			m_ImgMore.GetComponent<EventTrigger>().enabled = false;
		}
		// Each detail line is added only when its text is non-empty, so missing parts leave no
		// blank label.
		if(!string.IsNullOrEmpty(type))
			detail += I2.Loc.ScriptLocalization.Loai + " " + type + "\n";
		if(!string.IsNullOrEmpty(sys))
			detail += I2.Loc.ScriptLocalization.He + " " + sys + "\n";
		if(!string.IsNullOrEmpty(model.itemModel.Desc))
		{
			detail += model.itemModel.Desc;
		}
		m_TxtDetal.text = detail;

		// m_Type is empty or null here, so this sets the count to 1 and prints the price of one
		// unit.
		onChangeNumber();
	}
	
	/// <summary>
	/// Applies the pending step to m_Number, then redraws the count and the total. Example: stack
	/// 4, unit price 50, count 4 and "more" gives 5, clamped to 4, total 200; count 1 and "less"
	/// gives 0, reset to 1, total 50.
	/// </summary>
	public void onChangeNumber()
	{
		if(string.IsNullOrEmpty(m_Type))
		{
			m_Number = 1;
		}
		else if(m_Type.Equals("less"))
		{
			m_Number --;
			
			if(m_Number <= 0)
			{
				m_Number = 1;
			}
		}
		else if(m_Type.Equals("more"))
		{
			m_Number ++;

			if(m_Number >= m_Model.itemModel.number)
			{
				m_Number = m_Model.itemModel.number;
			}
		}
		
		// The unit price comes from the same dataPayOff table, indexed by type and rank, that the
		// shop uses for the listed price.
		long pricetotal = m_Number * DatabaseModel.getInstance().dataPayOff[m_Model.itemModel.type][m_Model.itemModel.rank];
		m_TxtPriceTotal.text = pricetotal + string.Empty;
		m_TxtNumber.text = m_Number + string.Empty;
	}
	
	/// <summary>
	/// Called with "less" or "more". It stores the press point that HoldOnMouse and PointerUp
	/// measure drift from.
	/// </summary>
	public void PointerDown(string type)
	{
		m_PointMouseDown = Input.mousePosition;
		m_Type = type;
	}
	
	public void PointerUp()
	{
		if(Input.GetMouseButtonUp(0))
		{
			// A tap needs the pointer within 20 units and a press longer than zero but at most
			// TIME_CLICK. Example: 0.15 s steps once, 0.25 s does nothing, and 0.5 s has already
			// stepped while held.
			if(m_Distance <= 20 && m_TimeHold > 0 && m_TimeHold <= TIME_CLICK)
			{
				onChangeNumber();
			}
			
			// Cleared so the next press starts fresh and holding no longer repeats.
			m_Type = string.Empty;
			m_Distance = 0;
			m_TimeHold = 0;
		}
	}
	
	/// <summary>
	/// Runs every frame from Update. While the left button is down and the pointer stays within 20
	/// units of the press point, it adds the frame time. Once past TIME_HOLD it steps the count
	/// once per frame. Drifting farther pauses the timer without resetting it.
	/// </summary>
	private void HoldOnMouse(float deltaTime)
	{
		if(Input.GetMouseButton(0))
		{
			m_Distance = Vector3.Distance(m_PointMouseDown, Input.mousePosition);
			if(m_Distance <= 20)
			{
				m_TimeHold += deltaTime;
			
				if(m_TimeHold >= TIME_HOLD)
				{
					onChangeNumber();
				}
			}
		}
	}

	/// <summary>
	/// Sends the chosen count. The popup stays open until event 77 reaches ProcessKEvent.
	/// </summary>
	public void onSell()
	{
		Game.GetInstance().session.shopSellItem(m_Model.itemModel.type, m_Model.itemModel.idItem, m_Number);
	}
	
	/// <summary>
	/// Shrinks the content to zero scale, then destroys the whole popup.
	/// </summary>
	public void onClose()
	{		
		StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
			Destroy(gameObject);
		})));
	}
	
	/// <summary>
	/// Only the last callback given is kept.
	/// </summary>
	public void onSellSuccessCB(PopupSellItemDelegate func)
	{
		m_SellSuccessCB = func;
	}
	
	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		
		if(eventId == 77)
		{
			CommonVector pVector = K2Socket1.parse<CommonVector>(data);
			RewardModel.parseListReward(pVector.aNumber);
			
			Util.ShowToast(I2.Loc.ScriptLocalization.Banthanhcong, 2.0f);
			// The stack is lowered before the inventory call and the callback, so both receive the
			// remaining count.
			m_Model.itemModel.number -= m_Number;
			UserModel.getInstance().inventory.addInventer(m_Model.itemModel);
			
			if(m_SellSuccessCB != null)
				m_SellSuccessCB(m_Model);
			
			onClose();
		}
	}

	/// <summary>
	/// fillData and the callback are set right after Instantiate, before Start plays the opening
	/// scale.
	/// </summary>
	public static void showYourSelf(ShopModel model, PopupSellItemDelegate onSellSuccessCallback)
	{
		GameObject pfb = Instantiate(Util.createPrefab("Prefabs/ShopScene/PopupSellItem")) as GameObject;
		pfb.transform.SetParent(Util.CanvasPopupPanel);

		var popup = pfb.GetComponent<PopupSellItem>();
		popup.fillData(model);
		popup.onSellSuccessCB(onSellSuccessCallback);
	}

	private void Start ()
	{
		m_GoContent.transform.localScale = Vector3.zero;
		StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true, null));
	}
		
	private void Update ()
	{
		HoldOnMouse(Time.deltaTime);
	}
}
