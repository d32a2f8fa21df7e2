/*
 * After all other Updates run, centres this camera on the local player once a battle with a core
 * exists.
 */
using UnityEngine;

/// <summary>
/// Keeps the battle camera on the local player.
/// </summary>
public class FollowCamera : MonoBehaviour
{
	void LateUpdate()
	{
		BattleModel battle = UserModel.getInstance().mBattle;
		if (battle == null || battle.mGame == null || battle.mGame.gamecore == null)
		{
			return;
		}
		Player me = battle.mGame.gamecore.currentPlayer;
		if (me != null && me.playerControl != null)
		{
			Vector3 target = me.playerControl.transform.position;
			// Only x and y follow the player; the camera keeps its own z.
			transform.position = new Vector3(target.x, target.y, transform.position.z);
		}
	}
}
