using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.proto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The battle core's rules (one GameState as the server, as the stand-in server runs it) and the battle jobs J18-J24,
// J62, J94, J106 through the game's own scenes, online ones against the stand-in server.
public class BattleTests : ClientTests
{
	/// <summary>
	/// Scale from grid squares to unit positions: PlayerUnit sets pos to (x*E, -y*E), so square
	/// (1,1) is (0.55, -0.55), and BombAt maps back through map.getBlock.
	/// </summary>
	const float E = 0.55f;

	public BattleTests(LobbyServer fixture) : base(fixture) { }

	/// <summary>
	/// An n-by-n map with a 180 time; boxes and items are comma-joined JSON objects, and an empty
	/// string gives an empty array.
	/// </summary>
	static string Map(int n, string boxes = "", string items = "") =>
		"{\"row\":" + n + ",\"col\":" + n + ",\"time\":180,\"box\":[" + boxes + "],\"items\":[" + items + "]}";

	static string Box(int id, int type, int x, int y) =>
		"{\"id\":" + id + ",\"type\":" + type + ",\"imgId\":1,\"posX\":" + x + ",\"posY\":" + y + "}";

	static string ItemAt(int id, int itemId, int x, int y) =>
		"{\"id\":" + id + ",\"itemId\":" + itemId + ",\"posX\":" + x + ",\"posY\":" + y + "}";

	/// <summary>
	/// hp is the second point and len the fifth; FireStopsAtHardSquareAndBreaksSoft reads hp back
	/// as currHp (300 to 200), and ItemPickedUpRaisesFire reads len as bombLength (1 to 2).
	/// </summary>
	static ProtoUnitAdd PlayerUnit(int id, int team, int x, int y, int len = 2, int hp = 100)
	{
		ProtoUnitAdd u = new ProtoUnitAdd { id = id, type = 1, add = true };
		u.pos.x = x * E;
		u.pos.y = -y * E;
		u.playerInfo.id = id;
		u.playerInfo.name = "P" + id;
		u.playerInfo.team = team;
		// An all-zero avatar of the size the avatar code expects.
		u.playerInfo.avatar.AddRange(new int[PlayerAvatar.SIZE]);
		u.playerInfo.aPoint.AddRange(new[] { 40, hp, 100, 1, len });
		return u;
	}

	static ProtoInitTable Table(int mapId, params ProtoUnitAdd[] units)
	{
		ProtoInitTable t = new ProtoInitTable { mapId = mapId };
		t.aUnitAdd.AddRange(units);
		return t;
	}

	/// <summary>
	/// initServer must come before serverStart. The 0.01 s update already runs one server step, so
	/// effects such as a monster on the player's square (300 to 290 hp) are there before the test
	/// acts.
	/// </summary>
	static GameState Server(string map, params ProtoUnitAdd[] players)
	{
		GameState g = new GameState();
		g.initServer(Table(1, players), map);
		g.serverStart(0f);
		g.serverUpdate(0.01f);
		return g;
	}

	/// <summary>
	/// Speed 4 is what PredictedMoveCorrectedByServer multiplies by INPUT_DT per move. For a bomb,
	/// keys are INPUT.PUT_BOMB followed by the square's x and y.
	/// </summary>
	static GameInput In(int seq, params int[] keys) => new GameInput { seq = seq, speed = 4f, inputKeys = keys.ToList() };

	static Player P(GameState g, int id) => (Player)g.getUnit(id);

	/// <summary>
	/// First throws when no bomb sits on that square, so a missing bomb fails the test there.
	/// </summary>
	static Bomb BombAt(GameState g, int x, int y) =>
		g.lstUnit.Values.OfType<Bomb>().First(b => g.map.getBlock(b.pos).equals(new MapPos(x, y)));

	[Fact]
	public void FireStopsAtHardSquareAndBreaksSoft()
	{
		// Fire from (1,1), length 3. To the right it stops at (2,1), before the hard square at
		// (3,1), so lengRight is 1. Downward it reaches the soft square at (1,3) and clears it, so
		// lengDown is 2. Upward it meets the map edge after one square. The owner is hit once, 300
		// to 200.
		GameState g = Server(Map(5, Box(1001, UnitUI.TYPE_SQUARE, 3, 1) + "," + Box(1002, UnitUI.TYPE_SQUARE_SOFT, 1, 3)), PlayerUnit(1, 1, 1, 1, len: 3, hp: 300));
		g.serverInput(1, In(1, INPUT.PUT_BOMB, 1, 1));
		Bomb b = BombAt(g, 1, 1);
		g.serverUpdate(BoomConfig.boomTimeWait);
		Assert.True(b.exploded);
		Assert.Equal(1, b.lengRight);
		Assert.Equal(2, b.lengDown);
		Assert.Equal(1, b.lengUp);
		Assert.Equal(0, g.map.getSquare(1, 3).type);
		Assert.Equal(UnitUI.TYPE_SQUARE, g.map.getSquare(3, 1).type);
		Assert.Equal(200f, P(g, 1).currHp);
	}

