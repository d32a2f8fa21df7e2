using System;

/// <summary>
/// The tables of Pack/Database/database as JsonUtility reads them (DatabaseModel builds its
/// lookups from these). payOff is flat [type, rank, price] triples, unlockGadget [slot, level] pairs.
/// </summary>
[Serializable]
public class DatabaseData
{
	public HeroModel[] hero;
	public AvatarModel[] avatar;
	public PetModel[] pet;
	public BombModel[] bomb;
	public ItemConsumeModel[] itemConsume;
	public MaterialModel[] material;
	public PetFoodModel[] petFood;
	public StoneModel[] stone;
	public UFOModel[] ufo;
	public ItemGadgetModel[] gadget;
	public UserAvatarModel[] userAvatar;
	public RankModel[] rank;
	public VIPBenefit[] vip;
	public ClanConfigModel[] clanConfig;
	public UpgradeBombModel[] upgradeBomb;
	public MapModel[] map;
	public long[] payOff;
	public int[] unlockGadget;
	public int iconChat;
}
