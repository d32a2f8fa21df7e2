/*
 * Pet feeding popup that shows a pet's stats and the foods it accepts, and lets each tap or hold
 * consume one food locally. Each food adds exp at once, rolls over levels, writes the pet and food
 * back to the inventory and refreshes the list. lstFoodUsed tallies food id to count. UsedClick
 * sends the tally to the server, while closing with an unsent tally asks for confirmation. On
 * confirm, NotUsed restores the pet snapshot and returns the foods. Init must be called before any
 * interaction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Spine.Unity;
using I2.Loc;

public class PopupPetFoodController : GameStateListener
{
	public HorizontalPoolGroup foodManager;
	public Text txt_NamePet;
	public Text txt_LvlPet;
	public Text txt_Exp;
	public Text hp_txt;
	public Text atk_txt;
	public Image iconPet;
	public Image procesBar_Fragment_Pet;
	public Image border;
	public GameObject content;
	public GameObject empty_txt;

    public GameObject effect_exp;
	/// <summary>
	/// Food most recently consumed by ItemClick.
	/// </summary>
	private PetFoodModel itemUse;
	private PetModel datas;
    /// <summary>
    /// Shallow copy taken in Init; NotUsed writes it back to the inventory to undo local feeding.
    /// </summary>
    private PetModel dataCache;
    /// <summary>
    /// Alternates between 0 and 1 so successive exp labels spawn at x 35 and x -5.
    /// </summary>
    private int index=0;

    /// <summary>
    /// Food id to number consumed since the popup opened, sent as flat id/count pairs.
    /// </summary>
    Dictionary<int, FoodUsed> lstFoodUsed = new Dictionary<int, FoodUsed>();
    List<object> lstFood = new List<object>();

    public void Init(PetModel petData)
	{
		datas = petData;
        dataCache = (PetModel)petData.ShallowCopy();
        FillPetData ();
		foodManager.howToUseCellData (delegate (GameObject go, object data) {
			ItemInventory script = go.GetComponent<ItemInventory> ();
			script.fillData ((ItemModel)data, false, false);
			script.onClickCallBack (delegate (ItemModel model) {
                this.ItemClick(model);
			});
			// Holding a cell feeds the data bound when the cell was filled, while a tap uses the
			// model passed to the click callback.
			script.onTriggerHeldDownCallback(delegate () {
				this.ItemClick((ItemModel)data);
			});
		});
        GetFoodByTypePet();
        // With no foods, the empty label is shown and the grid is not given data.
        if (lstFood.Count <= 0) {
            Util.show(empty_txt);
        } else {
            Util.hide(empty_txt);
            foodManager.setAdapter(lstFood, true);
        }
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

	private void FillPetData()
	{
		txt_NamePet.text = datas.itemName;
		txt_LvlPet.text = datas.level.ToString ();
		// Exp needed for the next level comes from ExpPetUpLevel(level + 1, rank).
		txt_Exp.text = datas.exp.ToString () + "/" + ((int)BombConstant.ExpPetUpLevel(datas.level+1, datas.rank)).ToString ();
		procesBar_Fragment_Pet.fillAmount = datas.exp / BombConstant.ExpPetUpLevel(datas.level+1, datas.rank);
        iconPet.sprite = Util.createSpritePet(datas.idItem, true);
        border.sprite = Util.createSprite("Images/EquipScene/rank_pet_" + datas.rank.ToString());
		hp_txt.text = datas.getTotalHp ().ToString();
		atk_txt.text = datas.getTotalAtk ().ToString ();
    }

    void Start()
    {
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Does nothing at zero stock and only toasts at max level; otherwise it consumes one food and
    /// applies its exp.
    /// </summary>
    private void ItemClick(object obj)
    {
        if (datas.level < BombConstant.LEVEL_PET_MAX) {
            itemUse = (PetFoodModel)obj;
            if (itemUse.number > 0) {
                itemUse.number--;
                datas.exp += itemUse.exp;
                ShowEffect(itemUse.exp);
                if (datas.exp >= BombConstant.ExpPetUpLevel(datas.level + 1, datas.rank)) {
                    // Carries surplus exp across several levels, stopping at LEVEL_PET_MAX. For
                    // example, at level 3 with 0 exp, a food worth 250, and 100 and 120 needed for
                    // levels 4 and 5, the pet reaches level 5 with 30 exp.
                    while(datas.level < BombConstant.LEVEL_PET_MAX && datas.exp >= BombConstant.ExpPetUpLevel(datas.level + 1, datas.rank)){
                        datas.exp -= (long)BombConstant.ExpPetUpLevel(datas.level + 1, datas.rank);
                        datas.level ++;
                    }
                    txt_LvlPet.text = datas.level.ToString();
                    hp_txt.text = datas.getTotalHp().ToString();
                    atk_txt.text = datas.getTotalAtk().ToString();
                    string thucungLencap = ScriptLocalization.Thucungdadatcapmax;
                    Util.ShowToast(thucungLencap + datas.level.ToString(), 2);
                }
                // At max level the exp label shows a localized text and the bar is full, even if
                // exp is left over.
                if (datas.level >= BombConstant.LEVEL_PET_MAX) {
                    string ltm = ScriptLocalization.Capdomax;          
                    txt_Exp.text = ltm;
                    procesBar_Fragment_Pet.fillAmount = 1f;
                } else {
                    txt_Exp.text = datas.exp.ToString() + "/" + ((int)BombConstant.ExpPetUpLevel(datas.level + 1, datas.rank)).ToString();
                    procesBar_Fragment_Pet.fillAmount = datas.exp / BombConstant.ExpPetUpLevel(datas.level + 1, datas.rank);
                }
                // The inventory is updated before any server call, so NotUsed must reverse these
                // writes if feeding is cancelled.
                UserModel.getInstance().inventory.addInventer(datas);
                UserModel.getInstance().inventory.addInventer(itemUse);
                
                GetFoodByTypePet();
                if (lstFood.Count <= 0) {
                    Util.show(empty_txt);
                } else {
                    Util.hide(empty_txt);
                }
                foodManager.setAdapter(lstFood);
                // Counts this food in the tally, creating its entry on first use.
                if (!lstFoodUsed.ContainsKey(itemUse.idItem)) {
                    FoodUsed foodUsed = new FoodUsed();
                    foodUsed.idFood = itemUse.idItem;
                    foodUsed.number = 1;
                    lstFoodUsed.Add(foodUsed.idFood, foodUsed);
                }else {
                    lstFoodUsed[itemUse.idItem].number++;
                }
            }
        } else {
            string petLevelMax = ScriptLocalization.Thucungdadatcapmax;
            Util.ShowToast(petLevelMax, 2);
        }
    }

    /// <summary>
    /// Sends [id, count, id, count, ...] for the pet and closes without waiting for a reply; with
    /// an empty tally it just closes.
    /// </summary>
    public void UsedClick()
    {
        if (lstFoodUsed.Count > 0) {
            List<int> lstRequest = new List<int>();
            foreach (var item in lstFoodUsed) {
                lstRequest.Add(item.Value.idFood);
                lstRequest.Add(item.Value.number);
            }
            Game.GetInstance().session.PetEat(datas.idItem, lstRequest);
        }
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(() => {
            Destroy(this.gameObject);
        })));
    }

    /// <summary>
    /// Puts the Init snapshot back and returns each tallied count; a food missing from the
    /// inventory is re-added as a database copy holding that count.
    /// </summary>
    public void NotUsed()
	{
		UserModel.getInstance().inventory.addInventer (dataCache);
        foreach(var item in lstFoodUsed)
        {
            PetFoodModel food = UserModel.getInstance().inventory.getPetFood(item.Value.idFood);
            if (food != null) {
                food.number += item.Value.number;
            } else {
                food = (PetFoodModel)DatabaseModel.getInstance().dataPetFood[item.Value.idFood].ShallowCopy();
                food.number = item.Value.number;
                UserModel.getInstance().inventory.addInventer(food);
            }
        }
    }

    /// <summary>
    /// Spawns a floating "+exp" label beside the bar, pushes it upward and destroys it after one
    /// second.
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
    /// One entry per id in the pet's listFood, in order; a food the user lacks is shown as a copy
    /// of its database entry.
    /// </summary>
    void GetFoodByTypePet()
    {
        lstFood.Clear();
        for (int i = 0; i < datas.listFood.Count; i++) {
            PetFoodModel food = UserModel.getInstance().inventory.getPetFood(datas.listFood[i]);
            if (food != null) {
                lstFood.Add(food);
            } else {
                food = (PetFoodModel)DatabaseModel.getInstance().dataPetFood[datas.listFood[i]].ShallowCopy();
                lstFood.Add(food);
            }
        }
    }

    /// <summary>
    /// Asks for confirmation only when something was consumed; confirming slides out, reverts via
    /// NotUsed and destroys the popup, while cancelling passes null.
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
    
    class FoodUsed
    {
        public int idFood;
        public int number;
    }
}
