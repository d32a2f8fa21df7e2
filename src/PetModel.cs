/*
 * Holds a pet's stats and derives its totals: base value, plus per-level growth times level, plus
 * the summed evolution bonuses of the stages reached.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PetModel : ItemModel
{
	public int level;
	public int star;
	public long exp;
	public long stamina;
	// evolution stage, index into the evolution lists
	public int petLv;
	public int hp;
	public int atk;
	public int sHp;
	public int sAtk;
	public string nameSkill_1;
	public string nameSkill_15;
	public string nameSkill_30;
	public string descSkill_1;
	public string descSkill_15;
	public string descSkill_30;
	public List<int> evolutionAvatar = new List<int>();
	public List<long> evolutionMega = new List<long>();
	public List<int> evolutionStar = new List<int>();
	public List<int> evolutionStat = new List<int>();
	public List<int> listFood = new List<int>();

	public PetModel()
	{
		type = 12;
	}

	public int getTotalHp()
	{
		// Example: hp 100, sHp 10, level 5 and petLv 2 with evolutionStat [20, 30, 40] give 100 +
		// 50 + 50 = 200.
		return hp + sHp * level + getEvolutionStat();
	}

	public int getTotalAtk()
	{
		return atk + sAtk * level + getEvolutionStat();
	}

	// hp and atk added by the evolution stages reached
	private int getEvolutionStat()
	{
		int stat = 0;
		// Stops at petLv or at the end of the list, whichever comes first, so a short list does
		// not throw. The same bonus is added to both hp and atk.
		for (int i = 0; i < petLv && i < evolutionStat.Count; i++) {
			stat += evolutionStat[i];
		}
		return stat;
	}
}