	[Fact]
	public void ChainOfBombs()
	{
		// Player 1's bomb (length 2 from (1,1)) reaches (3,1). The later bomb at (3,1) has
		// explosed while server_time is still below its own timeExplosive, which means it was set
		// off by the chain.
		GameState g = Server(Map(7), PlayerUnit(1, 1, 1, 1, hp: 1000), PlayerUnit(2, 2, 3, 1, len: 1, hp: 1000));
		g.serverInput(1, In(1, INPUT.PUT_BOMB, 1, 1));
		g.serverUpdate(1f);
		g.serverInput(2, In(1, INPUT.PUT_BOMB, 3, 1));
		Bomb late = BombAt(g, 3, 1);
		g.serverUpdate(2f);
		Assert.True(late.exploded);
		Assert.True(g.server_time < late.timeExplosive);
		Assert.Empty(g.lstUnit.Values.OfType<Bomb>());
	}

	[Fact]
	public void ItemPickedUpRaisesFire()
	{
		GameState g = Server(Map(5, "", ItemAt(3001, Item.ITEM_FIRE, 3, 1)), PlayerUnit(1, 1, 1, 1, len: 1));
		// Inputs are only queued here; the single 0.05 s update below runs all twelve, which must
		// carry the player from (1,1) over the item at (3,1).
		for (int seq = 1; seq <= 12; seq++)
		{
			g.serverInput(1, In(seq, PlayerController.RIGHT));
		}
		g.serverUpdate(0.05f);
		Assert.Equal(2, P(g, 1).bombLength);
		Assert.DoesNotContain(3001, g.lstItem);
	}

	[Fact]
	public void UnitKilledEndsMatch()
	{
		// Player 2 at (3,1), with 100 hp, lies within player 1's length-2 blast, so the first
		// explosion ends the match and team 1 wins.
		GameState g = Server(Map(5), PlayerUnit(1, 1, 1, 1, hp: 300), PlayerUnit(2, 2, 3, 1, hp: 100));
		g.serverInput(1, In(1, INPUT.PUT_BOMB, 1, 1));
		Assert.False(g.isEndGame());
		g.serverUpdate(BoomConfig.boomTimeWait);
		Assert.False(P(g, 2).isAlive());
		Assert.True(g.isEndGame());
		Assert.Equal(1, g.getWinTeam());
	}

	[Fact]
	public void MonsterHurtsPlayerAndDiesInFire_ClientSeesIt()
	{
		// A monster on the player's square (1,1). Speed 0 keeps it there, so the touch damage is
		// exactly the 10 seen after Server's first step.
		ProtoUnitAdd mon = new ProtoUnitAdd { id = 500000, type = UnitUI.TYPE_MONSTER, add = true };
		mon.pos.x = E;
		mon.pos.y = -E;
		mon.avatar.Add(1);
		GameState g = Server(Map(5), PlayerUnit(1, 1, 1, 1, hp: 300), mon);
		P(g, 500000).speed = 0f;
		Assert.Equal(290f, P(g, 1).currHp);
		g.serverInput(1, In(1, INPUT.PUT_BOMB, 1, 1));
		g.serverUpdate(BoomConfig.boomTimeWait);
		Assert.Equal(190f, P(g, 1).currHp);
		Assert.False(P(g, 500000).isAlive());
		Assert.False(g.isEndGame());   // monsters are no team

		// The client only knows the monster from processUnit. Its death has to come from the
		// encoded server state passed through ProcessKEvent(30, …).
		GameState client = new GameState();
		client.map = new MapData(5, 5);
		com.flat.ProtoUnitAdd f = new com.flat.ProtoUnitAdd { Id = 500000, Type = UnitUI.TYPE_MONSTER, Avatar = new[] { 1 } };
		f.Pos.Value.X = E;
		f.Pos.Value.Y = -E;
		client.processUnit(f, 0f);
		client.ProcessKEvent(30, g.serverEncode());
		Assert.False(((Player)client.getUnit(500000)).isAlive());
	}

