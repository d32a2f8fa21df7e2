/*
 * Mutable static tuning values for the game: grid edge, speed and fire length limits, bomb count
 * and timing, role flags, a read threshold and two marker strings; any code can change them at
 * runtime.
 */
using System.Collections.Generic;

public  class BoomConfig
{
	public BoomConfig(){}

	/// <summary>
	/// Divides by 10, e.g. 25 gives 2.5.
	/// </summary>
	public static float parseSpeed(int speed){
		return speed/10f;
	}
	public static float squareEdge=0.55f;
	public static float startFireLength=4.05f;
	public static float startSpeed=2f;
	public static float PlayerCollider = 0.15f;

	public static float increaseStepSpeed = 0.1f; // ++ speed
	public static float increaseFireLength = 0.55f; //++ lengFire

	public static int maxBomb = 5;
	public static float maxSpeed = 4;
	public static float maxFireLength= 4.05f;

	public static int startBomb=5;
	public static float boomTimeWait = 3f;
	public static float boomTimeExsit = 0f;
	/// <summary>
	/// Computed once from squareEdge, 5 × 0.55 = 2.75; later changes to squareEdge don't update it.
	/// </summary>
	public static float boomStepFireLength = 5*squareEdge;

	public static bool isServer = true;
	public static bool isClient = true;

	public static float DistanceToMove = 0.4f;

	public static int requireByteReadMin = 6;

	public static List<string> magics = new List<string>(new string[]{"K2", "K3"});
	public static string MAGIC_IN_GAME = "K3";
	public static string MAGIC_OUT_GAME = "K2";
}
