/// <summary>
/// Battle actions HotKey maps to keys: hero skill, pet skill, revival.
/// </summary>
public enum HotKeyEnum
{
	SkillHero,
	SkillPet,
	Revival
}
