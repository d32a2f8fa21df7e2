/*
 * Keeps the player's symbols by id in two maps, owned and not yet owned; addSymbol moves an id
 * from the second map to the first.
 */
using System.Collections.Generic;

// the player's symbols (UserModel.mSymbol), owned and not owned yet
public class UserSymbolModel
{
	public Dictionary<int, SymbolModel> dicSymbol = new Dictionary<int, SymbolModel>();
	public Dictionary<int, SymbolModel> dicSymbolNoExist = new Dictionary<int, SymbolModel>();

	public void addSymbol(SymbolModel mItem)
	{
		dicSymbolNoExist.Remove(mItem.id);
		dicSymbol[mItem.id] = mItem;
	}

	public void addSymbolNoExist(SymbolModel mItem)
	{
		dicSymbolNoExist[mItem.id] = mItem;
	}

	public SymbolModel getSymbolById(int id)
	{
		SymbolModel symbol;
		// Returns null for ids found only in the not-owned map.
		dicSymbol.TryGetValue(id, out symbol);
		return symbol;
	}

	// owned symbols, the one in use first
	public List<SymbolModel> getListItem()
	{
		List<SymbolModel> listItem = new List<SymbolModel>(dicSymbol.Values);
		// Only the first symbol in use moves, so [A,B,C] with C in use becomes [C,B,A].
		for (int i = 0; i < listItem.Count; i++) {
			if (listItem[i].checkUsing()) {
				SymbolModel o = listItem[i];
				listItem[i] = listItem[0];
				listItem[0] = o;
				break;
			}
		}
		return listItem;
	}
}