	[Fact]
	public void PredictedMoveCorrectedByServer()
	{
		// userId 1 makes the added unit 1 the client's currentPlayer.
		UserModel.getInstance().userId = 1;
		// the server knows a hard square at (2,1) the client does not
		GameState server = Server(Map(5, Box(1001, UnitUI.TYPE_SQUARE, 2, 1)), PlayerUnit(1, 1, 0, 1));
		GameState client = new GameState();
		client.map = new MapData(5, 5);
		com.flat.ProtoUnitAdd f = new com.flat.ProtoUnitAdd { Id = 1, Type = 1, Add = true };
		f.Pos.Value.Y = -E;
		f.PlayerInfo.Value = new com.flat.ProtoPlayerInfo { Id = 1, Name = "me", Team = 1, Avatar = new int[PlayerAvatar.SIZE], Speed = 40, MaxHp = 100, Damage = 100, BombNum = 1, BombLength = 1 };
		client.processUnit(f, 0f);
		Player me = client.currentPlayer;
		client.ProcessKEvent(30, server.serverEncode());
		// Each input is predicted locally. Only inputs 1-5 reach the server, sent through toBytes
		// and fromBytes so the wire form is exercised too.
		for (int seq = 1; seq <= 8; seq++)
		{
			GameInput input = In(seq, PlayerController.RIGHT);
			client.input_seq = seq;
			me.inputs.Add(input);
			client.client_update_local_position();
			if (seq <= 5)
			{
				server.serverInput(1, GameInput.fromBytes(input.toBytes()));
			}
		}
		Assert.True(me.pos.x > 1f);   // predicted through the square it does not know

		// the server has seen inputs 1-5: those are dropped, 6-8 replayed from the server's position
		client.ProcessKEvent(30, server.serverEncode());
		// Worked numbers: blocked by the square at (2,1), the server holds x = E after inputs 1-5.
		// The three replayed inputs each add 4 * INPUT_DT, giving E + 12 * INPUT_DT.
		client.client_process_net_prediction_correction();
		client.client_update_local_position();
		Assert.Equal(5, client.lastInputSeq());
		Assert.Equal(3, me.inputs.Count);
		Assert.Equal(E + 3 * 4f * GameState.INPUT_DT, me.pos.x, 3);

		foreach (GameInput input in me.inputs.ToList())
		{
			server.serverInput(1, GameInput.fromBytes(input.toBytes()));
		}
		// Once the server has inputs 6-8 too, it still holds x = E against the square, so the
		// client drops every input and lands there.
		client.ProcessKEvent(30, server.serverEncode());
		client.client_process_net_prediction_correction();
		client.client_update_local_position();
		Assert.Empty(me.inputs);
		Assert.Equal(E, me.pos.x, 3);
	}

	// ---- jobs through the scenes ----

	internal static ProtoInitTable OnlineTable() => Table(1, PlayerUnit(1, 1, 0, 0, len: 2, hp: 300), PlayerUnit(2, 2, 8, 8));

	// the local player 1 of OnlineTable, with the engine's NetController
	internal static void LocalPlayer()
	{
		new GameObject("NetController").AddComponent<NetController>();
		UserModel.getInstance().userId = 1;
		// Choose a character before any scene reads the avatar.
		UserModel.getInstance().mAvatar.setAvatarIndex(PlayerAvatar.CHARACTER, 1);
	}

	// GameScene of an OnlineTable match whose state comes from the given core (the test plays the server)
	static GameScene Online(GameState server)
	{
		LocalPlayer();
		// mBattle must be set before GameScene loads; the scene builds its match from this table.
		UserModel.getInstance().mBattle = new BattleModel { table = OnlineTable(), teamKey = "k" };
		Engine.LoadScene("GameScene");
		Engine.Frame();
		GameScene scene = Object.FindObjectOfType<GameScene>();
		server.serverStart(0f);
		server.serverUpdate(0.05f);
		// The first frame lets the scene start. The server's state then arrives through message
		// 30, and a second frame lets the scene show it.
		scene.ProcessKEvent(30, server.serverEncode());
		Engine.Frame();
		return scene;
	}

	static GameState OnlineServer()
	{
		GameState server = new GameState();
		// Not started yet: Online calls serverStart(0) and the first update itself.
		server.initServer(OnlineTable(), null);
		return server;
	}

