// events drawn with the balloon image (ids 6..10 are the hero events)
public enum EventEnum
{
	FreeEnergy = 11,
	LevelUp = 12,
	SuperLevel = 13,
	Glory = 14,
	Famous = 15,
	Invincible = 16,
	Discovery = 17
}
