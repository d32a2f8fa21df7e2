/*
 * Runs a single-player bomb match against map-defined monsters on top of GameScene, with local
 * time taken from Time.deltaTime instead of a server. Awake builds the GameState, loads a random
 * map's JSON and spawns the player and monsters. Each frame, Update advances gamecore.server_time,
 * ticks the pending OffBomb and OffMonster wrappers, and turns exploded bombs into explosion
 * events. removeBombUI then clears soft squares and calls hit on each block in the blast cross.
 * Loss on timeout or death, or a win once lstMonster empties, goes through showPopupEndGame, which
 * awards stars and saves the best result per level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOfflineScene : GameScene
{
    /// <summary>
    /// Hero index into DatabaseModel dataHero and the avatar CHARACTER slot; Awake sets it to 1
    /// before addPlayer reads it.
    /// </summary>
    private int idCharc;
    /// <summary>
    /// Set by the first showPopupEndGame call, so later calls from Update or hit do nothing.
    /// </summary>
    private bool isShowEndGame;
    /// <summary>
    /// Bombs not yet exploded; Update calls processBomb on each and drops it once isExplosive is
    /// set.
    /// </summary>
    public List<OffBomb> lstBomb = new List<OffBomb>();
    /// <summary>
    /// Live monsters; hit removes dead ones, and an empty list means the player has won.
    /// </summary>
    public List<OffMonster> lstMonster = new List<OffMonster>();
    public int mapID = 1;
    /// <summary>
    /// Shared id counter for bombs and monsters; post-increment means the first unit gets 5000,
    /// then 5001 and so on.
    /// </summary>
    private int unitId = 5000;

    public GameOfflineScene()
    {
    }

    private void Start()
    {
        // Resets the ping display, since no server is involved.
        GGPing.tmpPing = 0f;
        UserModel.getInstance().mBattle.mGame = this;
        // Random.Range with ints excludes the upper bound, so index is 0 to 3.
        int index = UnityEngine.Random.Range(0, 4);
        GGSoundManager.getInstance().playMusic("Battle_Grass_" + index);
    }

    public override void processMovePlayer()
    {
        // Hides and unlists items the current player has collected once their UI is marked
        // preRemove.
        for (int i = 0; i < this.gamecore.lstItem.Count; i++)
        {
            Item item = (Item) this.gamecore.getUnit(this.gamecore.lstItem[i]);
            if ((item != null) && item.isCollect(this.gamecore.currentPlayer))
            {
                if ((this.getUnitUI(item.id) as ItemUI) != null)
                {
                    ItemUI getUnitByUI = (ItemUI) this.getUnitUI(item.id);
                    if ((getUnitByUI != null) && getUnitByUI.preRemove)
                    {
                        getUnitByUI.setInvisible(true);
                        getUnitByUI.setAlpha(0f);
                        this.gamecore.lstItem.Remove(item.id);
                        MapItem component = getUnitByUI.GetComponent<MapItem>();
                        Player currentPlayer = this.gamecore.currentPlayer;
                        float num4 = (DatabaseModel.getInstance().dataHero[this.idCharc].speed_max - DatabaseModel.getInstance().dataHero[this.idCharc].speed_min) * 0.1f;
                        float num5 = DatabaseModel.getInstance().dataHero[this.idCharc].speed_min * 2;
                        float num6 = num4 + num5;
                        float num7 = 0.1f;
                        switch (component.id)
                        {
                            case 8:
                                break;

                            case 7:
                                break;
                        }
                    }
                }
            }
        }
    }

    public override void Update()
    {
        // Time advances before base.Update so every unit this frame sees the same updated clock.
        this.gamecore.server_time += Time.deltaTime;
        base.Update();
        for (int i = 0; i < this.lstBomb.Count; i++)
        {
            OffBomb bomb = this.lstBomb[i];
            bomb.processBomb();
            if (bomb.isExplosive)
            {
                this.explosiveBomb(bomb.mBomb);
                this.lstBomb.RemoveAt(i);
                // Steps back after RemoveAt so the element shifted into slot i is not skipped.
                i--;
            }
        }
        for (int j = 0; j < this.lstMonster.Count; j++)
        {
            this.lstMonster[j].processMonster(this.gamecore.server_time);
        }
        Player entity = this.gamecore.currentPlayer;
        if (entity.playerControl.healthBar != null)
        {
            // Runs every frame, so the local player's bar stays hidden even after hit shows it.
            Util.hide(entity.playerControl.healthBar.gameObject);
        }
        // Checked every frame; repeated coroutine starts are harmless because of the isShowEndGame
        // guard.
        if ((this.timeGame - this.gamecore.server_time <= 0f) || (entity.currHp <= 0f))
        {
            base.StartCoroutine(this.showPopupEndGame(false));
        }
    }

    public void explosiveBomb(Bomb mBomb)
    {
        // Builds the explosion event with the bomb's single length copied to all four arms.
        UnitEventBomb entity = new UnitEventBomb();
        entity.status = UnitUpdate.BOMB_EXPLOSIVE;
        entity.timeEvent = this.gamecore.server_time;
        entity.lengUp = mBomb.length;
        entity.lengRight = mBomb.length;
        entity.lengDown = mBomb.length;
        entity.lengLeft = mBomb.length;
        entity.boomId = mBomb.id;
        this.gamecore.addEvent(entity);
    }

    /// <summary>
    /// Damages every player unit standing on block (posX, posY), and checks for a loss or a win
    /// when one dies.
    /// </summary>
    public void hit(int posX, int posY)
    {
        for (int i = 0; i < this.gamecore.lstPlayerId.Count; i++)
        {
            Player unit = (Player) this.gamecore.getUnit(this.gamecore.lstPlayerId[i]);
            MapPos block = this.gamecore.map.getBlock(unit.pos);
            if (((block.x == posX) && (block.y == posY)) && (unit.currHp > 0f))
            {
                // Subtracting maxHp kills in one hit: for example, 500 hp minus 500 leaves 0, so
                // the ratio below is 0 and the die branch runs.
                unit.currHp -= unit.maxHp;
                unit.playerControl.hit();
                float num2 = unit.currHp / unit.maxHp;
                if (unit.playerControl.healthBar != null)
                {
                    // The bar is shown only for a fraction strictly between 0 and 1, and only when
                    // the unit is not invisible.
                    if (((num2 < 1f) && (num2 > 0f)) && (!unit.playerControl.healthBar.gameObject.activeSelf && !unit.playerControl.hasInvisible()))
                    {
                        unit.playerControl.healthBar.gameObject.SetActive(true);
                    }
                    // With maxHp 0 the ratio is 0/0 = NaN, and the scale is then left unchanged.
                    if (!float.IsNaN(num2))
                    {
                        unit.playerControl.curr_HealthBar.localScale = new Vector3(num2, 1f, 1f);
                    }
                }
                if (unit.currHp <= 0f)
                {
                    unit.playerControl.die();
                    if (this.gamecore.currentPlayer == unit)
                    {
                        Debug.Log("Player die");
                        base.StartCoroutine(this.showPopupEndGame(false));
                    }
                    // Monsters are Player units too, so a kill is matched to its OffMonster
                    // wrapper by reference.
                    OffMonster item = null;
                    foreach (OffMonster monster2 in this.lstMonster)
                    {
                        if (monster2.mMonster == unit)
                        {
                            item = monster2;
                        }
                    }
                    if (item != null)
                    {
                        this.lstMonster.Remove(item);
                        Debug.Log("---- die");
                    }
                    // Evaluated after any death, so the last monster dying triggers the win popup.
                    if (this.lstMonster.Count == 0)
                    {
                        Debug.Log("=------ win");
                        base.StartCoroutine(this.showPopupEndGame(true));
                    }
                }
            }
        }
    }

    private IEnumerator showPopupEndGame(bool isWin)
    {
        if (!this.isShowEndGame)
        {
            // The flag is set before the wait, so a second call during the 0.8 s delay is already
            // blocked.
            this.isShowEndGame = true;
            yield return new WaitForSeconds(0.8f);
            UnityEngine.Object obj2 = Util.createPrefab("Prefabs/Common/PopupEndGameOffline");
            GameObject popup = Object.Instantiate(obj2) as GameObject;
            popup.transform.SetParent(Util.CanvasPopupPanel);
            int star = 0;
            // Seconds left, rounded: 95.4 gives 95, which is at least 60 but under 120, so a win
            // earns 2 stars. A loss always earns 0.
            int time = Mathf.RoundToInt(this.timeGame - this.gamecore.server_time);
            if (isWin)
            {
                if (time >= 120)
                {
                    star = 3;
                }
                else if (time >= 60)
                {
                    star = 2;
                }
                else
                {
                    star = 1;
                }
            }
            popup.GetComponent<PopupEndGameOffline>().showOffline(isWin, star);
            if (isWin)
            {
                // Keeps only the best star count per LevelScene.currLevel and saves after every
                // win.
                if (!DataManagerOffline.achievements.ContainsKey(LevelScene.currLevel))
                {
                    DataManagerOffline.achievements.Add(LevelScene.currLevel, star);
                }
                else if (star > DataManagerOffline.achievements[LevelScene.currLevel])
                {
                    DataManagerOffline.achievements[LevelScene.currLevel] = star;
                }
                DataManagerOffline.SaveAchievement();
            }
        }
    }

    public override void removeBombUI(Bomb mBomb)
    {
        base.removeBombUI(mBomb);
        // Converts the bomb's world position to block coordinates before walking the blast cross.
        MapPos block = this.gamecore.map.getBlock(new Pos(mBomb.pos.x, mBomb.pos.y));
        int x = block.x;
        int y = block.y;
        int index = BombModel.imgExplosive[mBomb.imgExplosive];
        if (this.gamecore.map.getSquare(block).type == Square.TYPE_SQUARE_SOFT)
        {
            this.gamecore.removeSquare(this.gamecore.map.getSquare(x, y).id);
        }
        this.hit(x, y);
        // Each arm checks exactly leng blocks outward from the centre: with x = 5 and lengRight =
        // 2, blocks (6, y) and (7, y). Soft squares are removed, then any unit there is hit.
        for (int i = 0; i < mBomb.lengRight; i++)
        {
            if (this.gamecore.map.getSquare((x + 1) + i, y).type == Square.TYPE_SQUARE_SOFT)
            {
                this.gamecore.removeSquare(this.gamecore.map.getSquare((x + 1) + i, y).id);
            }
            this.hit((x + 1) + i, y);
        }
        for (int j = 0; j < mBomb.lengLeft; j++)
        {
            if (this.gamecore.map.getSquare((x - 1) - j, y).type == Square.TYPE_SQUARE_SOFT)
            {
                this.gamecore.removeSquare(this.gamecore.map.getSquare((x - 1) - j, y).id);
            }
            this.hit((x - 1) - j, y);
        }
        for (int k = 0; k < mBomb.lengDown; k++)
        {
            if (this.gamecore.map.getSquare(x, (y + 1) + k).type == Square.TYPE_SQUARE_SOFT)
            {
                this.gamecore.removeSquare(this.gamecore.map.getSquare(x, (y + 1) + k).id);
            }
            this.hit(x, (y + 1) + k);
        }
        for (int m = 0; m < mBomb.lengUp; m++)
        {
            if (this.gamecore.map.getSquare(x, (y - 1) - m).type == Square.TYPE_SQUARE_SOFT)
            {
                this.gamecore.removeSquare(this.gamecore.map.getSquare(x, (y - 1) - m).id);
            }
            this.hit(x, (y - 1) - m);
        }
    }

    /// <summary>
    /// Creates the real bomb unit at block (x, y), owned by the current player with that player's
    /// bombLength. It is queued as an add event and wrapped in an OffBomb so Update ticks it.
    /// </summary>
    public void addBomb(int x, int y)
    {
        UnitEventAdd entity = new UnitEventAdd();
        entity.timeEvent = this.gamecore.server_time;
        entity.add = true;
        Square square = this.gamecore.map.getSquare(x, y);
        Vector3 localPos = square.toVector3();
        Bomb unit = this.gamecore.addBomb(this.unitId++, 1, localPos.x, localPos.y, this.gamecore.currentPlayer.bombLength, this.gamecore.currentPlayer.id, true);
        entity.unit = unit;
        this.gamecore.addEvent(entity);
        this.lstBomb.Add(new OffBomb(unit));
    }

    public void addPlayer(float posX, float posY)
    {
        UnitEventAdd entity = new UnitEventAdd();
        entity.timeEvent = 0f;
        entity.add = true;
        Player unit = new Player(Player.TYPE_PLAYER);
        unit.unitType = UnitUI.TYPE_PLAYER;
        // Map y is negated, so higher block rows sit lower in world space.
        Vector3 vector = new Vector3(posX * BoomConfig.squareEdge, -posY * BoomConfig.squareEdge);
        unit.pos = new Pos(vector.x, vector.y);
        unit.id = 10000;
        unit.ownerId = UserModel.getInstance().userId;
        unit.teamId = 1;
        unit.screenName = UserModel.getInstance().userName;
        unit.maxHp = 500f;
        unit.currHp = unit.maxHp;
        unit.damage = 100f;
        unit.mAvatar = new PlayerAvatar();
        PlayerAvatar avatar2 = new PlayerAvatar();
        avatar2.createFakeData();
        avatar2.setAvatarIndex(PlayerAvatar.CHARACTER, this.idCharc);
        avatar2.setAvatarIndex(PlayerAvatar.AVATAR, 67);
        unit.mAvatar = avatar2;
        // currentPlayer is assigned before addUnit, so it is set by the time the unit is
        // registered.
        this.gamecore.currentPlayer = unit;
        this.gamecore.currentPlayer.cur_state_pos = unit.pos;
        this.gamecore.addUnit(unit.id, unit);
        unit.speed = 1.8f;
        unit.numberBoom = 1;
        unit.bombLength = 1;
        entity.unit = unit;
        this.gamecore.addEvent(entity);
    }

    /// <summary>
    /// Spawns a monster through gamecore.addMonster at block (x, y) and overrides its hp. It is
    /// then tracked in lstMonster so Update drives it and hit can detect the win.
    /// </summary>
    public void addMonster(int monsterId, int x, int y, float hp)
    {
        UnitEventAdd entity = new UnitEventAdd();
        entity.timeEvent = 0f;
        entity.add = true;
        Square square = this.gamecore.map.getSquare(x, y);
        Vector3 localPos = square.toVector3();
        entity.unit = this.gamecore.addMonster(this.unitId++, monsterId, localPos.x, localPos.y, true );
        // The cast requires gamecore.addMonster to return a Player.
        Player unit = (Player) entity.unit;
        unit.cur_state_pos = new Pos(localPos.x, localPos.y);
        unit.maxHp = hp;
        unit.currHp = unit.maxHp;
        unit.damage = 10f;
        this.lstMonster.Add(new OffMonster(unit, this.gamecore));
    }

    /// <summary>
    /// Places the bomb preview only on a walkable square the player may bomb. It takes a pooled
    /// bomb object, initialises its BombUI, adds it to lstBoomPre, then calls addBomb for the game
    /// unit.
    /// </summary>
    public override void addBombPre(int x, int y)
    {
        MapPos mPos = this.gamecore.map.getSquare(x, y).mPos;
        if (this.gamecore.map.getSquare(mPos).walkAbles() && this.gamecore.currentPlayer.canPutBomb(x, y))
        {
            GameObject obj2 = base.getObjPool(STR_BOMB + this.gamecore.currentPlayer.mAvatar.getAvatarId(PlayerAvatar.BOMB_IMAGE), STR_BOMB + 1);
            Pos pos2 = this.gamecore.map.getUnit(mPos);
            Vector3 vector = new Vector3(pos2.x, pos2.y);
            obj2.transform.position = vector;
            BombUI component = obj2.GetComponent<BombUI>();
            Bomb mBomb = new Bomb
            {
                pos = pos2,
                length = this.gamecore.currentPlayer.bombLength,
                lengUp = this.gamecore.currentPlayer.bombLength,
                lengRight = this.gamecore.currentPlayer.bombLength,
                lengLeft = this.gamecore.currentPlayer.bombLength,
                lengDown = this.gamecore.currentPlayer.bombLength,
                gameObj = component.gameObject
            };
            component.init(mBomb);
            this.gamecore.currentPlayer.lstBoomPre.Add(component);
            base.processRada();
            this.addBomb(x, y);
        }
    }

    /// <summary>
    /// Creates a team 2 enemy with the caller's id at block (blockX, blockY), with 200 hp, and
    /// queues its add event.
    /// </summary>
    public void initPlayerEnemy(int blockX, int blockY, int idUnit)
    {
        Player unit = new Player(Player.TYPE_PLAYER);
        unit.unitType = UnitUI.TYPE_MONSTER;
        Vector3 vector = this.gamecore.map.getSquare(blockX, blockY).toVector3();
        Debug.Log(vector);
        unit.pos = new Pos(vector.x, vector.y);
        unit.id = idUnit;
        unit.ownerId = 2;
        unit.teamId = 2;
        unit.screenName = "Boomber";
        unit.maxHp = 200f;
        unit.currHp = unit.maxHp;
        unit.damage = 100f;
        unit.avatar = new int[] { 1 };
        unit.mAvatar = new PlayerAvatar();
        PlayerAvatar avatar2 = new PlayerAvatar();
        avatar2.createFakeData();
        avatar2.setAvatarIndex(PlayerAvatar.CHARACTER, 1);
        avatar2.setAvatarIndex(PlayerAvatar.AVATAR, DatabaseModel.getInstance().dataHero[1].avatarIdDef);
        unit.mAvatar = avatar2;
        this.gamecore.addUnit(unit.id, unit);
        unit.speed = 1.8f;
        unit.numberBoom = 1;
        unit.bombLength = 1;
        UnitEventAdd entity = new UnitEventAdd();
        entity.timeEvent = 0f;
        entity.add = true;
        entity.unit = unit;
        this.gamecore.addEvent(entity);
    }

    /// <summary>
    /// Order matters: gamecore must exist before initMap, and the map must be loaded before
    /// addPlayer and addMonster look up squares.
    /// </summary>
    public override void Awake()
    {
        setControl();
        this.idCharc = 1;
        this.gamecore = new GameState();
        this.gamecore.mGame = this;
        UserModel.getInstance().mBattle = new BattleModel();
        UserModel.getInstance().mBattle.table = new com.proto.ProtoInitTable();
        // Random.Range excludes the upper bound, so one of nine consecutive map ids is picked.
        this.mapID = UnityEngine.Random.Range(0x3d, 0x46);
        this.initMap(this.mapID);
        TextAsset asset = Util.createTextAsset("Pack/Database/Map/map_" + this.mapID, "map_" + this.mapID);
        MapData data = new MapData();
        data = JsonUtility.FromJson<MapData>(asset.text);
        PlayerPosDef[] playerPos = data.player_pos;
        // Only the first player_pos entry is used; every monster from the JSON starts with 100 hp.
        this.addPlayer((float) playerPos[0].x, (float) playerPos[0].y);
        for (int i = 0; i < data.monsters.Length; i++)
        {
            Monster monster = data.monsters[i];
            this.addMonster(monster.monsterId, monster.posX, monster.posY, 100f);
        }
        int num2 = 30;
        Application.targetFrameRate = num2;
    }

    public override void addInputKey(int key, int idEquip = 0)
    {
        // Any idEquip the caller passes is dropped; the base method always receives 0.
        base.addInputKey(key, 0);
    }

    public void PauseClick()
    {
        PopupPause.ShowYourself();
    }
}
