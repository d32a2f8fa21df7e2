/*
 * Drives a computer player each frame: once StartAI sets the live flag, Update runs the Goal_Think
 * brain and then queues whatever direction keys the steering returns as game input. Grid work uses
 * one shared array of Squares. It is allocated once at map size and refilled by PathUtil on every
 * getCachedHeatMap call, and bombs and items are marked into it. Movement runs on the shared path
 * list: followPath takes one square, picks a direction key, keeps sending it on later calls until
 * the player passes that square, and clearPath resets all of this walking state.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


public class AIPlayer
{

	/// <summary>
	/// Returned by followPath when the route is used up. NOTCOMPELETED_PATH is never assigned, so
	/// it stays 0 and the two results always differ.
	/// </summary>
	public static int COMPLETE_PATH = 1;
	public bool justPutBombToExplore = false;
	public GameScene mGame;

	public LinkedList<Square> path;
	public string currentGoal = string.Empty;
	PathPlanner m_pPathPlanner;
	StateMachine<AIPlayer> m_pStateMachine;
	SteeringBehaviors m_pSteering;
	List<Player> lstOtherPlayers = new List<Player>();
	/// <summary>
	/// Direction key for the square being walked to; -1 after clearPath means none is chosen yet.
	/// </summary>
	int key = -1;

	Square[,] cachedHeatMap;
	int lastCached = -1;
	bool live;



	//--------------------------- ctor -------------------------------------------
	//----------------------------------------------------------------------------
	public AIPlayer (GameScene game)
	{
		mGame = game;
		m_pBrain = new Goal_Think (this);
		m_pPathPlanner = new PathPlanner (this);
		m_pSteering = new SteeringBehaviors (this);
		// The opponent list is built from the units present at construction, skipping
		// currentPlayer (the unit this AI moves); players added later are picked up only by getSquareItem.
		foreach (KeyValuePair<int, Unit> pair in mGame.gamecore.lstUnit) {
			Unit u = pair.Value;
			if (u == mGame.gamecore.currentPlayer)
				continue;
			if (u is Player) {
				lstOtherPlayers.Add ((Player)u);
				Debug.Log ("co tim thay player khac------------------------------------------------------------------------");
			}
		}
	}

	public Square[,] getCachedHeatMap ()
	{
		int x = mGame.gamecore.map.row;
		int y = mGame.gamecore.map.col; 
		// Allocated only on the first call, sized row by col. Later calls reuse the same array
		// object, so every caller shares it.
		if (cachedHeatMap == null) {
			cachedHeatMap = new Square[x, y];
			for (int i = 0; i < x; i++) {
				for (int j = 0; j < y; j++) {
					cachedHeatMap [i, j] = new Square();
					cachedHeatMap [i, j].mPos = new MapPos ();
					cachedHeatMap [i, j].pos = new Pos (0, 0);
					cachedHeatMap [i, j].cur_state_pos = new Pos (0, 0);
				}
			}
		}
		// Refilled on every call, so the returned contents match the current game state.
		PathUtil.buildHeatMap (mGame.gamecore, cachedHeatMap);
		if (cachedHeatMap == null)
			throw new System.Exception ("sao lai ko cache the nay");
		return cachedHeatMap;
	}
	public void markBombInHeatMap (MapPos mp)
	{
		// Does nothing until getCachedHeatMap has run at least once.
		if (cachedHeatMap != null) {
			cachedHeatMap [mp.x, mp.y].type = Square.TYPE_HEAT;
			cachedHeatMap [mp.x, mp.y].aBomb.Add (new Bomb ());
		}
	}


	public List<Player> getListOtherPlayers ()
	{
		return lstOtherPlayers;
	}

	Square processingSquare;
	public bool hasItemAround ()
	{
		Square[,] cacheHeatMap = getCachedHeatMap ();

		foreach (KeyValuePair<int, Unit> pair in mGame.gamecore.lstUnit) {
			Unit u = pair.Value;
			if (u is Item) {
				MapPos mpos = mGame.gamecore.map.getBlock (u.pos);
				// A placeholder Item is added at each item's block so that the path search below
				// can find it.
				cacheHeatMap [mpos.x, mpos.y].aItem.Add (new Item ());
			}
		}
		LinkedList<Square> path = PathUtil.findPathToItem (getPlayerMapPos (), cacheHeatMap);
		// Only routes of 2 to 10 squares count as an item nearby; null, one-square and longer
		// results give false.
		if (path == null 
			|| path.Count <= 1
			|| path.Count > 10)
			return false;
		return true;
	}

	public Player getOnePlayer ()
	{
		if (lstOtherPlayers != null && lstOtherPlayers.Count > 0) {
			//ko tinh thang chet
			foreach (Player p in lstOtherPlayers) {
				if (p.isAlive ())
					return p;
			}
		}
		return null;
	}

	public MapPos getPlayerBlock(float x, float y)
	{
		// World units are scaled to thousandths before the offset and division. Example: x = 1.1
		// gives 1100, plus 225 is 1325, divided by 550 is block 2.
		int x1 =  (int)(System.Math.Round (x, 3) * 1000);
		int y1 = (int)(System.Math.Round (y, 3) * 1000);

		x1 = x1 + 225;
		y1 = y1 - 225;

		int isoX = x1 / 550;
		// Integer division truncates toward zero, and Abs then flips the sign. Example: y = -1.1
		// gives -1100 - 225 = -1325, and -1325 / 550 = -2, so the row is 2.
		int isoY = y1 / 550;
		MapPos mapPos = new MapPos (isoX, Mathf.Abs(isoY));
		return mapPos;
	} 

	public Square getSquareItem ()
	{
		foreach (KeyValuePair<int, Unit> pair in mGame.gamecore.lstUnit) {
			Unit u = pair.Value;
			if (u is Player && u != mGame.gamecore.currentPlayer && !lstOtherPlayers.Contains ((Player)u)) {
				lstOtherPlayers.Add ((Player)u);
				Debug.Log ("co tim thay player khac------------------------------------------------------------------------");
			}
		}
		Player opponent = getOnePlayer ();
		if(opponent == null) return null;
			
		MapPos bricks = getPlayerBlock(opponent.pos.x, opponent.pos.y);
		return mGame.gamecore.map.getSquare(bricks.x, bricks.y);
	}

	public Square getSquareOtherPlayer (Player opponent)
	{
		if(opponent == null) return null;

		MapPos bricks = getPlayerBlock(opponent.pos.x, opponent.pos.y);
		return mGame.gamecore.map.getSquare(bricks.x, bricks.y);
	}

	public bool hasNearOpponent ()
	{
		return false;
	}
	
	
	public StateMachine<AIPlayer> getFSM ()
	{
		return m_pStateMachine;
	}

	public Goal_Think GetBrain ()
	{
		return m_pBrain;
	}

	public void putBomb ()
	{
		mGame.addInputKey (20, 0);
	}
	
	public void showHeatMap ()
	{
		Square[,] heatMapList = cachedHeatMap;
		int x = heatMapList.GetLength (0);
		int y = heatMapList.GetLength (1);
		Square s;
		for (int i = 0; i < x; i++) {
			for (int j = 0; j < y; j++) {
				s = heatMapList [i, j];
				if (s.type == Square.TYPE_HEAT) {
					Debug.Log ("HHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHHEAT " + s.ToString ());
				}
			}
		}
	}

	public PathPlanner GetPathPlanner ()
	{
		return m_pPathPlanner;
	}
	
	public Vector2 PosToVector2 ()
	{
		MapPos p = getPlayerMapPos ();
		return new Vector2 (p.x, p.y);
	}
	
	public SteeringBehaviors GetSteering ()
	{
		return m_pSteering;
	}

	public static double Vec2DDistanceSq (Pos v1, Pos v2)
	{
		double ySeparation = v2.y - v1.y;
		double xSeparation = v2.x - v1.x;
		
		return ySeparation * ySeparation + xSeparation * xSeparation;
	}
	
	public bool isAtPosition1 (Vector2 p)
	{
		MapPos x1 = getPlayerMapPos ();
		
		// Compares block indices only, so any position inside the block matches.
		return (x1.x == p.x && x1.y == p.y);
	}

	public bool isAtPosition (Vector2 p)
	{
		// Squared distance in thousandths between the block's world position and the player. A
		// result below 10000 means the player is closer than 0.1 world units.
		Pos x = mGame.gamecore.map.getUnit (new MapPos ((int)p.x, (int)p.y));
		int x1 =  (int)(System.Math.Round (x.x, 3) * 1000);
		int y1 = (int)(System.Math.Round (x.y, 3) * 1000);
		int x2 = (int)(System.Math.Round (mGame.gamecore.currentPlayer.pos.x, 3) * 1000);
		int y2 = (int)(System.Math.Round (mGame.gamecore.currentPlayer.pos.y, 3) * 1000);
		
		int dx = x2 - x1;
		int dy = y2 - y1;
		
		int dd = dx * dx + dy * dy;
		return dd < 10000;
	}

	public bool isPossessed ()
	{
		return false;
	}

	public MapPos getPlayerMapPos ()
	{
		return getPlayerBlock (mGame.gamecore.currentPlayer.pos.x, mGame.gamecore.currentPlayer.pos.y);
	}

	public Square getPlayerSquare ()
	{
		return mGame.gamecore.map.getSquare (getPlayerMapPos ());
	}

	public SteeringBehaviors Steering ()
	{
		return m_pSteering;
	}

	public void StartAI ()
	{
		live = true;
	}

	public void Update ()
	{
		// Nothing runs before StartAI or while there is no current player.
		if (mGame == null || m_pBrain == null || !live || mGame.gamecore.currentPlayer == null) 
		{
			return;
		}
		// The brain runs first each frame, then every key the steering returns is queued.
		m_pBrain.Process();
		int[] keys = m_pSteering.Calculate();
		if (keys != null)
		{
			foreach(var k in keys)
				mGame.addInputKey(k, 0);
		}
	}


	Goal_Think m_pBrain;
    public void clearPath()
    {
        // Resets all walking state together; with path null, followPath returns NOTCOMPELETED_PATH
        // until a new path is assigned.
        path = null;
        walking = false;
        key = -1;
        processingSquare= null;
        breakableWall= null;
    }


	Square breakableWall;
	public static int NOTCOMPELETED_PATH;

	bool walking = false;
	Square[,] heatMap;



	/// <summary>
	/// Called repeatedly. A call with walking false takes the next square and only chooses a key.
	/// Later calls send that key until the player passes the square, then walking is cleared so the
	/// next call takes another square.
	/// </summary>
	public int followPath ()
	{
		if (path == null)
			return NOTCOMPELETED_PATH;
		if(!walking)
		{
			if(path.Count == 0)
			{
                clearPath();
				return COMPLETE_PATH;
			}
			processingSquare = path.First.Value;
            Debug.Log("Poresscing "+processingSquare.mPos.x+", "+processingSquare.mPos.y + " bot.path.Count = " + path.Count);
            // Reaching the square recorded as breakableWall ends the route before the player steps
            // onto it.
            if (breakableWall != null 
                && processingSquare.mPos.x == breakableWall.mPos.x 
                && processingSquare.mPos.y == breakableWall.mPos.y)
            {
                Debug.Log("co vao day roi con giiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiiii");
                clearPath();
                return COMPLETE_PATH;
            }
            path.RemoveFirst();
			this.walking=true;
			Pos p = mGame.gamecore.currentPlayer.pos;
			MapPos mapPos = mGame.gamecore.map.getBlock (p);
			// Direction comes from block differences, with x taking priority. Example: player at
			// block (3,4) and next square (4,4) gives x = 1, so RIGHT; a next square of (3,3)
			// gives y = -1, so UP. If both differences are 0, key keeps its previous value; if no
			// key is chosen yet, the square is skipped.
			int x = processingSquare.mPos.x - mapPos.x;
			int y = processingSquare.mPos.y - mapPos.y;
			Debug.Log("co qua day roiiiiiiiiiiiiiiiiiiiiiiiiiiiiiii x = " +x+", y = "+y);
			if (x > 0) {
				key = Key.RIGHT;
			} else if (x < 0) {
				key = Key.LEFT;
			} else if (y > 0) {
				key = Key.DOWN;
			} else if (y < 0) {
				key = Key.UP;
			} else if (key == -1) {
				walking = false;
			}
		}
		else
		{
			// The key is re-sent on every call because each call queues a single input.
			mGame.addInputKey (key, 0);
			Pos currentPos = mGame.gamecore.currentPlayer.pos;
			switch (key) {
			case Key.LEFT:
				// Each case stops once the player reaches or passes the square's world coordinate
				// on that axis. DOWN raises the block row while world y falls, so its test is <=.
				if (currentPos.x <= processingSquare.pos.x) {
					walking = false;
					return NOTCOMPELETED_PATH;
				}
				break;
			case Key.RIGHT:
				if (currentPos.x >= processingSquare.pos.x) {
					walking = false;
					return NOTCOMPELETED_PATH;
				}
				break;
			case Key.DOWN:
				if(currentPos.y <= processingSquare.pos.y) {
					Debug.Log(" currentPos.y "+currentPos.y+", processingSquare.pos.y = "+processingSquare.pos.y);
					walking = false;
					return NOTCOMPELETED_PATH;
				}
				break;
			case Key.UP:
				if (currentPos.y >= processingSquare.pos.y) {
					walking = false;
					return NOTCOMPELETED_PATH;
				}
				break;
			}
		}
		return NOTCOMPELETED_PATH;
	}
}
