/*
 * Serializable wrappers that each hold one array of model records under a fixed field name, so
 * Unity's serializer can fill a whole list as one object.
 */
using UnityEngine;
using System;

[Serializable]
public class DatabaseItemUse{
	public ItemUseModel[] lstItem;
}

[Serializable]
public class DatabaseMap{
	public GateBossModel[] gate_boss;
}

[Serializable]
public class DataElementMonster{
	public DataElementMonsterModel[] dataElementMonster;
}

[Serializable]
public class DataSymbol{
	public SymbolModel[] symbol;
}

[Serializable]
public class DataTipAction{
	public TipActionModel[] tip_action;
}