	// J26 -> J18: a new player's training room (a match of its own on the stand-in server), started
	GameScene Match()
	{
		Home(Unique("Bo")).playMode(RoomModel.TRAIN);
		Until(() => Find<PanelRoom>() != null, "room");
		Engine.Frame();
		Find<PanelRoom>().startGame();
		Until(() => Find<GameScene>() != null && Find<GameScene>().startGame, "match started");
		return Find<GameScene>();
	}

	static Player OnServer(GameServer.Server server) =>
		(Player)server.socket.Find(UserModel.getInstance().userId).match.core.getUnit(UserModel.getInstance().userId);

	static byte[] Proto(object o)
	{
		MemoryStream ms = new MemoryStream();
		new PbMethodSerializer().Serialize(ms, o);
		return ms.ToArray();
	}

	// a team match with a rival room: the field is built and the match starts after the 5 s that the client counts for it
	[Fact]
	public void J18_EnterTeamMatch_StartsAfterTheTeamCount()
	{
		using (var rival = new Device(server, Player(Unique("Hal"))))
		{
			// The key from RivalMatch is what the rival's battle connection sends in message 28 to
			// join.
			string key = RivalMatch(Home(Unique("Gus")), rival, RoomModel.TEAM);
			using (Device table = rival.Battle(server))
			{
				table.Ask(28, new CommonVector { aString = { key } });
				GameServer.Match m = server.socket.Find(UserModel.getInstance().userId).match;
				Until(() => m.started, "all joined");
				// Just after all have joined, the core's clock is still negative and counts up to
				// the start; under -3.5 shows that at least 3.5 s of the count remain.
				Assert.True(m.core.server_time < -3.5f);
				Until(() => Find<GameScene>().startGame, "match started");
			}
			GameScene scene = Find<GameScene>();
			Assert.Equal(9, scene.gamecore.map.row);
			Assert.Equal(UserModel.getInstance().userId, scene.gamecore.currentPlayer.id);
			Assert.NotNull(scene.gamecore.currentPlayer.playerControl);
		}
	}

	[Fact]
	public void J19_MoveAndBombReachTheServer()
	{
		GameScene scene = Match();
		Player me = scene.gamecore.currentPlayer;
		float y = OnServer(server).pos.y;
		// Six frames of DOWN. Down lowers y, as PlayerUnit negates rows, so the server's player
		// must end below its starting y.
		for (int i = 0; i < 6; i++)
		{
			scene.addInputKey(PlayerController.DOWN);
			Engine.Frame();
		}
		Until(() => OnServer(server).pos.y < y - 0.1f, "moved on the server");
		scene.addInputKey(INPUT_KEYS.PUT_BOMB);
		Engine.Frame();
		// The predicted bomb sits in lstBoomPre until the server's real Bomb unit replaces it.
		Assert.Single(me.lstBoomPre);   // shown at once, until the server's bomb comes
		Until(() => scene.gamecore.lstUnit.Values.OfType<Bomb>().Any() && me.lstBoomPre.Count == 0, "the server's bomb");
	}

	[Fact]
	public void J20_BombAndExplosionDrawn()
	{
		GameState server = OnlineServer();
		GameScene scene = Online(server);
		// Player 2 bombs its own square (8,8), so its own fire is what lowers its hp below maxHp.
		server.serverInput(2, In(1, INPUT.PUT_BOMB, 8, 8));
		server.serverUpdate(0.05f);
		scene.ProcessKEvent(30, server.serverEncode());
		Engine.Frame();
		Bomb bomb = scene.gamecore.lstUnit.Values.OfType<Bomb>().Single();
		BombUI ui = (BombUI)scene.getUnitUI(bomb.id);
		Assert.True(ui.gameObject.activeSelf);

		server.serverUpdate(BoomConfig.boomTimeWait);
		scene.ProcessKEvent(30, server.serverEncode());
		Engine.Frame();
		Assert.True(bomb.exploded);
		Assert.False(ui.gameObject.activeSelf);
		Player other = (Player)scene.gamecore.getUnit(2);
		Assert.True(other.currHp < other.maxHp);
	}

