using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key bindings of the battle skills; key holds the current ones.
/// </summary>
public class HotKey
{
	public static HotKey key = new HotKey();

	public Dictionary<HotKeyEnum, KeyCode> dictKey = new Dictionary<HotKeyEnum, KeyCode>();

	public HotKey()
	{
		dictKey[HotKeyEnum.SkillHero] = KeyCode.Q;
		dictKey[HotKeyEnum.SkillPet] = KeyCode.W;
		dictKey[HotKeyEnum.Revival] = KeyCode.R;
	}

	public KeyCode getKeyCode(HotKeyEnum k)
	{
		return dictKey[k];
	}
}
