/*
 * Groups item, symbol and UFO model lists under one equipment type, whose value is one of the four
 * reward kinds taken from RewardModel, with an optional barrier string that defaults to empty.
 */
using System.Collections.Generic;

public class EquipModel
{
	public const int TYPE_AVATAR = RewardModel.AVATAR, TYPE_BOOM = RewardModel.BOMB, TYPE_PET = RewardModel.PET, TYPE_HERO = RewardModel.HERO;
	public string barrier;
	public int type;
	public List<ItemModel> lstItemModel = new List<ItemModel> ();
	public List<SymbolModel> lstSymbolModel = new List<SymbolModel> ();
	public List<UFOModel> lstUFOModel = new List<UFOModel> ();

	public EquipModel (int type, string barrier="")
	{
		this.type = type;
		this.barrier = barrier;
		lstItemModel.Clear ();
		lstSymbolModel.Clear ();
		lstUFOModel.Clear ();
	}
}
