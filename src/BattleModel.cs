/*
 * Holds the state for joining a battle: game scene, server host and port, table setup, team key,
 * join time and a zombie flag.
 */
using System;

using com.proto;

public class BattleModel {
	public static float TIME_OUT_JOIN_BATTLE = 15f;
	public const int MODE_VN = 0;
	public const int MODE_GLOBAL = 1;

	public GameScene mGame;

	public int  mPortGame;
	
	public string  mHostGame = string.Empty;

	public ProtoInitTable table;

	public String teamKey = string.Empty;

	public float timeJoinBattle;

	public bool isZombieBattle;

	public BattleModel() {
	}
	
}
