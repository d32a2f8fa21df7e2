/*
 * Drives one boss page in the boss map slider. Init picks a localized map background and a Spine
 * avatar for the boss id, and binds the click to PanelRoomBoss.BossPlay when that component is
 * found. UpdateAward reads the saved gate stars for this map and shows a lock, a completion badge
 * or a star count; it also marks locked maps with award -1. ItemClick then checks that value. The
 * slider sets isActive and calls ItemShow and ItemHide as pages move in and out of view.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using I2.Loc;

public class ItemMapBossController : MonoBehaviour 
{
	public GameObject content;
	public SkeletonGraphic avatarBoss;
	public Image iconBgr;
	public Image icon_lock;
	private int id;
	private int award;
	private int typeMap;

	public bool isActive;

	CallFunc onclick;
	public CallFunc awardOnclick;

	public Text labelStar;

	public void Init(int idBoss, int typeMap, int awardStatus = 0)
	{	
		id = idBoss;
		award = awardStatus;
		this.typeMap = typeMap;

		// Only Vietnamese uses the unsuffixed atlases; English and every other language use the
		// _en atlases. typeMap 1 reads map_boss, typeMap 2 reads map_boss_super, and any other
		// value leaves the sprite unchanged.
		if(LocalizationManager.CurrentLanguage == "Vietnamese"){
			if(typeMap == 1)
			{
				iconBgr.sprite = Util.CreateSpriteAtlat("Images/RoomScene/map_boss", "map_boss_"+ id);

			}

			if(typeMap == 2)
			{
				iconBgr.sprite = Util.CreateSpriteAtlat("Images/RoomScene/map_boss_super", "map_boss_super_"+ id);
				
			}
		}else if(LocalizationManager.CurrentLanguage == "English"){
			if(typeMap == 1)
			{
				iconBgr.sprite = Util.CreateSpriteAtlat("Images/RoomScene/map_boss_en", "map_boss_"+ id);
			}
			
			if(typeMap == 2)
			{
				iconBgr.sprite = Util.CreateSpriteAtlat("Images/RoomScene/map_boss_super_en", "map_boss_super_"+ id);
			}
		} else {
			if(typeMap == 1)
			{
				iconBgr.sprite = Util.CreateSpriteAtlat("Images/RoomScene/map_boss_en", "map_boss_"+ id);
			}
			
			if(typeMap == 2)
			{
				iconBgr.sprite = Util.CreateSpriteAtlat("Images/RoomScene/map_boss_super_en", "map_boss_super_"+ id);
			}
		}


		// The click target is looked up on a scene object named Script. If it or PanelRoomBoss is
		// absent, onclick stays null and ItemClick only snaps the slider.
		GameObject obj = GameObject.Find("Script");
		if(obj != null)
		{
			PanelRoomBoss panelmap = obj.GetComponent<PanelRoomBoss>();
			if(panelmap != null){
				onclick = new CallFunc(panelmap.BossPlay, id);
			}
			
		}
		
		// Only ids 0 to 6 get a skeleton here; any other id keeps whatever skeleton data the
		// SkeletonGraphic already has.
		if(idBoss == 0)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "3/Boss01");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "3/Boss01");
			avatarBoss.Initialize(true);
		}
		else if(idBoss == 1)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "6/boss_beast");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "6/boss_beast");
			avatarBoss.Initialize (true);
		}
		else if(idBoss == 2)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "15/boss_dark");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "15/boss_dark");
			avatarBoss.Initialize(true);
		}
		else if(idBoss == 3)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "12/Boss04_jelly");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "12/Boss04_jelly");
			avatarBoss.Initialize (true);
		}
		else if(idBoss == 4)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "9/03_golem");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "9/03_golem");
			avatarBoss.Initialize (true);
		}
		else if(idBoss == 5)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "25/skeleton");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "25/skeleton");
			avatarBoss.Initialize (true);
		}
		else if(idBoss == 6)
		{
			avatarBoss.skeletonDataAsset = Util.getSpineDataAsset(SpineType.Monster, "28/Boss_earless");
			avatarBoss.material = Util.getSpineMaterial(SpineType.Monster, "28/Boss_earless");
			avatarBoss.Initialize(true);
		}
		Debug.Log(idBoss);
		// Plays the Idle_Down animation on track 0 in a loop after the skeleton is set up.
		avatarBoss.AnimationState.SetAnimation (0, "Idle_Down", true);
	}

	public void UpdateAward(int awardStatus)
	{
		award = awardStatus;
		// Gates of map id are keyed baseID+1 to baseID+10. For id 2 the sum covers keys 21 to 30.
		int baseID = id * 10;

		ModeBossStatus _status = UserModel.getInstance ().mMapBossStatus.lstMode [typeMap];
		int star = 0;
		foreach( int key in _status.lstGateStar.Keys){
			if(key > baseID && key <= (baseID + 10)){
				star += _status.lstGateStar[key];
			}
		}

		// The map counts as reached once the mode's currentMap passes this map's baseID; otherwise
		// the lock branch below applies.
		if(UserModel.getInstance().mMapBossStatus.lstMode[typeMap].currentMap > baseID)
		{
			icon_lock.GetComponent<Button>().enabled = true;
			// Award values other than 0, 1 and 2 leave the icon and label as they were.
			if(award == 1)
			{
				icon_lock.sprite = Util.createSprite("Images/RoomScene/complete_map");
				Util.show(icon_lock.gameObject);
				labelStar.text = string.Empty;
			}
			else if(award == 2)
			{
				icon_lock.sprite = Util.createSprite("Images/RoomScene/complete_map_3star");
				Util.show(icon_lock.gameObject);
				labelStar.text = string.Empty;
			}
			else if(award == 0)
			{
				icon_lock.sprite = Util.createSprite("Images/RoomScene/star");
				Util.show(icon_lock.gameObject);
				labelStar.text = star +"/30";
			}
		}
		else
		{
			// Bien cac map chua mo thanh chua nhan thuong
			award = -1;
			// Disabling the lock icon's Button stops award clicks on maps not yet opened.
			icon_lock.GetComponent<Button>().enabled = false;
			icon_lock.sprite = Util.createSprite("Images/RoomScene/Lock");
			labelStar.text = string.Empty;
			Util.show(icon_lock.gameObject);
		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps the avatar's own active state in step with this page each frame.
		if(this.gameObject.activeSelf && avatarBoss)
		{
			Util.show(avatarBoss.gameObject);
		}
		else if(!this.gameObject.activeSelf && avatarBoss)
		{
			Util.hide(avatarBoss.gameObject);
		}
	}

	void LateUpdate()
	{
		
	}

	public void ItemClick()
	{
		if(UserModel.getInstance().roomModel.isHost())
		{
			// The slider snaps to this map before the lock check, so even a locked map is brought
			// into focus.
			FindObjectOfType<MapBossController>().setSnap(id);
			if(award == -1) //nếu chưa qua được ải thì thông báo thông báo 
			{
				string strError = I2.Loc.ScriptLocalization.Banchuamoduocainay;
				Util.ShowToast(strError, 2.0f);
			}
			else if(onclick != null)
			{
				onclick.execute ();
			}
		}
		else
		{
			string strError = I2.Loc.ScriptLocalization.Bankhongphaichuphong;
			Util.ShowToast(strError, 2.0f);
		}
		
	}

	public void AwardOnClick(){
		if (awardOnclick != null) {
			
			// The snap happens only when an award callback exists, right before it runs.
			FindObjectOfType<MapBossController>().setSnap(id);
			awardOnclick.execute ();
		}
	}

	public void ItemShow()
	{
		Util.show(this.gameObject);
	}

	public void ItemHide()
	{
		Util.hide(this.gameObject);
	}
}
