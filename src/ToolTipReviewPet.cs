/*
 * Builds and animates a pet detail popup. showYourself creates the prefab, stores up to three
 * action callbacks, then fillData slides the panel in and fills the current and next evolution
 * images, stats text, skill slots and action buttons. The pet model saved by fillData is read
 * again later: upgradeSuccess redraws the evolution images from it, SkillPetOnClick reads skill
 * names and descriptions from it, and the next-stage icon opens the upgrade popup with it. onClick
 * runs the chosen callback and closes, while onClose slides the panel out to the right before
 * destroying it.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ToolTipReviewPet : BaseToolTip
{
	/// <summary>
	/// Cap applied to the type and description text widths so longer text wraps instead of widening
	/// the panel.
	/// </summary>
	private static float PREFERRED_WIDTH = 540f;

	/// <summary>
	/// Start and end offsets for the slide animation: the panel enters from 950 units left of
	/// centre and leaves toward 950 units right.
	/// </summary>
	private static Vector2 v2_in = new Vector2(-950f, 0f);

	private static Vector2 v2_out = new Vector2(950f, 0f);

	[SerializeField]
	private ItemGift m_ItemGift;

	[SerializeField]
	private ItemGift m_PetLv2;

	[SerializeField]
	private Text m_TxtName;

	[SerializeField]
	private Text m_TxtType;

	[SerializeField]
	private Text m_TxtDesc;

	[SerializeField]
	private GameObject m_GoContent;

	[SerializeField]
	private GameObject m_GoAction;

	[SerializeField]
	private GameObject m_UpgradeArrow;

	[SerializeField]
	private GameObject m_GoPetLv2;

	[SerializeField]
	private GameObject m_UpgradeSuccess;

	public Image[] iconSkillPet;

	public Text[] txt_Name_Skill_Pet;

	public GameObject lockLevelSkill_15;

	public GameObject lockLevelSkill_30;

	/// <summary>
	/// Pet shown by the last fillData call; upgradeSuccess, SkillPetOnClick and the next-stage
	/// click handler all depend on it being set.
	/// </summary>
	private PetModel data;

	/// <summary>
	/// One slot per action button, filled by onClickCallback and run by onClick.
	/// </summary>
	private BaseToolTip.BaseToolTipDelegate[] m_ActionCBs = new BaseToolTip.BaseToolTipDelegate[3];

	/// <summary>
	/// Must run after onClickCallback when opened through showYourself; a null labelActions hides
	/// the whole action bar.
	/// </summary>
	public void fillData(Vector3 worldPoint, PetModel petModel, string[] labelActions = null)
	{
		data = petModel;
		// A missing fragment entry counts as zero owned fragments in the description.
		PetFragmentModel petFragment = UserModel.getInstance().inventory.getPetFragment(data.idItem);
		long number = 0L;
		if (petFragment != null)
		{
			number = petFragment.number;
		}
		// Places the panel at the off-screen start offset so PopupMove animates it to centre; the
		// guide scene starts only once the slide finishes.
		m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_in;
		StartCoroutine(Util.PopupMove(m_GoContent, Vector3.zero, true, new CallFunc(delegate
		{
			GuideManager.getInstance().initGuideScene("EquipPetShow");
		})));
		// The current-stage image falls back to imgId at petLv 0, otherwise uses
		// evolutionAvatar[petLv - 1]; the two checks together cover petLv from 1 to Count. For
		// example, with three avatars and petLv 2 this picks index 1, and with petLv 3 it picks
		// index 2.
		int num = petModel.imgId;
		if (petModel.evolutionAvatar.Count > 0 && petModel.evolutionAvatar.Count > petModel.petLv && petModel.petLv > 0)
		{
			num = petModel.evolutionAvatar[petModel.petLv - 1];
		}
		if (petModel.evolutionAvatar.Count == petModel.petLv && petModel.petLv > 0)
		{
			num = petModel.evolutionAvatar[petModel.petLv - 1];
		}
		// -1 marks that no further evolution stage exists; it is set to evolutionAvatar[petLv]
		// only while Count is greater than petLv, so with three avatars and petLv 3 it stays -1.
		int num2 = -1;
		bool upgrade = true;
		if (petModel.evolutionAvatar.Count > 0 && petModel.evolutionAvatar.Count > petModel.petLv)
		{
			num2 = petModel.evolutionAvatar[petModel.petLv];
			long number2 = 0L;
			if (UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA) != null)
			{
				number2 = UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA).number;
			}
			if (number2 < data.evolutionMega[petModel.petLv] || petModel.star < data.evolutionStar[petModel.petLv])
			{
				upgrade = false;
			}
		}
		m_PetLv2.fillData(petModel.type, num2, petModel.rank);
		m_ItemGift.fillData(petModel.type, num, petModel.rank);
		// With no next stage, the second icon and the arrow between the two icons are hidden.
		if (num2 == -1)
		{
			m_GoPetLv2.SetActive(false);
			m_UpgradeArrow.SetActive(false);
		}
		ItemGift gift = m_GoPetLv2.GetComponent<ItemGift>();
		// Clicking the next-stage icon opens the upgrade popup for the same pet.
		m_PetLv2.onClickCallback((BaseItemUI.BaseItemUIDelegate)delegate
		{
			ToolTipUpgradePet.showYourself(Vector3.zero, data);
		});
		m_TxtName.text = petModel.itemName;
		string typeName = getTypeName(petModel.type);
		string strType = ScriptLocalization.Loai;
		// getTypeName returns an empty string for unmapped type codes, and in that case the type
		// line is left blank rather than showing only the label.
		m_TxtType.text = (string.IsNullOrEmpty(typeName) ? string.Empty : (strType + " " + typeName));
		string text = string.Empty;
		string capDo = ScriptLocalization.Capdo;
		string kinhNghiem = ScriptLocalization.Kinhnghiem;
		string sao = ScriptLocalization.Sao;
		string strFragment = ScriptLocalization.Somanhghep;
		string mau = ScriptLocalization.Mau;
		string tanCong = ScriptLocalization.Tancong;
		string text2 = ScriptLocalization.Kynang;
		string moiCap = ScriptLocalization.Moicap;
		// One line each for level, experience against ExpPetUpLevel, stars, owned fragments
		// against FragmentPetUpStar, total HP and attack with their per-level gain in brackets,
		// and a closing skill label. For example, with level 5, 40 experience and 2 fragments, the
		// second line reads "<label> 40/<ExpPetUpLevel(5, rank)>".
		text = capDo + " " + petModel.level + "\n" + kinhNghiem + " " + petModel.exp + "/" + BombConstant.ExpPetUpLevel(petModel.level, petModel.rank) + "\n" + sao + " " + petModel.star + "\n" + strFragment + " " + number + "/" + BombConstant.FragmentPetUpStar(data.level, data.rank) + "\n" + mau + " " + petModel.getTotalHp() + " [+" + petModel.sHp + moiCap + "]\n" + tanCong + " " + petModel.getTotalAtk() + " [+" + petModel.sAtk + moiCap + "]\n" + text2 + "\n";
		if (!string.IsNullOrEmpty(text))
		{
			m_TxtDesc.text = text;
		}
		else
		{
			string strOri = ScriptLocalization.Nguon;
			m_TxtDesc.text = "[" + strOri + " " + UserModel.getInstance().userName + "]";
		}
		// Only shrinks the LayoutElement when the text would exceed 540; shorter text keeps the
		// prefab's width.
		if (m_TxtType.preferredWidth > PREFERRED_WIDTH)
		{
			m_TxtType.GetComponent<LayoutElement>().preferredWidth = PREFERRED_WIDTH;
		}
		if (m_TxtDesc.preferredWidth > PREFERRED_WIDTH)
		{
			m_TxtDesc.GetComponent<LayoutElement>().preferredWidth = PREFERRED_WIDTH;
		}
		// The three name labels must line up with the skills unlocked at levels 1, 15 and 30, the
		// same order SkillPetOnClick uses.
		txt_Name_Skill_Pet[0].text = petModel.nameSkill_1;
		txt_Name_Skill_Pet[1].text = petModel.nameSkill_15;
		txt_Name_Skill_Pet[2].text = petModel.nameSkill_30;
		for (int i = 0; i < iconSkillPet.Length; i++)
		{
			// Skill icons are numbered from 1, so array slot i shows skill i + 1 of this pet's
			// image id.
			iconSkillPet[i].sprite = Util.createSpriteSkill(SkillModel.SKILL_PET, petModel.imgId, i + 1);
		}
		// Lock overlays cover a skill until the pet reaches its unlock level: 15 for the second
		// skill and 30 for the third.
		if (petModel.level >= 15)
		{
			Util.hide(lockLevelSkill_15);
		}
		else
		{
			Util.show(lockLevelSkill_15);
		}
		if (petModel.level >= 30)
		{
			Util.hide(lockLevelSkill_30);
		}
		else
		{
			Util.show(lockLevelSkill_30);
		}
		if (labelActions == null)
		{
			Util.hide(m_GoAction);
			return;
		}
		Util.show(m_GoAction);
		int num3 = 0;
		// Every child button is hidden first and shown again only when it has a matching non-empty
		// label. For example, labels {"", "Equip"} over three buttons show only the second one.
		for (int j = 0; j < m_GoAction.transform.childCount; j++)
		{
			GameObject obj = m_GoAction.transform.GetChild(j).gameObject;
			Util.hide(obj);
			if (j < labelActions.Length)
			{
				string text3 = labelActions[j];
				if (!string.IsNullOrEmpty(text3))
				{
					num3++;
					Util.show(obj);
					obj.GetComponentInChildren<Text>().text = text3;
				}
			}
		}
		// If every label was empty, the empty action bar is hidden as well.
		if (num3 == 0)
		{
			Util.hide(m_GoAction);
		}
	}

	/// <summary>
	/// Coroutine to be started with StartCoroutine after fillData has set the pet. It shows the
	/// success effect, redraws both evolution images from the stored pet's current petLv using the
	/// same rules as fillData, then hides the effect after one second.
	/// </summary>
	public IEnumerator upgradeSuccess()
	{
		m_UpgradeSuccess.SetActive(true);
		PetModel dataPet = data;
		int petLv1Id = dataPet.imgId;
		if (dataPet.evolutionAvatar.Count > 0 && dataPet.evolutionAvatar.Count > dataPet.petLv && dataPet.petLv > 0)
		{
			petLv1Id = dataPet.evolutionAvatar[dataPet.petLv - 1];
		}
		if (dataPet.evolutionAvatar.Count == dataPet.petLv && dataPet.petLv > 0)
		{
			petLv1Id = dataPet.evolutionAvatar[dataPet.petLv - 1];
		}
		int pet2Id = -1;
		bool upgrade = true;
		if (dataPet.evolutionAvatar.Count > 0 && dataPet.evolutionAvatar.Count > dataPet.petLv)
		{
			pet2Id = dataPet.evolutionAvatar[dataPet.petLv];
			long number = 0L;
			if (UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA) != null)
			{
				number = UserModel.getInstance().inventory.getItem(ItemConsumeModel.GEM_OMEGA).number;
			}
			if (number < data.evolutionMega[dataPet.petLv] || dataPet.star < data.evolutionStar[dataPet.petLv])
			{
				upgrade = false;
			}
		}
		m_PetLv2.fillData(dataPet.type, pet2Id, dataPet.rank);
		m_ItemGift.fillData(dataPet.type, petLv1Id, dataPet.rank);
		if (pet2Id == -1)
		{
			m_GoPetLv2.SetActive(false);
			m_UpgradeArrow.SetActive(false);
		}
		yield return new WaitForSeconds(1f);
		m_UpgradeSuccess.SetActive(false);
	}

	/// <summary>
	/// Copies callbacks into the three fixed slots. Slots with no matching entry, or all slots when
	/// the array is null, are cleared; entries beyond the third are dropped.
	/// </summary>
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
	/// An out-of-range index returns without closing. Otherwise the callback, if any, runs before
	/// the BaseToolTip version of onClose, not this class's slide-out override.
	/// </summary>
	public void onClick(int index)
	{
		if (index < 0 || index >= m_ActionCBs.Length)
		{
			return;
		}
		if (m_ActionCBs[index] != null)
		{
			m_ActionCBs[index]();
		}
		base.onClose();
	}

	/// <summary>
	/// Slides the panel to the right-hand offset and destroys the whole popup only after the
	/// animation completes.
	/// </summary>
	public override void onClose()
	{
		StartCoroutine(Util.PopupMove(m_GoContent, v2_out, false, new CallFunc(delegate
		{
			UnityEngine.Object.Destroy(base.gameObject);
		})));
	}

	/// <summary>
	/// The id is the unlock level of the skill (1, 15 or 30), not an array index; any other value
	/// does nothing.
	/// </summary>
	public void SkillPetOnClick(int id)
	{
		switch (id)
		{
		case 1:
			ToolTipSkill.showYourSelf(m_GoContent.transform.position, data.nameSkill_1, data.descSkill_1);
			break;
		case 15:
			ToolTipSkill.showYourSelf(m_GoContent.transform.position, data.nameSkill_15, data.descSkill_15);
			break;
		case 30:
			ToolTipSkill.showYourSelf(m_GoContent.transform.position, data.nameSkill_30, data.descSkill_30);
			break;
		}
	}

	/// <summary>
	/// Maps a reward type code to its localized category label. Codes 1 and 2 share a label, and
	/// any code without a case returns an empty string.
	/// </summary>
	public static string getTypeName(int rewardType)
	{
		string empty = string.Empty;
		switch (rewardType)
		{
		case 1:
		case 2:
		{
			string str10 = ScriptLocalization.Tiente;
			empty = str10;
			break;
		}
		case 3:
		{
			string str11 = ScriptLocalization.Vatphamsudung;
			empty = str11;
			break;
		}
		case 4:
		{
			string str12 = ScriptLocalization.Title_Trangphuc;
			empty = str12;
			break;
		}
		case 7:
		{
			string str13 = ScriptLocalization.Bom;
			empty = str13;
			break;
		}
		case 8:
		{
			string str14 = ScriptLocalization.Khoangsan;
			empty = str14;
			break;
		}
		case 9:
		{
			string str15 = ScriptLocalization.Thucanchothucung;
			empty = str15;
			break;
		}
		case 10:
		{
			string str16 = ScriptLocalization.Manhthucung;
			empty = str16;
			break;
		}
		case 11:
		{
			string str17 = ScriptLocalization.Manhtrangphuc;
			empty = str17;
			break;
		}
		case 12:
		{
			string str18 = ScriptLocalization.Thucung;
			empty = str18;
			break;
		}
		case 17:
		{
			string str19 = ScriptLocalization.Nhanvat;
			empty = str19;
			break;
		}
		case 20:
		{
			string str20 = ScriptLocalization.Phukien;
			empty = str20;
			break;
		}
		case 28:
		{
			string str21 = ScriptLocalization.Danhhieu;
			empty = str21;
			break;
		}
		case 21:
		{
			string str22 = ScriptLocalization.Huyhieu;
			empty = str22;
			break;
		}
		case 22:
		{
			string str23 = ScriptLocalization.Huychuong;
			empty = str23;
			break;
		}
		}
		return empty;
	}

	/// <summary>
	/// Callbacks are registered before fillData so the action buttons are bound before they appear.
	/// </summary>
	public static void showYourself(Vector3 worldPoint, PetModel dataPet, string[] labelActions = null, BaseToolTip.BaseToolTipDelegate[] onActionCallbacks = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Util.createPrefab("Prefabs/ToolTip/ToolTipReviewPet")) as GameObject;
		gameObject.transform.SetParent(Util.CanvasPopupPanel);
		ToolTipReviewPet component = gameObject.GetComponent<ToolTipReviewPet>();
		component.onClickCallback(onActionCallbacks);
		component.fillData(worldPoint, dataPet, labelActions);
	}
}