	// J26 -> J21: a solo match with a rival device whose battle connection drops: the match ends forced, won by the
	// side left, and going home closes the battle connection
	[Fact]
	public void J21_RivalLeavesMidMatch_ForcedEndWon_BattleConnectionClosed()
	{
		using (var rival = new Device(server, Player(Unique("Fay"))))
		{
			string key = RivalMatch(Home(Unique("Eve")), rival, RoomModel.SOLO);
			// Leaving these using blocks disposes the rival's devices; that is how its battle
			// connection drops during the match.
			using (Device table = rival.Battle(server))
			{
				table.Ask(28, new CommonVector { aString = { key } });
				Until(() => Find<GameScene>().gamecore.server_time > 0f, "match started");
			}
		}
		Until(() => Find<PopupEndGame>() != null, "forced end");
		PopupEndGame popup = Find<PopupEndGame>();
		Assert.True(popup.forceQuit);
		Assert.Equal("VICTORY", popup.labelResult.text);
		Until(() => Scene == "GameSelectScene", "home after the forced end");
		Assert.Null(UserModel.getInstance().mBattle);
		Assert.False(Game.GetInstance().sessionBattle.IsSocketConnected());
	}

	// settings at home (sound, hotkeys reset), and the battle's settings popup showing the current ones when it opens
	[Fact]
	public void J106_Settings_SoundAndHotkeysAtHome_CurrentOnesInBattle()
	{
		Home(Unique("Rae")).showSetting();
		HistoryPlayer home = Find<HistoryPlayer>();
		// The SFX flag is read before the toggle, so the test holds for either stored value: 1
		// becomes 0 and 0 becomes 1.
		int sfx = PlayerPrefs.GetInt("SoundSFX", 1);
		home.btnSound();
		Assert.Equal(1 - sfx, PlayerPrefs.GetInt("SoundSFX", 1));
		// The key is moved off its default first, so onSetDefault has something to restore (W).
		HotKey.key.dictKey[HotKeyEnum.SkillPet] = KeyCode.Space;
		home.lstPanel[HistoryPlayer.TAB_HOTKEY].GetComponent<HotKeyPanel>().onSetDefault();
		Assert.Equal(KeyCode.W, HotKey.key.getKeyCode(HotKeyEnum.SkillPet));

		Online(OnlineServer()).showSetting();
		Engine.Frame();
		// The battle popup's icon has to follow the current SFX state, not a fixed sprite.
		Assert.EndsWith(GGSoundManager.getInstance().isSFXOn == 1 ? "hieu_ung_on" : "hieu_ung_off", Find<HistoryPlayer>().iconSoundFx.sprite.name);
	}

	[Fact]
	public void J62_BattleChat()
	{
		GameScene scene = Match();
		scene.showChatText();
		Assert.True(scene.panelChat.isChat());
		scene.addInputKey(PlayerController.LEFT);   // keys type, they do not move
		Assert.Empty(scene.gameInput);
		scene.panelChat.inputChat.text = "hello all";
		scene.panelChat.SendClick();
		// The line only appears once it comes back through the server, formatted as the sender
		// followed by ": hello all".
		Until(() => scene.panelChat.lstLine.Any(l => l.EndsWith(": hello all")), "the line back from the server");
	}

	// the offline level chosen on LevelScene, as its button opens it
	static GameOfflineScene OfflineLevel(int level)
	{
		LocalPlayer();
		Engine.LoadScene("LevelScene");
		Find<LevelScene>().LevelClick(level);
		Engine.Frame();
		// Two frames pass after the click before the offline scene is looked up.
		Engine.Frame();
		return Find<GameOfflineScene>();
	}

	// the monsters stand still, the first on a square clear of the player's blast, with a bomb dropped under it
	static Player BombTheFirstMonster(GameOfflineScene scene)
	{
		scene.lstMonster.ForEach(m => m.mMonster.speed = 0f);
		Player monster = scene.lstMonster[0].mMonster;
		// Worked example: (2,2) has a sum of 4 and qualifies, while (1,2) with a sum of 3 does
		// not. Which qualifying square is taken depends on the order getMap returns.
		Square far = scene.gamecore.map.getMap().Cast<Square>().First(s => s.walkAbles() && s.mPos.x + s.mPos.y >= 4 && s.mPos.x + s.mPos.y <= 12);
		monster.pos = far.pos.clone();
		scene.addBombPre(far.mPos.x, far.mPos.y);
		return monster;
	}

	[Fact]
	public void J22_OfflineBattleWon()
	{
		GameOfflineScene scene = OfflineLevel(2);
		Assert.Equal(10000, scene.gamecore.currentPlayer.id);
		Player monster = BombTheFirstMonster(scene);
		Assert.Single(scene.lstBomb);
		Until(() => Find<PopupEndGameOffline>() != null, "end of the level");
		Assert.False(monster.isAlive());
		Assert.True(Find<PopupEndGameOffline>().isWin);
		// Winning level 2 records an achievement of at least 1 for that level.
		Assert.True(DataManagerOffline.achievements[2] >= 1);
	}

