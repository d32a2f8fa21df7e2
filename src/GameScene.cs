/*
 * Runs the client side of a battle scene. It builds the map from a JSON map asset and the server's
 * initial table, keeps keyed pools of prefab instances, and turns game-state events into sprites,
 * explosions, sounds and UI. Each frame, Update runs the countdown or the start-of-match setup and
 * advances the local clock. It then packs queued player input into sequenced GameInput records for
 * the battle session, lets GameState apply network updates, and plays the sounds queued during
 * that frame. Objects come from getObjPool, which reuses an inactive instance or else loads the
 * prefab path given by getPrefabName; initPool prewarms pools from the players' avatars and pets.
 * lstUnit maps unit ids to their UnitUI and is shared by the add, radar and invisibility code,
 * while LateUpdate redraws radar marks and reveals hidden items near the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using CnControls;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// Manager scene Game
/// </summary>
public class GameScene : GameStateListener
{
	/// <summary>
	/// addInputKey accepts PUT_BOMB only while this object is active, and processFirstUI shows or
	/// hides it depending on the battle mode and whether the local player is a zombie.
	/// </summary>
	public GameObject controlBomb;
	/// <summary>
	/// Serves several roles in this class: the step added to each player's sorting height, the
	/// sorting height of dropped squares, the pool size for pet 10's bomb, and the per-player
	/// multiplier for the alert pool.
	/// </summary>
	public const int INPUT_DATA_SIZE = 10;
	public const int INPUT_DATA_SIZE2 = 13;

	public GameObject panelControl;

	public GameObject joyStick;
	public GameObject dPad;

	public Dpad mPad;

	/// <summary>
	/// Used as the on-screen controller only in the CONTROL_JOYSTICK_FIX_NEW scheme, where it is
	/// switched to FIXED_MODE.
	/// </summary>
	public PanelController mInstance;
	/// <summary>
	/// Pools are keyed by pool key, not by prefab path, so several keys can share one prefab (every
	/// Bomb_&lt;id&gt; key loads Bomb_1). Each list keeps every instance ever created for its key,
	/// and an instance counts as free whenever it is inactive.
	/// </summary>
	public Dictionary<string, List<GameObject>> lstPool = new Dictionary<string, List<GameObject>>();
	/// <summary>
	/// Set from the map's background in initMap; it selects the folder for every key without a
	/// known prefix and for the background sprites.
	/// </summary>
	private string currentBackground = "Grass";
	/// <summary>
	/// Sounds queued during a frame; addPlaySound skips names already queued, so a sound plays at
	/// most once per frame, and Update plays and clears the list.
	/// </summary>
	public List<string> lstPlaySound = new List<string>();
	public PopupChatIcon popupChat;
	public ChatTextInGame panelChat;
	public ItemEquip[] lstItemEquip;

	/// <summary>
	/// Sized [row, col] in initMap and indexed [y, x]; a cell holds its radar tile from the first
	/// time createRada draws it.
	/// </summary>
	private GameObject[,] lstRada;
	public GameObject notificationChat;
	public GameState gamecore;
	public SimpleJoystick mJoystick;
	/// <summary>
	/// Created on demand by processReadyUI, and only in team rooms.
	/// </summary>
	private GameObject firsBattle;

	public Text labelCount;
	public Text labelTime;
	public Text labelPing;
	public Text labelFps;
	public Animator alertHp;
	/// <summary>
	/// While true, event 30 is dropped before it reaches gamecore.
	/// </summary>
	public bool stopData;
	public bool isTutorial;
	/// <summary>
	/// Grows by INPUT_DATA_SIZE for each player object created, so players get distinct, rising
	/// sorting heights: 10 for the first, 20 for the second, and so on.
	/// </summary>
	private int playerSort;
	/// <summary>
	/// Set once by processFirstUI; until then addInputKey ignores every key.
	/// </summary>
	public bool startGame;
	public Camera mCamera;
	public SpriteRenderer imgBG;
	public SpriteRenderer foreBG;
	public SpriteRenderer foreBG2;
	public FollowCamera cameraFollow;
	public Transform TeamPanel;
	/// <summary>
	/// A nonzero value makes processFirstUI create an AIPlayer for this scene.
	/// </summary>
	public int debugId;
	/// <summary>
	/// Set by addInputKey and consumed by client_handle_input, which clears it after the bomb
	/// record has been built.
	/// </summary>
	protected bool hasPutBomb;
	/// <summary>
	/// Seconds since the last label refresh; setPingFPS refreshes the labels once this passes one
	/// second.
	/// </summary>
	private float tmpSetTime;
	/// <summary>
	/// The ping label is rewritten only when the measured ping differs from this value.
	/// </summary>
	private int lastPing;
	/// <summary>
	/// Seconds elapsed in the pre-match countdown, accumulated by processReadyUI.
	/// </summary>
	private float tmpTimeStart;
	public AIPlayer AI;
	public List<int> listAdd = new List<int>();
	public List<int> listRemove = new List<int>();
	/// <summary>
	/// Maps unit id to its UnitUI; addUnitUI registers only the first object for an id, while
	/// addBombUI uses Dictionary.Add, which throws if the id is already present.
	/// </summary>
	private Dictionary<int, UnitUI> lstUnit = new Dictionary<int, UnitUI>();
	private int mapId = -1;
	/// <summary>
	/// Input pending for the next send: a single movement or action key, or INPUT.USE_ITEM followed
	/// by the equip id. client_handle_input clears it after each send.
	/// </summary>
	public List<int> gameInput = new List<int>();
	/// <summary>
	/// Match length in seconds, replaced in initMap by the map's time or by a default; the timer
	/// label shows this minus the server time.
	/// </summary>
	public float timeGame = 180f;
	private int tutorial = 1;
	/// <summary>
	/// Time.time at the last local clock advance; it stays -1 until processFirstUI seeds the clock.
	/// </summary>
	private float lastLocalTime = -1f;

	public void addPlaySound(string sound)
	{
		if (!lstPlaySound.Contains(sound))
		{
			lstPlaySound.Add(sound);
		}
	}

	void Log(object str)
	{

	}

	/// <summary>
	/// Reports the player as ready, resets the net offset and ping, and registers this scene on the
	/// battle model. It then sets a 5 second countdown for team rooms and 3 seconds otherwise, and
	/// hides the loading overlay.
	/// </summary>
	void Start()
	{
		
		Game.GetInstance().sessionBattle.playerReady();
		GGNetOffset.resetOffset();
		GGPing.tmpPing = 0;
		UserModel.getInstance().mBattle.mGame = this;
		if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM)
		{
			timeWaitStart = 5f;
		}
		else
		{
			timeWaitStart = 3f;
		}

		// The int overload of Random.Range excludes its upper bound, so one of the tracks
		// Battle_Grass_0 to Battle_Grass_3 is picked.
		int ranbg = UnityEngine.Random.Range(0, 4);
		GGSoundManager.getInstance().playMusic(("Battle_Grass_" + ranbg));

		Game.GetInstance().mNetController.hiddenLoading();
	}


	/// <summary>
	/// Takes pooled Effect_&lt;infor&gt; and parents it to the player at local origin and unit
	/// scale, so it follows the player. A float like 4f prints as "4", giving the key Effect_4. A
	/// null player or a non-positive infor does nothing.
	/// </summary>
	public void addEffect(PlayerController playerControl, float infor)
	{
		if (playerControl != null && infor > 0)
		{
			GameObject objTmp = getObjPool(STR_EFFECT + infor);
			objTmp.transform.parent = playerControl.transform;
			objTmp.transform.localScale = Vector3.one;
			objTmp.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Toggles the in-game chat panel; opening it also hides the new-message notification.
	/// </summary>
	public void showChatText()
	{
		if (!panelChat.gameObject.activeSelf)
		{
			
			notificationChat.gameObject.SetActive(false);
			panelChat.showChat();
			panelChat.openChat();
		}
		else
		{
			panelChat.gameObject.SetActive(false);
		}
	}

	public void ShowPopupCanvas()
	{
		panelControl.SetActive(true);
	}


	/// <summary>
	/// Reduces BombUI.directJump to one step per axis by sign before starting the jump. For
	/// example, directJump (3.5, -0.2) becomes (1, -1), and an axis at exactly zero stays 0. Does
	/// nothing when the bomb has no game object.
	/// </summary>
	public void bombJump(Bomb mBomb)
	{
		if (mBomb.gameObj != null)
		{
			BombUI scBomb = mBomb.gameObj.GetComponent<BombUI>();
			int directX = 0;
			int directY = 0;
			if (scBomb.directJump.x > 0)
			{
				directX++;
			}
			else if (scBomb.directJump.x < 0)
			{
				directX--;
			}


			if (scBomb.directJump.y > 0)
			{
				directY++;
			}
			else if (scBomb.directJump.y < 0)
			{
				directY--;
			}

			scBomb.firstJump(directX, directY);
			GGSoundManager.getInstance().playSFX("jumpBomb", false);
		}
	}

	/// <summary>
	/// Moves an existing bomb sprite to the given world position through BombUI.jumpTo; bombs
	/// without a game object are ignored.
	/// </summary>
	public void bombSetPos(Bomb mBomb, Pos mPos2)
	{
		if (mBomb.gameObj != null)
		{
			mBomb.gameObj.GetComponent<BombUI>().jumpTo(new Vector3(mPos2.x, mPos2.y));
		}
	}

	/// <summary>
	/// Animates the thrower toward the offset (x, -y) from itself; y is negated because cell rows
	/// grow downward while world y grows upward. The thrower is looked up by id, and a missing unit
	/// only skips the animation.
	/// </summary>
	public void playerThrowBomb(int playerThrow, Bomb mBomb, int x, int y)
	{
		if (mBomb.gameObj != null)
		{
			Unit unitPlayerThrow = gamecore.getUnit(playerThrow);
			if(unitPlayerThrow != null){
				PlayerController playerControl = ((Player)unitPlayerThrow).playerControl;
				playerControl.animationPlayer(playerControl.transform.position + new Vector3(x, -y));
			}
			//for bomb position
			if(x > 0){
				x--;
			}else if(x < 0){
				x++;
			}
			if(y > 0){
				y--;
			}else if(y < 0){
				y++;
			}

			mBomb.gameObj.GetComponent<BombUI>().firstJump(x, y);
			GGSoundManager.getInstance().playSFX("jumpBomb", false);
		}
	}



	#region button
	/// <summary>
	/// Maps a UI slot to an input. Slot 0 is speed. In mode 1, slots 1 and 2 send USE_ITEM with the
	/// equip id shown in that slot; in other modes they send INVISIBLE and USE_ITEM.
	/// </summary>
	public void useItem(int index)
	{
		switch (index)
		{
			case 0:
				addInputKey(INPUT_KEYS.SPEED);
				break;
			case 1:
				if (UserModel.getInstance().mBattle.table.mode == 1)
				{
					addInputKey(INPUT.USE_ITEM, lstItemEquip[1].getIdEquip());
				}
				else
				{
					//invisibel
					addInputKey(INPUT_KEYS.INVISIBLE);
				}

				break;
			case 2:
				if (UserModel.getInstance().mBattle.table.mode == 1)
				{
					addInputKey(INPUT.USE_ITEM, lstItemEquip[2].getIdEquip());
				}
				else
				{

					addInputKey(INPUT_KEYS.USE_ITEM);
				}
				break;
			case 3:
				UnityEngine.Debug.Log("revival");
				// Revival writes straight into gameInput instead of going through addInputKey, so
				// none of that method's guards apply, including the isDeath check.
				gameInput.Clear();
				gameInput.Add(INPUT.USE_REVIVAL);
				break;
		}
	}
	#endregion
	#region init
	/// <summary>
	/// gamecore must exist before initMap, because initMap writes gamecore.map and feeds units
	/// through gamecore. initMap also starts the pool prewarm coroutines, and the frame rate is
	/// then capped at 30.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		setControl();
		gamecore = new GameState();
		gamecore.mGame = this;
		Debug.Log("map Id>>>" + UserModel.getInstance().mBattle.table.mapId);
		initMap(UserModel.getInstance().mBattle.table.mapId);
		int target = 30;
		Application.targetFrameRate = target;
	}

	/// <summary>
	/// Activates exactly one visible control scheme for the saved setting. The D-pad scheme keeps
	/// the joystick active but sets its base and stick alpha to 0 while the dPad object is shown. A
	/// setting matching none of the four branches leaves every control as it was.
	/// </summary>
	public void setControl()
	{

		if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_JOYSTICK_MOVE)
		{
			mJoystick.transform.parent.gameObject.SetActive(true);
			mInstance.gameObject.SetActive(false);
			dPad.SetActive(false);

			mJoystick.JoystickBase.color = new Color(1f, 1f, 1f, 1f);
			mJoystick.Stick.color = new Color(1f, 1f, 1f, 1f);

			mJoystick.SnapsToFinger = true;
			mJoystick.MovementRange = 40;
			mJoystick.SnapsToFingerOne = false;

		}
		else if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_JOYSTICK_FIX_NEW)
		{
			mJoystick.transform.parent.gameObject.SetActive(false);
			mInstance.gameObject.SetActive(true);
			dPad.SetActive(false);

			mInstance.SetMode(PanelController.ControllerMode.FIXED_MODE);


		}
		else if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_JOYSTICK_FIX_OLD)
		{
			mJoystick.transform.parent.gameObject.SetActive(true);
			mInstance.gameObject.SetActive(false);
			dPad.SetActive(false);

			mJoystick.JoystickBase.color = new Color(1f, 1f, 1f, 1f);
			mJoystick.Stick.color = new Color(1f, 1f, 1f, 1f);

			mJoystick.SnapsToFinger = false;
			mJoystick.SnapsToFingerOne = true;

		}
		else if (UserModel.getInstance().mSetting.useJoyStick == UserSettingModel.CONTROL_DPAD)
		{
			mJoystick.transform.parent.gameObject.SetActive(true);
			mInstance.gameObject.SetActive(false);
			mJoystick.MovementRange = 40;
			mJoystick.JoystickBase.color = new Color(1f, 1f, 1f, 0f);
			mJoystick.Stick.color = new Color(1f, 1f, 1f, 0f);
			mJoystick.SnapsToFinger = false;
			mJoystick.SnapsToFingerOne = false;
			dPad.SetActive(true);

		}
	}

	/// <summary>
	/// Opens the settings popup under the popup canvas and selects its setting tab through
	/// HistoryPlayer.
	/// </summary>
	public void showSetting()
	{
		UnityEngine.Object tmp = Util.createPrefab("Prefabs/Common/PopupSetting");
		GameObject obj = (GameObject)Instantiate(tmp) as GameObject;
		obj.transform.SetParent(Util.CanvasPopupPanel);
		obj.GetComponent<HistoryPlayer>().InitPopup(HistoryPlayer.TAB_SETTING);
	}

	/// <summary>
	/// Toggles the chat-icon popup, initialising it each time it is shown.
	/// </summary>
	public void showChat()
	{
		if (!popupChat.gameObject.activeSelf)
		{
			Util.show(popupChat.gameObject);
			popupChat.InitPopup();
		}
		else
		{
			Util.hide(popupChat.gameObject);
		}
	}

	/// <summary>
	/// Shows names only for players whose add flag is set and whose controller exists.
	/// </summary>
	public void showPlayerName(){
		for(int i = 0; i<gamecore.lstPlayerId.Count;i++){
			Player player = (Player) gamecore.getUnit(gamecore.lstPlayerId[i]);
			if(player != null && player.add && player.playerControl != null){
				player.playerControl.showName();
			}
		}
	}

	/// <summary>
	/// Turns a pool key into a prefab path by the first matching prefix, so the order of checks
	/// decides the folder. For example, "Explosive_3" gives
	/// Prefabs/Game/Bomb/Explosive/Explosive_3. STR_RADA and STR_ALERT have no underscore and match
	/// any key that starts with those letters; both load from the Rada folder.
	/// </summary>
	public string getPrefabName(string key)
	{
		string strPrefab = string.Empty;
		if (key.StartsWith(STR_BOMB))
		{
			strPrefab = "Prefabs/Game/Bomb/" + key;
		}
		else if (key.StartsWith(STR_EXPLOSIVE))
		{
			strPrefab = "Prefabs/Game/Bomb/Explosive/" + key;
		}
		else if (key.StartsWith(STR_PLAYER))
		{
			strPrefab = "Prefabs/Game/Player/" + key;
		}
		else if (key.StartsWith(STR_ITEM))
		{
			strPrefab = "Prefabs/Game/Item/" + key;
		}
		else if (key.StartsWith(STR_MONSTER))
		{
			strPrefab = "Prefabs/Game/Map/Monsters/" + key;
		}
		else if (key.StartsWith(STR_TEXT_GOLD))
		{
			strPrefab = "Prefabs/Game/Effects/" + key;
		}
		else if (key.StartsWith(STR_RADA))
		{
			strPrefab = "Prefabs/Game/Rada/" + key;
		}
		else if (key.StartsWith(STR_ALERT))
		{
			strPrefab = "Prefabs/Game/Rada/" + key;
		}
		else if (key.StartsWith(STR_UNIT_MOVING))
		{
			strPrefab = "Prefabs/Game/UnitMoving/" + key;
		}
		else if (key.StartsWith(STR_EFFECT))
		{
			strPrefab = "Prefabs/Game/Effects/" + key;
		}else if(key.StartsWith(STR_CALTROPS)){
			strPrefab = "Prefabs/Game/Map/" + key;
		}else if(key.StartsWith(STR_PITS)){
			strPrefab = "Prefabs/Game/Map/" + key;
		}else if(key.StartsWith(STR_MOVE_DOWN)){
			strPrefab = "Prefabs/Game/Map/" + key;
		}else if(key.StartsWith(STR_MOVE_UP)){
			strPrefab = "Prefabs/Game/Map/" + key;
		}else if(key.StartsWith(STR_MOVE_LEFT)){
			strPrefab = "Prefabs/Game/Map/" + key;
		}else if(key.StartsWith(STR_MOVE_RIGHT)){
			strPrefab = "Prefabs/Game/Map/" + key;
		}
		else
		{
			// Wood_, Grass_, Stone_ and any unknown prefix land here, so the map's background
			// decides the tile art, for example Prefabs/Game/Map/<background>/Wood_2.
			strPrefab = "Prefabs/Game/Map/" + currentBackground + "/" + key;
		}
		return strPrefab;
	}

	/// <summary>
	/// These prefixes are joined with a numeric id to form pool keys, and getPrefabName matches
	/// keys against them.
	/// </summary>
	public const string STR_EXPLOSIVE = "Explosive_";
	public const string STR_BOMB = "Bomb_";
	public const string STR_PLAYER = "Player_";
	public const string STR_ITEM = "Item_";
	public const string STR_WOOD = "Wood_";
	public const string STR_GRASS = "Grass_";
	public const string STR_CALTROPS = "Caltrops_";
	public const string STR_PITS = "Pits_";
	public const string STR_MOVE_DOWN = "Move_Down_";
	public const string STR_MOVE_UP = "Move_Up_";
	public const string STR_MOVE_LEFT = "Move_Left_";
	public const string STR_MOVE_RIGHT = "Move_Right_";
	public const string STR_RADA = "Rada";
	public const string STR_STONE = "Stone_";
	public const string STR_MONSTER = "Monster_";
	public const string STR_UNIT_MOVING = "UnitMoving_";
	public const string STR_ALERT = "Alert";
	public const string STR_TEXT_GOLD = "Gold";
	public const string STR_EFFECT = "Effect_";
	/// <summary>
	/// Uses the key as both the pool key and the prefab name.
	/// </summary>
	public GameObject getObjPool(string key)
	{
		return getObjPool(key, key);
	}
	/// <summary>
	/// Returns the first inactive instance in the key's list, after reactivating it and calling
	/// poolObject on its UnitUI. Otherwise it instantiates the prefab and adds the new object to
	/// the list. Callers release an object by deactivating it. When the prefab can't be loaded the
	/// result is null.
	/// </summary>
	public GameObject getObjPool(string key, string strPrefab)
	{
		GameObject obj = null;
		// The path is built from strPrefab even when a pooled object is reused and the path is
		// never loaded.
		string prefabs = getPrefabName(strPrefab);
		List<GameObject> lstPoolTmp = null;
		if (!lstPool.ContainsKey(key))
		{
			//Create new list data pool
			lstPoolTmp = new List<GameObject>();
			lstPool.Add(key, lstPoolTmp);
		}
		else
		{
			lstPoolTmp = lstPool[key];
		}

		//check data in pool
		for (int i = 0; i < lstPoolTmp.Count; i++)
		{
			if (lstPoolTmp[i].activeSelf == false)
			{
				lstPoolTmp[i].SetActive(true);
				UnitUI unitUI = lstPoolTmp[i].GetComponent<UnitUI>();
				if (unitUI != null)
				{
					unitUI.poolObject();
				}
				return lstPoolTmp[i];
			}
		}

		//create new object
		if (obj == null)
		{
			UnityEngine.Object asset = Util.createPrefab(prefabs);
			if (asset != null)
			{
				obj = (GameObject)Instantiate(asset) as GameObject;
				obj.transform.localScale = Vector3.one;
				// Bomb keys carry the bomb image in their digits while the prefab is always
				// Bomb_1, so setAvatar applies the image: key "Bomb_7" gives image 7.
				if (key.StartsWith(STR_BOMB))
				{
					int imgId = getNumber(key);
					obj.GetComponent<BombUI>().setAvatar(imgId);
				}
				lstPoolTmp.Add(obj);
			}
		}
		return obj;
	}

	public override void OnDestroy()
	{

		base.OnDestroy();
	}

	/// <summary>
	/// Prewarms count inactive copies one frame later, so Start and Awake are not stalled.
	/// playSound is switched off on the prefab before cloning so the instances don't play a sound
	/// on creation, then switched back on for each clone and for the prefab.
	/// </summary>
	public IEnumerator addObjPool(string key, string strPrefab, int count)
	{
		yield return null;
		List<GameObject> lstPoolTmp = null;

		string prefabs = getPrefabName(strPrefab);
		// Shares the lists with getObjPool, so repeated calls for one key add to the same pool:
		// two calls of 10 for Bomb_5 leave 20 instances.
		if (!lstPool.ContainsKey(key))
		{
			//Create new list data pool
			lstPoolTmp = new List<GameObject>();
			lstPool.Add(key, lstPoolTmp);
		}
		else
		{
			lstPoolTmp = lstPool[key];
		}

		// The prefab is loaded once and cloned count times; a non-GameObject asset leaves ggSound
		// null but is still instantiated.
		UnityEngine.Object asset = Util.createPrefab(prefabs);
		GGSound ggSound = null;
		if (asset is GameObject)
		{
			GameObject tmp = asset as GameObject;
			ggSound = tmp.GetComponent<GGSound>();
			if (ggSound != null)
			{
				ggSound.playSound = false;
			}
		}
		//create new object
		for (int i = 0; i < count; i++)
		{
			GameObject obj = (GameObject)Instantiate(asset) as GameObject;

			if (key.StartsWith(STR_BOMB))
			{
				int imgId = getNumber(key);
				obj.GetComponent<BombUI>().setAvatar(imgId);
			}
			obj.transform.localScale = Vector3.one;
			// Clones start inactive, which is exactly what getObjPool treats as free.
			obj.SetActive(false);
			GGSound sd = obj.GetComponent<GGSound>();
			if (sd != null)
			{
				sd.playSound = true;
			}

			lstPoolTmp.Add(obj);
		}
		if (ggSound != null)
		{
			ggSound.playSound = true;
		}
	}

	/// <summary>
	/// Concatenates every digit found anywhere in the string: "Bomb_12" gives 12 and "Effect_4"
	/// gives 4, and a string with no digits gives 0. A digit run beyond int range makes int.Parse
	/// throw OverflowException.
	/// </summary>
	public int getNumber(string a)
	{
		int numb = 0;
		var onlyNumb = string.Empty;
		for (int i = 0; i < a.Length; i++)
		{
			if (Char.IsDigit(a[i]))
			{
				onlyNumb += a[i];
			}
		}

		if (onlyNumb.Length > 0)
		{
			numb = int.Parse(onlyNumb);
		}

		return numb;
	}



	#endregion
	/// <summary>
	/// Creates Item_&lt;imgId&gt; when the id has no UI yet. If it already has one and is tracked
	/// as hidden, the item is made visible at full alpha and dropped from lstItemInvisible, so the
	/// magnify code no longer touches it.
	/// </summary>
	public void addItemUI(int id, int imgId, float posX, float posY)
	{
		UnitUI unit = getUnitUI(id);
		if (unit == null)
		{
			addUnitUI(id, STR_ITEM + imgId, posX, posY);
		}
		else
		{
			if (lstItemInvisible.ContainsKey(id))
			{
				lstItemInvisible[id].setInvisible(false);
				lstItemInvisible[id].setAlpha(1f);
				lstItemInvisible.Remove(id);
			}
		}
	}

	/// <summary>
	/// Creates the trap only when its id has no UI. A hidden trap is marked invisible and tracked
	/// in lstItemInvisible, where the radar and magnify code can still reveal it.
	/// </summary>
	public void addTrapUI(int id, int imgId, float posX, float posY, bool show)
	{
		UnitUI unit = getUnitUI(id);
		if (unit == null)
		{
			GameObject tmp = addUnitUI(id, STR_ITEM + imgId, posX, posY);
			if (!show)
			{
				tmp.GetComponent<UnitUI>().setInvisible(true);
				lstItemInvisible.Add(id, tmp.GetComponent<UnitUI>());

			}
		}
	}

	/// <summary>
	/// Always creates a new object without checking lstUnit, and hides it when it carries an
	/// ItemUI. lstItemInvisible.Add throws if the id is already tracked.
	/// </summary>
	public void addItemVisialbe(int id, int imgId, float posX, float posY)
	{
		GameObject tmp = addUnitUI(id, STR_ITEM + imgId, posX, posY);
		ItemUI itemU = tmp.GetComponent<ItemUI>();
		if (itemU != null)
		{
			itemU.setInvisible(true);
			lstItemInvisible.Add(id, itemU);
		}
	}



	/// <summary>
	/// Links the new UnitMovingUI back to the model unit so the model can drive its sprite; nothing
	/// is created when the unit is missing.
	/// </summary>
	public void addUnitMovingUI(int id, int imgId, float posX, float posY)
	{
		UnitMoving uMoving = (UnitMoving)gamecore.getUnit(id);
		if (uMoving != null)
		{
			uMoving.gameObj = addUnitUI(id, STR_UNIT_MOVING + imgId, posX, posY).GetComponent<UnitMovingUI>();
		}
	}


	/// <summary>
	/// Only plays the unit's explosive routine on its UI; the model unit is not touched here.
	/// </summary>
	public void removeUnitUI(int id)
	{
		UnitUI unit = getUnitUI(id);
		if (unit != null)
		{
			unit.explosive();
		}
	}


	/// <summary>
	/// Placed at the model unit's position, not at posX/posY. monsterId selects the prefab, and the
	/// object is renamed Monster_&lt;unit id&gt;.
	/// </summary>
	public void addMonsterUI(int id, int monsterId, float posX, float posY)
	{
		Player player1 = (Player)gamecore.getUnit(id);
		if (player1 != null)
		{
			GameObject obj = getObjPool(STR_MONSTER + monsterId);
			Vector3 pos = new Vector3(player1.pos.x, player1.pos.y);
			obj.transform.position = pos;
			obj.name = STR_MONSTER + id;
			player1.playerControl = obj.GetComponent<PlayerController>();
			player1.playerControl.initData(player1, string.Empty, 0, 1);
		}
	}

	/// <summary>
	/// The prefix defaults to Stone_ and each matching type overrides it. For example,
	/// TYPE_SQUARE_SOFT with imgId 3 gives "Wood_3", which getPrefabName resolves under the current
	/// background folder.
	/// </summary>
	public GameObject addSquareUI(int id, int type, int imgId, float posX, float posY)
	{
		MapPos mapPos = gamecore.map.getBlock(new Pos(posX, posY));
		string img = STR_STONE;
		if (type == UnitUI.TYPE_SQUARE_SOFT)
		{
			img = STR_WOOD;
		}
		if (type == UnitUI.TYPE_GRASS)
		{
			img = STR_GRASS;
		}
		if(type == UnitUI.TYPE_CALTROPS){
			img = STR_CALTROPS;
		}
		if (type == UnitUI.TYPE_PITS)
		{
			img = STR_PITS;
		}
		if (type == UnitUI.TYPE_MOVE_DOWN)
		{
			img = STR_MOVE_DOWN;
		}
		if (type == UnitUI.TYPE_MOVE_UP)
		{
			img = STR_MOVE_UP;
		}
		if (type == UnitUI.TYPE_MOVE_LEFT)
		{
			img = STR_MOVE_LEFT;
		}
		if (type == UnitUI.TYPE_MOVE_RIGHT)
		{
			img = STR_MOVE_RIGHT;
		}

		return addUnitUI(id, img + imgId, posX, posY);
	}

	/// <summary>
	/// True when any player other than the local one has anti-radar; false when there is no local
	/// player or controller.
	/// </summary>
	public bool hasAnitiRada()
	{
		if (gamecore.currentPlayer == null)
		{
			return false;
		}
		if (gamecore.currentPlayer.playerControl == null)
		{
			return false;
		}

		bool hasRada = false;
		for (int i = 0; i < gamecore.lstPlayerId.Count; i++)
		{
			int id = gamecore.lstPlayerId[i];
			if (id != gamecore.currentPlayer.id)
			{
				Player play = (Player)gamecore.getUnit(id);
				if (play != null)
				{
					if(play.playerControl != null)
					{
						if (play.playerControl.hasAntiRada())
						{
							hasRada = true;
							break;
						}
					}
				}
			}
		}

		return hasRada;
	}
	/// <summary>
	/// Shows a predicted bomb at once, before the server confirms it. The bomb is pooled under the
	/// player's bomb image, built from the player's current bomb length, and never registered in
	/// gamecore. It is queued in lstBoomPre in placement order; addBombUI and removeBombUI later
	/// remove these.
	/// </summary>
	public virtual void addBombPre(int x, int y)
	{
		MapPos posTmp1 = gamecore.map.getSquare(x, y).mPos;
		if (gamecore.map.getSquare(posTmp1).walkAbles() && gamecore.currentPlayer.canPutBomb(x, y))
		{
			GameObject obj = getObjPool(STR_BOMB + gamecore.currentPlayer.mAvatar.getAvatarId(PlayerAvatar.BOMB_IMAGE), STR_BOMB + 1);
			Pos posBomb = gamecore.map.getUnit(posTmp1);
			Vector3 posUnit = new Vector3(posBomb.x, posBomb.y);
			obj.transform.position = posUnit;
			BombUI objBomb = obj.GetComponent<BombUI>();
			Bomb bomb = new Bomb();
			bomb.pos = posBomb;
			bomb.length = gamecore.currentPlayer.bombLength;
			bomb.lengUp = gamecore.currentPlayer.bombLength;
			bomb.lengRight = gamecore.currentPlayer.bombLength;
			bomb.lengLeft = gamecore.currentPlayer.bombLength;
			bomb.lengDown = gamecore.currentPlayer.bombLength;
			bomb.gameObj = objBomb.gameObject;

			objBomb.init(bomb);

			gamecore.currentPlayer.lstBoomPre.Add(objBomb);
			processRada();
		}
	}

	/// <summary>
	/// Shows a server-confirmed bomb. For the local player's bombs, predicted bombs are popped from
	/// the front of lstBoomPre and exploded until one on this cell is removed or the list is empty.
	/// With predictions at cells A, B, C and a confirmation at B, A and B go and C stays.
	/// </summary>
	public void addBombUI(int id, int imgId, float posX, float posY, int length, int playerId)
	{
		MapPos mapPos = gamecore.map.getBlock(new Pos(posX, posY));

		Bomb mBomb = (Bomb)gamecore.getUnit(id);
		if (mBomb != null)
		{
			GameObject obj = getObjPool(STR_BOMB + imgId, STR_BOMB + 1);
			Pos posBomb = gamecore.map.getUnit(mapPos);
			Vector3 posUnit = new Vector3(posBomb.x, posBomb.y);

			//remove bomb pre
			if (gamecore.currentPlayer.id == mBomb.playerId)
			{
				bool isRemove = false;
				while (!isRemove)
				{
					if (gamecore.currentPlayer.lstBoomPre.Count > 0)
					{
						BombUI bomUI = gamecore.currentPlayer.lstBoomPre[0];
						MapPos bomPos = gamecore.map.getBlock(bomUI.mBomb.pos);
						bomUI.explosive();
						gamecore.currentPlayer.lstBoomPre.RemoveAt(0);
						if (bomPos.equals(mapPos))
						{
							isRemove = true;
						}
					}
					else
					{
						isRemove = true;
					}
				}
			}

			((Bomb)gamecore.getUnit(mBomb.id)).gameObj = obj;
			obj.transform.position = posUnit;
			BombUI bomb = obj.GetComponent<BombUI>();
			bomb.id = mBomb.id;
			bomb.init(mBomb);

			// Dictionary.Add throws if this id was already registered.
			lstUnit.Add(id, bomb);
			//Check anti bomb
			for (int i = 0; i < gamecore.lstPlayerId.Count; i++)
			{
				Player player1 = (Player)gamecore.getUnit(gamecore.lstPlayerId[i]);
				if (player1 != null && player1.playerControl != null)
				{
					if (player1.id == playerId)
					{
						if (player1.playerControl.hasBombInvisible())
						{
							bomb.invisible = true;
							if (player1.id == gamecore.currentPlayer.id)
							{
								bomb.setAlpha(0.5f);

							}
							else
							{
								if (gamecore.currentPlayer != null && gamecore.currentPlayer.playerControl != null)
								{
									if (gamecore.currentPlayer.playerControl.hasAntiBombInvisible())
									{
										bomb.obj.SetActive(true);
										bomb.setAlpha(0.5f);
									}
								}
							}

						}
					}
				}
			}

			//Play sound drop bomb
			addPlaySound("DropBomb");
			processRada();
		}
	}

	/// <summary>
	/// Reveals other players' invisible bombs at half alpha, then calls showInvisible on every
	/// player controller except the local one.
	/// </summary>
	public void showInvisible()
	{
		foreach (KeyValuePair<int, UnitUI> item in lstUnit)
		{
			if (item.Value as BombUI != null)
			{
				BombUI bomb = (BombUI)item.Value;
				if (bomb.invisible && bomb.mBomb.playerId != gamecore.currentPlayer.id)
				{
					bomb.setAlpha(0.5f);
					bomb.obj.SetActive(true);
				}
			}
		}

		for (int i = 0; i < gamecore.lstPlayerId.Count; i++)
		{
			Player player1 = (Player)gamecore.getUnit(gamecore.lstPlayerId[i]);
			if (player1 != null)
			{
				if (player1.playerControl != null)
				{
					if (!player1.playerControl.isMe())
						player1.playerControl.showInvisible();
				}
			}
		}
	}

	/// <summary>
	/// Takes the pooled Gold text, reparents it under the object named Canvas (looked up by name on
	/// every call), and stretches it over its parent with zero offsets. It then places the tooltip
	/// at the world position and writes the amount.
	/// </summary>
	public void showGold(int point, Vector3 pos)
	{
		GameObject objText = getObjPool(STR_TEXT_GOLD);

		objText.transform.SetParent((GameObject.Find("Canvas")).transform);
		objText.transform.localScale = Vector3.one;
		objText.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		objText.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		objText.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		ToolTipChild goldTip = objText.GetComponentInChildren<ToolTipChild>();
		goldTip.initPos(pos);

		Text text = objText.transform.Find("Child/Content/Text").GetComponent<Text>();
		text.text = string.Empty + point;

		addPlaySound("GetGold");


	}

	/// <summary>
	/// Builds the sprite for a unit-add event by unit type; events with add false change nothing
	/// here.
	/// </summary>
	public void processUnitUI(UnitEventAdd eventAdd)
	{

		Unit unit = eventAdd.unit;
		if (eventAdd.add)
		{
			if (unit.unitType == UnitUI.TYPE_PLAYER)
			{
				Player play = (Player)gamecore.getUnit(unit.id);
				if (play != null)
				{
					GameObject obj = getObjPool(STR_PLAYER + 1);
					Vector3 pos = new Vector3(play.pos.x, play.pos.y);
					obj.transform.position = pos;
					play.playerControl = obj.GetComponent<PlayerController>();
					// Each player's sorting height grows by INPUT_DATA_SIZE through playerSort.
					play.playerControl.GetComponent<GGSorting>().height = (playerSort += INPUT_DATA_SIZE);
					play.playerControl.initData(play, play.screenName, play.ownerId, 1);
					PlayerAvatar tmpS = play.mAvatar;
					play.playerControl.initAvatar(tmpS.arrAvatar.ToArray());

					//					active health bar if !active
					if (play.playerControl.healthBar != null && play.playerControl.healthBar.gameObject.activeSelf == false)
					{
						play.playerControl.healthBar.gameObject.SetActive(true);
					}
				}
			}
			else if (unit.unitType == UnitUI.TYPE_SQUARE || unit.unitType == UnitUI.TYPE_SQUARE_SOFT || unit.unitType == UnitUI.TYPE_CALTROPS)
			{
				addSquareUI(unit.id, unit.unitType, unit.avatar[0], unit.pos.x, unit.pos.y);
			}
			else if (unit.unitType == UnitUI.TYPE_DROP_SQUARE)
			{
				// A dropped square is switched to a plain square on the model before creation, so
				// later code treats it as a normal square. It grows from zero scale to 1 over 0.3
				// seconds with a BackOut ease.
				unit.unitType = UnitUI.TYPE_SQUARE;
				GameObject obj = addSquareUI(unit.id, unit.unitType, unit.avatar[0], unit.pos.x, unit.pos.y);
				obj.transform.localScale = Vector3.zero;
				Util.ScaleGameObject<Transform>(obj, new Vector3(1f, 1f), 0.3f, GoEaseType.BackOut);
				obj.GetComponent<GGSorting>().height = INPUT_DATA_SIZE;
			}
			else if (unit.unitType == UnitUI.TYPE_ITEM)
			{
				// For items, avatar[0] is the item id. For traps, avatar[1] is the owner id, and
				// the trap is shown only when gamecore.isTeam says that owner is on the local
				// team.
				int idTrap = unit.avatar[0];
				if (UnitUI.isTrap(idTrap))
				{
					int playerId = unit.avatar[1];
					bool isShow = gamecore.isTeam(playerId);
					addTrapUI(unit.id, unit.avatar[0], unit.pos.x, unit.pos.y, isShow);
				} else {
					addItemUI(unit.id, unit.avatar[0], unit.pos.x, unit.pos.y);
				}
			}
			else if (unit.unitType == UnitUI.TYPE_BOMB)
			{
				// Bomb events lay out avatar as [0] image id, [1] length, [2] owner player id.
				addBombUI(unit.id, unit.avatar[0], unit.pos.x, unit.pos.y, unit.avatar[1], unit.avatar[2]);
			}
			else if (unit.unitType == UnitUI.TYPE_MONSTER)
			{
				addMonsterUI(unit.id, unit.avatar[0], unit.pos.x, unit.pos.y);
			}
			else if (unit.unitType == UnitUI.TYPE_UNIT_FLY)
			{
				addUnitMovingUI(unit.id, unit.avatar[0], unit.pos.x, unit.pos.y);
			}else if(unit.unitType == UnitUI.TYPE_ALERT)
			{
				// An alert mark is placed only when the target cell is walkable.
				MapPos targetPos = gamecore.map.getBlock(unit.pos);
				Square tSquare =gamecore.map.getSquare(targetPos);
				if(tSquare.walkAbles()){
					GameObject objTmp = getObjPool(STR_ALERT);
					objTmp.transform.position = new Vector3(unit.pos.x, unit.pos.y);
				}
			}
			else if( unit.unitType == UnitUI.TYPE_EFFECT)
			{
				GameObject effect = getObjPool(STR_EFFECT + eventAdd.unit.avatar[0]);
				// The unit position is truncated to ints and converted to a world position by
				// map.getUnit.
				Pos posTmp = gamecore.map.getUnit((int)unit.pos.x, (int)unit.pos.y);
				effect.transform.position = new Vector3(posTmp.x, posTmp.y);
			}


		}
		else
		{

		}
	}

	/// <summary>
	/// Sends a LevelStart analytics event and loads map_&lt;id&gt;. It then builds an empty grid
	/// with the world position of each square, places decorations, sets backgrounds and camera
	/// colour, and adds boxes and items. Next it feeds the server's initial units through
	/// gamecore.processUnit, adds hidden items, and starts pool prewarming. The grid must exist
	/// before addSquare and addItem run.
	/// </summary>
	public virtual void initMap(int mapId)
	{

		string nameLevelStart = "LevelStart";
		Dictionary<string, object> dicGame = new Dictionary<string, object> ();
		dicGame.Add("level", mapId);
		Analytics.CustomEvent (nameLevelStart, dicGame);

		TextAsset txtAsset = Util.createTextAsset("Pack/Database/Map/map_" + mapId, "map_" + mapId);
		MapData table = new MapData();
		table = JsonUtility.FromJson<MapData>(txtAsset.text);
		currentBackground = table.background;
		GameObject objBackground = (GameObject.Find("Background")).gameObject;

		timeGame = table.time;
		// A map time of zero or less falls back to 180 seconds, or 120 seconds in a zombie battle.
		if (timeGame <= 0) {
			if(!UserModel.getInstance().mBattle.isZombieBattle){
				timeGame = 180;
			}else{
				timeGame = 120;
			}
		}
		// gamecore keeps a fresh MapData built from row and col only; the parsed table stays local
		// to this method.
		gamecore.map = new MapData(table.row, table.col);

		lstRada = new GameObject[table.row, table.col];

		Square[,] squares = gamecore.map.getMap();
		for (int i = 0; i < gamecore.map.row; i++)
		{
			for (int j = 0; j < gamecore.map.col; j++)
			{
				MapPos tmp = new MapPos(i, j);
				squares[i, j] = new Square(0, tmp);
				squares[i, j].pos = gamecore.map.getUnit(squares[i, j].mPos);
				squares[i, j].pos.round();
			}
		}
		for (int i = 0; i < table.obj_item.Length; i++)
		{
			string uiPrefabString = "Prefabs/Game/Map/" + currentBackground + "/Background_" + table.obj_item[i].imgId;
			UnityEngine.Object asset = Util.createPrefab(uiPrefabString);
			GameObject item1 = (GameObject)Instantiate(asset) as GameObject;
			item1.transform.localScale = Vector3.one;
			item1.transform.position = new Vector3(Pos.Round(table.obj_item[i].posX), Pos.Round(table.obj_item[i].posY));
		}

		imgBG.sprite = Util.createSprite("Images/Map/" + currentBackground + "/bgr");
		foreBG.sprite = Util.createSprite("Images/Map/" + currentBackground + "/bgr_1");
		foreBG2.sprite = Util.createSprite("Images/Map/" + currentBackground + "/bgr_2");
		mCamera.backgroundColor = Util.getColorBgr(currentBackground);
		for (int i = 0; i < table.box.Length; i++)
		{
			Box box = table.box[i];
			// Map files give cell coordinates, converted to world coordinates: posX 2, posY 3 with
			// edge E gives (2E, -3E).
			gamecore.addSquare(box.id, box.type, box.imgId, box.posX * BoomConfig.squareEdge, box.posY * -BoomConfig.squareEdge, true);
		}

		if (table.items != null)
		{
			for (int i = 0; i < table.items.Length; i++)
			{
				ItemMap itemTmp = table.items[i];
				gamecore.addItem(itemTmp.id, itemTmp.itemId, itemTmp.posX * BoomConfig.squareEdge, itemTmp.posY * -BoomConfig.squareEdge, true);
			}
		}


		//Process init unit add
		com.proto.ProtoInitTable initTable = UserModel.getInstance().mBattle.table;
		for (int i = 0; i < initTable.aUnitAdd.Count; i++)
		{
			// processUnit takes the flat message type, so each proto unit is converted first.
			com.flat.ProtoUnitAdd tmp = protoToflat(initTable.aUnitAdd[i]);


			gamecore.processUnit(tmp, 0f);
		}



		for (int i = 0; i < initTable.aItemAdd.Count; i++)
		{
			com.flat.ProtoUnitAdd tmp = protoToflat(initTable.aItemAdd[i]);
			// Initial items from the server go through addItemVisialbe and start hidden.
			addItemVisialbe(tmp.Id, tmp.Avatar[0], tmp.Pos.Value.X, tmp.Pos.Value.Y);
		}



		//init pool
		initPool();
	}
	/// <summary>
	/// Copies element by element; an empty list gives an empty array.
	/// </summary>
	public static int[] listToArray(List<int> aInt)
	{
		int[] tmp = new int[aInt.Count];
		for (int i = 0; i < aInt.Count; i++)
		{
			tmp[i] = aInt[i];
		}
		return tmp;
	}
	public static float[] listFloatToArray(List<float> aInt)
	{
		float[] tmp = new float[aInt.Count];
		for (int i = 0; i < aInt.Count; i++)
		{
			tmp[i] = aInt[i];
		}
		return tmp;
	}

	/// <summary>
	/// Copies the proto unit into a flat unit. For type 1, aPoint is read by position: [0] speed,
	/// [1] max hp, [2] damage, [3] bomb count, [4] bomb length. [5] is the zombie flag, read only
	/// when present, and fewer than five entries make the list indexer throw.
	/// </summary>
	public com.flat.ProtoUnitAdd protoToflat(com.proto.ProtoUnitAdd tmp)
	{
		com.flat.ProtoUnitAdd unit = new com.flat.ProtoUnitAdd();
		unit.Id = tmp.id;
		unit.Avatar = tmp.avatar.ToArray();
		unit.Pos.Value.X = tmp.pos.x;
		unit.Pos.Value.Y = tmp.pos.y;
		unit.Add = tmp.add;
		unit.Type = (byte)tmp.type;
		if (tmp.type == 1)
		{
			com.flat.ProtoPlayerInfo playerInfo = new com.flat.ProtoPlayerInfo();
			playerInfo.Name = tmp.playerInfo.name;
			playerInfo.AItem = tmp.playerInfo.aItem.ToArray();
			playerInfo.AItemLength = tmp.playerInfo.aItem.Count;
			playerInfo.Avatar = tmp.playerInfo.avatar.ToArray();
			playerInfo.AvatarLength = tmp.playerInfo.avatar.Count;
			playerInfo.Id = tmp.playerInfo.id;
			playerInfo.Team = tmp.playerInfo.team;
			playerInfo.Speed = tmp.playerInfo.aPoint[0];
			playerInfo.MaxHp = tmp.playerInfo.aPoint[1];
			playerInfo.Damage = tmp.playerInfo.aPoint[2];
			playerInfo.BombNum = tmp.playerInfo.aPoint[3];
			playerInfo.BombLength = tmp.playerInfo.aPoint[4];
			if (tmp.playerInfo.aPoint.Count > 5)
			{
				playerInfo.isZombie = tmp.playerInfo.aPoint[5];
			}
			unit.PlayerInfo.Value = playerInfo;
		}
		return unit;
	}

	/// <summary>
	/// Counts players, and for each player whose bomb is known prewarms 10 bombs and 10 of that
	/// bomb's explosion. It tallies character and pet ids, prewarms each id's effects from those
	/// tallies, and finally prewarms alert marks. Every coroutine starts its work one frame later.
	/// </summary>
	public void initPool()
	{
		int countPlayer = 0;
		com.proto.ProtoInitTable initTable = UserModel.getInstance().mBattle.table;
		Dictionary<int, int> dictAvatar = new Dictionary<int, int>();
		Dictionary<int, int> dictPet = new Dictionary<int, int>();
		for (int i = 0; i < initTable.aUnitAdd.Count; i++)
		{

			com.proto.ProtoUnitAdd tmp = initTable.aUnitAdd[i];
			if (tmp.type == UnitUI.TYPE_PLAYER)
			{
				countPlayer++;
				PlayerAvatar tmpS = new PlayerAvatar();
				tmpS.setAvatar(tmp.playerInfo.avatar.ToArray());


				int bombId = tmpS.getAvatarId(PlayerAvatar.BOMB_IMAGE);
				if (DatabaseModel.getInstance().dictBomb.ContainsKey(bombId))
				{
					int bombType = DatabaseModel.getInstance().dictBomb[bombId].bombType;

					// Players sharing a bomb image each add 10 to the same pool, so two such
					// players give 20.
					StartCoroutine(addObjPool(STR_BOMB + bombId, STR_BOMB + 1, 10));
					StartCoroutine(addObjPool(STR_EXPLOSIVE + (BombModel.imgExplosive[bombType]), STR_EXPLOSIVE + (BombModel.imgExplosive[bombType]), 10));
				}

				//Player model => don't load with 8 player
				int avatarId = tmpS.getAvatarId(PlayerAvatar.CHARACTER);
				if (!dictAvatar.ContainsKey(avatarId))
				{
					dictAvatar.Add(avatarId, 1);
				}
				else
				{
					int count = dictAvatar[avatarId];
					dictAvatar[avatarId] = count + 1;
				}

				//Player pet => don't load with 8 player
				int petId = tmpS.getAvatarId(PlayerAvatar.PET);
				if (!dictPet.ContainsKey(petId))
				{
					dictPet.Add(petId, 1);
				}
				else
				{
					int count = dictPet[petId];
					dictPet[petId] = count + 1;
				}

			}
		}

		//addObjPool Pet
		foreach (int petId in dictPet.Keys)
		{
			int count = dictPet[petId];
			if (petId == 1)
			{
				StartCoroutine(addObjPool(STR_RADA, STR_RADA, 30));
			}
			else if (petId == 2)
			{
				// One or two players with this pet get 2 instances, and three or more get 4.
				if (count > 2)
				{
					count = 4;
				}
				else
				{
					count = 2;
				}
				StartCoroutine(addObjPool(STR_EFFECT + 4, STR_EFFECT + 4, count));
			}
			else if (petId == 3)
			{
				StartCoroutine(addObjPool(STR_EFFECT + 5, STR_EFFECT + 5, count));
				// Count instances of Effect_5 and five times that of Effect_7: two players give 2
				// and 10.
				StartCoroutine(addObjPool(STR_EFFECT + 7, STR_EFFECT + 7, count * 5));
			}
			else if (petId == 4)
			{
				StartCoroutine(addObjPool(STR_EFFECT + 6, STR_EFFECT + 6, count));
			}
			else if (petId == 5)
			{
				//pet can use 20 items
				StartCoroutine(addObjPool(STR_EXPLOSIVE + 3, STR_EXPLOSIVE + 3, 20 * count));
			}
			else if (petId == 6)
			{
				StartCoroutine(addObjPool(STR_EFFECT + 9, STR_EFFECT + 9, count));
			}
			else if (petId == 7)
			{
				StartCoroutine(addObjPool(STR_EFFECT + 8, STR_EFFECT + 8, count));
			}
			else if (petId == 8)
			{
				StartCoroutine(addObjPool(STR_ITEM + 1008, STR_ITEM + 1008, count * 10));
			}
			else if (petId == 9)
			{
				continue;
			}
			else if (petId == 10)
			{
				// Always 10 instances under key Bomb_1000, however many players have the pet; they
				// load the Bomb_1 prefab and get image 1000 from getNumber.
				StartCoroutine(addObjPool(STR_BOMB + 1000, STR_BOMB + 1, INPUT_DATA_SIZE));
			}
			else if (petId == 11)
			{
				StartCoroutine(addObjPool(STR_EFFECT + 11, STR_EFFECT + 11, count));
			}
		}

		//add object pool model
		foreach (int avatarId in dictAvatar.Keys)
		{
			int count = dictAvatar[avatarId];
			if (avatarId == 1)
			{
				if (count > 2)
				{
					count = 4;
				}
				else
				{
					count = 2;
				}
				StartCoroutine(addObjPool(STR_EFFECT + 1, STR_EFFECT + 1, count));
			}
			else if (avatarId == 3)
			{
				if (count > 2)
				{
					count = 4;
				}
				else
				{
					count = 2;
				}
				StartCoroutine(addObjPool(STR_EFFECT + 2, STR_EFFECT + 2, count));
			}
			else if (avatarId == 4)
			{
				StartCoroutine(addObjPool(STR_ITEM + 1001, STR_ITEM + 1001, count * 5));
			}else if (avatarId == 6)
			{
				StartCoroutine(addObjPool(STR_EFFECT + 14, STR_EFFECT + 14, count));
				StartCoroutine(addObjPool(STR_ITEM + 1022, STR_ITEM + 1022, count));
			}
		}
		// Ten alert marks per player, so four players give 40.
		StartCoroutine(addObjPool(STR_ALERT, STR_ALERT, countPlayer * INPUT_DATA_SIZE));
	}

	/// <summary>
	/// Draws the centre and four arms in cell coordinates; up lowers y and down raises it. For
	/// example, lengUp 2 at (5,5) gives (5,4) and (5,3). createExplosive drops any cell outside the
	/// grid.
	/// </summary>
	public void createBombBossUI(UnitEventBomb aBoom)
	{

		addPlaySound("explosive");
		createExplosive(aBoom.posX, aBoom.posY, aBoom.imageId);


		int upLength = aBoom.lengUp;
		int rightLength = aBoom.lengRight;
		int downLength = aBoom.lengDown;
		int leftLength = aBoom.lengLeft;
		for (int i = 1; i <= upLength; i++)
		{
			createExplosive(aBoom.posX, aBoom.posY - i, aBoom.imageId);
		}
		for (int k = 1; k <= downLength; k++)
		{
			createExplosive(aBoom.posX, aBoom.posY + k, aBoom.imageId);
		}
		for (int i = 1; i <= leftLength; i++)
		{
			createExplosive(aBoom.posX - i, aBoom.posY, aBoom.imageId);
		}
		for (int k = 1; k <= rightLength; k++)
		{
			createExplosive(aBoom.posX + k, aBoom.posY, aBoom.imageId);
		}
	}

	/// <summary>
	/// Plays a 0.5 second jump to the event position, only for Item units that have a UI.
	/// </summary>
	public void itemJump(UnitEventJump eventJump)
	{
		Unit unit = gamecore.getUnit(eventJump.unitId);
		if (unit is Item)
		{
			UnitUI itemUI = getUnitUI(unit.id);
			if (itemUI != null)
			{
				itemUI.GetComponent<GGJump>().jump(Vector3.zero, new Vector3(eventJump.posX, eventJump.posY), GGJump.TYPE_NONE, 0.5f, 0.5f);
			}
		}
	}
	/// <summary>
	/// The jump direction compares cells, and a horizontal difference wins over a vertical one:
	/// from (2,3) to (4,1) gives RIGHT, and from (2,3) to (2,1) gives UP. When both cells are the
	/// same, direct stays 0.
	/// </summary>
	public void playerJump(UnitEventJump eventJump)
	{
		Unit unit = gamecore.getUnit(eventJump.unitId);
		if (unit is Player)
		{
			Player play1 = (Player)gamecore.getUnit(unit.id);
			if (play1 != null)
			{
				if (eventJump.type == UnitEventJump.JUMP)
				{ //jump
					int direct = 0;
					MapPos playPos = gamecore.map.getBlock(play1.pos);
					MapPos targetPos = MapData.getBlock(eventJump.posX, eventJump.posY);
					if (playPos.x < targetPos.x)
					{
						direct = PlayerController.RIGHT;
					}
					else if (playPos.x > targetPos.x)
					{
						direct = PlayerController.LEFT;
					}
					else if (playPos.y < targetPos.y)
					{
						direct = PlayerController.DOWN;
					}
					else if (playPos.y > targetPos.y)
					{
						direct = PlayerController.UP;
					}

					if (!play1.isZombie)
					{
						addPlaySound("jump");
					}
					else
					{
						addPlaySound("zombie_skill");
					}
					play1.playerControl.jump(direct , eventJump.posX, eventJump.posY);

				}
				else if (eventJump.type == UnitEventJump.TELEPORT)
				{
					//teleport
					play1.playerControl.teleport(eventJump.posX, eventJump.posY);
				}
				// dash
				else if (eventJump.type == UnitEventJump.DASH)
				{
					//cast skill
					ActPlayerMove move = new ActPlayerMove();
					move.posMove = new Pos(eventJump.posX, eventJump.posY);
					play1.playerControl.dash(move);
				}
			}
		}
	}


	public UnitUI getUnitUI(int id)
	{
		if (lstUnit.ContainsKey(id))
		{
			return lstUnit[id];
		}
		return null;
	}



	#region Server event
	/// <summary>
	/// Handles these event ids: 11 player joined, 30 state data for gamecore, 28 ready, 13 and 14
	/// end of game (14 forced quit), 12 a player left, and 15 chat.
	/// </summary>
	public override void ProcessKEvent(int eventId, byte[] datas)
	{
		base.ProcessKEvent(eventId, datas);

		if (eventId == 11)
		{
			com.proto.ProtoPlayerInfo dataErr = K2Socket1.parse<com.proto.ProtoPlayerInfo>(datas);
			Log("Nhan duoc du lieu vao ban");
			// A player is created only when the id is unknown, and it becomes currentPlayer when
			// the id equals the local user id.
			if (gamecore.getUnit((int)dataErr.id) == null)
			{
				Player tmp = new Player(Player.TYPE_PLAYER);
				tmp.id = (int)dataErr.id;
				Log("New player join game. ID = " + tmp.id);
				if (UserModel.getInstance().userId == tmp.id)
				{
					gamecore.currentPlayer = tmp;
				}
				gamecore.addUnit(tmp.id, tmp);
			}
		}
		else if (eventId == 30)
		{
			if (stopData)
			{
				return;
			}
			gamecore.ProcessKEvent(eventId, datas);
		}
		else if (eventId == 28)
		{
			com.proto.CommonVector dataStr = K2Socket1.parse<com.proto.CommonVector>(datas);
			int playerId = (int)dataStr.aNumber[0];
			Player player = (Player)gamecore.getUnit(playerId);
			if (player != null)
			{
				player.isReady = true;
				Debug.Log("Ready " + player.screenName);
			}
		}
		else if (eventId == 13 || eventId == 14)
		{
			com.proto.ProtoEndgame dataEndGame = K2Socket1.parse<com.proto.ProtoEndgame>(datas);
			UnityEngine.Object obj = Util.createPrefab("Prefabs/Common/PopupEndGame");
			GameObject popupEnd = (GameObject)Instantiate(obj) as GameObject;
			popupEnd.transform.SetParent(Util.CanvasPopupPanel);
			if (eventId == 14)
			{
				popupEnd.GetComponent<PopupEndGame>().forceQuit = true;
			}
			popupEnd.GetComponent<PopupEndGame>().show(dataEndGame, gamecore.currentPlayer.teamId);

		}
		else if (eventId == 12)
		{
			com.proto.CommonVector dataStr = K2Socket1.parse<com.proto.CommonVector>(datas);

			// Acts only when the leaving id is the local user. It restores the menu theme, hides
			// every popup, resets the room play type to -1 and loads GameSelectScene.
			if (UserModel.getInstance().userId == (int)dataStr.aNumber[0])
			{
				GGSoundManager.getInstance().playMusic(MiniModel.Instance.getTheme(false));
				GGSoundManager.getInstance().resumeMusic();
				for (int i = 0; i < Util.CanvasPopupPanel.childCount; i++)
				{
					Util.hide(Util.CanvasPopupPanel.GetChild(i).gameObject);
				}
				UserModel.getInstance().roomModel.currTypePlay = -1;
				loadScene("GameSelectScene");
			}

		}
		else if (eventId == 15)
		{
			com.proto.CommonVector dataStr = K2Socket1.parse<com.proto.CommonVector>(datas);
			int idP = (int)dataStr.aNumber[0];
			// A message with strings is chat text; without strings, aNumber[1] is the chat icon to
			// show over the sender.
			if (dataStr.aString.Count > 0)
			{
				if (!panelChat.gameObject.activeSelf)
				{
					notificationChat.gameObject.SetActive(true);
				}

				Player player = (Player)gamecore.getUnit(idP);
				if (player != null)
				{
					// The message is flagged as team chat when the sender's team id equals the
					// local player's.
					bool inTeam = player.teamId == gamecore.currentPlayer.teamId ? true : false;
					panelChat.fillData(player.screenName, dataStr.aString[0],inTeam);
				}
			}
			else
			{
				int idChat = (int)dataStr.aNumber[1];
				Player player1 = (Player)gamecore.getUnit(idP);
				if (player1 != null && player1.playerControl != null)
				{
					player1.playerControl.showChatIcon(idChat);
				}
			}
		}



	}

	public void soundUseItem(int id)
	{
		if (id == ItemUseModel.ITEM_TNT)
		{
			GGSoundManager.getInstance().playSFX("ThrowBomb", false);
		}
		else if (id == ItemUseModel.ITEM_DRILL)
		{
			GGSoundManager.getInstance().playSFX("khoangach", false);
		}
		else if (id == ItemUseModel.ITEM_POWER_UP)
		{
			GGSoundManager.getInstance().playSFX("powerup", false);
		}
		else if (id == ItemUseModel.ITEM_CURE)
		{
			GGSoundManager.getInstance().playSFX("cure", false);
		}
	}


	/// <summary>
	/// Clears the cell's bomb list and explodes any predicted bombs on the same cell. It then
	/// explodes the bomb's sprite and draws flames. For example, a bomb at cell (4,2) with
	/// lengRight 2 adds (5,2) and (6,2). imgExplosive maps the bomb's explosion type to the flame
	/// image.
	/// </summary>
	public virtual void removeBombUI(Bomb mBomb)
	{
		if (mBomb != null)
		{
			MapPos mBox = gamecore.map.getBlock(mBomb.pos);
			gamecore.map.getSquare(mBox).aBomb.Clear();

			if (gamecore.currentPlayer != null)
			{
				for (int i = 0; i < gamecore.currentPlayer.lstBoomPre.Count; i++)
				{
					BombUI bomUI = gamecore.currentPlayer.lstBoomPre[i];
					MapPos bomPos = gamecore.map.getBlock(bomUI.mBomb.pos);

					if (bomPos.equals(mBox))
					{
						bomUI.explosive();
						gamecore.currentPlayer.lstBoomPre.RemoveAt(i);
						// Stepping the index back after RemoveAt keeps the loop on the element
						// that moved into slot i.
						i--;
					}
				}
			}

			UnitUI buUI = mBomb.gameObj.GetComponent<UnitUI>();
			buUI.explosive();

			MapPos location = gamecore.map.getBlock(new Pos(mBomb.pos.x, mBomb.pos.y));
			int tmpX = (int)location.x;
			int tmpY = (int)location.y;
			int bombPre = BombModel.imgExplosive[mBomb.imgExplosive];
			createExplosive(tmpX, tmpY, bombPre);

			for (int i = 0; i < mBomb.lengRight; i++)
			{
				createExplosive(tmpX + 1 + i, tmpY, bombPre);
			}
			for (int i = 0; i < mBomb.lengLeft; i++)
			{
				createExplosive(tmpX - (1 + i), tmpY, bombPre);
			}
			for (int i = 0; i < mBomb.lengDown; i++)
			{
				createExplosive(tmpX, tmpY + 1 + i, bombPre);
			}
			for (int i = 0; i < mBomb.lengUp; i++)
			{
				createExplosive(tmpX, tmpY - (1 + i), bombPre);
			}

			addPlaySound("explosive");
		}
	}

	/// <summary>
	/// Bounds are checked in cell coordinates (x below col, y below row); the flame is then placed
	/// at world position (x*E, -y*E).
	/// </summary>
	public void createExplosive(int posX, int posY, int imgBomb)
	{
		if (posX >= 0 && posX < gamecore.map.col && posY >= 0 && posY < gamecore.map.row)
		{
			GameObject obj = getObjPool(STR_EXPLOSIVE + imgBomb);
			obj.transform.position = new Vector3(posX * BoomConfig.squareEdge, -posY * BoomConfig.squareEdge);
		}
	}

	/// <summary>
	/// Returns null when the prefab can't be loaded. The id is registered only the first time, so a
	/// later call with the same id leaves lstUnit pointing at the first object. Resorting runs when
	/// the object has GGSorting.
	/// </summary>
	public GameObject addUnitUI(int id, string imageId, float mPosX, float mPosY)
	{
		GameObject obj = getObjPool(imageId);
		if (obj == null)
		{
			return null;
		}
		obj.transform.position = new Vector3(mPosX, mPosY);
		UnitUI tmp = obj.GetComponent<UnitUI>();
		tmp.id = id;
		if (!lstUnit.ContainsKey(id))
		{
			lstUnit.Add(id, tmp);
		}

		GGSorting ggSorting = obj.GetComponent<GGSorting>();
		if (ggSorting != null)
		{
			ggSorting.sorting();
		}
		return obj;
	}
	#endregion
	#region ProcessInput
	/// <summary>
	/// Ignores every key before the match starts, while a jump is running, while movement is
	/// locked, after death or while chatting. PUT_BOMB only raises a flag. Action keys replace
	/// anything pending, and USE_ITEM stores the equip id after the key. Movement keys are taken
	/// only when nothing is pending, so the first one in a frame wins.
	/// </summary>
	public virtual void addInputKey(int key, int idEquip = 0)
	{
		if (!startGame || !gamecore.currentPlayer.playerControl.mJump.isDone || gamecore.currentPlayer.playerControl.lockMove || gamecore.currentPlayer.playerControl.isDeath || panelChat.isChat())
		{
			return;
		}
		if (key == INPUT_KEYS.PUT_BOMB && controlBomb.activeSelf)
		{
			hasPutBomb = true;
		}
		else if (key == INPUT_KEYS.SPEED || key == INPUT_KEYS.INVISIBLE || key == INPUT_KEYS.USE_ITEM || key == INPUT_KEYS.USE_REVIVAL)
		{
			gameInput.Clear();
			gameInput.Add(key);
		}
		else if (key == INPUT.USE_ITEM)
		{
			gameInput.Clear();
			gameInput.Add(key);
			gameInput.Add(idEquip);
		}
		else if (gameInput.Count == 0)
		{
			gameInput.Add(key);
		}
	}


	public virtual void client_handle_input()
	{
		// The controller polls its own key input before the guards, so this runs even before the
		// match clock starts.
		if (gamecore.currentPlayer != null && gamecore.currentPlayer.playerControl != null)
		{
			gamecore.currentPlayer.playerControl.processKeyInput();
		}
		if (gamecore.currentPlayer == null ||
			gamecore.server_time <= 0 ||
			gamecore.currentPlayer.playerControl == null)
		{
			return;
		}
		// Stops sending while too many inputs are outstanding; a maxInput of 0 turns the check
		// off. With maxInput 5, input_seq 20 and lastInputSeq 14, the difference is 6, so nothing
		// is sent this frame.
		int numberInput = (int)(gamecore.input_seq - gamecore.lastInputSeq());
		if (numberInput > UserModel.getInstance().maxInput && UserModel.getInstance().maxInput != 0)
		{
			return; //no call
		}
		if (Input.GetKey(KeyCode.Return) && !panelChat.gameObject.activeSelf)
		{
			notificationChat.gameObject.SetActive(false);
			panelChat.showChat();
			panelChat.openChat();
		}
		// With no key pending, speed drops by speedBlink each frame and stops at 0.
		if (gameInput.Count == 0)
		{

			gamecore.currentPlayer.currentSpeed -= gamecore.currentPlayer.speedBlink;
			if (gamecore.currentPlayer.currentSpeed < 0)
			{
				gamecore.currentPlayer.currentSpeed = 0; //init speed;
			}
		}

		MapPos targetPos = MapData.getBlock(gamecore.currentPlayer.pos.x, gamecore.currentPlayer.pos.y);
		Square sqCenter = gamecore.map.getSquare(targetPos);

		// A sequenced record with the local time is built whenever a key or a bomb is pending.
		if (gameInput.Count > 0 || hasPutBomb)
		{
			gamecore.input_seq++;
			GameInput gInput = new GameInput();
			gInput.time = gamecore.local_time;
			gInput.seq = gamecore.input_seq;
			gInput.inputKeys = new List<int>();
			if (hasPutBomb)
			{
				// On an empty cell the record is PUT_BOMB followed by the cell x and y, and a
				// predicted bomb is shown. On an occupied cell it becomes PUT_BOMB_AND_MOVE with a
				// one-step offset from the facing direction.
				if (gamecore.map.getSquare(targetPos).aBomb.Count == 0)
				{
					gInput.inputKeys.Add(INPUT.PUT_BOMB);
					gInput.inputKeys.Add(targetPos.x);
					gInput.inputKeys.Add(targetPos.y);
					addBombPre(targetPos.x, targetPos.y);
				}else
				{
					gInput.inputKeys.Add(INPUT.PUT_BOMB_AND_MOVE);
					int direct = gamecore.currentPlayer.playerControl.currentDirect;
					int x = 0;
					// The offset defaults to up (0, -1); facing DOWN gives (0, 1), RIGHT (1, 0)
					// and LEFT (-1, 0).
					int y = -1;
					if(direct == PlayerController.DOWN){
						y = 1;
					}
					if(direct == PlayerController.RIGHT){
						x = 1;
						y = 0;
					}
					if(direct == PlayerController.LEFT){
						x = -1;
						y = 0;
					}
					gInput.inputKeys.Add(x);
					gInput.inputKeys.Add(y);
				}
				// A movement key pending in the same frame is appended after the bomb data, and
				// its speed update goes into this same record.
				if (gameInput.Count > 0)
				{
					gamecore.currentPlayer.currentSpeed += gamecore.currentPlayer.speedBlink;
					if (gamecore.currentPlayer.currentSpeed > gamecore.currentPlayer.getSpeedMax())
					{
						gamecore.currentPlayer.currentSpeed = gamecore.currentPlayer.getSpeedMax();
					}

					if (sqCenter.isConveyor())
					{
						int tmpS = sqCenter.getSpeedInConveyor(gameInput[0]);
						if (tmpS != 0)
						{
							// On a conveyor the speed becomes tmpS times speedConveyor plus the
							// max speed. With speedConveyor 2 and max 5, tmpS 1 gives 7 and tmpS
							// -1 gives 3.
							gamecore.currentPlayer.currentSpeed = tmpS * gamecore.currentPlayer.speedConveyor + gamecore.currentPlayer.getSpeedMax();
						}
					}
					gInput.speed = gamecore.currentPlayer.currentSpeed;

					gInput.inputKeys.Add(gameInput[0]);
				}
				gamecore.currentPlayer.inputs.Add(gInput);
				if (!isTutorial)
				{
					// Bomb records go through SendClientInput2 and all others through
					// SendClientInput. In a tutorial nothing is sent, but the record is still kept
					// in inputs for local movement.
					Game.GetInstance().sessionBattle.SendClientInput2(gInput);
				}
				hasPutBomb = false;
			}
			else
			{
				int key = gameInput[0];
				if (key == INPUT.USE_ITEM)
				{
					gInput.speed = gamecore.currentPlayer.currentSpeed;
					gInput.inputKeys.Add(key);
					gInput.inputKeys.Add(gameInput[1]); //id item equip
					gamecore.currentPlayer.inputs.Add(gInput);
					if (!isTutorial)
					{
						Game.GetInstance().sessionBattle.SendClientInput(gInput);
					}
				}
				else
				{
					gamecore.currentPlayer.currentSpeed += gamecore.currentPlayer.speedBlink;
					if (gamecore.currentPlayer.currentSpeed > gamecore.currentPlayer.getSpeedMax())
					{
						gamecore.currentPlayer.currentSpeed = gamecore.currentPlayer.getSpeedMax();
					}
					if (sqCenter.isConveyor())
					{
						int tmpS = sqCenter.getSpeedInConveyor(gameInput[0]);
						if (tmpS != 0)
						{
							gamecore.currentPlayer.currentSpeed = tmpS * gamecore.currentPlayer.speedConveyor + gamecore.currentPlayer.getSpeedMax();
						}
					}

					gInput.speed = gamecore.currentPlayer.currentSpeed;
					gInput.inputKeys.Add(key);
					gamecore.currentPlayer.inputs.Add(gInput);
					if (!isTutorial)
					{
						Game.GetInstance().sessionBattle.SendClientInput(gInput);
					}
				}
			}
			gameInput.Clear();

			// After each send the local position is advanced from the stored inputs, and the
			// controller moves to the result.
			gamecore.client_update_local_position();
			ActPlayerMove move = new ActPlayerMove();
			move.posMove = gamecore.currentPlayer.pos.clone();
			move.direction = gamecore.currentPlayer.direction;
			gamecore.currentPlayer.playerControl.movePlayer(move);
		}
		else
		{
			// Standing idle on a conveyor still produces an input, using the conveyor's own key at
			// conveyor speed.
			if (sqCenter.isConveyor())
			{
				int keyTmp = sqCenter.getKeyConveyorGenKey();
				//update predict input
				gamecore.currentPlayer.currentSpeed = gamecore.currentPlayer.speedConveyor; //init speed;

				gamecore.input_seq++;
				GameInput gInput = new GameInput();
				gInput.time = gamecore.local_time;
				gInput.seq = gamecore.input_seq;
				gInput.inputKeys = new List<int>();
				gInput.speed = gamecore.currentPlayer.currentSpeed;
				gInput.inputKeys.Add(keyTmp);
				gamecore.currentPlayer.inputs.Add(gInput);
				if (!isTutorial)
				{
					Game.GetInstance().sessionBattle.SendClientInput(gInput);
				}
				gameInput.Clear();
			}

			gamecore.client_update_local_position();
			ActPlayerMove move = new ActPlayerMove();
			move.posMove = gamecore.currentPlayer.pos.clone();
			move.isMoving = false;
			move.direction = gamecore.currentPlayer.direction;
			gamecore.currentPlayer.playerControl.movePlayer(move);
		}
	}
	#endregion
	#region Draw
	/// <summary>
	/// Hides child 0 of every tile drawn so far; the tiles stay active and stay in lstRada.
	/// </summary>
	public void stopRada()
	{
		GameObject[,] matrix = lstRada;
		GameObject objEarth = null;
		int rows = matrix.GetLength(0);
		int columns = matrix.GetLength(1);
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				objEarth = matrix[i, j];
				if (objEarth != null)
				{
					objEarth.transform.GetChild(0).gameObject.SetActive(false);
				}

			}
		}
	}

	/// <summary>
	/// Radar tiles are created once per cell and then only toggled through child 0; stopRada hides
	/// them all before each redraw. The array is sized [row,col] in initMap and indexed [y,x].
	/// </summary>
	public bool createRada(int mPosX, int mPosY)
	{
		// Returns false for cells outside the grid or whose explosiveAble is false; processRada
		// uses that to end an arm.
		if (mPosX >= 0 && mPosX < gamecore.map.col && mPosY >= 0 && mPosY < gamecore.map.row && gamecore.map.getSquare(mPosX, mPosY).explosiveAble())
		{
			if (lstRada[mPosY, mPosX] == null)
			{
				GameObject obj = getObjPool(STR_RADA);
				obj.transform.position = new Vector3(mPosX * BoomConfig.squareEdge, -mPosY * BoomConfig.squareEdge);
				lstRada[mPosY, mPosX] = obj;
			}
			else
			{
				lstRada[mPosY, mPosX].transform.GetChild(0).gameObject.SetActive(true);
			}
			return true;
		}
		return false;

	}

	#endregion

	#region Process UI

	/// <summary>
	/// Runs only when the local player has radar. It hides all tiles, marks the cells of hidden
	/// traps, and draws each resting, unexploded bomb's centre and arms up to its length. An arm
	/// stops at the first rejected cell: with length 3 and x+2 rejected, only x+1 is drawn on that
	/// side.
	/// </summary>
	public void processRada()
	{
		if (gamecore.currentPlayer != null && gamecore.currentPlayer.playerControl != null && gamecore.currentPlayer.playerControl.hasRada())
		{
			stopRada();
			foreach (KeyValuePair<int, UnitUI> item in lstUnit)
			{
				//check trap
				if (item.Value.typeUnit == UnitUI.UNIT_ID.TRAP)
				{
					Vector3 posI = item.Value.transform.position;
					if (item.Value.invisible)
					{
						MapPos location = gamecore.map.getBlock(new Pos(posI.x, posI.y));
						createRada(location.x, location.y);
					}
				}
				else if (item.Value as BombUI != null)
				{
					BombUI bobm = (BombUI)item.Value;
					if (!bobm.isExplosive() && !bobm.isJumping)
					{
						MapPos location = gamecore.map.getBlock(new Pos(bobm.mBomb.pos.x, bobm.mBomb.pos.y));
						int tmpX = (int)(location).x;
						int tmpY = (int)(location).y;
						// center
						createRada(tmpX, tmpY);
						bool isUp = true;
						bool isDown = true;
						bool isLeft = true;
						bool isRight = true;
						// Each flag guards one offset as written: isDown drives +x, isUp -x,
						// isRight +y and isLeft -y. Once createRada returns false for an offset,
						// that offset is not tried again.
						for (int i = 1; i <= bobm.mBomb.length; i++)
						{
							//right
							if (isDown)
							{
								isDown = createRada(tmpX + i, tmpY);
							}

							//left
							if (isUp)
							{
								isUp = createRada(tmpX - i, tmpY);
							}

							//down
							if (isRight)
							{
								isRight = createRada(tmpX, tmpY + i);
							}

							//up
							if (isLeft)
							{
								isLeft = createRada(tmpX, tmpY - i);
							}

						}

					}
				}
			}
		}
	}

	/// <summary>
	/// Smooths frame time toward each new delta by a factor of 0.1, and refreshes the labels when
	/// more than a second has passed. For example, 180 - 65.4 rounds to 115 seconds shown as
	/// minutes and seconds. Ping below 100 is green and below 300 yellow; anything higher shows a
	/// fixed red 500ms text. A smoothed delta of 0.033 shows FPS:30.
	/// </summary>
	public void setPingFPS()
	{
		tmpSetTime += Time.deltaTime;
		deltaTimeFps += (Time.deltaTime - deltaTimeFps) * 0.1f;

		if (tmpSetTime > 1)
		{

			int tmpTime = Mathf.RoundToInt(timeGame - gamecore.server_time);
			if (tmpTime > 0)
			{
				labelTime.text = string.Empty + Timer.calculatingTimeDisplay(tmpTime, "mm/ss", string.Empty, string.Empty, string.Empty);
			}
			else
			{
				labelTime.text = "00:00";
			}
			tmpSetTime = 0f;
			int pingTmp = GGPing.getPing();
			if (pingTmp != lastPing)
			{
				lastPing = pingTmp;
				if (pingTmp < 100)
				{
					labelPing.text = "<color=#00FF00FF>Ping: " + GGPing.getPing() + "ms</color>";
				}
				else if (pingTmp < 300)
				{
					labelPing.text = "<color=#FBFF00FF>Ping: " + GGPing.getPing() + "ms</color>";
				}
				else
				{
					labelPing.text = "<color=#FF0000FF>Ping: 500ms</color>";
				}
			}

			//process caculator FPS
			float fps = 1.0f / deltaTimeFps;
			labelFps.text = string.Empty + "FPS:" + (int)fps + ".";
		}
	}

	/// <summary>
	/// Runs once, on the first frame with a positive server time. It hides ready marks and seeds
	/// local_time from server_time. It then fills the item or skill slots, starts the AI when there
	/// is one, shows names and queues ReadyGo.
	/// </summary>
	public void processFirstUI()
	{
		if (!startGame)
		{
			for (int i = 0; i < gamecore.lstPlayerId.Count; i++)
			{
				Player play = (Player)gamecore.getUnit(gamecore.lstPlayerId[i]);
				if (play != null && play.add && play.playerControl != null && play.playerControl.ready != null)
				{
					play.playerControl.ready.SetActive(false);
				}
			}

			if (gamecore.local_time == -1f)
			{
				gamecore.local_time = gamecore.server_time;
				lastLocalTime = Time.time;
			}

			GuideManager.getInstance().initGuideScene("JoyStick");
			startGame = true;

			UnityEngine.Debug.Log("ModeGame===" + UserModel.getInstance().mBattle.table.mode);
			if (UserModel.getInstance().mBattle.table.mode == 1)
			{
				if (!gamecore.currentPlayer.isZombie)
				{
					Util.show(controlBomb);
				}
				else
				{
					Util.hide(controlBomb);
				}
				int stt = 1;
				//item
				foreach (KeyValuePair<int, int> item in gamecore.currentPlayer.lstItem)
				{
					// Fills at most two slots, skipping revival, in the dictionary's enumeration
					// order.
					if (stt <= 2 && item.Key != ItemUseModel.ITEM_REVIVAL)
					{
						lstItemEquip[stt].gameObject.SetActive(true);
						lstItemEquip[stt].setDataEquip(item.Key, item.Value);
						stt++;
						UnityEngine.Debug.Log("item===" + item.Key + " | Number===" + item.Value);
					}
				}
			}
			else
			{
				//hero
				SkillModel skill = new SkillModel();
				skill.id = gamecore.currentPlayer.mAvatar.getAvatarId(PlayerAvatar.CHARACTER);
				skill.type = SkillModel.SKILL_HERO;
				lstItemEquip[1].gameObject.SetActive(true);
				lstItemEquip[1].setDataSkill(skill);

				if (!gamecore.currentPlayer.isZombie)
				{
					//pet
					if (gamecore.currentPlayer.mAvatar.getAvatarId(PlayerAvatar.PET) != 0)
					{
						SkillModel skill2 = new SkillModel();
						skill2.id = gamecore.currentPlayer.mAvatar.getAvatarId(PlayerAvatar.PET);
						skill2.type = SkillModel.SKILL_PET;
						// Pet skills take slot 2 only when the pet id is positive; zombies get
						// neither a pet slot nor the bomb control.
						if (skill2.id > 0)
						{
							lstItemEquip[2].gameObject.SetActive(true);
							lstItemEquip[2].setDataSkill(skill2);
						}
					}
					Util.show(controlBomb);
				}
				else
				{
					Util.hide(controlBomb);
				}
			}
			if (AI == null && debugId != 0)
				AI = new AIPlayer(this);
			if (AI != null)
			{
				AI.StartAI();
			}

			labelCount.gameObject.SetActive(false);
			showPlayerName();
			if (firsBattle != null && firsBattle.gameObject.activeSelf)
			{
				firsBattle.gameObject.SetActive(false);
			}

			addPlaySound("ReadyGo");
		}
	}

	private float timeWaitStart = 3f;
	/// <summary>
	/// Counts down to the start. For example, a wait of 5 with 1.6 seconds elapsed shows 3. In team
	/// rooms the FirstBattle overlay is created once and kept in step. When the rounded time
	/// reaches 0 the overlay ends and the label clears; once the wait has passed, nothing runs.
	/// </summary>
	public void processReadyUI()
	{
		tmpTimeStart += Time.deltaTime;

		if (tmpTimeStart < timeWaitStart)
		{
			float showTime = Mathf.RoundToInt(timeWaitStart - tmpTimeStart);
			if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM)
			{
				if (firsBattle == null)
				{
					UnityEngine.Object obj = Util.createPrefab("Prefabs/Common/FirstBattle");
					firsBattle = (GameObject)Instantiate(obj) as GameObject;
					firsBattle.transform.SetParent(Util.CanvasPopupPanel);
				}
				if (firsBattle.gameObject.activeSelf)
				{
					firsBattle.GetComponent<FirstBattleController>().setTime((int)showTime);
				}
			}
			if (showTime <= 0f)
			{
				if (firsBattle != null)
				{
					firsBattle.GetComponent<FirstBattleController>().end();
				}
				labelCount.text = string.Empty;
			}
			else
			{
				labelCount.text = string.Empty + showTime;
			}
		}

	}
	private float deltaTimeFps = 0f;
	/// <summary>
	/// Order matters here. The clock and start UI update first, then the AI and input, then network
	/// updates and item collection. Sounds queued by any of these are played and cleared at the end
	/// of the same frame.
	/// </summary>
	public virtual void Update()
	{
		setPingFPS();
		if (gamecore.server_time > 0)
		{
			processFirstUI();
			if (gamecore.local_time != -1f)
			{
				// The local clock advances by real Time.time, not by server updates, once
				// processFirstUI has seeded it.
				gamecore.local_time += Time.time - lastLocalTime;
				lastLocalTime = Time.time;
			}
		}
		else
		{
			processReadyUI();

			for (int i = 0; i < gamecore.lstPlayerId.Count; i++)
			{
				Player play = (Player)gamecore.getUnit(gamecore.lstPlayerId[i]);
				if (play != null && play.add && play.playerControl != null && play.isReady && play.playerControl.ready != null)
				{
					play.playerControl.ready.SetActive(false);
				}
			}
		}

		if (AI != null)
		{
			AI.Update();
		}
		client_handle_input();
		gamecore.client_process_net_updates();
		processMovePlayer();
		for (int i = 0; i < lstPlaySound.Count; i++)
		{
			GGSoundManager.getInstance().playSFX(lstPlaySound[i], false);
		}
		lstPlaySound.Clear();
	}

	/// <summary>
	/// For items the local player can collect whose ItemUI is marked preRemove, the sprite is
	/// hidden at zero alpha and the id is removed from gamecore.lstItem.
	/// </summary>
	public virtual void processMovePlayer()
	{
		if (gamecore.currentPlayer != null && gamecore.currentPlayer.playerControl != null)
		{
			for (int i = 0; i < gamecore.lstItem.Count; i++)
			{
				Item item = (Item)gamecore.getUnit(gamecore.lstItem[i]);
				if (item != null && item.isCollect(gamecore.currentPlayer))
				{

					if (getUnitUI(item.id) as ItemUI != null)
					{
						ItemUI itemUI = (ItemUI)getUnitUI(item.id);
						if (itemUI != null)
						{
							if (itemUI.preRemove)
							{
								itemUI.setInvisible(true);
								itemUI.setAlpha(0);
								gamecore.lstItem.Remove(item.id);
							}
						}
					}
				}
			}
		}

	}
	#endregion


	/// <summary>
	/// Physics runs only once the local player has a state position: client physics when
	/// BoomConfig.isClient, and prediction correction when BoomConfig.isServer.
	/// </summary>
	private void FixedUpdate()
	{
		if (gamecore.currentPlayer != null && gamecore.currentPlayer.cur_state_pos != null)
		{
			if (BoomConfig.isClient)
			{
				gamecore.client_update_physics();
			}

			if (BoomConfig.isServer)
			{
				gamecore.client_process_net_prediction_correction();
			}
		}
	}
	/// <summary>
	/// Runs after Update's movement. It sets the net offset to the current offset plus 0.1, then
	/// redraws radar and the magnify reveal.
	/// </summary>
	void LateUpdate()
	{
		gamecore.setNetOffset(GGNetOffset.getNetOffset() + 0.1f);
		processRada();
		processMagnify();
	}


	/// <summary>
	/// item Invisi
	/// </summary>
	private Dictionary<int, UnitUI> lstItemInvisible = new Dictionary<int, UnitUI>();

	/// <summary>
	/// Puts every tracked hidden item back into the hidden state.
	/// </summary>
	public void stopMagnify()
	{
		foreach (int key in lstItemInvisible.Keys)
		{
			if (lstItemInvisible.ContainsKey(key))
			{
				lstItemInvisible[key].setInvisible(true);
			}
		}
	}

	/// <summary>
	/// While the local player has magnify, reveals hidden items within three squares at 0.7 alpha;
	/// items that leave that range stay revealed until stopMagnify.
	/// </summary>
	public void processMagnify()
	{
		if (gamecore.currentPlayer != null && gamecore.currentPlayer.playerControl != null)
		{
			if (gamecore.currentPlayer.playerControl.hasMagnify())
			{


				foreach (int key in lstItemInvisible.Keys)
				{
					if (lstItemInvisible.ContainsKey(key))
					{
						float tmp = Vector3.Distance(lstItemInvisible[key].transform.position, gamecore.currentPlayer.playerControl.transform.position);
						if (tmp <= BoomConfig.squareEdge * 3)
						{
							lstItemInvisible[key].setInvisible(false);
							lstItemInvisible[key].setAlpha(0.7f);
						}
					}
				}
			}
		}
	}
}
