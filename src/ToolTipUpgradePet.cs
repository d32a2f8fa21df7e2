/*
 * Shows a pet evolution popup that compares owned omega gems and stars against the requirements
 * for the pet's next stage and sends an upgrade request when confirmed. The panel slides in from
 * the left, and onClose slides it out to the right before destroying it.
 */
using com.proto;
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipUpgradePet : BaseToolTip
{
	private static float PREFERRED_WIDTH = 540f;

	private static Vector2 v2_in = new Vector2(-950f, 0f);

	private static Vector2 v2_out = new Vector2(950f, 0f);

	[SerializeField]
	private ItemGift m_ItemGift;

	[SerializeField]
	private ItemGift m_PetLv2;

	[SerializeField]
	private Text m_TxtNames;

	[SerializeField]
	private Text m_TxtDesc;

	[SerializeField]
	private Text m_TxtStar;

	[SerializeField]
	private Text m_TxtStat;

	[SerializeField]
	private GameObject m_GoContent;

	private PetModel data;

	private BaseToolTip.BaseToolTipDelegate[] m_ActionCBs = new BaseToolTip.BaseToolTipDelegate[3];

	public void fillData(Vector3 worldPoint, PetModel petModel, string[] labelActions = null)
	{
		data = petModel;
		PetFragmentModel petFragment = UserModel.getInstance().inventory.getPetFragment(data.idItem);
		long number = 0L;
		if (petFragment != null)
		{
			number = petFragment.number;
		}
		m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_in;
		StartCoroutine(Util.PopupMove(m_GoContent, Vector3.zero, true, new CallFunc(delegate
		{
			GuideManager.getInstance().initGuideScene("EquipPetShow");
		})));
		// The current-stage image uses the same rule as the review popup: imgId at petLv 0,
		// otherwise evolutionAvatar[petLv - 1].
		int imgId = petModel.imgId;
		if (petModel.evolutionAvatar.Count > 0 && petModel.evolutionAvatar.Count > petModel.petLv && petModel.petLv > 0)
		{
			imgId = petModel.evolutionAvatar[petModel.petLv - 1];
		}
		if (petModel.evolutionAvatar.Count == petModel.petLv && petModel.petLv > 0)
		{
			imgId = petModel.evolutionAvatar[petModel.petLv - 1];
		}
		int imgId2 = -1;
		if (petModel.evolutionAvatar.Count > 0 && petModel.evolutionAvatar.Count >= petModel.petLv)
		{
			imgId2 = petModel.evolutionAvatar[petModel.petLv];
		}
		string tangThem = ScriptLocalization.Tangthem;
		string mauVaCongThuCung = ScriptLocalization.Mauvacongthucung;
		// evolutionStat, evolutionMega and evolutionStar are all indexed by the current petLv,
		// meaning the values for the next evolution step.
		m_TxtStat.text = tangThem + petModel.evolutionStat[petModel.petLv] + mauVaCongThuCung;
		m_ItemGift.fillData(petModel.type, imgId, petModel.rank);
		m_PetLv2.fillData(petModel.type, imgId2, petModel.rank);
		long number2 = 0L;
		if (UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA) != null)
		{
			number2 = UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA).number;
		}
		// Shows owned versus required gems, for example "3 / 5" with three gems against a
		// requirement of five; a missing inventory entry counts as zero.
		m_TxtDesc.text = number2 + " / " + data.evolutionMega[petModel.petLv];
		m_TxtStar.text = petModel.star + " / " + data.evolutionStar[petModel.petLv];
		if (m_TxtDesc.preferredWidth > PREFERRED_WIDTH)
		{
			m_TxtDesc.GetComponent<LayoutElement>().preferredWidth = PREFERRED_WIDTH;
		}
	}

	public void onClickCallback(BaseToolTip.BaseToolTipDelegate[] onActionCallbacks)
	{
		for (int i = 0; i < m_ActionCBs.Length; i++)
		{
			m_ActionCBs[i] = null;
			if (onActionCallbacks != null && i < onActionCallbacks.Length)
			{
				m_ActionCBs[i] = onActionCallbacks[i];
			}
		}
	}

	/// <summary>
	/// Sends the upgrade request for this pet's idItem through the session, then calls the
	/// BaseToolTip version of onClose.
	/// </summary>
	public void onClick()
	{
		Game.GetInstance().session.petUpgrade(data.idItem);
		base.onClose();
	}

	public override void onClose()
	{
		StartCoroutine(Util.PopupMove(m_GoContent, v2_out, false, new CallFunc(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		})));
	}

	/// <summary>
	/// Callbacks are stored before fillData runs; no action labels are passed.
	/// </summary>
	public static void showYourself(Vector3 worldPoint, PetModel dataPet, BaseToolTip.BaseToolTipDelegate[] onActionCallbacks = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Util.createPrefab("Prefabs/ToolTip/ToolTipUpgradePet")) as GameObject;
		gameObject.transform.SetParent(Util.CanvasPopupPanel);
		ToolTipUpgradePet component = gameObject.GetComponent<ToolTipUpgradePet>();
		component.onClickCallback(onActionCallbacks);
		component.fillData(worldPoint, dataPet);
	}
}
