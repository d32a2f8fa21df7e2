/*
 * UFO upgrade popup that shows a UFO's stats and the user's stones, which can be applied one at a
 * time. Init requests the stone list from the server, and the event-147 reply writes stone counts
 * into the inventory before the grid is filled. Each tap adds a stone's hp and atk only if the
 * UFO's point total stays within UFO_POINT_MAX. It then updates the user's UFO entry and the
 * inventory at once and tallies stone id to count. UsedClick sends the tally via ufoUpgrade; a
 * confirmed close without sending reverts through NotUsed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Spine.Unity;
using I2.Loc;
using com.proto;

public class PopupUFO : GameStateListener
{
    public SkeletonGraphic aniUfo;
    public HorizontalPoolGroup foodManager;
	public Text txt_NamePet;
	public Text txt_Exp;
	public Text hp_txt;
	public Text atk_txt;
	public Image procesBar_Fragment_Pet;
	public GameObject content;
	public GameObject empty_txt;

    public GameObject effect_exp;
	private StoneModel itemUse;
	private UFOModel datas;
    /// <summary>
    /// Shallow copy taken in Init whose hp and atk NotUsed restores.
    /// </summary>
    private UFOModel dataCache;
    private int index=0;

    /// <summary>
    /// Stone id to number applied since the popup opened.
    /// </summary>
    Dictionary<int, StoneUsed> lstFoodUsed = new Dictionary<int, StoneUsed>();
    List<object> lstStone = new List<object>();

    public void Init(UFOModel ufoData)
	{
		datas = ufoData;
        dataCache = (UFOModel)ufoData.ShallowCopy();
        FillPetData ();
        foodManager.howToUseCellData (delegate (GameObject go, object data) {
            ItemInventory script = go.GetComponent<ItemInventory>();
            script.fillData ((ItemModel)data, false, false);
			script.onClickCallBack (delegate (ItemModel model) {
                this.ItemClick(model);
			});
			script.onTriggerHeldDownCallback(delegate () {
				this.ItemClick((ItemModel)data);
			});
		});
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
        // The grid stays unfilled until the event-147 reply arrives.
        Game.GetInstance().session.getStone();
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Event 147 carries aNumber as flat [id, count, ...] pairs, so an even length is assumed.
        // Each pair becomes a dictStone copy with that count, stored in the inventory.
        if(eventId == 147)
        {
            CommonVector msg = K2Socket1.parse<CommonVector>(data);
            Debug.Log(msg.aNumber.Count);
            for(int i = 0; i < msg.aNumber.Count; i += 2)
            {
                int idItem = (int)msg.aNumber[i];
                int numberItem = (int)msg.aNumber[i+1];
                StoneModel model = DatabaseModel.getInstance().dictStone[idItem].ShallowCopy();
                model.number = numberItem;
                UserModel.getInstance().inventory.addInventer(model);
            }
            GetStone();
            if (lstStone.Count <= 0) {
                Util.show(empty_txt);
            } else {
                Util.hide(empty_txt);
                foodManager.setAdapter(lstStone, true);
            }
        }
    }

    private void FillPetData()
	{
		txt_NamePet.text = datas.itemName;
        int idUfo = datas.idItem;
        // Ids below 1 are clamped to 1, so a UFO without an id still shows the animation assets of
        // id 1.
        if (idUfo < 1) {
            idUfo = 1;
        }
        if (idUfo != 0) {
            aniUfo.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Ufo, idUfo.ToString());
            aniUfo.material = Util.getSpineMaterial(SpineType.Ufo, idUfo.ToString());
            aniUfo.startingAnimation = "Idle";
            // The skeleton is reinitialized after its asset and material are swapped, and Idle
            // then loops on track 0.
            aniUfo.Initialize(true);
            aniUfo.gameObject.SetActive(true);
            aniUfo.AnimationState.SetAnimation(0, aniUfo.startingAnimation, true);
        }else {
            aniUfo.gameObject.SetActive(false);
        }
        txt_Exp.text = datas.getPoint().ToString() + "/" + BombConstant.UFO_POINT_MAX;
		// The cast to float keeps the ratio fractional; integer division would give 0 below the
		// maximum.
		procesBar_Fragment_Pet.fillAmount = datas.getPoint() / (float)BombConstant.UFO_POINT_MAX;
        hp_txt.text = datas.hp.ToString();
		atk_txt.text = datas.atk.ToString ();
    }

    void Start()
    {
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Tries the stone on a shallow copy first. If the copy's point would exceed the maximum, the
    /// stone is put back and the toast reports the points left. For example, 950 of 1000 with a
    /// result of 1030 is refused and reports 50.
    /// </summary>
    private void ItemClick(object obj)
    {
        if (datas.getPoint() < BombConstant.UFO_POINT_MAX) {
            itemUse = (StoneModel)obj;
            if (itemUse.number > 0) {
                itemUse.number--;
                UFOModel temp = (UFOModel)datas.ShallowCopy();
                temp.hp += itemUse.hp;
                temp.atk += itemUse.atk;
                if(temp.getPoint() > BombConstant.UFO_POINT_MAX) {
                    itemUse.number++;
                    string noti = ScriptLocalization.Diabaykhongthenangcap;
                    string noti1 = ScriptLocalization.Diemnua;
                    Util.ShowToast(noti + (BombConstant.UFO_POINT_MAX - datas.getPoint()) + noti1,2);
                    return;
                }
                datas.hp += itemUse.hp;
                datas.atk += itemUse.atk;
                // The floating label shows the stone's own point value.
                ShowEffect(itemUse.getPoint());
                hp_txt.text = datas.hp.ToString();
                atk_txt.text = datas.atk.ToString();
                if (datas.getPoint() >= BombConstant.UFO_POINT_MAX) {
                    string ltm = ScriptLocalization.Toida;
                    txt_Exp.text = ltm;
                    procesBar_Fragment_Pet.fillAmount = 1f;
                } else {
                    txt_Exp.text = datas.getPoint().ToString() + "/" + BombConstant.UFO_POINT_MAX;
                    procesBar_Fragment_Pet.fillAmount = datas.getPoint() / (float)BombConstant.UFO_POINT_MAX;
                }
                // The new hp and atk are also written into the UFO entry held by mUFO, which
                // NotUsed resets from the snapshot.
                UserModel.getInstance().mUFO.getUFOById(datas.idItem).atk = datas.atk;
                UserModel.getInstance().mUFO.getUFOById(datas.idItem).hp = datas.hp;
                UserModel.getInstance().inventory.addInventer(itemUse);
                
                GetStone();
                if (lstStone.Count <= 0) {
                    Util.show(empty_txt);
                } else {
                    Util.hide(empty_txt);
                }
                // Refreshes the grid with the updated stone counts.
                foodManager.setAdapter(lstStone);
                if (!lstFoodUsed.ContainsKey(itemUse.idItem)) {
                    StoneUsed stoneUsed = new StoneUsed();
                    stoneUsed.idStone = itemUse.idItem;
                    stoneUsed.number = 1;
                    lstFoodUsed.Add(stoneUsed.idStone, stoneUsed);
                }else {
                    lstFoodUsed[itemUse.idItem].number++;
                }
            }
        } else {
            string petLevelMax = ScriptLocalization.Banmuonhuynangcapdiabay;
            Util.ShowToast(petLevelMax, 2);
        }
    }

    /// <summary>
    /// Sends [id, count, id, count, ...] for this UFO and closes without waiting for a reply; with
    /// an empty tally it just closes.
    /// </summary>
    public void UsedClick()
    {
        if (lstFoodUsed.Count > 0) {
            List<int> lstRequest = new List<int>();
            foreach (var item in lstFoodUsed) {
                lstRequest.Add(item.Value.idStone);
                lstRequest.Add(item.Value.number);
            }
            Game.GetInstance().session.ufoUpgrade(datas.idItem, lstRequest);
        }
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
            Destroy(this.gameObject);
        })));
    }

    /// <summary>
    /// Restores the snapshot's hp and atk into the user's UFO entry and returns each tallied stone
    /// count; a stone missing from the inventory is re-added as a dictStone copy.
    /// </summary>
    public void NotUsed()
	{
		UserModel.getInstance().mUFO.getUFOById(datas.idItem).atk = dataCache.atk;
        UserModel.getInstance().mUFO.getUFOById(datas.idItem).hp = dataCache.hp;
        foreach (var item in lstFoodUsed)
        {
            StoneModel temp = UserModel.getInstance().inventory.getStone(item.Value.idStone);
            if (temp != null) {
                temp.number += item.Value.number;
            } else {
                temp = DatabaseModel.getInstance().dictStone[item.Value.idStone].ShallowCopy();
                temp.number = item.Value.number;
                UserModel.getInstance().inventory.addInventer(temp);
            }
        }
    }

    /// <summary>
    /// Spawns a floating "+points" label beside the bar, alternating x 35 and x -5, and destroys it
    /// after one second.
    /// </summary>
    void ShowEffect(long expAdd)
	{
        GameObject objectFF = Instantiate(effect_exp) as GameObject;
        objectFF.transform.SetParent(procesBar_Fragment_Pet.transform.parent.transform);
        objectFF.transform.localScale = Vector2.one;
        objectFF.GetComponent<Text>().text = "+ " + expAdd;
        Util.show(objectFF);
        if(index == 0)
        {
            objectFF.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(35, 0, 0);
            objectFF.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 30));
            index = 1;
        }else if (index == 1)
        {
            objectFF.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-5, 0, 0);
            objectFF.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 30));
            index = 0;
        }
        Destroy(objectFF, 1f);
    }

    /// <summary>
    /// Replaces lstStone with the inventory's current STONE pool.
    /// </summary>
    void GetStone()
    {
        lstStone.Clear();
        lstStone = UserModel.getInstance().inventory.getListItemPool((int)ItemType.STONE, false);
    }

    /// <summary>
    /// Asks for confirmation only when stones were applied; confirming slides out, reverts via
    /// NotUsed and destroys the popup.
    /// </summary>
    public void CloseOnClick()
    {
        if (lstFoodUsed.Count>0) {
            string cancelPetTrain = ScriptLocalization.Banmuonhuynangcapthucung;
            string yesBT = ScriptLocalization.Dongy;
            string closeBT = ScriptLocalization.Dong;
            Util.ShowConfirm(cancelPetTrain,
                new CallFunc(() => {
                    StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
                        NotUsed();
                        Destroy(this.gameObject);
                    }),0.5f));
                }),null,
                yesBT,closeBT);
        }else {
            StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
                Destroy(this.gameObject);
            }),0.5f));
        }
    }
    
    /// <summary>
    /// Tally entry pairing a stone id with the number applied.
    /// </summary>
    class StoneUsed
    {
        public int idStone;
        public int number;
    }
}
