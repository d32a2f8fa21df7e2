/*
 * Material item whose constructor fixes type 8 and rank 1 and sets a localized description.
 */
using I2.Loc;

public class MaterialModel: ItemModel {
	public int atomic;
	public int materialType;
	public int point;
	public MaterialModel() : base() {
		type = 8;
		rank = 1;
		string desc = ScriptLocalization.Nguyenlieutinhchebom;
		Desc = desc;
	}
}
