/*
 * Holds the battle's units by id and its grid, and runs in one of two roles chosen by isServer. As
 * a client, client_process_net_updates applies the events queued by decodeState or addEvent each
 * frame. Prediction correction puts the local player back at server_pos and replays the inputs
 * past lastSeq, and appliedSeq keeps any input from moving the player twice. As a server,
 * initServer comes before serverStart; serverInput and serverUpdate then change the state, and
 * serverEncode writes it with the events gathered in lstOut. Both roles share the movement and
 * blast code.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The battle core (GameScene.gamecore). On the client it takes the server's state (event 30),
/// predicts the local player from its inputs and hands every change to GameScene to draw; with no
/// server (offline, tutorial) it runs the scene's events and bombs itself. The stand-in server hosts
/// it too (initServer, serverStart, serverInput, serverUpdate, serverEncode, isEndGame, getWinTeam):
/// there it applies the rules and collects the events it sends with the next state.
/// Rules: players walk the grid at their speed (blocked by squares and bombs, sliding into lanes);
/// a bomb goes off after BoomConfig.boomTimeWait with fire of its length in four arms, stopped by a
/// hard square, stopping in a soft square that it breaks (showing the items under it); fire sets
/// off other bombs, hurts players and monsters by the bomber's damage and burns the items it reaches;
/// monsters wander and hurt the players they touch (OffMonster).
/// </summary>
public class GameState
{
	/// <summary>
	/// Game time one input moves a player for (inputs go once a frame at 30 frames a second).
	/// </summary>
	public const float INPUT_DT = 1f / 30f;

	// event kinds in the state
	const byte EV_ADD = 1;
	const byte EV_REMOVE = 2;
	const byte EV_BOMB = 3;
	const byte EV_JUMP = 4;
	/// <summary>
	/// readEvent treats every tag other than the first four as an item event, so writeEvent and
	/// readEvent must keep these values in step.
	/// </summary>
	const byte EV_ITEM = 5;

	/// <summary>
	/// Indexed by the pet avatar id in serverInput, and pet ids past the end fall back to
	/// EFFECT_RADA. For example, pet 2 gives EFFECT_MAGNIFY for 10 seconds.
	/// </summary>
	static readonly int[] PET_EFFECT = { Player.EFFECT_RADA, Player.EFFECT_RADA, Player.EFFECT_MAGNIFY, Player.EFFECT_ANTI_RADA, Player.EFFECT_BOMB_INVISIBLE, Player.EFFECT_ANTI_BOMB_INVISIBLE };

	public GameScene mGame;
	public MapData map;
	public Player currentPlayer;
	/// <summary>
	/// Every unit by id, bombs included until they go off. Map squares are not kept here; they
	/// carry their own id, and removeUnit relies on that to tell them apart.
	/// </summary>
	public Dictionary<int, Unit> lstUnit = new Dictionary<int, Unit>();
	/// <summary>
	/// Ids of players and of monsters, both of which are Player objects, in the order they were
	/// added. Nothing here removes an id, so each lookup has to allow for a null unit.
	/// </summary>
	public List<int> lstPlayerId = new List<int>();
	/// <summary>
	/// Item ids, used to uncover items under a broken square and to find the items a player or fire
	/// reaches.
	/// </summary>
	public List<int> lstItem = new List<int>();
	/// <summary>
	/// Match clock in seconds. On the server it starts at -delay and counts up in serverUpdate; on
	/// a client each decoded state overwrites it.
	/// </summary>
	public float server_time;
	public float local_time = -1f;
	public int input_seq;
	/// <summary>
	/// Seconds by which the other players' drawn places trail the server; moveOthers closes the gap
	/// at deltaTime / net_offset per frame.
	/// </summary>
	public float net_offset = 0.1f;
	/// <summary>
	/// Match length in seconds. initServer takes it from the map and keeps 180 when the map gives
	/// none.
	/// </summary>
	public float timeGame = 180f;
	public bool isServer;

	/// <summary>
	/// Turned on by the first decoded state. Until then the client sets off the local bombs itself
	/// and drops inputs once they are applied.
	/// </summary>
	private bool hasServer;
	private bool started;
	/// <summary>
	/// Number of teams at serverStart; isEndGame uses it to tell a solo start from a team match.
	/// </summary>
	private int teamsAtStart;
	/// <summary>
	/// Ids for bombs made on the server count up from here, one per bomb.
	/// </summary>
	private int unitIdGen = 1000000;
	/// <summary>
	/// Events waiting for the next client_process_net_updates, filled through addEvent.
	/// </summary>
	private List<UnitEvent> lstEvent = new List<UnitEvent>();
	/// <summary>
	/// Server side: events since the last serverEncode, which writes them and then empties the
	/// list.
	/// </summary>
	private List<UnitEvent> lstOut = new List<UnitEvent>();
	/// <summary>
	/// The table's monsters, which serverUpdate moves on the server only.
	/// </summary>
	private List<OffMonster> lstMonster = new List<OffMonster>();

	public GameState()
	{
	}

	#region units
	public Unit getUnit(int id)
	{
		Unit unit;
		return lstUnit.TryGetValue(id, out unit) ? unit : null;
	}

	public void addUnit(int id, Unit u)
	{
		u.id = id;
		// Adding an id again replaces the unit but does not add the id twice to the id lists.
		lstUnit[id] = u;
		if (u is Player && !lstPlayerId.Contains(id))
		{
			lstPlayerId.Add(id);
		}
		if (u is Item && !lstItem.Contains(id))
		{
			lstItem.Add(id);
		}
	}

	/// <summary>
	/// A unit goes away; an id that is no unit is a map square.
	/// </summary>
	void removeUnit(int id)
	{
		Unit u = getUnit(id);
		if (u == null)
		{
			removeSquare(id);
			return;
		}
		// A removed player keeps its entry in lstPlayerId, and getUnit returns null for it from
		// then on.
		lstUnit.Remove(id);
		lstItem.Remove(id);
		if (u is Bomb)
		{
			// A bomb taken away as a unit still leaves its square and frees its owner's bomb
			// count.
			dropBomb((Bomb)u);
		}
		// The server queues the removal for the clients and touches no scene objects.
		if (isServer)
		{
			lstOut.Add(new UnitEventAdd { unit = u, add = false });
		}
		else if (mGame != null)
		{
			mGame.removeUnitUI(id);
		}
	}

	/// <summary>
	/// The traps of playerId show to the local player's team only.
	/// </summary>
	public bool isTeam(int playerId)
	{
		Player p = getUnit(playerId) as Player;
		return p != null && currentPlayer != null && p.teamId == currentPlayer.teamId;
	}

	public void addSquare(int id, int type, int imgId, float x, float y, bool b)
	{
		// The square is found from the block under (x, y); when there is none, the call does
		// nothing.
		Square square = map.getSquare(map.getBlock(new Pos(x, y)));
		if (square == null)
		{
			return;
		}
		square.id = id;
		square.type = type;
		// b says whether to draw the square now; initServer passes false.
		if (b && mGame != null)
		{
			mGame.addSquareUI(id, type, imgId, x, y);
		}
	}

	public void removeSquare(int squareId)
	{
		// Id 0 marks a square with nothing on it, so it is never searched for.
		if (squareId == 0 || map == null)
		{
			return;
		}
		// Searches the whole grid and clears only the first square with this id.
		foreach (Square square in map.getMap())
		{
			if (square != null && square.id == squareId)
			{
				square.id = 0;
				square.type = 0;
				if (isServer)
				{
					lstOut.Add(new UnitEventAdd { unit = new Unit { id = squareId }, add = false });
				}
				else if (mGame != null)
				{
					mGame.removeUnitUI(squareId);
				}
				// Items hidden on this square are uncovered and, on a client, drawn as normal
				// items.
				for (int i = 0; i < lstItem.Count; i++)
				{
					Item item = getUnit(lstItem[i]) as Item;
					if (item != null && item.hidden && map.getBlock(item.pos).equals(square.mPos))
					{
						item.hidden = false;
						if (mGame != null)
						{
							mGame.addItemUI(item.id, item.itemId, item.pos.x, item.pos.y);
						}
					}
				}
				return;
			}
		}
	}

	bool isCovered(Pos p)
	{
		Square square = map.getSquare(map.getBlock(p));
		// Only soft squares hide items; hard squares and empty cells do not.
		return square != null && square.type == Square.TYPE_SQUARE_SOFT;
	}

	public void addItem(int id, int itemId, float x, float y, bool b)
	{
		Item item = new Item();
		item.itemId = itemId;
		item.avatar = new int[] { itemId };
		// Snaps the item to the centre of its block, so any (x, y) inside one square gives the
		// same place.
		item.pos = map.getUnit(map.getBlock(new Pos(x, y)));
		item.add = true;
		item.hidden = isCovered(item.pos);
		addUnit(id, item);
		if (b && mGame != null)
		{
			if (item.hidden)
			{
				// A covered item is drawn through addItemVisialbe instead of addItemUI until
				// removeSquare uncovers it.
				mGame.addItemVisialbe(id, itemId, item.pos.x, item.pos.y);
			}
			else
			{
				mGame.addItemUI(id, itemId, item.pos.x, item.pos.y);
			}
		}
	}

	/// <summary>
	/// A bomb of ownerId on the square at (x, y); type is its image when the owner has none.
	/// </summary>
	public Bomb addBomb(int id, int type, float x, float y, int length, int ownerId, bool b)
	{
		Bomb bomb = new Bomb();
		bomb.pos = map.getUnit(map.getBlock(new Pos(x, y)));
		bomb.length = length;
		// Every arm starts at full length; explode later clips each arm to what the map allows.
		bomb.lengUp = length;
		bomb.lengRight = length;
		bomb.lengDown = length;
		bomb.lengLeft = length;
		bomb.playerId = ownerId;
		bomb.add = b;
		// The fuse is measured on server_time, so it follows the match clock and not the frame
		// rate.
		bomb.timeExplosive = server_time + BoomConfig.boomTimeWait;
		Player owner = getUnit(ownerId) as Player;
		int img = owner != null ? owner.mAvatar.getAvatarId(PlayerAvatar.BOMB_IMAGE) : 0;
		// avatar holds [image, length, owner], the layout readEvent reads back for bombs. For
		// example, an owner with no bomb skin and type 1 gives image 1.
		bomb.avatar = new int[] { img > 0 ? img : type, length, ownerId };
		addUnit(id, bomb);
		// Puts the bomb on its square and counts it against the owner's active bombs.
		registerBomb(bomb);
		return bomb;
	}

	void registerBomb(Bomb bomb)
	{
		registerBombSquare(bomb);
		Player owner = getUnit(bomb.playerId) as Player;
		if (owner != null)
		{
			owner.bombActive++;
		}
		// The explosion image is looked up on clients only.
		if (!isServer && DatabaseModel.getInstance().dictBomb.ContainsKey(bomb.avatar[0]))
		{
			bomb.imgExplosive = DatabaseModel.getInstance().dictBomb[bomb.avatar[0]].bombType;
		}
	}

	/// <summary>
	/// The bomb is gone (it went off or was taken away).
	/// </summary>
	void dropBomb(Bomb bomb)
	{
		// The exploded flag makes this run once per bomb, whether it is reached from removeUnit,
		// explode or removeBomb.
		if (bomb.exploded)
		{
			return;
		}
		bomb.exploded = true;
		// Removes the entry only while the id still maps to this bomb, so a different unit under
		// the same id stays.
		if (getUnit(bomb.id) == bomb)
		{
			lstUnit.Remove(bomb.id);
		}
		Square square = map.getSquare(map.getBlock(bomb.pos));
		if (square != null)
		{
			square.aBomb.Remove(bomb);
		}
		Player owner = getUnit(bomb.playerId) as Player;
		// The count never goes below zero.
		if (owner != null && owner.bombActive > 0)
		{
			owner.bombActive--;
		}
	}

	/// <summary>
	/// Takes a bomb away without fire (the tutorial's pending bombs).
	/// </summary>
	public void removeBomb(Bomb bomb)
	{
		if (bomb == null || bomb.exploded)
		{
			return;
		}
		dropBomb(bomb);
		if (currentPlayer != null)
		{
			// Also drops it from the local player's pending bombs, so tickLocalBombs no longer
			// walks it.
			currentPlayer.lstBoomPre.RemoveAll(ui => ui.mBomb == bomb);
		}
		if (bomb.gameObj != null)
		{
			bomb.gameObj.GetComponent<UnitUI>().explosive();
		}
	}

	public Unit addMonster(int id, int monsterId, float x, float y, bool b)
	{
		// As Player objects, monsters go into lstPlayerId, and on the server fire hurts them as it
		// hurts players.
		Player monster = new Player(UnitUI.TYPE_MONSTER);
		monster.avatar = new int[] { monsterId };
		monster.pos = new Pos(x, y);
		// cur_state_pos is a clone, so the predicted place and pos never share one object.
		monster.cur_state_pos = monster.pos.clone();
		monster.maxHp = 100f;
		monster.currHp = monster.maxHp;
		monster.damage = 10f;
		monster.speed = 1f;
		monster.add = true;
		addUnit(id, monster);
		if (b && mGame != null)
		{
			mGame.addMonsterUI(id, monsterId, x, y);
		}
		return monster;
	}

	/// <summary>
	/// A unit of the init table (GameScene.protoToflat). A player's unit id is its user id.
	/// </summary>
	public void processUnit(com.flat.ProtoUnitAdd unit, float time)
	{
		float x = unit.Pos.Value.X;
		float y = unit.Pos.Value.Y;
		// The first avatar value is the image or kind id for items, monsters and squares, or 0
		// when the list is empty.
		int img = unit.Avatar.Length > 0 ? unit.Avatar[0] : 0;
		if (unit.Type == UnitUI.TYPE_PLAYER)
		{
			com.flat.ProtoPlayerInfo info = unit.PlayerInfo.Value;
			Player p = makePlayer(unit.Id, info.Name, (int)info.Id, info.Team, info.Avatar, info.Speed, info.MaxHp, info.Damage, info.BombNum, info.BombLength, info.isZombie, info.AItem, x, y);
			p.avatar = unit.Avatar;
			p.add = unit.Add;
			// Players are queued as add events and drawn on the next client_process_net_updates;
			// the other kinds are drawn at once when Add is set.
			if (unit.Add)
			{
				addEvent(new UnitEventAdd { unit = p, add = true, timeEvent = time });
			}
		}
		else if (unit.Type == UnitUI.TYPE_ITEM)
		{
			addItem(unit.Id, img, x, y, unit.Add);
		}
		else if (unit.Type == UnitUI.TYPE_MONSTER)
		{
			addMonster(unit.Id, img, x, y, unit.Add);
		}
		else if (unit.Type == UnitUI.TYPE_SQUARE || unit.Type == UnitUI.TYPE_SQUARE_SOFT)
		{
			addSquare(unit.Id, unit.Type, img, x, y, unit.Add);
		}
	}

	/// <summary>
	/// items: pairs [ItemUseModel id, count]; speed in tenths (BoomConfig.parseSpeed).
	/// </summary>
	Player makePlayer(int id, string name, int ownerId, int team, int[] avatar, int speed, int maxHp, int damage, int bombNum, int bombLength, int zombie, int[] items, float x, float y)
	{
		// An existing player with this id is reused and updated in place, so its listeners and
		// scene object stay linked.
		Player p = getUnit(id) as Player;
		if (p == null)
		{
			p = new Player(Player.TYPE_PLAYER);
			addUnit(id, p);
		}
		p.screenName = name;
		p.ownerId = ownerId;
		p.teamId = team;
		p.mAvatar = new PlayerAvatar();
		p.mAvatar.setAvatar(avatar);
		p.speed = BoomConfig.parseSpeed(speed);
		p.maxHp = maxHp;
		p.currHp = maxHp;
		p.damage = damage;
		p.numberBoom = bombNum;
		p.bombLength = bombLength;
		p.isZombie = zombie != 0;
		p.lstItem.Clear();
		// Reads [id, count] pairs, and an odd last value is dropped. For example, [5, 2, 7, 1]
		// gives item 5 a count of 2 and item 7 a count of 1.
		for (int i = 0; i + 1 < items.Length; i += 2)
		{
			p.lstItem[items[i]] = items[i + 1];
		}
		p.pos = new Pos(x, y);
		p.cur_state_pos = p.pos.clone();
		// The player owned by this user becomes currentPlayer, the one prediction runs for; the
		// server never sets it.
		if (!isServer && ownerId == UserModel.getInstance().userId)
		{
			currentPlayer = p;
		}
		return p;
	}
	#endregion

	#region rules
	public bool canWalk(int x, int y)
	{
		Square square = map.getSquare(x, y);
		// movePos asks this only of the next square, so a player can walk off a bomb they stand on
		// but not onto one.
		return square != null && square.walkAbles() && square.aBomb.Count == 0;
	}

	/// <summary>
	/// Moves pos dist along key: first into the middle of its lane, then on, but not past the middle
	/// of its square when the next one is blocked.
	/// </summary>
	public void movePos(Pos pos, int key, float dist)
	{
		int dx = key == PlayerController.RIGHT ? 1 : (key == PlayerController.LEFT ? -1 : 0);
		int dy = key == PlayerController.DOWN ? 1 : (key == PlayerController.UP ? -1 : 0);
		if (dx == 0 && dy == 0)
		{
			return;
		}
		// One step is never longer than half a square.
		dist = Mathf.Min(dist, BoomConfig.squareEdge / 2f);
		MapPos block = map.getBlock(pos);
		Pos centre = map.getUnit(block);
		// Slides toward the lane centre on the other axis first, using up part of dist. For
		// example, moving right with dist 0.2 and the centre 0.05 above, y moves 0.05 and 0.15 is
		// left for x.
		float slide = dx != 0 ? Mathf.Clamp(centre.y - pos.y, -dist, dist) : Mathf.Clamp(centre.x - pos.x, -dist, dist);
		if (dx != 0)
		{
			pos.y += slide;
		}
		else
		{
			pos.x += slide;
		}
		dist -= Mathf.Abs(slide);
		if (dist <= 0f)
		{
			return;
		}
		// Only the next square decides blocking; the player can still move up to the middle of
		// their own square.
		bool free = canWalk(block.x + dx, block.y + dy);
		if (dx != 0)
		{
			float x = pos.x + dx * dist;
			if (!free)
			{
				// When blocked, x stops at the centre, or stays where it is if already past it.
				// For example, with dx 1, pos.x 2.1 and centre 2.0, a step to 2.3 gives min(2.3,
				// max(2.1, 2.0)) = 2.1.
				x = dx > 0 ? Mathf.Min(x, Mathf.Max(pos.x, centre.x)) : Mathf.Max(x, Mathf.Min(pos.x, centre.x));
			}
			pos.x = x;
		}
		else
		{
			// World y grows upward while grid rows grow downward, so DOWN (dy 1) lowers y.
			float y = pos.y - dy * dist;
			if (!free)
			{
				y = dy > 0 ? Mathf.Max(y, Mathf.Min(pos.y, centre.y)) : Mathf.Min(y, Mathf.Max(pos.y, centre.y));
			}
			pos.y = y;
		}
	}

	/// <summary>
	/// The direction key an input moves by (0 for none).
	/// </summary>
	static int moveKey(GameInput input)
	{
		if (input.inputKeys.Count == 0)
		{
			return 0;
		}
		int key = input.inputKeys[0];
		if (input.isBomb())
		{
			// For a bomb input the move key is the fourth value, after kind, x and y; a bomb with
			// no fourth value does not move the player.
			key = input.inputKeys.Count > 3 ? input.inputKeys[3] : 0;
		}
		// Only keys from UP to RIGHT count as directions, which relies on those four constants
		// being consecutive.
		return key >= PlayerController.UP && key <= PlayerController.RIGHT ? key : 0;
	}

	void applyMove(Player p, GameInput input, Pos at)
	{
		int key = moveKey(input);
		if (key == 0 || !p.isAlive())
		{
			return;
		}
		// The input's speed is capped by the player's top speed plus the conveyor push, and one
		// input moves for INPUT_DT. For example, speed 6 with a cap of 5 moves 5/30 per input.
		movePos(at, key, Mathf.Min(input.speed, p.getSpeedMax() + p.speedConveyor) * INPUT_DT);
		p.direction = key;
	}

	/// <summary>
	/// How far fire goes from c along (dx, dy), up to length squares.
	/// </summary>
	int clipArm(MapPos c, int dx, int dy, int length)
	{
		int n = 0;
		for (int i = 1; i <= length; i++)
		{
			Square square = map.getSquare(c.x + dx * i, c.y + dy * i);
			// An arm ends before a missing square or one that isn't explosiveAble; a soft square
			// is included and ends the arm after it. For example, length 3 with a soft square 2
			// away gives 2, and with a blocking square 2 away gives 1.
			if (square == null || !square.explosiveAble())
			{
				break;
			}
			n = i;
			if (square.type == Square.TYPE_SQUARE_SOFT)
			{
				break;
			}
		}
		return n;
	}

	List<MapPos> blastCells(MapPos c, Bomb b)
	{
		List<MapPos> cells = new List<MapPos>();
		// The centre comes first, then each arm's cells in the order up, right, down, left.
		cells.Add(c);
		for (int i = 1; i <= b.lengUp; i++)
		{
			cells.Add(new MapPos(c.x, c.y - i));
		}
		for (int i = 1; i <= b.lengRight; i++)
		{
			cells.Add(new MapPos(c.x + i, c.y));
		}
		for (int i = 1; i <= b.lengDown; i++)
		{
			cells.Add(new MapPos(c.x, c.y + i));
		}
		for (int i = 1; i <= b.lengLeft; i++)
		{
			cells.Add(new MapPos(c.x - i, c.y));
		}
		return cells;
	}

	/// <summary>
	/// The bomb goes off: fire no longer than the map and its squares allow, setting off the bombs in
	/// it. On the server it hurts players and monsters by the bomber's damage, burns the items it
	/// reaches and breaks soft squares (into broken); on a client GameScene.removeBombUI draws it
	/// (the offline and tutorial scenes add the damage).
	/// </summary>
	void explode(Bomb bomb, int up, int right, int down, int left, List<Square> broken)
	{
		if (bomb.exploded)
		{
			return;
		}
		MapPos c = map.getBlock(bomb.pos);
		// Lengths given by the server are clipped too, so fire stops at this client's own squares.
		bomb.lengUp = clipArm(c, 0, -1, up);
		bomb.lengRight = clipArm(c, 1, 0, right);
		bomb.lengDown = clipArm(c, 0, 1, down);
		bomb.lengLeft = clipArm(c, -1, 0, left);
		// The bomb leaves its square before the chain runs, so the recursion below does not set it
		// off again.
		dropBomb(bomb);
		if (isServer)
		{
			UnitEventBomb e = new UnitEventBomb();
			e.timeEvent = server_time;
			e.status = UnitUpdate.BOMB_EXPLOSIVE;
			e.boomId = bomb.id;
			e.posX = c.x;
			e.posY = c.y;
			e.imageId = bomb.avatar.Length > 0 ? bomb.avatar[0] : 0;
			e.lengUp = bomb.lengUp;
			e.lengRight = bomb.lengRight;
			e.lengDown = bomb.lengDown;
			e.lengLeft = bomb.lengLeft;
			lstOut.Add(e);
		}
		else if (mGame != null && bomb.gameObj != null)
		{
			mGame.removeBombUI(bomb);
		}
		Player owner = getUnit(bomb.playerId) as Player;
		// A bomb whose owner is gone hits for 100.
		float damage = owner != null ? owner.damage : 100f;
		List<MapPos> cells = blastCells(c, bomb);
		for (int i = 0; i < cells.Count; i++)
		{
			Square square = map.getSquare(cells[i]);
			// The fire reaches a soft square but does not pass it. The square is only added to
			// broken for the caller to remove later, and a null broken (client calls) leaves it
			// standing.
			if (square.type == Square.TYPE_SQUARE_SOFT)
			{
				if (broken != null && !broken.Contains(square))
				{
					broken.Add(square);
				}
				continue;
			}
			// A copy, since the recursive explode takes bombs out of square.aBomb. Chained bombs
			// go off at full length on every arm and share the same broken list.
			List<Bomb> others = new List<Bomb>(square.aBomb);
			for (int j = 0; j < others.Count; j++)
			{
				explode(others[j], others[j].length, others[j].length, others[j].length, others[j].length, broken);
			}
			// Clients only chain bombs; hp and item changes come from the server's state.
			if (!isServer)
			{
				continue;
			}
			for (int j = 0; j < lstPlayerId.Count; j++)
			{
				Player p = getUnit(lstPlayerId[j]) as Player;
				if (p != null && p.isAlive() && map.getBlock(p.pos).equals(cells[i]))
				{
					// Hp stops at 0. Each bomb whose fire covers the square hurts again, so
					// chained bombs add up.
					p.currHp = Mathf.Max(0f, p.currHp - damage);
				}
			}
			// Walks backwards because removeUnit takes items out of lstItem during the loop.
			for (int j = lstItem.Count - 1; j >= 0; j--)
			{
				Item item = getUnit(lstItem[j]) as Item;
				if (item != null && !item.hidden && map.getBlock(item.pos).equals(cells[i]))
				{
					removeUnit(item.id);
				}
			}
		}
	}
	#endregion

	#region client
	public void ProcessKEvent(int eventId, byte[] data)
	{
		// Event 30 carries the binary state written by serverEncode; every other event is ignored
		// here.
		if (eventId == 30 && data != null)
		{
			decodeState(data);
		}
	}

	public int lastInputSeq()
	{
		// The latest seq the server confirmed for the local player, or 0 before any state.
		return currentPlayer != null ? currentPlayer.lastSeq : 0;
	}

	public void setNetOffset(float offset)
	{
		net_offset = offset;
	}

	public void addEvent(UnitEvent e)
	{
		lstEvent.Add(e);
	}

	/// <summary>
	/// Each frame: the events waiting are drawn, the other players go toward the server's places
	/// (online), or the local player's bombs burn down (no server: the tutorial).
	/// </summary>
	public void client_process_net_updates()
	{
		for (int i = 0; i < lstEvent.Count; i++)
		{
			// Waiting events are applied in arrival order, then the list is emptied.
			applyEvent(lstEvent[i]);
		}
		lstEvent.Clear();
		// hasServer chooses between easing the others toward the server's places and running the
		// bombs locally.
		if (hasServer)
		{
			GGPing.startPing();
			moveOthers();
		}
		else if (currentPlayer != null)
		{
			tickLocalBombs();
		}
	}

	public void client_update_physics()
	{
		if (currentPlayer != null)
		{
			applyInputs(currentPlayer);
		}
	}

	public void client_update_local_position()
	{
		if (currentPlayer == null || currentPlayer.cur_state_pos == null)
		{
			return;
		}
		applyInputs(currentPlayer);
		// The drawn pos is a clone of cur_state_pos, so the two never share one object.
		currentPlayer.pos = currentPlayer.cur_state_pos.clone();
	}

	/// <summary>
	/// On a new server state: back to the server's place of the local player, then the inputs it
	/// has not applied yet again on top.
	/// </summary>
	public void client_process_net_prediction_correction()
	{
		Player p = currentPlayer;
		// Runs once per decoded state, since decodeState sets hasCorrection and this clears it.
		if (p == null || !p.hasCorrection || p.server_pos == null)
		{
			return;
		}
		p.hasCorrection = false;
		// Inputs the server has applied are dropped, and the rest are replayed from the server's
		// place. For example, lastSeq 40 with inputs 38 to 45 queued keeps 41 to 45 and replays
		// them.
		p.inputs.RemoveAll(input => input.seq <= p.lastSeq);
		p.cur_state_pos = p.server_pos.clone();
		p.appliedSeq = p.lastSeq;
		applyInputs(p);
	}

	void applyInputs(Player p)
	{
		if (p.cur_state_pos == null)
		{
			return;
		}
		for (int i = 0; i < p.inputs.Count; i++)
		{
			GameInput input = p.inputs[i];
			// appliedSeq lets each input move the player once, however often applyInputs runs in a
			// frame.
			if (input.seq > p.appliedSeq)
			{
				p.appliedSeq = input.seq;
				applyMove(p, input, p.cur_state_pos);
			}
		}
		if (!hasServer)
		{
			// With no server nothing replays inputs, so they are dropped once applied.
			p.inputs.Clear();
		}
	}

	void moveOthers()
	{
		for (int i = 0; i < lstPlayerId.Count; i++)
		{
			Player p = getUnit(lstPlayerId[i]) as Player;
			if (p == null || p == currentPlayer || p.server_pos == null)
			{
				continue;
			}
			if (p.pos == null)
			{
				// A player seen for the first time starts at the server's place.
				p.pos = p.server_pos.clone();
			}
			float dx = p.server_pos.x - p.pos.x;
			float dy = p.server_pos.y - p.pos.y;
			float d = dx * dx + dy * dy;
			// A gap of more than two squares (squared distance over 4·edge²) is closed at once;
			// otherwise deltaTime / net_offset of it closes each frame. For example, net_offset
			// 0.1 at 60 frames a second closes a sixth of the gap per frame.
			float t = d > 4f * BoomConfig.squareEdge * BoomConfig.squareEdge ? 1f : Mathf.Clamp01(Time.deltaTime / Mathf.Max(net_offset, 0.02f));
			p.pos = new Pos(p.pos.x + dx * t, p.pos.y + dy * t);
			if (p.playerControl != null)
			{
				ActPlayerMove move = new ActPlayerMove();
				move.posMove = p.pos.clone();
				move.direction = p.direction;
				// The player counts as moving while any gap is left, measured before this frame's
				// step.
				move.isMoving = d > 0.000001f;
				p.playerControl.movePlayer(move);
			}
		}
	}

	/// <summary>
	/// No server: the local player's bombs (GameScene.addBombPre) go off after their time.
	/// </summary>
	void tickLocalBombs()
	{
		// A copy, so the pending list can change while its bombs are walked.
		List<BombUI> bombs = new List<BombUI>(currentPlayer.lstBoomPre);
		for (int i = 0; i < bombs.Count; i++)
		{
			Bomb bomb = bombs[i].mBomb;
			if (bomb == null || bomb.exploded)
			{
				continue;
			}
			// A bomb with no fuse yet gets one now and takes its square, and later frames burn it
			// down.
			if (bomb.timeExplosive <= 0f)
			{
				bomb.timeExplosive = server_time + BoomConfig.boomTimeWait;
				registerBombSquare(bomb);
			}
			else if (server_time >= bomb.timeExplosive)
			{
				// Goes off at full length on every arm; with no broken list, soft squares stay.
				explode(bomb, bomb.length, bomb.length, bomb.length, bomb.length, null);
			}
		}
	}

	void applyEvent(UnitEvent e)
	{
		UnitEventAdd eventAdd = e as UnitEventAdd;
		if (eventAdd != null)
		{
			Unit u = eventAdd.unit;
			if (!eventAdd.add)
			{
				removeUnit(u.id);
				return;
			}
			// Square adds go into the grid and not lstUnit, and a dropped square is stored as
			// TYPE_SQUARE.
			bool square = u.unitType == UnitUI.TYPE_SQUARE || u.unitType == UnitUI.TYPE_SQUARE_SOFT || u.unitType == UnitUI.TYPE_DROP_SQUARE;
			if (square)
			{
				addSquare(u.id, u.unitType == UnitUI.TYPE_DROP_SQUARE ? UnitUI.TYPE_SQUARE : u.unitType, u.avatar.Length > 0 ? u.avatar[0] : 0, u.pos.x, u.pos.y, false);
			}
			else if (getUnit(u.id) == null)
			{
				addUnit(u.id, u);
				if (u is Bomb)
				{
					registerBomb((Bomb)u);
				}
				if (u is Item)
				{
					((Item)u).hidden = isCovered(u.pos);
				}
			}
			if (mGame != null)
			{
				mGame.processUnitUI(eventAdd);
			}
			return;
		}
		UnitEventBomb eventBomb = e as UnitEventBomb;
		if (eventBomb != null)
		{
			applyBomb(eventBomb);
			return;
		}
		UnitEventJump eventJump = e as UnitEventJump;
		if (eventJump != null)
		{
			applyJump(eventJump);
			return;
		}
		UnitEventItem eventItem = e as UnitEventItem;
		if (eventItem != null)
		{
			applyItem(eventItem);
		}
	}

	void applyBomb(UnitEventBomb e)
	{
		// A boss bomb has no unit, so it is drawn straight from the event.
		if (e.status == UnitUpdate.BOMB_BOSS_EXPLOSIVE)
		{
			if (mGame != null)
			{
				mGame.createBombBossUI(e);
			}
			return;
		}
		Bomb bomb = getUnit(e.boomId) as Bomb;
		if (bomb == null)
		{
			return;
		}
		if (e.status == UnitUpdate.BOMB_EXPLOSIVE)
		{
			// explode clips the server's lengths again against this map.
			explode(bomb, e.lengUp, e.lengRight, e.lengDown, e.lengLeft, null);
		}
		else if (mGame == null)
		{
			return;
		}
		else if (e.status == UnitUpdate.BOMB_THROW)
		{
			mGame.playerThrowBomb(e.imageId, bomb, e.posX, e.posY);
		}
		else if (e.status == UnitUpdate.BOMB_JUMP)
		{
			mGame.bombJump(bomb);
		}
		else if (e.status == UnitUpdate.BOMB_SET)
		{
			// BOMB_SET moves the bomb off its old square and onto cell (posX, posY), so blocking
			// and chain fire follow it.
			Square from = map.getSquare(map.getBlock(bomb.pos));
			if (from != null)
			{
				from.aBomb.Remove(bomb);
			}
			bomb.pos = map.getUnit(e.posX, e.posY);
			registerBombSquare(bomb);
			mGame.bombSetPos(bomb, bomb.pos);
		}
	}

	void registerBombSquare(Bomb bomb)
	{
		Square square = map.getSquare(map.getBlock(bomb.pos));
		if (square != null && !square.aBomb.Contains(bomb))
		{
			square.aBomb.Add(bomb);
		}
	}

	void applyJump(UnitEventJump e)
	{
		Unit u = getUnit(e.unitId);
		if (u == null)
		{
			return;
		}
		if (mGame != null)
		{
			if (u is Item)
			{
				mGame.itemJump(e);
			}
			else if (u is Player)
			{
				mGame.playerJump(e);
			}
		}
		// The unit lands in the state at once, while the scene plays the jump.
		u.pos = new Pos(e.posX, e.posY);
		Player p = u as Player;
		if (p != null && p.cur_state_pos != null)
		{
			// For a player, prediction also restarts from the landing place.
			p.cur_state_pos = u.pos.clone();
		}
	}

	static bool isBattleItem(int itemId)
	{
		// Relies on the battle item ids from ITEM_TNT to ITEM_REVIVAL being consecutive.
		return itemId >= ItemUseModel.ITEM_TNT && itemId <= ItemUseModel.ITEM_REVIVAL;
	}

	void applyItem(UnitEventItem e)
	{
		Player p = getUnit(e.playerId) as Player;
		if (isBattleItem(e.itemId))
		{
			if (p != null)
			{
				// value is the count left after use, as useItem sends it.
				p.lstItem[e.itemId] = e.value;
			}
			if (mGame == null)
			{
				return;
			}
			mGame.soundUseItem(e.itemId);
			if (p == currentPlayer && mGame.lstItemEquip != null)
			{
				foreach (ItemEquip equip in mGame.lstItemEquip)
				{
					if (equip != null && equip.getIdEquip() == e.itemId)
					{
						equip.SetStatusEquip(e.value);
					}
				}
			}
		}
		else if (e.itemId == Item.ITEM_GOLD && mGame != null && p != null && p == currentPlayer && p.playerControl != null)
		{
			mGame.showGold(e.value, p.playerControl.transform.position);
		}
	}

	void decodeState(byte[] data)
	{
		BinaryReader r = new BinaryReader(new MemoryStream(data));
		// The first state puts this client into server mode for the rest of the match.
		hasServer = true;
		server_time = r.ReadSingle();
		int count = r.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int id = r.ReadInt32();
			Pos pos = new Pos(r.ReadSingle(), r.ReadSingle());
			int direction = r.ReadByte();
			float hp = r.ReadSingle();
			float maxHp = r.ReadSingle();
			int seq = r.ReadInt32();
			int status = r.ReadInt32();
			int numberBoom = r.ReadByte();
			int bombLength = r.ReadByte();
			float speed = r.ReadSingle();
			// Records for unknown ids are still read in full before they are skipped, which keeps
			// the reader at the right place.
			Player p = getUnit(id) as Player;
			if (p == null)
			{
				continue;
			}
			p.server_pos = pos;
			if (p == currentPlayer)
			{
				// Only the local player takes seq, which prediction correction uses; the others
				// take the server's direction instead.
				p.lastSeq = seq;
				p.hasCorrection = true;
			}
			else
			{
				p.direction = direction;
			}
			p.maxHp = maxHp;
			p.numberBoom = numberBoom;
			p.bombLength = bombLength;
			p.speed = speed;
			setHp(p, hp);
			setStatus(p, status);
		}
		int events = r.ReadInt16();
		for (int i = 0; i < events; i++)
		{
			addEvent(readEvent(r));
		}
	}

	void setHp(Player p, float hp)
	{
		PlayerController control = p.playerControl;
		if (control != null)
		{
			// The scene reacts by comparing against the old hp, so this runs before currHp is
			// replaced.
			if (hp < p.currHp)
			{
				control.hit();
			}
			if (hp <= 0f && p.currHp > 0f)
			{
				control.die();
			}
			else if (hp > 0f && p.currHp <= 0f)
			{
				control.isDeath = false;
			}
		}
		p.currHp = hp;
	}

	void setStatus(Player p, int status)
	{
		int old = p.status;
		p.status = status;
		if (p == currentPlayer && mGame != null)
		{
			// status & ~old are the bits just turned on and old & ~status the bits just turned
			// off. For example, old 0b01 and status 0b11 give 0b10 turned on.
			if ((status & ~old & Player.EFFECT_RADA) != 0)
			{
				mGame.showInvisible();
			}
			if ((old & ~status & Player.EFFECT_MAGNIFY) != 0)
			{
				mGame.stopMagnify();
			}
		}
	}

	UnitEvent readEvent(BinaryReader r)
	{
		byte kind = r.ReadByte();
		if (kind == EV_ADD)
		{
			int type = r.ReadByte();
			int id = r.ReadInt32();
			Pos pos = new Pos(r.ReadSingle(), r.ReadSingle());
			// A one-byte length, then that many int32 values.
			int[] avatar = new int[r.ReadByte()];
			for (int i = 0; i < avatar.Length; i++)
			{
				avatar[i] = r.ReadInt32();
			}
			Unit u;
			if (type == UnitUI.TYPE_BOMB)
			{
				Bomb bomb = new Bomb();
				// Length and owner come from avatar[1] and avatar[2].
				bomb.length = avatar[1];
				bomb.playerId = avatar[2];
				u = bomb;
			}
			else if (type == UnitUI.TYPE_ITEM)
			{
				u = new Item { itemId = avatar[0] };
			}
			else if (type == UnitUI.TYPE_PLAYER || type == UnitUI.TYPE_MONSTER)
			{
				u = new Player(type);
			}
			else if (type == UnitUI.TYPE_UNIT_FLY)
			{
				u = new UnitMoving();
			}
			else
			{
				u = new Unit();
			}
			u.unitType = type;
			u.id = id;
			u.pos = pos;
			u.avatar = avatar;
			u.add = true;
			// Each event of one state carries that state's server_time.
			return new UnitEventAdd { unit = u, add = true, timeEvent = server_time };
		}
		if (kind == EV_REMOVE)
		{
			return new UnitEventAdd { unit = new Unit { id = r.ReadInt32() }, add = false, timeEvent = server_time };
		}
		if (kind == EV_BOMB)
		{
			UnitEventBomb e = new UnitEventBomb();
			e.timeEvent = server_time;
			e.status = r.ReadByte();
			e.boomId = r.ReadInt32();
			e.posX = r.ReadInt16();
			e.posY = r.ReadInt16();
			e.imageId = r.ReadInt32();
			e.lengUp = r.ReadByte();
			e.lengRight = r.ReadByte();
			e.lengDown = r.ReadByte();
			e.lengLeft = r.ReadByte();
			return e;
		}
		if (kind == EV_JUMP)
		{
			UnitEventJump e = new UnitEventJump();
			e.timeEvent = server_time;
			e.unitId = r.ReadInt32();
			e.type = r.ReadByte();
			e.posX = r.ReadSingle();
			e.posY = r.ReadSingle();
			return e;
		}
		// Any other tag is read as an item event.
		UnitEventItem item = new UnitEventItem();
		item.timeEvent = server_time;
		item.playerId = r.ReadInt32();
		item.itemId = r.ReadInt32();
		item.value = r.ReadInt32();
		return item;
	}
	#endregion

	#region server
	/// <summary>
	/// The server's match: the map (mapJson, or the map file of table.mapId when null) and the
	/// players and monsters of the table.
	/// </summary>
	public void initServer(com.proto.ProtoInitTable table, string mapJson)
	{
		isServer = true;
		if (mapJson == null)
		{
			mapJson = ((TextAsset)Resources.Load("Pack/Database/Map/map_" + table.mapId)).text;
		}
		MapData data = JsonUtility.FromJson<MapData>(mapJson);
		// A new grid of the map's size, into which the boxes are then placed.
		map = new MapData(data.row, data.col);
		timeGame = data.time > 0f ? data.time : 180f;
		for (int i = 0; i < data.box.Length; i++)
		{
			Box box = data.box[i];
			// Grid places become world places by squareEdge, with y negated so rows go down. For
			// example, box (3, 2) lands at (3·edge, −2·edge).
			addSquare(box.id, box.type, box.imgId, box.posX * BoomConfig.squareEdge, box.posY * -BoomConfig.squareEdge, false);
		}
		if (data.items != null)
		{
			for (int i = 0; i < data.items.Length; i++)
			{
				ItemMap item = data.items[i];
				addItem(item.id, item.itemId, item.posX * BoomConfig.squareEdge, item.posY * -BoomConfig.squareEdge, false);
			}
		}
		for (int i = 0; i < table.aUnitAdd.Count; i++)
		{
			com.proto.ProtoUnitAdd u = table.aUnitAdd[i];
			if (u.type == UnitUI.TYPE_MONSTER)
			{
				// Monsters are also wrapped in OffMonster so serverUpdate moves them.
				lstMonster.Add(new OffMonster((Player)addMonster(u.id, u.avatar.Count > 0 ? u.avatar[0] : 0, u.pos.x, u.pos.y, u.add), this));
			}
			if (u.type != UnitUI.TYPE_PLAYER)
			{
				continue;
			}
			com.proto.ProtoPlayerInfo info = u.playerInfo;
			List<int> point = info.aPoint;
			// aPoint is read as [speed, max hp, damage, bomb count, bomb length, zombie], and
			// zombie is 0 when only five values come.
			Player p = makePlayer(u.id, info.name, (int)info.id, info.team, info.avatar.ToArray(), point[0], point[1], point[2], point[3], point[4], point.Count > 5 ? point[5] : 0, info.aItem.ToArray(), u.pos.x, u.pos.y);
			p.avatar = u.avatar.ToArray();
			p.add = u.add;
		}
	}

	/// <summary>
	/// The match starts after delay seconds (server_time runs from -delay; the clients start at 0).
	/// </summary>
	public void serverStart(float delay)
	{
		started = true;
		server_time = -delay;
		// Counted at the start so that later deaths can end the match.
		teamsAtStart = countTeams(false);
	}

	/// <summary>
	/// An input of playerId (GameInput.fromBytes of its svc 31 body).
	/// </summary>
	public void serverInput(int playerId, GameInput input)
	{
		Player p = getUnit(playerId) as Player;
		// seq must rise, so a repeated or older input is ignored. lastSeq moves on even for an
		// input that then does nothing.
		if (p == null || input == null || input.seq <= p.lastSeq)
		{
			return;
		}
		p.lastSeq = input.seq;
		// Before the start, at time 0 or after the end, inputs are counted but not applied.
		if (!started || server_time <= 0f || input.inputKeys.Count == 0 || isEndGame())
		{
			return;
		}
		List<int> keys = input.inputKeys;
		int code = keys[0];
		// Revival is handled before the alive test, since only a dead player may use it.
		if (code == INPUT.USE_REVIVAL || code == INPUT_KEYS.USE_REVIVAL)
		{
			useItem(p, ItemUseModel.ITEM_REVIVAL);
			return;
		}
		if (!p.isAlive())
		{
			return;
		}
		// keys[1] and keys[2] are the target cell for PUT_BOMB and the throw direction for
		// PUT_BOMB_AND_MOVE.
		if (code == INPUT.PUT_BOMB && keys.Count >= 3)
		{
			putBomb(p, keys[1], keys[2]);
		}
		else if (code == INPUT.PUT_BOMB_AND_MOVE && keys.Count >= 3)
		{
			throwBomb(p, keys[1], keys[2]);
		}
		else if (code == INPUT.USE_ITEM && keys.Count >= 2)
		{
			useItem(p, keys[1]);
		}
		else if (code == INPUT_KEYS.SPEED)
		{
			addEffect(p, Player.EFFECT_SPEED, 5f);
		}
		else if (code == INPUT_KEYS.INVISIBLE)
		{
			addEffect(p, Player.EFFECT_INVISIBLE, 5f);
		}
		else if (code == INPUT_KEYS.USE_ITEM && p.mAvatar.getAvatarId(PlayerAvatar.PET) > 0)
		{
			int pet = p.mAvatar.getAvatarId(PlayerAvatar.PET);
			addEffect(p, pet < PET_EFFECT.Length ? PET_EFFECT[pet] : Player.EFFECT_RADA, 10f);
		}
		// Every accepted input from a living player also moves them and picks up the items at the
		// new place.
		applyMove(p, input, p.pos);
		collect(p);
	}

	Bomb newBomb(Player p, Square square, int length)
	{
		// Server bombs take ids from unitIdGen and image 1 when the owner has no bomb skin; the
		// add is queued for the clients.
		Bomb bomb = addBomb(unitIdGen++, 1, square.pos.x, square.pos.y, length, p.id, true);
		lstOut.Add(new UnitEventAdd { unit = bomb, add = true, timeEvent = server_time });
		return bomb;
	}

	void putBomb(Player p, int x, int y)
	{
		Square square = map.getSquare(x, y);
		MapPos at = map.getBlock(p.pos);
		// Allowed only on a walkable, bomb-free square that canPutBomb accepts and that is the
		// player's square or next to it. For example, from (4, 5) a bomb may go on (5, 5) but not
		// on (5, 6), which is 2 away.
		if (square == null || !square.walkAbles() || square.aBomb.Count > 0 || !p.canPutBomb(x, y) || Mathf.Abs(at.x - x) + Mathf.Abs(at.y - y) > 1)
		{
			return;
		}
		newBomb(p, square, p.bombLength);
	}

	/// <summary>
	/// Bomb asked for on a square that has one: it is thrown to the first free square up to 3 away.
	/// </summary>
	void throwBomb(Player p, int dx, int dy)
	{
		// Only the sign of each value counts, so (0, 3) acts as (0, 1).
		dx = System.Math.Sign(dx);
		dy = System.Math.Sign(dy);
		if ((dx == 0 && dy == 0) || !p.canPutBomb(0, 0))
		{
			return;
		}
		MapPos at = map.getBlock(p.pos);
		for (int k = 1; k <= 3; k++)
		{
			// Tries 1, 2 and 3 squares away and places the bomb on the first walkable, bomb-free
			// one; with none, nothing is thrown. The event's posX and posY hold the offset, not a
			// cell, and imageId holds the player id.
			if (canWalk(at.x + dx * k, at.y + dy * k))
			{
				Bomb bomb = newBomb(p, map.getSquare(at.x + dx * k, at.y + dy * k), p.bombLength);
				UnitEventBomb e = new UnitEventBomb();
				e.status = UnitUpdate.BOMB_THROW;
				e.boomId = bomb.id;
				e.imageId = p.id;
				e.posX = dx * k;
				e.posY = dy * k;
				lstOut.Add(e);
				return;
			}
		}
	}

	void useItem(Player p, int itemId)
	{
		int count;
		// Needs a positive count. The equality test rejects revival for a living player and every
		// other item for a dead one.
		if (!p.lstItem.TryGetValue(itemId, out count) || count <= 0 || (itemId == ItemUseModel.ITEM_REVIVAL) == p.isAlive())
		{
			return;
		}
		MapPos at = map.getBlock(p.pos);
		if (itemId == ItemUseModel.ITEM_REVIVAL)
		{
			p.currHp = p.maxHp / 2f;
		}
		else if (itemId == ItemUseModel.ITEM_CURE)
		{
			p.currHp = p.maxHp;
		}
		else if (itemId == ItemUseModel.ITEM_POWER_UP)
		{
			p.bombLength++;
		}
		else if (itemId == ItemUseModel.ITEM_DRILL)
		{
			int[] dirs = { 0, -1, 1, 0, 0, 1, -1, 0 };
			for (int i = 0; i < dirs.Length; i += 2)
			{
				Square square = map.getSquare(at.x + dirs[i], at.y + dirs[i + 1]);
				if (square != null && square.type == Square.TYPE_SQUARE_SOFT)
				{
					removeSquare(square.id);
				}
			}
		}
		else if (itemId == ItemUseModel.ITEM_TNT && map.getSquare(at).aBomb.Count == 0)
		{
			newBomb(p, map.getSquare(at), p.bombLength + 2);
		}
		else
		{
			// Other items, and TNT on a square that has a bomb, return before the count goes down.
			return;
		}
		// One is used, and the clients are told the count left.
		p.lstItem[itemId] = count - 1;
		lstOut.Add(new UnitEventItem { playerId = p.id, itemId = itemId, value = count - 1, timeEvent = server_time });
	}

	void addEffect(Player p, int effect, float time)
	{
		// An effect already running is not extended; its first end time stands.
		if (!p.hasEffect(effect))
		{
			p.status |= effect;
			p.effectEnd[effect] = server_time + time;
		}
	}

	/// <summary>
	/// Moves the match on by dt seconds: bombs go off, monsters move and hit, effects end, players
	/// pick up items (also on each move).
	/// </summary>
	public void serverUpdate(float dt)
	{
		if (!started || isEndGame())
		{
			return;
		}
		server_time += dt;
		// While the clock is below 0 only the countdown moves, and nothing else happens.
		if (server_time <= 0f)
		{
			return;
		}
		// Due bombs are gathered first, since explode changes lstUnit while it is walked.
		List<Bomb> due = new List<Bomb>();
		foreach (Unit u in lstUnit.Values)
		{
			Bomb bomb = u as Bomb;
			if (bomb != null && !bomb.exploded && server_time >= bomb.timeExplosive)
			{
				due.Add(bomb);
			}
		}
		List<Square> broken = new List<Square>();
		for (int i = 0; i < due.Count; i++)
		{
			// A bomb already set off by an earlier one in the chain is skipped by explode's
			// exploded check.
			explode(due[i], due[i].length, due[i].length, due[i].length, due[i].length, broken);
		}
		// Soft squares break only after all fire is done, so every bomb of this tick is stopped by
		// the same squares.
		for (int i = 0; i < broken.Count; i++)
		{
			removeSquare(broken[i].id);
		}
		for (int i = 0; i < lstMonster.Count; i++)
		{
			lstMonster[i].processMonster(server_time);
		}
		for (int i = 0; i < lstPlayerId.Count; i++)
		{
			Player p = getUnit(lstPlayerId[i]) as Player;
			// Monsters are in lstPlayerId too, but this skips them, so they have no timed effects
			// or pick-ups here.
			if (p == null || p.unitType != UnitUI.TYPE_PLAYER)
			{
				continue;
			}
			List<int> ended = new List<int>();
			// Ended effects are gathered first, since the dictionary cannot change during foreach;
			// each one's bit is then cleared from status.
			foreach (KeyValuePair<int, float> effect in p.effectEnd)
			{
				if (server_time >= effect.Value)
				{
					ended.Add(effect.Key);
				}
			}
			for (int j = 0; j < ended.Count; j++)
			{
				p.effectEnd.Remove(ended[j]);
				p.status &= ~ended[j];
			}
			collect(p);
		}
	}

	void collect(Player p)
	{
		for (int j = lstItem.Count - 1; j >= 0; j--)
		{
			Item item = getUnit(lstItem[j]) as Item;
			if (item != null && item.isCollect(p))
			{
				pickUp(p, item);
			}
		}
	}

	void pickUp(Player p, Item item)
	{
		int value = 0;
		if (item.itemId == Item.ITEM_BOMB)
		{
			// Each pick-up raises one stat up to its cap; fire length is capped in squares, the
			// maximum length divided by squareEdge.
			p.numberBoom = Mathf.Min(p.numberBoom + 1, BoomConfig.maxBomb);
		}
		else if (item.itemId == Item.ITEM_FIRE)
		{
			p.bombLength = Mathf.Min(p.bombLength + 1, (int)(BoomConfig.maxFireLength / BoomConfig.squareEdge));
		}
		else if (item.itemId == Item.ITEM_SPEED)
		{
			p.speed = Mathf.Min(p.speed + BoomConfig.increaseStepSpeed, BoomConfig.maxSpeed);
		}
		else if (item.itemId == Item.ITEM_GOLD)
		{
			value = Item.GOLD_POINT;
		}
		removeUnit(item.id);
		// Clients get the item id and a value that is 0 except for gold.
		lstOut.Add(new UnitEventItem { playerId = p.id, itemId = item.itemId, value = value, timeEvent = server_time });
	}

	int countTeams(bool aliveOnly)
	{
		List<int> teams = new List<int>();
		for (int i = 0; i < lstPlayerId.Count; i++)
		{
			Player p = getUnit(lstPlayerId[i]) as Player;
			// Only players count, each team once, and the dead count too unless aliveOnly is set.
			if (p != null && p.unitType == UnitUI.TYPE_PLAYER && (!aliveOnly || p.isAlive()) && !teams.Contains(p.teamId))
			{
				teams.Add(p.teamId);
			}
		}
		return teams.Count;
	}

	/// <summary>
	/// Time is up, or one team (none, when it started alone) is left.
	/// </summary>
	public bool isEndGame()
	{
		if (!started || server_time <= 0f)
		{
			return false;
		}
		if (server_time >= timeGame)
		{
			return true;
		}
		int alive = countTeams(true);
		// A match that began with several teams ends when one team or none is left alive; a solo
		// start ends only when everyone is dead. For example, teams 1 and 2 at the start with only
		// team 2 alive gives true.
		return teamsAtStart > 1 ? alive <= 1 : alive == 0;
	}

	/// <summary>
	/// The team with the most players alive; -1 for a draw (ProtoEndgame.winTeam).
	/// </summary>
	public int getWinTeam()
	{
		Dictionary<int, int> alive = new Dictionary<int, int>();
		for (int i = 0; i < lstPlayerId.Count; i++)
		{
			Player p = getUnit(lstPlayerId[i]) as Player;
			if (p != null && p.unitType == UnitUI.TYPE_PLAYER && p.isAlive())
			{
				int n;
				alive.TryGetValue(p.teamId, out n);
				alive[p.teamId] = n + 1;
			}
		}
		int win = -1;
		int best = 0;
		foreach (KeyValuePair<int, int> team in alive)
		{
			// A later team with the same count makes the result a draw, and a team with a higher
			// count after that wins again. For example, {1:2, 2:2} gives -1 and {1:2, 2:2, 3:3}
			// gives 3; no one alive gives -1.
			if (team.Value > best)
			{
				best = team.Value;
				win = team.Key;
			}
			else if (team.Value == best)
			{
				win = -1;
			}
		}
		return win;
	}

	/// <summary>
	/// The "K3" body for the clients: time, every player and monster, and the events since the last call.
	/// </summary>
	public byte[] serverEncode()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		// Time before the start goes out as 0, so clients never see a negative clock.
		w.Write(Mathf.Max(server_time, 0f));
		List<Player> players = new List<Player>();
		for (int i = 0; i < lstPlayerId.Count; i++)
		{
			Player p = getUnit(lstPlayerId[i]) as Player;
			if (p != null && p.pos != null)
			{
				players.Add(p);
			}
		}
		// Player records follow in the order decodeState reads them.
		w.Write((byte)players.Count);
		for (int i = 0; i < players.Count; i++)
		{
			Player p = players[i];
			w.Write(p.id);
			w.Write(p.pos.x);
			w.Write(p.pos.y);
			// direction, numberBoom and bombLength go as single bytes, so values over 255 wrap.
			w.Write((byte)p.direction);
			w.Write(p.currHp);
			w.Write(p.maxHp);
			w.Write(p.lastSeq);
			w.Write(p.status);
			w.Write((byte)p.numberBoom);
			w.Write((byte)p.bombLength);
			w.Write(p.speed);
		}
		// The event count is a short, then the events themselves; the list is emptied afterwards,
		// so each event goes out once.
		w.Write((short)lstOut.Count);
		for (int i = 0; i < lstOut.Count; i++)
		{
			writeEvent(w, lstOut[i]);
		}
		lstOut.Clear();
		w.Flush();
		return ms.ToArray();
	}

	void writeEvent(BinaryWriter w, UnitEvent e)
	{
		UnitEventAdd eventAdd = e as UnitEventAdd;
		if (eventAdd != null)
		{
			Unit u = eventAdd.unit;
			if (!eventAdd.add)
			{
				w.Write(EV_REMOVE);
				w.Write(u.id);
				return;
			}
			w.Write(EV_ADD);
			w.Write((byte)u.unitType);
			w.Write(u.id);
			w.Write(u.pos.x);
			w.Write(u.pos.y);
			w.Write((byte)u.avatar.Length);
			for (int i = 0; i < u.avatar.Length; i++)
			{
				w.Write(u.avatar[i]);
			}
			return;
		}
		UnitEventBomb eventBomb = e as UnitEventBomb;
		if (eventBomb != null)
		{
			w.Write(EV_BOMB);
			w.Write((byte)eventBomb.status);
			w.Write(eventBomb.boomId);
			// Grid cells and throw offsets go as 16-bit values, read back with ReadInt16.
			w.Write((short)eventBomb.posX);
			w.Write((short)eventBomb.posY);
			w.Write(eventBomb.imageId);
			w.Write((byte)eventBomb.lengUp);
			w.Write((byte)eventBomb.lengRight);
			w.Write((byte)eventBomb.lengDown);
			w.Write((byte)eventBomb.lengLeft);
			return;
		}
		UnitEventJump eventJump = e as UnitEventJump;
		if (eventJump != null)
		{
			w.Write(EV_JUMP);
			w.Write(eventJump.unitId);
			w.Write((byte)eventJump.type);
			w.Write(eventJump.posX);
			w.Write(eventJump.posY);
			return;
		}
		// An event that is not an add, a bomb or a jump has to be an item event here.
		UnitEventItem eventItem = (UnitEventItem)e;
		w.Write(EV_ITEM);
		w.Write(eventItem.playerId);
		w.Write(eventItem.itemId);
		w.Write(eventItem.value);
	}
	#endregion
}
