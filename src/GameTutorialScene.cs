/*
 * Runs a scripted offline tutorial on top of GameScene. Awake builds a local GameState with one
 * player (id 10000). Update, addInputKey, the GGAutoHidden callbacks set in Start and the click
 * handlers then move it forward by setting entries of stepDone and showing or hiding the step
 * panels. Progress depends on the player standing on fixed map blocks and pressing fixed keys in
 * order, so these paths share stepDone, targetPos and the joystick state. Bomb blasts are resolved
 * here by removeBombUI, which clears squares and calls hit. The skill steps spawn enemies with ids
 * from 10001 up and damage them through hitEgg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTutorialScene : GameScene {
	/// <summary>
	/// Panels whose hiddenSuccess callbacks, assigned in Start, advance the tutorial when they
	/// fire.
	/// </summary>
	public GGAutoHidden step1;
	public GGAutoHidden step3Done;
	public GGAutoHidden step4Done;
	public GGAutoHidden step5Done;

	/// <summary>
	/// Marker moved and shown to tell the player where to walk. Update treats it being active as a
	/// one-shot guard and hides it as soon as the matching block is reached, so the same branch
	/// cannot run twice.
	/// </summary>
	public GameObject targetPos;
	public GameObject step2;
	public GameObject step3;
	public GameObject step4;
	public GameObject step5;
	public GameObject step6;
	public GameObject step7;
	public GameObject step8;
	public GameObject step9;
	public GameObject step10;
	public GameObject step11;

	/// <summary>
	/// Character avatar id read in Awake. It picks the hero skill given in the step5Done callback
	/// and the effect in EffectSkillCharc, where 1 heals and 3 boosts.
	/// </summary>
	private int idCharc;

	/// <summary>
	/// Progress flags indexed by step. Indices 0 to 10 are set in this class, each only ever from
	/// false to true.
	/// </summary>
	private bool[] stepDone = new bool[12];

	/// <summary>
	/// Block coordinates of the three enemies spawned by ShowUseSkillPet, reused by EffectSkillPet
	/// to place the pet strike effects.
	/// </summary>
	private Vector2[] posInstanceEnemy = new Vector2[3] {
		new Vector2(4, 3),
		new Vector2(9, 4),
		new Vector2(6, 8)
	};


	/// <summary>
	/// Links this scene into the shared battle model and picks one of four grass tracks:
	/// Random.Range with int bounds excludes the upper bound, so num is 0 to 3.
	/// </summary>
	void Start(){
		GGPing.tmpPing = 0;
		UserModel.getInstance ().mBattle.mGame = this;
		int num = UnityEngine.Random.Range (0, 4);
		GGSoundManager.getInstance ().playMusic ("Battle_Grass_" + num);
		// Each callback below runs when its panel fires hiddenSuccess, so the order in which
		// panels close decides when controls come back.
		step1.hiddenSuccess = delegate() {
			setControl();
		};
		step3Done.hiddenSuccess = delegate() {
			// After the enemy intro, bomb control returns and step4 is shown for the next bomb
			// press on block (8,5).
			controlBomb.SetActive(true);
			step4.SetActive(true);
		};
		step4Done.hiddenSuccess = delegate() {
			activeJoystick();
			step5.SetActive(false);
			stepDone[4] = true;
		};
		step5Done.hiddenSuccess = delegate() {
			disableJoystick();
			step6.SetActive(false);
			stepDone[5] = true;
			step7.SetActive(true);

			// Builds the hero skill from idCharc and puts it in equip slot 1, which key 22 uses
			// later.
			SkillModel skillModel = new SkillModel();
			skillModel.id = idCharc;
			skillModel.type = SkillModel.SKILL_HERO;

			lstItemEquip[1].gameObject.SetActive(true);
			lstItemEquip[1].setDataSkill(skillModel);
		};
	}

	/// <summary>
	/// Advances the game clock locally before base.Update runs the frame.
	/// </summary>
	public override void Update(){
		gamecore.server_time += Time.deltaTime;
		base.Update ();
		// First arrival at block (8,5) freezes the joystick and shows step2, which waits for key
		// 20, handled in addInputKey.
		if (!stepDone [0] && gamecore.map.getBlock (gamecore.currentPlayer.pos).equals (new MapPos (8, 5))) {
			stepDone [0] = true;
			targetPos.SetActive (false);
			step2.SetActive (true);
			disableJoystick ();
		}
		// After the first bomb press, reaching block (4,5) clears the player's pending bombs and
		// spawns the first enemy (id 10001) at block (9,5).
		if (stepDone [1] && !stepDone [2] && gamecore.map.getBlock (gamecore.currentPlayer.pos).equals (new MapPos (4, 5))) {
			if (targetPos.activeSelf == true) {
				targetPos.SetActive (false);
				for (int i = 0; i < gamecore.currentPlayer.lstBoomPre.Count; i++) {
					gamecore.removeBomb (gamecore.currentPlayer.lstBoomPre [i].mBomb);
				}
				initPlayerEnemy (9, 5, 10001);
				step3.SetActive (true);
			}
		}

		// Same block (4,5), after the second bomb press: pending bombs are cleared, and step4 and
		// step5 stay up with the joystick frozen until step4Done fires.
		if (stepDone [2] && !stepDone [3] && gamecore.map.getBlock (gamecore.currentPlayer.pos).equals (new MapPos (4, 5))) {
			if (targetPos.activeSelf == true) {
				for (int i = 0; i < gamecore.currentPlayer.lstBoomPre.Count; i++) {
					gamecore.removeBomb (gamecore.currentPlayer.lstBoomPre [i].mBomb);
				}
				targetPos.SetActive (false);
				step5.SetActive (true);
				step4.SetActive (true);
				disableJoystick ();
			}
		}

		// After the third bomb press the goal is block (7,5). This branch does not check
		// stepDone[4], so only targetPos being active limits it to one run.
		if (stepDone [3] && gamecore.map.getBlock (gamecore.currentPlayer.pos).equals (new MapPos (7, 5))) {
			if (targetPos.activeSelf == true) {
				for (int i = 0; i < gamecore.currentPlayer.lstBoomPre.Count; i++) {
					gamecore.removeBomb (gamecore.currentPlayer.lstBoomPre [i].mBomb);
				}
				targetPos.SetActive (false);
				step6.SetActive (true);
				disableJoystick ();
				controlBomb.gameObject.SetActive (false);
			}
		}

		// Watches step10: first records that it has appeared, then, once it has been closed,
		// schedules the end panel exactly once.
		if (!stepDone [9] && step10.activeSelf == true) {
			stepDone [9] = true;
		}
		if (stepDone [9] && !stepDone[10] && step10.activeSelf == false) {
			stepDone [10] = true;
			StartCoroutine (showEndTutorial ());
		}
	}

	/// <summary>
	/// Deals a fixed 100 damage to every living unit in lstPlayerId whose block is (posX, posY),
	/// the local player included. A 200 HP enemy drops to 100 on the first hit and dies at 0 on the
	/// second.
	/// </summary>
	public void hit(int posX,int posY){
		for (int i = 0; i < gamecore.lstPlayerId.Count; i++) {
			Player player = (Player)gamecore.getUnit (gamecore.lstPlayerId [i]);
			MapPos pos = gamecore.map.getBlock (player.pos);
			if (pos.x == posX && pos.y == posY && player.currHp > 0) {
				player.currHp -= 100;
				player.playerControl.showTextStatus("-100", "#AA0000");
				player.playerControl.hit();
				float percent = player.currHp / player.maxHp;
				if (player.playerControl.healthBar != null) {
					if ((percent < 1) && (percent > 0) && !player.playerControl.healthBar.gameObject.activeSelf && !player.playerControl.hasInvisible()) {
						player.playerControl.healthBar.gameObject.SetActive (true);
					}
					if (!float.IsNaN (percent)) {
						player.playerControl.curr_HealthBar.localScale = new Vector3 (percent, 1, 1);
					}
				}
				if (player.currHp <= 0) {
					player.playerControl.die ();
				}
			}
		}
	}

	public void hitEgg(){
		for (int i = 0; i < gamecore.lstPlayerId.Count; i++) {
			Player player = (Player)gamecore.getUnit (gamecore.lstPlayerId [i]);
			// Ids above 10000 are the spawned enemies, so the pet strike never hits the player
			// (10000). Enemies have 200 HP, so one 200 damage hit kills each one. The popup reads
			// 200.
			if (player.id > 10000 && player.currHp > 0) {
				player.currHp -= 200;
				player.playerControl.showTextStatus("-200", "#AA0000");
				player.playerControl.hit();
				float percent = player.currHp / player.maxHp;
				if (player.playerControl.healthBar != null) {
					if ((percent < 1)&&(percent > 0) && !player.playerControl.healthBar.gameObject.activeSelf && !player.playerControl.hasInvisible()) {
						player.playerControl.healthBar.gameObject.SetActive (true);
					}
					if (!float.IsNaN (percent)) {
						player.playerControl.curr_HealthBar.localScale = new Vector3 (percent, 1, 1);
					}
				}
				if (player.currHp <= 0) {
					player.playerControl.die ();
				}
			}
		}
	}

	/// <summary>
	/// Applies the hero skill only to the local player (id 10000) and stops once it is found.
	/// Characters other than 1 and 3 get no effect.
	/// </summary>
	public void EffectSkillCharc(){
		for (int i = 0; i < gamecore.lstPlayerId.Count; i++) {
			Player player = (Player)gamecore.getUnit (gamecore.lstPlayerId [i]);
			if (player.id == 10000) {
				if (idCharc == 1) {
					player.currHp += 100;
					player.playerControl.showTextStatus("+100 HP", "#33CC33");
					float percent = player.currHp / player.maxHp;
					player.playerControl.curr_HealthBar.localScale = new Vector3 (percent, 1, 1);
				} else if (idCharc == 3) {
					addEffect(player.playerControl, 2f);
					player.playerControl.showTextStatus("+100 ATK", "#33CC33");
				}
				break;
			}
		}
	}

	/// <summary>
	/// Pet skill sequence: buffs the local player, places an Effect_7 on each enemy block, then
	/// deals 200 damage through hitEgg. After 0.5 + 0.5 + 2 = 3 seconds, bomb control and step9
	/// return.
	/// </summary>
	public IEnumerator EffectSkillPet(){
		for (int i = 0; i < gamecore.lstPlayerId.Count; i++) {
			Player mPlayer = (Player)gamecore.getUnit (gamecore.lstPlayerId [i]);
			if (mPlayer.id == 10000) {
				addEffect (mPlayer.playerControl, 5f);
				yield return new WaitForSeconds (0.5f);
				for (int j = 0; j < posInstanceEnemy.Length; j++) {
					GameObject effObj = getObjPool ("Effect_7");
					Vector3 posSqr = gamecore.map.getSquare ((int)posInstanceEnemy [j].x, (int)posInstanceEnemy [j].y).toVector3 ();
					effObj.transform.position = posSqr;
				}
				yield return new WaitForSeconds (0.5f);
				hitEgg ();

				yield return new WaitForSeconds (2f);
				controlBomb.gameObject.SetActive (true);
				step9.SetActive (true);
				break;
			}
		}
	}

	/// <summary>
	/// Clears the battle model created in Awake before switching scenes.
	/// </summary>
	public void ContinueClick(){
		UserModel.getInstance ().mBattle = null;
		loadScene ("GameSelectScene");
	}

	/// <summary>
	/// Started by key 22. After one second it spawns enemies 10002, 10003 and 10004 at
	/// posInstanceEnemy, then fills equip slot 2 with the player's pet skill only when a pet id
	/// above 0 is set.
	/// </summary>
	public IEnumerator ShowUseSkillPet(){
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < posInstanceEnemy.Length; i++) {
			initPlayerEnemy ((int)posInstanceEnemy [i].x, (int)posInstanceEnemy [i].y, 10002 + i);
		}

		SkillModel mSkillPet = new SkillModel ();
		mSkillPet.id = gamecore.currentPlayer.mAvatar.getAvatarId (PlayerAvatar.PET);
		mSkillPet.type = SkillModel.SKILL_PET;
		if (mSkillPet.id > 0) {
			lstItemEquip [2].gameObject.SetActive (true);
			lstItemEquip [2].setDataSkill (mSkillPet);
		}

		step7.SetActive (false);
		stepDone[6] = true;
		step8.SetActive (true);
	}

	/// <summary>
	/// After the base removal, this resolves the blast: the bomb's block and each block along its
	/// four arms lose their square and take a hit. For a bomb at block (4,5) with lengRight 1 and
	/// lengUp 1, the blocks are (4,5), (5,5) and (4,4). Down arms add to y and up arms subtract
	/// from it.
	/// </summary>
	public override void removeBombUI (Bomb mBomb)
	{
		base.removeBombUI (mBomb);

		MapPos imgBomb = gamecore.map.getBlock (new Pos (mBomb.pos.x, mBomb.pos.y));
		int posX = imgBomb.x;
		int posY = imgBomb.y;
		int imgBombId = BombModel.imgExplosive [mBomb.imgExplosive];
	
		gamecore.removeSquare (gamecore.map.getSquare (posX, posY).id);
		hit (posX, posY);
		for (int r = 0; r < mBomb.lengRight; r++) {
			gamecore.removeSquare (gamecore.map.getSquare (posX + (r + 1), posY).id);
			hit (posX + (r + 1), posY);
		}
		for (int l = 0; l < mBomb.lengLeft; l++) {
			gamecore.removeSquare (gamecore.map.getSquare (posX - (l + 1), posY).id);
			hit (posX - (l + 1), posY);
			
		}
		for (int d = 0; d < mBomb.lengDown; d++) {
			gamecore.removeSquare (gamecore.map.getSquare (posX, posY + (d + 1)).id);
			hit (posX, posY + (d + 1));
			
		}
		for (int up = 0; up < mBomb.lengUp; up++) {
			gamecore.removeSquare (gamecore.map.getSquare (posX, posY - (up + 1)).id);
			hit (posX, posY - (up + 1));
			
		}
	}

	/// <summary>
	/// Freezing also sets isActive to false, while activeJoystick only re-enables the component.
	/// </summary>
	public void disableJoystick(){
		mJoystick.isActive = false;
		mJoystick.enabled = false;
	}
	public void activeJoystick(){
		mJoystick.enabled = true;
	}

	/// <summary>
	/// Builds a team 2 enemy with 200 HP at the centre of block (blockX, blockY), registers it
	/// under idUnit and queues an add event at time 0. Callers here use ids 10001 to 10004.
	/// </summary>
	public void initPlayerEnemy(int blockX, int blockY, int idUnit){
		Player enemy = new Player (Player.TYPE_PLAYER);
		enemy.unitType = UnitUI.TYPE_MONSTER;
		
		Vector3 vec = gamecore.map.getSquare (blockX, blockY).toVector3 ();
		Debug.Log (vec);
		enemy.pos = new Pos (vec.x, vec.y);
		enemy.id = idUnit;
		enemy.ownerId = 2;
		enemy.teamId = 2;
		enemy.screenName = "Boomber";
		enemy.maxHp = 200;
		enemy.currHp = enemy.maxHp;
		enemy.damage = 100;
		enemy.avatar = new int[1]{ 1 };
		enemy.mAvatar = new PlayerAvatar ();

		PlayerAvatar mData = new PlayerAvatar ();
		mData.createFakeData ();
		mData.setAvatarIndex (PlayerAvatar.CHARACTER, 1);
		mData.setAvatarIndex (PlayerAvatar.AVATAR, DatabaseModel.getInstance ().dataHero [1].avatarIdDef);
		enemy.mAvatar = mData;
		gamecore.addUnit (enemy.id, enemy);

		enemy.speed = 1.8f;
		enemy.numberBoom = 1;
		enemy.bombLength = 1;

		UnitEventAdd evt = new UnitEventAdd ();
		evt.timeEvent = 0;
		evt.add = true;
		evt.unit = enemy;
		gamecore.addEvent (evt);
	}

	/// <summary>
	/// Runs before Start. It reads the character, creates GameState and an empty BattleModel, then
	/// builds the local player with id 10000, 500 HP and pet avatar 3. That player is set as
	/// currentPlayer and its add event is queued.
	/// </summary>
	public override void Awake(){
		idCharc = UserModel.getInstance ().mAvatar.getAvatarId (PlayerAvatar.CHARACTER);
		gamecore = new GameState ();
		gamecore.mGame = this;
		UserModel.getInstance ().mBattle = new BattleModel ();
		UserModel.getInstance ().mBattle.table = new com.proto.ProtoInitTable();
		initMap (10000);
		UnitEventAdd evt = new UnitEventAdd ();
		evt.timeEvent = 0;
		evt.add = true;

		Player player = new Player (Player.TYPE_PLAYER);
		player.unitType = UnitUI.TYPE_PLAYER;
		player.pos = new Pos (3.3f, -2.2f);
		player.id = 10000;
		player.ownerId = UserModel.getInstance ().userId;
		player.teamId = 1;
		player.screenName = UserModel.getInstance ().userName;
		player.maxHp = 500;
		player.currHp = player.maxHp;
		player.damage = 100;

		player.mAvatar = new PlayerAvatar ();

		PlayerAvatar mData = new PlayerAvatar ();
		mData.createFakeData ();
		mData.setAvatarIndex (PlayerAvatar.CHARACTER, idCharc);
		mData.setAvatarIndex (PlayerAvatar.AVATAR, DatabaseModel.getInstance ().dataHero [idCharc].avatarIdDef);

		mData.setAvatarIndex (PlayerAvatar.PET, 3);
		player.mAvatar = mData;


		gamecore.currentPlayer = player;
		gamecore.currentPlayer.cur_state_pos = player.pos;
		gamecore.addUnit (player.id, player);

   
		player.speed = 1.8f;
		player.numberBoom = 1;
		player.bombLength = 1;
	

		evt.unit = player;
		gamecore.addEvent (evt);

		int frameRate = 30;
		Application.targetFrameRate = frameRate;
	}

	/// <summary>
	/// Empty override, so the base OnDestroy does not run for this scene.
	/// </summary>
	public override void OnDestroy(){
		
	}
	
	/// <summary>
	/// Forwards a key with the default idEquip of 0.
	/// </summary>
	public void slotInput(int key)
	{
		addInputKey(key);
	}

	/// <summary>
	/// Ignores input until the game has started, and while a jump is unfinished, movement is
	/// locked, the player is dead or chat is open. Key 20 on block (8,5) drives the three tutorial
	/// bomb presses and sets hasPutBomb instead of queuing the key. Keys 21 to 24 replace whatever
	/// is queued, and any other key is queued only when the queue is empty.
	/// </summary>
	public override void addInputKey(int key, int idEquip = 0)
	{
		if(!startGame || !gamecore.currentPlayer.playerControl.mJump.isDone || gamecore.currentPlayer.playerControl.lockMove || gamecore.currentPlayer.playerControl.isDeath || panelChat.isChat())
			return;
		if (key == 20 && gamecore.map.getBlock(gamecore.currentPlayer.pos).equals(new MapPos(8,5)))
		{
			if (!stepDone [1]) {
				step2.SetActive (false);
				stepDone [1] = true;
				activeJoystick ();
				targetPos.transform.position = new Vector3 (2.2f, -2.74f);
				targetPos.SetActive (true);
			} else if (!stepDone [2]) {
				targetPos.SetActive (true);
				stepDone [2] = true;
				step4.SetActive (false);
			} else if (!stepDone [3]) {
				targetPos.transform.position = new Vector3 (3.84f, -2.74f);
				targetPos.SetActive (true);
				stepDone [3] = true;
				step4.SetActive (false);
			}
			hasPutBomb = true;
		}
		else if (key == 21 || key == 22 || key == 23 || key == 24)
		{
			// Key 22 uses the hero skill and starts the pet step. Key 23 uses the pet skill.
			if (key == 22) {
				lstItemEquip [1].BlockSkill (100, SkillModel.SKILL_HERO);
				EffectSkillCharc ();

				StartCoroutine (ShowUseSkillPet ());
			} else if (key == 23) {
				step8.SetActive (false);
				stepDone [7] = true;
				lstItemEquip [2].BlockSkill (100, SkillModel.SKILL_PET);
				StartCoroutine (EffectSkillPet ());
			}
			gameInput.Clear ();
			gameInput.Add (key);
		}
		else if(gameInput.Count == 0)
		{
			gameInput.Add(key);
		}

	}

	/// <summary>
	/// Closes step9 and opens step10. Update then waits for step10 to close before ending the
	/// tutorial.
	/// </summary>
	public void SettingClick(){
		step9.SetActive (false);
		stepDone [8] = true;
		step10.SetActive (true);
	}

	public IEnumerator showEndTutorial(){
		yield return new WaitForSeconds (1f);
		step11.SetActive (true);
	}
}
