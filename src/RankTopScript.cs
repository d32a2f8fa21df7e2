/*
 * Runs the top-ranking panel. It asks the session for a layout of rows (tabs), each holding
 * columns (sub-tabs), and then fetches each column's ranking when that column is selected.
 * ProcessKEvent handles both replies: one rebuilds dictRow and selects the first row; the other
 * fills the current column's list and the viewer's own entry, after which fillContent draws them.
 * rowIdNow and columnIdNow are the shared selection read by every pool callback and reply handler.
 * Update counts down each column's reset time and re-requests the shown column when that time runs
 * out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.proto;

public class RankTopScript : GameStateListener {
	[SerializeField] private HorizontalPoolGroup m_PoolBigColumn;
	[SerializeField] private VerticalPoolGroup m_PoolBigRow;
	[SerializeField] private VerticalPoolGroup m_PoolContent;
	[SerializeField] private RankTitleScript m_TitleUser;
	[SerializeField] private RankTitleScript m_TitleClan;
	[SerializeField] private Text m_TxtMeTitle;
	[SerializeField] private Text m_TxtTimeLabel;
	[SerializeField] private Text m_TxtTimeCount;
	[SerializeField] private Text m_TxtMeBody;
	[SerializeField] private Transform m_TranMeBody;
	[SerializeField] private GameObject m_GoHelp;
	[SerializeField] private GameObject m_GoContent;
	/// <summary>
	/// Start position of m_GoContent, set in Awake; onClose moves the content back here, and
	/// setData moves it to zero.
	/// </summary>
	private Vector2 v2_target = new Vector2 (0, 640);

	/// <summary>
	/// Compared with each row's parsed type to choose the user or the clan cell prefab (pool index
	/// 0 or 1).
	/// </summary>
	public static int TYPE_USER = 0;
	public static int TYPE_CLAN = 1;

	/// <summary>
	/// Compared with parsed column ids to choose the heading word and the number icon. The user
	/// trophy column also gets the help button and a different time label.
	/// </summary>
	public static int USER_LEVEL = 1;
	public static int USER_DISCOVERY = 2;
	public static int USER_VIP = 3;
	public static int USER_TROPHY = 0;

	public static int CLAN_TROPHY = 1;
	public static int CLAN_LEVEL = 0;


	/// <summary>
	/// Keyed by row id. The first row, and each row's first column, are picked by enumeration
	/// position through ElementAt.
	/// </summary>
	private Dictionary<int, RowStruct> dictRow = new Dictionary<int, RowStruct>();
	/// <summary>
	/// -1 means nothing is selected. fillRow resets columnIdNow to -1 so that fillColumn's same-id
	/// check does not skip the first column of a new row.
	/// </summary>
	private int rowIdNow = -1;
	private int columnIdNow = -1;

	/// <summary>
	/// Pool callbacks are registered only once, and later openings reuse them.
	/// </summary>
	private bool isInitPool = false;

	#region Object UI
	public void onClose(){
		StartCoroutine (Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(()=>{
			Util.hide(gameObject);
		}), 0.5f));
	}

	public void onHelp(){
		PopupGiftRank.showYourSelf ();
	}
	#endregion



	#region Custom Method
	/// <summary>
	/// Called by showYourSelf on every opening; the pools must be set up before any data reaches
	/// them.
	/// </summary>
	public void whenEverythingStart(){
		initPool ();
		initData ();
	}

	private void initPool(){

		if (isInitPool)
			return;
		isInitPool = true;

		// Init cac pool
		m_PoolBigRow.howToUseCellData (delegate(GameObject go, object data) {
			TagsScript tagScript = go.GetComponent<TagsScript>();
			RowStruct row = (RowStruct)data;
			tagScript.ID = row.id;
			tagScript.Label = row.name;

			tagScript.callback(delegate(int id){
				fillRow (id, false);
			});

			// Cells are recycled, so each one is switched off before only the selected row's tab
			// is switched back on.
			tagScript.turnOff();
			if(tagScript.ID == rowIdNow){
				tagScript.turnOn();	
			}
		});

		m_PoolBigColumn.howToUseCellData (delegate(GameObject go, object data) {
			TagsScript tagScript = go.GetComponent<TagsScript>();

			ColumnStruct column = (ColumnStruct)data;
			tagScript.ID = column.id;
			tagScript.Label = column.name;

			tagScript.callback(delegate(int id){
				fillColumn (id, false);
			});

			tagScript.turnOff();
			if(tagScript.ID == columnIdNow){
			    tagScript.turnOn();	
			}
		});


		// Both the cell prefab and the cell data depend on the current row's type, so rowIdNow
		// must name an existing row whenever the content pool builds cells.
		m_PoolContent.howToUseCellPrefab(delegate(int index) {
			if(dictRow[rowIdNow].type == TYPE_USER){
				return m_PoolContent.getCellPrefab (0);
			}else if(dictRow[rowIdNow].type == TYPE_CLAN){
				return m_PoolContent.getCellPrefab (1);
			}

			return null;
		});

		m_PoolContent.howToUseCellData(delegate(GameObject go, object data) {
			RankStruct rankData = (RankStruct)data;
			if(dictRow[rowIdNow].type == TYPE_USER){
				RankTopItem item = go.GetComponent<RankTopItem>();
				item.fillData (rankData.columnId, rankData.stt, (RankUserData)rankData.data);
				item.onItemClickCallback = delegate(long userId) {
					Util.ShowInfoUserCommon((int)userId, false, null);
				};
			}else if(dictRow[rowIdNow].type == TYPE_CLAN){
				ItemRankTopClan item = go.GetComponent<ItemRankTopClan>();
				item.fillData (rankData.columnId, rankData.stt, (ProtoClan)rankData.data);
			}

		});
	}

	/// <summary>
	/// A failed reply destroys the panel. If the layout is already cached from an earlier opening,
	/// it is shown at once; otherwise rankTopStatus is requested, and the reply in ProcessKEvent
	/// calls setData.
	/// </summary>
	private void initData(){

		// Get data
		Game.GetInstance().mNetController.showLoadingNow ();
		Game.GetInstance().mNetController.onCannotReceiveDataCallback (delegate() {
			Destroy(gameObject);
		});


		if(dictRow.Count > 0){
			Game.GetInstance().mNetController.hiddenLoading();
			setData();
		}else{
			Game.GetInstance().session.rankTopStatus();
		}
	}
	
	private void setData(){
		// Hien thi
		StartCoroutine (Util.PopupMove(m_GoContent, Vector3.zero, true, null, 0.5f));

		if (dictRow.Count > 0) {
			RowStruct row = System.Linq.Enumerable.ElementAt (dictRow.Values, 0);
			fillRow (row.id, true);
		}
	}

	private void fillRow(int rowId, bool toFirst){
		if (rowIdNow == rowId) {
			return;
		}

		rowIdNow = rowId;
		columnIdNow = -1;
		clearUI ();

		// fill row
		List<object> adapter = new List<object> ();
		for(int i = 0; i<dictRow.Count; i++){
			adapter.Add( System.Linq.Enumerable.ElementAt (dictRow.Values, i));
		}
		m_PoolBigRow.setAdapter (adapter, toFirst);
		m_PoolBigColumn.setAdapter (new List<object>(), true);
		m_PoolContent.setAdapter (new List<object>(), true);


		// fill column and get data to first	
		RowStruct rowSelect = dictRow [rowIdNow];
		if(rowSelect.dictColumn.Count > 0){
			int columnId = System.Linq.Enumerable.ElementAt (rowSelect.dictColumn.Keys, 0);
			fillColumn (columnId, true);
		}
	}

	private void fillColumn(int columnId, bool toFirst){
		if (columnIdNow == columnId) {
			return;
		}

		columnIdNow = columnId;
		clearUI ();

		// Pre Fill
		List<object> adapter = new List<object> ();
		for (int i = 0; i < dictRow[rowIdNow].dictColumn.Count; i++) {
			adapter.Add(System.Linq.Enumerable.ElementAt (dictRow[rowIdNow].dictColumn.Values, i));
		}
		m_PoolBigColumn.setAdapter (adapter, toFirst);
		m_PoolContent.setAdapter (new List<object>(), true);

		ColumnStruct columnSelect = dictRow [rowIdNow].dictColumn [columnIdNow];
		// Fetches when the column has never been loaded (empty list, reset time still -1 from
		// parsing) or when its countdown has reached zero; otherwise it shows the cached list
		// without a request.
		if (columnSelect.timeNextReset == 0 || columnSelect.adapter.Count == 0) {
			// Fill
			Game.GetInstance().mNetController.showLoadingNow ();
			Game.GetInstance().session.rankTopMonitor(rowIdNow, columnIdNow);
		}else{
			fillContent();
		}
	}

	private void fillContent(){
		ColumnStruct column = dictRow [rowIdNow].dictColumn [columnIdNow];
		
		// Fill
		clearUI ();
		m_PoolContent.setAdapter (column.adapter, true);

		// Me
		string meRank = I2.Loc.ScriptLocalization.Ban1;
		m_TxtMeTitle.text = meRank;
		string columName = column.name;


		// fill me body
		if (dictRow[rowIdNow].type == TYPE_USER) {

			// For user rows, the third heading is replaced by a fixed word chosen by column id;
			// other ids keep the column name from the layout.
			if(column.id == USER_DISCOVERY){
				string sao = I2.Loc.ScriptLocalization.Sao;
				columName = sao;
			}else if(column.id == USER_VIP){
				columName = "VIP";
			}else if(column.id == USER_TROPHY){
				string cup = I2.Loc.ScriptLocalization.Cup;
				columName = cup;
			}else if(column.id == USER_LEVEL){
				string level = I2.Loc.ScriptLocalization.Capdo1;
				columName = level;
			}

			// Info
			string hang = I2.Loc.ScriptLocalization.Hang;
			string ten = I2.Loc.ScriptLocalization.Ten;

			m_TitleUser.fillData (new string[]{hang, ten, columName});

			// The viewer's own row reuses the user cell prefab, which fillMeBody builds under
			// m_TranMeBody.
			Transform tranBody = fillMeBody (m_PoolContent.getCellPrefab (0));
			tranBody.GetComponent<RankTopItem>().fillData(column.me.columnId, column.me.stt, (RankUserData)column.me.data);

		}else if (dictRow[rowIdNow].type == TYPE_CLAN) {

			string hang = I2.Loc.ScriptLocalization.Hang;
			string bang = I2.Loc.ScriptLocalization.Bang;
			m_TitleClan.fillData (new string[]{hang, bang, columName});

			// No clan data means the viewer has no clan: the title is blanked and a message is
			// shown instead of a row.
			if(column.me.data == null){
				m_TxtMeTitle.text = string.Empty;
				string notJoin = I2.Loc.ScriptLocalization.Banchuathamgiaclan;
				m_TxtMeBody.text = notJoin;			    	
			}else{
				Transform tranBody = fillMeBody (m_PoolContent.getCellPrefab (1));
				tranBody.GetComponent<ItemRankTopClan>().fillData(column.me.columnId, column.me.stt, (ProtoClan)column.me.data);
			}
		}


		// The countdown appears only while the reset time is positive. Both the -1 set at parsing
		// and the 0 set when time runs out leave it hidden, as clearUI left it.
		if (column.timeNextReset > 0) {
			Util.show(m_TxtTimeLabel.gameObject);
			Util.show(m_TxtTimeCount.gameObject);

			m_TxtTimeCount.text = Timer.calculatingTimeDisplay (column.timeNextReset.time, "dd/hh/mm/ss", string.Empty, string.Empty, string.Empty);

			string resetAfter = I2.Loc.ScriptLocalization.Resetsau;
			m_TxtTimeLabel.text = resetAfter;
			// The user trophy column swaps the label text and reveals the help button, which opens
			// PopupGiftRank.
			if (dictRow[rowIdNow].type == TYPE_USER && columnIdNow == USER_TROPHY) {
				Util.show(m_GoHelp);

				string endLive = I2.Loc.ScriptLocalization.Ketthucmuasau;
				m_TxtTimeLabel.text = endLive;
			}
		}
	}

	private Transform fillMeBody(GameObject prefab){
		// Looks up the body by the prefab's name, and names its copy the same, so later calls find
		// and reuse that copy instead of instantiating again.
		Transform tranBody = m_TranMeBody.Find (prefab.name);
		if (tranBody == null) {
			GameObject bodyMe = Instantiate(prefab) as GameObject;
			bodyMe.transform.SetParent(m_TranMeBody);
			bodyMe.transform.localScale = Vector3.one;
			bodyMe.name = prefab.name;
			RectTransform rectTrans = bodyMe.GetComponent<RectTransform>();
			rectTrans.sizeDelta = new Vector2(rectTrans.sizeDelta.x, 70);
			rectTrans.anchoredPosition = Vector2.zero;

			tranBody = bodyMe.transform;
		}
		Util.show (tranBody.gameObject);

		return tranBody;
	}
	
	/// <summary>
	/// Blanks both title bars and the viewer's section, and hides the help button and the
	/// countdown. Callers then show only what the current row and column need.
	/// </summary>
	private void clearUI(){
		m_TitleUser.fillData (new string[]{string.Empty, string.Empty, string.Empty});
		m_TitleClan.fillData (new string[]{string.Empty, string.Empty, string.Empty});
		m_TxtMeTitle.text = string.Empty;
		m_TxtMeBody.text = string.Empty;
		foreach (Transform child in m_TranMeBody) {
			Util.hide(child.gameObject);
		}

		Util.hide (m_GoHelp);
		Util.hide (m_TxtTimeLabel.gameObject);
		Util.hide (m_TxtTimeCount.gameObject);
	}
	#endregion

	#region Unit method
	public override void Awake ()
	{
		base.Awake ();

		m_GoContent.GetComponent<RectTransform> ().anchoredPosition = v2_target;
	}

	public override void ProcessKEvent (int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);

		// Layout reply that rebuilds dictRow. In each vector, the first two numbers are the row id
		// and type and the first string is the row name. Once those are removed, number j and
		// string j give column j's id and name.
		if (eventId == 129) {
			ListCommonVector listData = K2Socket1.parse<ListCommonVector>(data);

			// Clear truoc khi set
			dictRow.Clear();

			for (int i = 0; i < listData.aVector.Count; i++) {
				RowStruct row = new RowStruct ();
				CommonVector rowData = listData.aVector [i];

				row.id = (int)rowData.aNumber [0];
				row.type = (int)rowData.aNumber [1];
				row.name = rowData.aString [0];

				// RemoveAt works on the parsed lists in place, so the remaining numbers and
				// strings line up by index.
				rowData.aNumber.RemoveAt(0);
				rowData.aNumber.RemoveAt(0);
				rowData.aString.RemoveAt(0);

				row.dictColumn = new Dictionary<int, ColumnStruct>();
				for(int j = 0; j<rowData.aNumber.Count; j++){
					ColumnStruct column = new ColumnStruct();
					column.id = (int)rowData.aNumber[j];
					column.name = rowData.aString[j];
					// Each column starts unloaded: reset time -1, an empty list, and a viewer
					// entry with stt 0, column -1 and no data.
					column.timeNextReset = (TimeStruct)(-1L);
					column.me = new RankStruct(0, -1, null);
					column.adapter = new List<object>();
							
					row.dictColumn.Add(column.id, column);
				}

				dictRow.Add(row.id, row);
			}

			setData();
		}else if (eventId == 146) {
			// ColumnStruct is a struct, so this is a copy. Clearing the list works in place
			// because the list is shared, but the new reset time and viewer entry only persist
			// through the write-back at the end.
			ColumnStruct column = dictRow[rowIdNow].dictColumn[columnIdNow];
			column.adapter.Clear ();

			if(dictRow[rowIdNow].type == TYPE_USER){
				// Lay data va them vao listData
				ProtoTopPlayer data1 = K2Socket1.parse<ProtoTopPlayer> (data);

				Debug.Log ("Lay Data Top " + dictRow[rowIdNow].name + " =========== " + column.name);
				column.timeNextReset = (TimeStruct)data1.nextReset;


				for(int i = 0; i<data1.aUser.Count; i++){
					RankStruct row = new RankStruct ();

					row.stt = i + 1;
					row.columnId = columnIdNow;

					RankUserData userData = new RankUserData();
					userData.userId = data1.aUser[i].id;
					userData.name = data1.aUser[i].name;
					userData.rank = data1.aUser[i].rank;
					if(columnIdNow == USER_LEVEL){
						userData.number = data1.aUser[i].lvl;
					}else{
						userData.number = data1.aUser[i].trophy;
					}
					userData.avatar.setData(data1.aUser[i].avatar.ToArray());
					row.data = userData;

					column.adapter.Add(row);
				}

				// myRank[0] is the viewer's 1-based position: with 3, and at least 3 players
				// listed, the viewer's entry is a copy of list element 2.
				if(data1.myRank[0] <= column.adapter.Count && data1.myRank[0] > 0){
					// Minh dung trong Top
					column.me = (RankStruct)column.adapter[data1.myRank[0] - 1];
				}else{
					// Outside the list, stt becomes minus the list size; for example, 50 players
					// give -50, which RankTopItem shows as "50+". The viewer's own profile fills
					// the row, and myRank[1], when present, gives the number.
					column.me.stt = column.adapter.Count * -1;
					column.me.columnId = columnIdNow;
					RankUserData userData = new RankUserData();
					userData.userId = UserModel.getInstance().userId;
					userData.name = UserModel.getInstance().userName;
					userData.rank = UserModel.getInstance().getRank();
					userData.avatar.setData(UserModel.getInstance().mAvatar.arrAvatar.ToArray());
					if(data1.myRank.Count >= 2){
						userData.number = data1.myRank[1];
					}
					column.me.data = userData;
				}
			}else if (dictRow[rowIdNow].type == TYPE_CLAN) {
				// Lay data va them vao listData
				ProtoListClan data1 = K2Socket1.parse<ProtoListClan> (data);
				
				for(int i = 0; i<data1.aClan.Count; i++){
					RankStruct row = new RankStruct ();
					
					row.stt = i + 1;
					row.columnId = columnIdNow;
					row.data = data1.aClan[i];
					
					column.adapter.Add(row);
				}

				// Same rule for clans using myClanRank; outside the list, the reply's myClan is
				// used, and when it is null fillContent shows the no-clan message.
				if(data1.myClanRank <= column.adapter.Count && data1.myClanRank > 0){
					column.me = (RankStruct)column.adapter[data1.myClanRank - 1];
				}else{
					column.me.stt = column.adapter.Count * -1;
					column.me.columnId = columnIdNow;
					column.me.data = data1.myClan;
				}
			}

			dictRow[rowIdNow].dictColumn[columnIdNow] = column;
			fillContent();
		}
	}


	#endregion

	#region Game Longcycle

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i<dictRow.Count; i++){
			int rowId = System.Linq.Enumerable.ElementAt(dictRow.Keys, i);
			RowStruct row = System.Linq.Enumerable.ElementAt(dictRow.Values, i);

			for(int j = 0; j<row.dictColumn.Count; j++){
				int columnId = System.Linq.Enumerable.ElementAt(row.dictColumn.Keys, j);
				ColumnStruct column = System.Linq.Enumerable.ElementAt(row.dictColumn.Values, j);

				// Only positive reset times count down, by the amount Timer.calculatingTimePass
				// reports; the visible text is refreshed only for the selected column.
				if(column.timeNextReset > 0){
					long timePass = Timer.calculatingTimePass(column.timeNextReset.timeNow);

					if(timePass > 0){
						// Tinh toan thoi gian troi qua
						column.timeNextReset -= timePass;
						if(rowId == rowIdNow && columnId == columnIdNow){
							m_TxtTimeCount.text = Timer.calculatingTimeDisplay(column.timeNextReset.time, "dd/hh/mm/ss", string.Empty, string.Empty, string.Empty);
						}
						
						// Tinh toan de next lan su dung
						if(column.timeNextReset <= 0){
							// Clamped to 0 so the column stops counting. The shown column is
							// refetched right away; any other column is refetched by fillColumn
							// when it is next selected.
							column.timeNextReset = 0;
							if(rowId == rowIdNow && columnId == columnIdNow){
								string isResetting = I2.Loc.ScriptLocalization.Dangreset;
								m_TxtTimeLabel.text = isResetting;
								m_TxtTimeCount.text = string.Empty;
								Game.GetInstance().mNetController.showLoadingNow ();
								Game.GetInstance().session.rankTopMonitor(rowId, columnId);
							}
						}
						
						// Row and column are struct copies, so both levels are written back for
						// the new time to persist.
						row.dictColumn[columnId] = column;
						dictRow[rowId] = row;
					}
				}
			}
		}
	}
	#endregion

	#region Static method
	public static void showYourSelf(){
		// Reuses an existing panel found by its instance name before creating a new one, then
		// restarts it through whenEverythingStart.
		Transform tranPopup = Util.CanvasPopupPanel.Find ("RankTop(Clone)");
		if (tranPopup == null) {
			GameObject gameObj = Instantiate (Util.createPrefab ("Prefabs/HomeScene/RankTop")) as GameObject;
			gameObj.transform.SetParent (Util.CanvasPopupPanel);
			tranPopup = gameObj.transform;
		} 
		Util.show (tranPopup.gameObject);
		tranPopup.GetComponent<RankTopScript> ().whenEverythingStart ();
	}
	#endregion

	#region Inside struct | class
	/// <summary>
	/// One tab row: its type chooses user or clan cells, and dictColumn holds its columns by id.
	/// </summary>
	private struct RowStruct{
		public int id;
		public int type;
		public string name;
		public Dictionary<int, ColumnStruct> dictColumn;
	}

	/// <summary>
	/// Cached state of one column: its reset countdown, the viewer's own entry, and the list of
	/// RankStruct entries.
	/// </summary>
	private struct ColumnStruct{
		public int id;
		public string name;
		public TimeStruct timeNextReset;
		public RankStruct me;
		public List<object> adapter;
	}
	#endregion
}

/// <summary>
/// One ranking entry: stt is the 1-based position, or minus the list size for a viewer outside the
/// list; data holds a RankUserData or a ProtoClan.
/// </summary>
public struct RankStruct{
	public int stt;
	public int columnId;
	public object data;
	public RankStruct(int stt, int columnId, object data){
		this.stt = stt;
		this.columnId = columnId;
		this.data = data;
	}
}

/// <summary>
/// Player data shown by RankTopItem; number holds lvl for the level column and trophy for every
/// other user column.
/// </summary>
public class RankUserData {
	public long userId;
	public long rank;
	public long number;
	public string name;
	public PlayerAvatar avatar = new PlayerAvatar();
}
