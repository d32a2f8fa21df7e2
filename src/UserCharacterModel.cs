/// <summary>
/// Totals of a worn set (hero, costume, pet, UFO, gadgets) as the equipment screen shows them.
/// </summary>
public class UserCharacterModel
{
	/// <summary>
	/// Summed hp and atk of the worn pieces, read through TotalHp and TotalAtk.
	/// </summary>
	private int hp;
	private int atk;
	public int addLengthMin;
	public int addLengthMax;
	public float addSpeedMin;
	public float addSpeedMax;
	public int addBoomMin;
	public int addBoomMax;

	/// <summary>
	/// Starts every total at zero, so repeated calls don't double-count; any lookup that returns
	/// null adds nothing.
	/// </summary>
	public void ProcessHpAtkData(PlayerAvatar avatar)
	{
		hp = 0;
		atk = 0;
		addLengthMin = addLengthMax = addBoomMin = addBoomMax = 0;
		addSpeedMin = addSpeedMax = 0;
		UserInventoryModel inventory = UserModel.getInstance().inventory;
		HeroModel hero = inventory.getHero(avatar.getAvatarId(PlayerAvatar.CHARACTER));
		if (hero != null) {
			hp += hero.getTotalHp();
			atk += hero.getTotalAtk();
		}
		AvatarModel costume = inventory.getAvatar(avatar.getAvatarId(PlayerAvatar.AVATAR));
		if (costume != null) {
			hp += costume.getTotalHp();
			atk += costume.getTotalAtk();
		}
		PetModel pet = inventory.getPet(avatar.getAvatarId(PlayerAvatar.PET));
		if (pet != null) {
			hp += pet.getTotalHp();
			atk += pet.getTotalAtk();
		}
		// The UFO comes from UserModel's UFO list, not the inventory, and adds raw hp and atk.
		UFOModel ufo = UserModel.getInstance().mUFO.getUFOById(avatar.getAvatarId(PlayerAvatar.UFO));
		if (ufo != null) {
			hp += ufo.hp;
			atk += ufo.atk;
		}
		// Gadget bonuses go into the Min fields only.
		foreach (GadgetStruct slot in PlayerAvatar.GADGET.Values) {
			ItemGadgetModel gadget = inventory.getItemGadget(avatar.getAvatarId(slot.access_Id));
			if (gadget != null) {
				addLengthMin += gadget.addLength;
				addSpeedMin += gadget.addSpeed;
				addBoomMin += gadget.addBoom;
			}
		}
		// Max copies Min, so each range is one value: gadgets adding length 1 and 2 give 3 to 3.
		addLengthMax = addLengthMin;
		addSpeedMax = addSpeedMin;
		addBoomMax = addBoomMin;
	}

	public int TotalHp()
	{
		return hp;
	}

	public int TotalAtk()
	{
		return atk;
	}
}