	[Fact]
	public void J22_AMapOfTwoMonstersIsNotWonByTheFirst()
	{
		// the shipped levels 61-69 again, each listing its monster twice
		string shipped = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		string folder = Path.Combine(Path.GetTempPath(), "res-" + System.Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(folder, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			string text = File.ReadAllText(file);
			int at = text.IndexOf("\"monsters\":[");
			if (at >= 0)
			{
				// Takes the first monster object from just past '[' to its first '}'. For example,
				// "monsters":[{"id":7}] becomes "monsters":[{"id":7},{"id":7}]. This holds only
				// while that object has no nested braces.
				string first = text.Substring(at + 12, text.IndexOf('}', at) - at - 11);
				text = text.Insert(at + 12, first + ",");
			}
			File.WriteAllText(copy, text);
		}
		System.Environment.SetEnvironmentVariable("UNITY_RESOURCES", folder);
		try
		{
			GameOfflineScene scene = OfflineLevel(2);
			Assert.Equal(2, scene.lstMonster.Count);
			Player monster = BombTheFirstMonster(scene);
			Until(() => !monster.isAlive(), "the first monster falls");
			// 1.5 s of extra time, in which an end popup shown too early would appear.
			Engine.Wait(1.5f);
			Assert.Null(Find<PopupEndGameOffline>());
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("UNITY_RESOURCES", null);
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void J23_ComputerPlayer()
	{
		LocalPlayer();
		Engine.LoadScene("GameOfflineScene");
		GameOfflineScene scene = Find<GameOfflineScene>();
		// With debugId set to 1, the player must bomb or move without any key from the test, and
		// scene.AI must be set.
		scene.debugId = 1;
		Pos start = scene.gamecore.currentPlayer.pos.clone();
		Until(() => scene.lstBomb.Count > 0 || scene.gamecore.currentPlayer.pos.x != start.x || scene.gamecore.currentPlayer.pos.y != start.y, "the computer plays");
		Assert.NotNull(scene.AI);
	}

	[Fact]
	public void J24_Tutorial()
	{
		LocalPlayer();
		Engine.LoadScene("GameTutorialScene");
		Engine.Frame();
		GameTutorialScene scene = Find<GameTutorialScene>();
		GameState core = scene.gamecore;
		// Each walk is capped at 200 frames, so a blocked path fails the asserts instead of
		// looping. The player walks right to column 8, then down to row 5, where step2 should
		// show.
		for (int i = 0; i < 200 && core.map.getBlock(core.currentPlayer.pos).x < 8; i++)
		{
			scene.addInputKey(PlayerController.RIGHT);
			Engine.Frame();
		}
		for (int i = 0; i < 200 && core.map.getBlock(core.currentPlayer.pos).y < 5; i++)
		{
			scene.addInputKey(PlayerController.DOWN);
			Engine.Frame();
		}
		Engine.Frame();
		Assert.True(scene.step2.activeSelf);
		// Bombing through the slot hides step2 and lays one predicted bomb, which clears once the
		// bomb goes off.
		scene.slotInput(INPUT_KEYS.PUT_BOMB);
		Engine.Frame();
		Assert.False(scene.step2.activeSelf);
		Assert.Single(core.currentPlayer.lstBoomPre);
		Until(() => core.currentPlayer.lstBoomPre.Count == 0, "the bomb goes off");
	}

	[Fact]
	public void J94_ActivityBattleEntry()
	{
		Home(Unique("Ace")).ActionBtnClick();
		Until(() => Find<GroupItemActionController>() != null, "activities");
		Find<GroupItemActionController>().ItemClick(ActionSceneController.ACTION_HUNTING);
		Until(() => Find<GateHuntingController>() != null, "hunting gates");
		// Level-1 hunting gate; its battle must use map 61 and contain at least one monster unit.
		Object.FindObjectsOfType<GateHuntingController>().First(g => g.level_txt.text == "1").JoinClick();
		Until(() => Find<GameScene>() != null && Find<GameScene>().startGame, "activity battle started");
		GameState core = Find<GameScene>().gamecore;
		Assert.Equal(61, UserModel.getInstance().mBattle.table.mapId);
		Assert.Contains(core.lstUnit.Values.OfType<Player>(), u => u.unitType == UnitUI.TYPE_MONSTER);
	}
}
