// a skill button in battle: the hero's, the pet's, or a battle item
public class SkillModel
{
	public const int SKILL_HERO = 1;
	public const int SKILL_PET = 2;
	public const int ITEM_EQUIP = 3;

	public int id;
	public int type;
}
