/*
 * Keeps the UFOs a user owns in dicUFO and those not owned in dicUFONoExist, both keyed by idItem.
 * Adding an owned UFO removes it from the other map, and a repeated id replaces the stored entry.
 */
using System;
using System.Collections.Generic;

public class UserUFOModel
{
	public Dictionary<int, UFOModel> dicUFO;
	public Dictionary<int, UFOModel> dicUFONoExist;
	
	
	public UserUFOModel ()
	{
		this.dicUFO = new Dictionary<int, UFOModel>();
		this.dicUFONoExist = new Dictionary<int, UFOModel>();
	}
	
	public void addUFO(UFOModel mItem)
	{
		if(this.dicUFONoExist.ContainsKey(mItem.idItem)){
			this.dicUFONoExist.Remove(mItem.idItem);
		}
		if(!this.dicUFO.ContainsKey(mItem.idItem)){
			this.dicUFO.Add(mItem.idItem, mItem);
		}else{
			this.dicUFO[mItem.idItem] = mItem;
		}
	}
	
	public void addUFONoExist(UFOModel mItem)
	{
		if(!this.dicUFONoExist.ContainsKey(mItem.idItem)){
			this.dicUFONoExist.Add(mItem.idItem, mItem);
		}else{
			this.dicUFONoExist[mItem.idItem] = mItem;
		}
	}
	
	public UFOModel getUFOById(int idUFO)
	{
		if(this.dicUFO.ContainsKey(idUFO)){
			return this.dicUFO[idUFO];
		}
		return null;
	}
	
	public List<UFOModel> getListItem()
	{
		List<UFOModel> listItem = new List<UFOModel>();
		foreach (KeyValuePair<int, UFOModel> ufo in dicUFO)
		{
			listItem.Add(ufo.Value);
		}
		// Swaps the first UFO whose checkUsing is true into index 0, so [A, B, C] with C in use
		// becomes [C, B, A]. The rest stay in the order the dictionary enumerates them.
		for (int i = 0; i < listItem.Count; i++) {
			if(listItem[i].checkUsing()){
				UFOModel o = listItem[i];
				listItem[i] = listItem[0];
				listItem[0] = o;
				break;
			}
		}
		return listItem;
	}

	public List<System.Object> getListItemPool()
	{
		List<System.Object> listItem = new List<System.Object>();
		List<UFOModel> listUFO = getListItem();
		for (int i = 0; i < listUFO.Count; i++) {
			listItem.Add(listUFO[i]);
		}
		return listItem;
	}
}
