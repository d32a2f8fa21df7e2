/*
 * Draws one battle unit and relays the local player's input. initData binds it to its Player and,
 * for the local player, makes it the handler of the scene's pad. movePlayer, jump, dash and
 * teleport place the sprite, while Update counts down the chat icon and status text and rescales
 * the health bar. processKeyInput turns arrows, the pad angle, the bomb button and hotkeys into
 * GameScene inputs. The status helpers read the bound Player's effect bits.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drawn player or monster (Player.playerControl). For the local player it also reads the keys,
/// the arrows, space for a bomb and the skill hotkeys, and the on-screen pad
/// (PanelController, whose handler it is).
/// </summary>
public class PlayerController : MonoBehaviour, PanelController.IPanelControlerHanlder
{
	public const int UP = 1;
	public const int DOWN = 2;
	public const int LEFT = 3;
	public const int RIGHT = 4;

	public Transform healthBar;
	public Transform curr_HealthBar;
	public GameObject ready;
	public Image chat_icon;
	public Text labelName;
	public Text labelStatus;
	[System.NonSerialized]
	public GGJump mJump;
	public bool lockMove;
	public bool isDeath;
	public int currentDirect = DOWN;
	public int[] avatarIds = new int[0];

	private Player mPlayer;
	private string playerName = string.Empty;
	private GameScene mGame;
	private float timeChatIcon;
	private float timeStatus;
	private bool plantBomb;
	private bool showHidden;

	void Awake()
	{
		// Reuses a GGJump already on the object and adds one only when none is found, so jump and
		// dash have one after Awake.
		if (mJump == null)
		{
			mJump = GetComponent<GGJump>();
		}
		if (mJump == null)
		{
			mJump = gameObject.AddComponent<GGJump>();
		}
	}

	GameScene game
	{
		get
		{
			if (mGame == null)
			{
				// The scene is looked up once and cached. If none is found, it stays null and is
				// searched for again on the next access.
				mGame = (GameScene)FindObjectOfType(typeof(GameScene));
			}
			return mGame;
		}
	}

	public void initData(Player player, string name, int ownerId, int type)
	{
		mPlayer = player;
		playerName = name;
		isDeath = false;
		lockMove = false;
		showHidden = false;
		if (chat_icon != null)
		{
			chat_icon.enabled = false;
		}
		if (ready != null)
		{
			// The ready marker is shown only for player units, not monsters.
			ready.SetActive(player.unitType == UnitUI.TYPE_PLAYER);
		}
		// Only the local player's controller receives the pad's bomb click and angle calls.
		if (isMe() && game.mInstance != null)
		{
			game.mInstance.mHandler = this;
		}
	}

	public void initAvatar(int[] ids)
	{
		avatarIds = ids;
	}

	public bool isMe()
	{
		// Compares references: true only when this Player is the very object the core holds as
		// currentPlayer.
		return mPlayer != null && game != null && game.gamecore != null && game.gamecore.currentPlayer == mPlayer;
	}

	public void showName()
	{
		if (labelName != null)
		{
			labelName.text = playerName;
		}
	}

	public void showTextStatus(string text, string color)
	{
		if (labelStatus != null)
		{
			labelStatus.text = "<color=" + color + ">" + text + "</color>";
			// Example: hit shows "!" in dark red for 1.5 seconds, then Update clears it.
			timeStatus = 1.5f;
		}
	}

	public void showChatIcon(int idIcon)
	{
		if (chat_icon != null)
		{
			chat_icon.sprite = Util.createIconChat(idIcon);
			chat_icon.enabled = true;
			timeChatIcon = 3f;
		}
	}

	#region status
	bool has(int effect)
	{
		// Returns false until initData binds a Player.
		return mPlayer != null && mPlayer.hasEffect(effect);
	}

	public bool hasInvisible()
	{
		return has(Player.EFFECT_INVISIBLE);
	}

	/// <summary>
	/// Radar works unless another player carries anti-radar.
	/// </summary>
	public bool hasRada()
	{
		return has(Player.EFFECT_RADA) && !game.hasAnitiRada();
	}

	public bool hasAntiRada()
	{
		return has(Player.EFFECT_ANTI_RADA);
	}

	public bool hasMagnify()
	{
		return has(Player.EFFECT_MAGNIFY);
	}

	public bool hasBombInvisible()
	{
		return has(Player.EFFECT_BOMB_INVISIBLE);
	}

	public bool hasAntiBombInvisible()
	{
		return has(Player.EFFECT_ANTI_BOMB_INVISIBLE);
	}

	/// <summary>
	/// Shows this (invisible) player to the local one.
	/// </summary>
	public void showInvisible()
	{
		showHidden = true;
	}
	#endregion

	#region move
	public void animationPlayer(Vector3 target)
	{
		Vector3 d = target - transform.position;
		// Picks the larger axis, with ties going to the horizontal one. Example: a move of (0.3,
		// -0.3) gives RIGHT, and (0.1, -0.5) gives DOWN.
		if (Mathf.Abs(d.x) >= Mathf.Abs(d.y))
		{
			currentDirect = d.x >= 0 ? RIGHT : LEFT;
		}
		else
		{
			currentDirect = d.y >= 0 ? UP : DOWN;
		}
	}

	public void movePlayer(ActPlayerMove move)
	{
		// While a jump or dash is still playing, position updates are dropped so they do not cut
		// it short.
		if (!mJump.isDone)
		{
			return;
		}
		transform.position = new Vector3(move.posMove.x, move.posMove.y);
		// A stop keeps the last facing, so the sprite does not turn when the unit halts.
		if (move.isMoving && move.direction > 0)
		{
			currentDirect = move.direction;
		}
	}

	public void jump(int direct, float x, float y)
	{
		if (direct > 0)
		{
			currentDirect = direct;
		}
		mJump.jump(transform.position, new Vector3(x, y), GGJump.TYPE_NONE, 0.5f, 0.5f);
	}

	public void teleport(float x, float y)
	{
		transform.position = new Vector3(x, y);
	}

	public void dash(ActPlayerMove move)
	{
		// Turns to face the target before the move starts.
		animationPlayer(new Vector3(move.posMove.x, move.posMove.y));
		mJump.jump(transform.position, new Vector3(move.posMove.x, move.posMove.y), GGJump.TYPE_NONE, 0f, 0.2f);
	}
	#endregion

	public void hit()
	{
		showTextStatus("!", "#AA0000");
	}

	public void die()
	{
		isDeath = true;
		if (healthBar != null)
		{
			healthBar.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The local player's keys of this frame, handed to GameScene.addInputKey.
	/// </summary>
	public void processKeyInput()
	{
		GameScene scene = game;
		if (scene == null)
		{
			return;
		}
		int key = 0;
		// Arrows are checked in a fixed order: up wins over down, down over left, left over right.
		// The pad is read only when no arrow is held.
		if (Input.GetKey(KeyCode.UpArrow))
		{
			key = UP;
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			key = DOWN;
		}
		else if (Input.GetKey(KeyCode.LeftArrow))
		{
			key = LEFT;
		}
		else if (Input.GetKey(KeyCode.RightArrow))
		{
			key = RIGHT;
		}
		else if (scene.mInstance != null && scene.mInstance.gameObject.activeInHierarchy && scene.mInstance.mAngleDegree != PanelController.ANGLE_NONE)
		{
			float a = scene.mInstance.mAngleDegree;
			// Degrees map to quarters centred on the axes: 45 to 135 is up, 135 to 225 left, 225
			// to 315 down, and the rest, including 0 and 350, right. Example: 100 gives UP and 300
			// gives DOWN.
			key = a >= 45f && a < 135f ? UP : (a >= 135f && a < 225f ? LEFT : (a >= 225f && a < 315f ? DOWN : RIGHT));
		}
		if (key != 0)
		{
			scene.addInputKey(key);
		}
		if (Input.GetKeyDown(KeyCode.Space) || plantBomb)
		{
			// The pad's bomb click only sets plantBomb, which is consumed here, so a tap between
			// frames becomes one PUT_BOMB input.
			plantBomb = false;
			scene.addInputKey(INPUT_KEYS.PUT_BOMB);
		}
		// At most one item per frame, with hero skill before pet skill before revival, sent as
		// item slots 1, 2 and 3.
		if (Input.GetKeyDown(HotKey.key.getKeyCode(HotKeyEnum.SkillHero)))
		{
			scene.useItem(1);
		}
		else if (Input.GetKeyDown(HotKey.key.getKeyCode(HotKeyEnum.SkillPet)))
		{
			scene.useItem(2);
		}
		else if (Input.GetKeyDown(HotKey.key.getKeyCode(HotKeyEnum.Revival)))
		{
			scene.useItem(3);
		}
	}

	#region PanelController.IPanelControlerHanlder
	public void OnAngleChanged(float angleRad)
	{
	}

	public void OnControllerRelease()
	{
	}

	public void OnPlantBombClick()
	{
		plantBomb = true;
	}

	public void SetAngleArrow(float rad)
	{
	}
	#endregion

	void Update()
	{
		if (timeChatIcon > 0f)
		{
			// Counts down only while positive, so the icon is hidden once, in the frame the timer
			// crosses zero.
			timeChatIcon -= Time.deltaTime;
			if (timeChatIcon <= 0f && chat_icon != null)
			{
				chat_icon.enabled = false;
			}
		}
		if (timeStatus > 0f)
		{
			timeStatus -= Time.deltaTime;
			if (timeStatus <= 0f && labelStatus != null)
			{
				labelStatus.text = string.Empty;
			}
		}
		// Skipped while maxHp is 0 to avoid dividing by zero. Clamp01 keeps the scale between 0
		// and 1, e.g. 30 of 120 hp gives 0.25.
		if (mPlayer != null && curr_HealthBar != null && mPlayer.maxHp > 0f)
		{
			curr_HealthBar.localScale = new Vector3(Mathf.Clamp01(mPlayer.currHp / mPlayer.maxHp), 1f, 1f);
		}
		if (labelName != null)
		{
			// names shown while the "display names" setting is on; an invisible enemy's not unless revealed
			labelName.gameObject.SetActive(UserModel.getInstance().mSetting.displayNameIngame == 1 && (!hasInvisible() || isMe() || showHidden));
		}
	}
}
