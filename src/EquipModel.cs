using System.Collections.Generic;

public class EquipModel
{
	public const int TYPE_AVATAR = 4, TYPE_BOOM = 7, TYPE_PET = 12, TYPE_HERO = 17;
	public string barrier;
	public int type;
	public List<ItemModel> lstItemModel = new List<ItemModel> ();
	public List<SymbolModel> lstSymbolModel = new List<SymbolModel> ();
	public List<UFOModel> lstUFOModel = new List<UFOModel> ();

	/// <summary>
	/// The three lists are created empty by their initializers, so the Clear calls leave them
	/// unchanged; barrier defaults to an empty string.
	/// </summary>
	public EquipModel (int type, string barrier="")
	{
		this.type = type;
		this.barrier = barrier;
		lstItemModel.Clear ();
		lstSymbolModel.Clear ();
		lstUFOModel.Clear ();
	}
}
