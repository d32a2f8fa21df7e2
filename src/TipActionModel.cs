/*
 * Serializable tip action record: id, name and description text.
 */
using System;

[Serializable]
public class TipActionModel
{
	public int id;
	public string name;
	public string desc;
}
