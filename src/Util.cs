/*
 * Static helpers for the game's UI code: they turn numeric ids into sprites, Spine assets, text
 * assets, colors and localized element names, spawn shared popups and toasts, tween UI objects,
 * map between world and canvas coordinates, and build or strip rich-text tags. Most sprite and
 * asset lookups build a name from a prefix and an id, ask GGAssetManager for it in a named pack,
 * and fall back to Resources.Load under a matching "Pack/..." path when the pack returns null.
 * Popup helpers instantiate prefabs from Resources and parent them under the scene objects named
 * CanvasPopup or NetController, so those objects must exist in the loaded scene. The invite and
 * logout handlers read and change UserModel caches and drive the session and scene loading through
 * Game.GetInstance().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using com.proto;
using System;
using I2.Loc;

class Util
{
    private static CallFunc.CallBack2 act;

    /// <summary>
    /// Static initializers run once, when Util is first used, so these names and the typeBomb array
    /// below keep the localized text of the language active at that moment; a later language switch
    /// does not refresh them.
    /// </summary>
    private static string thuong = ScriptLocalization.Thuong;
    private static string dat = ScriptLocalization.Dat;
    private static string set = ScriptLocalization.Set;
    private static string cay = ScriptLocalization.Cay;
    private static string nuoc = ScriptLocalization.Nuoc;
    private static string lua = ScriptLocalization.Lua;
    /// <summary>
    /// Indexed by element or bomb type code and kept parallel to typeColor, so both arrays must
    /// stay the same length (six) and in the same order; index 0 is the first entry, and 1 to 5
    /// follow the same order as the icons in createIconElement.
    /// </summary>
    public static string[] typeBomb = { thuong, set, cay, nuoc, lua, dat };
    /// <summary>
    /// RGBA hex strings stored without the leading '#', which getColorType and getNameElementType
    /// prepend before use.
    /// </summary>
    public static string[] typeColor = { "FFFFFFFF", "FFFF00FF", "00FF00FF", "00FFFFFF", "FF0000FF", "D68900FF" };


    /// <summary>
    /// Valid bombType values are 0 to 5, the indices of typeColor; anything else throws
    /// IndexOutOfRangeException from the array access.
    /// </summary>
    public static Color getColorType(int bombType)
    {
        Color color = new Color();
        // If the string fails to parse, TryParseHtmlString leaves the out value at its default, so
        // the caller gets a Color with all four channels at zero.
        ColorUtility.TryParseHtmlString("#" + typeColor[bombType], out color);
        return color;
    }

    /// <summary>
    /// Pairs the localized name at typeBomb[idType] with the hex at typeColor[idType] and wraps the
    /// name in a rich-text color tag, e.g. index 2 gives
    /// &lt;color="#00FF00FF"&gt;name&lt;/color&gt;.
    /// </summary>
    public static string getNameElementType(int idType)
    {
        string idName = string.Empty;
        idName = typeBomb[idType];

        idName = StringColor(idName, "#" + typeColor[idType]);
        return idName;
    }

    /// <summary>
    /// Ranks below 1, including 0 and negatives, are clamped to 1 before indexing, so dataRank must
    /// hold an entry at index 1; ranks above its range throw.
    /// </summary>
    public static string getRankName(int rank)
    {
        if (rank < 1)
        {
            rank = 1;
        }
        return DatabaseModel.getInstance().dataRank[rank].rankName;
    }

    /// <summary>
    /// Maps a background name to a fixed color with exact, case-sensitive comparisons; each check
    /// is independent, and a name matching none of them returns the default Color with every
    /// channel at zero.
    /// </summary>
    public static Color getColorBgr(string background)
    {
        Color color = new Color();
        if (background.Equals("Grass") || background.Equals("Desert"))
        {
            ColorUtility.TryParseHtmlString("#C1AD73FF", out color);
        }
        if (background.Equals("Ice"))
        {
            ColorUtility.TryParseHtmlString("#e0e9ed", out color);
        }
        if (background.Equals("Candy"))
        {
            ColorUtility.TryParseHtmlString("#eee794", out color);
        }
        if (background.Equals("Volcano"))
        {
            ColorUtility.TryParseHtmlString("#f3640000", out color);
        }
        if (background.Equals("Angcovat"))
        {
            ColorUtility.TryParseHtmlString("#60755BFF", out color);
        }
        if (background.Equals("Sea"))
        {
            ColorUtility.TryParseHtmlString("#5BCAFEFF", out color);
        }
        if (background.Equals("Gold") || background.Equals("Gold1"))
        {
            ColorUtility.TryParseHtmlString("#334E59FF", out color);
        }
        if (background.Equals("Boat"))
        {
            ColorUtility.TryParseHtmlString("#63472500", out color);
        }
        return color;
    }

	/// <summary>
	/// Returns whatever Resources.Load finds at the path, or null when nothing exists there;
	/// callers cast the result with 'as GameObject'.
	/// </summary>
	public static UnityEngine.Object createPrefab(string path)
    {
		return Resources.Load(path);
    }

    public static Sprite createSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// Maps a reward item type code to its icon: some codes share one fixed sprite, others pass
    /// imgId to the matching loader, and an unknown code returns null. For example, type 7 with
    /// imgId 3 loads "ico_bomb_3".
    /// </summary>
    public static Sprite createSpriteItem(int type, int imgId)
    {
        switch (type)
        {
            case 1:
                return createSprite("Images/Common/item_gold");
            case 2:
                return createSprite("Images/Common/item_gem");
            case 3:
                return createSpriteConsume(imgId);
            case 4:
            case 11:
                return createSpriteAvatar(imgId);
            case 5:
                return createSprite("Images/Common/item_cup");
            case 6:
                return createSprite("Images/Common/item_exp");
            case 7:
                return createSpriteBomb(imgId);
            case 8:
                return createSpriteMaterial(imgId);
            case 9:
                return createSpritePetFood(imgId);
            case 10:
            case 12:
            case 14:
            case 16:
                return createSpritePet(imgId, false);
            case 15:
            case 24:
                return createSprite("Images/Common/item_energy");
            case 18:
                return createSprite("Images/Common/item_atomic");
            case 19:
                return createUserAvatar(imgId);
            case 13:
            case 17:
                // For types 13 and 17, imgId is a hero index, not an image id: the avatar sprite
                // comes from that hero's avatarIdDef, so imgId must be a valid index into
                // dataHero.
                return createSpriteAvatar(DatabaseModel.getInstance().dataHero[imgId].avatarIdDef);
            case 20:
                return createSpriteGadget(imgId);
            case 21:
                return createSprite("Images/Common/item_boss");
            case 22:
                return createSprite("Images/Common/item_medal");
            case 27:
                return createSpriteStone(imgId);
            default:
                return null;
        }
    }

    /// <summary>
    /// Loads "consume_&lt;imgId&gt;" from the "consume" pack and, if the pack returns null, from
    /// Resources at Pack/Consume; the try block covers only the Resources fallback, and a failure
    /// there is swallowed so the caller gets null.
    /// </summary>
    public static Sprite createSpriteConsume(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "consume_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("consume", spriteName);
        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Consume/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }
	
	/// <summary>
	/// Follows the same pack-then-Resources pattern as createSpriteConsume, using the "gadget" pack
	/// and the Pack/Gadget folder.
	/// </summary>
	public static Sprite createSpriteGadget(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "gadget_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("gadget", spriteName);
        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Gadget/" + spriteName);
            }
        }
        catch (Exception)
        {
        }
        return sprite;
    }

    /// <summary>
    /// Body avatar icons: "ico_body_&lt;id&gt;" from the "avatar" pack, otherwise from Pack/Avatar;
    /// createSpriteItem also routes hero item types here.
    /// </summary>
    public static Sprite createSpriteAvatar(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "ico_body_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("avatar", spriteName);
        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Avatar/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }
    /// <summary>
    /// Player profile avatars use a separate "ico_avatar_" name and the "user_avatar" pack,
    /// distinct from the body icons in createSpriteAvatar.
    /// </summary>
    public static Sprite createUserAvatar(int avatarId)
    {
        Sprite sprite = null;
        string spriteName = "ico_avatar_" + avatarId;
        sprite = GGAssetManager.Instance.getSprite("user_avatar", spriteName);

        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/UserAvatar/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }

    public static Sprite createSpriteBomb(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "ico_bomb_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("bomb", spriteName);

        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Bomb/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }

    public static Sprite createSpriteMaterial(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "material_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("material", spriteName);

        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Material/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }

    public static Sprite createSpritePetFood(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "pet_food_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("pet_food", spriteName);

        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/PetFood/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }

    public static Sprite createSpriteStone(int imgId)
    {
        Sprite sprite = null;
        string spriteName = "stone_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("stone", spriteName);

        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Stone/" + spriteName);
            }
        }
        catch (Exception)
        {
        }
        return sprite;
    }

    /// <summary>
    /// bgrTransparent picks the "ico_pet_slot_" variant over the plain "ico_pet_" icon; both are
    /// looked up in the same "pet" pack and Pack/Pet folder. createSpriteItem always asks for the
    /// plain variant.
    /// </summary>
    public static Sprite createSpritePet(int imgId, bool bgrTransparent)
    {
        Sprite sprite = null;
        string spriteName = bgrTransparent ? "ico_pet_slot_" + imgId : "ico_pet_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("pet", spriteName);

        try
        {
            if (sprite == null)
            {
                sprite = createSprite("Pack/Pet/" + spriteName);
            }
        }
        catch(Exception)
        {
        }
        return sprite;
    }

    /// <summary>
    /// Unlike the loaders above, this one and the ones after it call the Resources fallback without
    /// a try/catch, so an exception raised there reaches the caller.
    /// </summary>
    public static Sprite createSpriteHero(int avatarIdDef)
    {
        Sprite sprite = null;
        string spriteName = "ico_chac_" + avatarIdDef;
        sprite = GGAssetManager.Instance.getSprite("hero", spriteName);
        if(sprite == null)
        {
            sprite = createSprite("Pack/Hero/" + spriteName);
        }
        return sprite;
    }

    /// <summary>
    /// Ranks below 1 become 1; isSmall adds a suffix, so rank 3 with isSmall gives "rank_3_small"
    /// and rank 0 gives "rank_1".
    /// </summary>
    public static Sprite createSpriteRank(int rank, bool isSmall = false)
    {
        if (rank < 1)
        {
            rank = 1;
        }
        Sprite sprite = null;
        string spriteName = "rank_" + rank + (isSmall ? "_small" : string.Empty);
        sprite = GGAssetManager.Instance.getSprite("rank", spriteName);
        if(sprite == null)
        {
            sprite = createSprite("Pack/Rank/" + spriteName);
        }
        return sprite;
    }

    /// <summary>
    /// Builds the name from the skill category: hero 2 with skill 5 gives "skill_hero2_5", pet 4
    /// with skill 1 gives "skill_pet4_1", an equipment item 7 gives "equip_7" with no "skill_"
    /// prefix, and any other category leaves just "skill_".
    /// </summary>
    public static Sprite createSpriteSkill(int skillType, int id, int skillId)
    {
        Sprite sprite = null;
        string spriteName = "skill_";
        if (skillType == SkillModel.SKILL_HERO)
            spriteName += "hero" + id + "_" + skillId;
        else
            if (skillType == SkillModel.SKILL_PET)
            spriteName += "pet" + id + "_" + skillId;
        else
                if (skillType == SkillModel.ITEM_EQUIP)
            spriteName = "equip_" + id;

        sprite = GGAssetManager.Instance.getSprite("skill", spriteName);
        if (sprite == null)
        {
            sprite = createSprite("Pack/Skill/" + spriteName);
        }
        return sprite;
    }

    public static Sprite createSpriteSymbol(int symbolId)
    {
        Sprite sprite = null;
        string spriteName = "ico_danh_hieu_" + symbolId;
        sprite = GGAssetManager.Instance.getSprite("ico_danhhieu", spriteName);
        if (sprite == null)
        {
            sprite = createSprite("Pack/danh_hieu/" + spriteName);
        }
        return sprite;
    }

    public static Sprite createSpriteUFO(int ufoID)
    {
        Sprite sprite = null;
        string spriteName = "ico_ufo_" + ufoID;
        sprite = GGAssetManager.Instance.getSprite("ico_ufo", spriteName);
        if (sprite == null)
        {
            sprite = createSprite("Pack/Ufo/" + spriteName);
        }
        return sprite;
    }

    /// <summary>
    /// Reads only from Resources under Images/ActionScene; no asset pack is consulted for action
    /// sprites.
    /// </summary>
    public static Sprite createSpriteAction(int actionId)
    {
        Sprite sprite = null;
        string spriteName = "action_" + actionId;
        if (sprite == null)
        {
            sprite = createSprite("Images/ActionScene/" + spriteName);
        }
        return sprite;
    }

    public static Sprite createSpriteItemSlotMachine(int id)
    {
        Sprite sprite = null;
        string spriteName = "item_sm_" + id;
        sprite = GGAssetManager.Instance.getSprite("slot_machine", spriteName);
        if (sprite == null)
        {
            sprite = createSprite("Pack/SlotMachine/" + spriteName);
        }
        return sprite;
    }

    /// <summary>
    /// Both Spine getters share getSpine and differ only in the asset suffix and the type they cast
    /// the result to; a wrong type or a missing asset gives null.
    /// </summary>
    public static Spine.Unity.SkeletonDataAsset getSpineDataAsset(SpineType type, string id)
    {
        return getSpine(type, id, "_SkeletonData") as Spine.Unity.SkeletonDataAsset;
    }

    public static Material getSpineMaterial(SpineType type, string id)
    {
        return getSpine(type, id, "_Material") as Material;
    }

    /// <summary>
    /// Builds three names for one Spine asset: a pack name and asset name for GGAssetManager, and a
    /// Resources path used when the pack returns null. For example, Hero with id "3" and
    /// "_Material" gives pack "spine_hero", asset "Player3_Material" and path
    /// "Pack/Spine/Hero/3/Player3_Material".
    /// </summary>
    private static UnityEngine.Object getSpine(SpineType type, string id, string suffix)
    {
        UnityEngine.Object obj = null;

        string spinePackName = string.Empty;
        string assetName = string.Empty;
        string loadPath = string.Empty;
        switch (type)
        {
            case SpineType.Bomb:
                spinePackName = "spine_bomb";
                assetName = "Boom" + id + suffix;
                loadPath = "Pack/Spine/Bomb/" + id + "/" + assetName;
                break;
            // Effect and Monster set only a Resources path; their pack and asset names stay empty,
            // and the Resources path is what gets loaded whenever the pack lookup returns null.
            case SpineType.Effect:
                loadPath = "Spine/Effect/" + id + "/skeleton" + suffix;
                break;
            case SpineType.Hero:
                spinePackName = "spine_hero";
                assetName = "Player" + id + suffix;
                loadPath = "Pack/Spine/Hero/" + id + "/" + assetName;
                break;
            case SpineType.Monster:
                loadPath = "Spine/Monster/" + id + suffix;
                break;
            case SpineType.Pet:
                spinePackName = "spine_pet";
                assetName = "Pet" + id + suffix;
                loadPath = "Pack/Spine/Pet/" + id + "/" + assetName;
                break;
            case SpineType.Symbol:
                spinePackName = "spine_danhhieu";
                assetName = "danhhieu" + id + suffix;
                loadPath = "Pack/Spine/Danhhieu/" + id + "/" + assetName;
                break;
            case SpineType.Ufo:
                spinePackName = "spine_ufo";
                assetName = "UFO" + id + suffix;
                loadPath = "Pack/Spine/UFO/" + id + "/" + assetName;
                break;
        }
        // The pack lookup always runs first, so an asset present both in a pack and under
        // Resources comes from the pack.
        obj = GGAssetManager.Instance.getObject(spinePackName, assetName);

        if (obj == null)
        {
            obj = Resources.Load<UnityEngine.Object>(loadPath);
        }
        return obj;
    }

    public static Sprite createSpriteEvent(string imgId)
    {
        Sprite sprite = null;
        string spriteName = "event_" + imgId;
        sprite = GGAssetManager.Instance.getSprite("event", spriteName);
        if (sprite == null)
        {
            sprite = createSprite("Pack/Event/" + spriteName);
        }
        return sprite;
    }
	
	public static Sprite createSpriteInform(string assetName)
    {
        Sprite sprite = null;
        sprite = GGAssetManager.Instance.getSprite("inform", assetName);
        if (sprite == null)
        {
            sprite = createSprite("Pack/Inform/" + assetName);
        }
        return sprite;
    }

    /// <summary>
    /// Reads only from Resources; with the default empty prefix, color 2 gives "_border2", and with
    /// prefix "big" it gives "big_border2".
    /// </summary>
    public static Sprite createSpriteBorder(int color, string prefix = "")
    {
        string spriteName = prefix + "_border" + color;
        Sprite sprite = null;
        if (sprite == null)
        {
            sprite = createSprite("Images/Common/Border/" + spriteName);
        }
        return sprite;
    }

    public static Sprite createMask(string type)
    {
        return createSprite("Effect/mask_" + type);
    }

    /// <summary>
    /// Starts from the "tick" sprite, so any price type not listed below shows that tick rather
    /// than null; type 1 and type 2 are fixed codes, and the other two come from RewardModel
    /// constants.
    /// </summary>
    public static Sprite createPriceType(int priceType)
    {
        Sprite sprite = createSprite("Images/Common/tick");
        switch (priceType)
        {
            case 1: 	// GOLD
                sprite = createSprite("Images/Common/Icon/gold");
                break;
            case 2: 	// GEM
                sprite = createSprite("Images/Common/Icon/gem");
                break;
            case RewardModel.BOSS: 	// TOKEN_BOSS
                sprite = createSprite("Images/Common/Icon/icon_boss");
                break;
            case RewardModel.MEDAL: 	// POINT_BACH_BAO
                sprite = createSprite("Images/Common/Icon/icon_medal");
                break;
        }
        return sprite;
    }

    /// <summary>
    /// Chat icons come from a dictionary preloaded in DatabaseModel, keyed "icon_chat_&lt;id&gt;";
    /// an id with no entry returns null and nothing is loaded from disk.
    /// </summary>
    public static Sprite createIconChat(int idIcon)
    {
        Sprite img = null;
        string icon = "icon_chat_" + idIcon.ToString();
        if(DatabaseModel.getInstance().dictIconChat.ContainsKey(icon))
        {
            img = DatabaseModel.getInstance().dictIconChat[icon];
        }
        return img;
    }

	/// <summary>
	/// Ids of zero or below fall back to flag 1, so a clan with no flag set still gets an icon.
	/// </summary>
	public static Sprite createIconClan(int idIcon)
    {
        Sprite img = null;
		if(idIcon <= 0)
		{
			idIcon = 1;
		}
		return img = Util.createSprite("Images/ClanScene/Icon/clan_flag_" + idIcon);
    }

    /// <summary>
    /// Element codes 1 to 5 match indices 1 to 5 of typeBomb; code 0, which GetTypeElementMonster
    /// returns for an unknown monster, and any other value return null.
    /// </summary>
    public static Sprite createIconElement(int typeElement)
    {
        Sprite img = null;
        switch (typeElement)
        {
            case 1:
                return img = Util.createSprite("Images/Common/NguHanh/set");
            case 2:
                return img = Util.createSprite("Images/Common/NguHanh/cay");
            case 3:
                return img = Util.createSprite("Images/Common/NguHanh/nuoc");
            case 4:
                return img = Util.createSprite("Images/Common/NguHanh/lua");
            case 5:
                return img = Util.createSprite("Images/Common/NguHanh/dat");
            default:
                return img;
        }
    }

    /// <summary>
    /// Loads "ava_monster_&lt;id&gt;" from the "ava_monster" pack, with Pack/AvatarMonster under
    /// Resources as the fallback.
    /// </summary>
    public static Sprite CreateSpriteAvatarMonster(int idMonster)
    {
        Sprite img = null;
        string spriteName = "ava_monster_" + idMonster;
        img = GGAssetManager.Instance.getSprite("ava_monster", spriteName);
        if (img == null)
        {
            img = Util.createSprite("Pack/AvatarMonster/" + "ava_monster_" + idMonster);
        }
        return img;
    }

    /// <summary>
    /// Scans the element table linearly and returns the type of the first row whose id matches; an
    /// unknown monster id gives 0.
    /// </summary>
    public static int GetTypeElementMonster(int idMonster)
    {
        DataElementMonsterModel[] data = DatabaseModel.getInstance().dataElementMonster.dataElementMonster;
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].id == idMonster)
                return data[i].type;
        }
        return 0;
    }

    /// <summary>
    /// Loads every sprite under the path on each call and returns the first whose name matches
    /// exactly, or null; the whole set is loaded even when only one sprite is wanted.
    /// </summary>
    public static Sprite CreateSpriteAtlat(string path, string nameSprite)
    {
        Sprite img = null;
        Sprite[] sprites = Resources.LoadAll<Sprite>(path);
        foreach (Sprite sprite in sprites)
        {
            if (sprite.name == nameSprite)
            {
                img = sprite;
                return img;
            }
        }
        return img;
    }

    /// <summary>
    /// A toast already showing the same text is reused instead of duplicated; whether reused or
    /// new, it is drawn above all existing toasts.
    /// </summary>
    public static void ShowToast(string msg, float timeDelay = 2.0f)
    {
        GameObject toast = null;
        GameObject[] toasts = GameObject.FindGameObjectsWithTag("Toast");
        List<int> listSotOrder = new List<int>();
        foreach (GameObject t in toasts)
        {
            // If several toasts hold the same message, the last one found is reused; every toast's
            // sortingOrder is gathered, including the reused one's.
            if (t.GetComponentInChildren<Toast>().msg.Equals(msg))
            {
                toast = t;
            }
            listSotOrder.Add(t.GetComponent<Canvas>().sortingOrder);
        }
        if (toast == null)
        {
			GameObject obj = createPrefab("Prefabs/Common/Toast") as GameObject;
            toast = UnityEngine.Object.Instantiate(obj) as GameObject;
            toast.name = "Toast";
        }
        // Ordering starts at 10000 when no toast exists; otherwise it is the highest existing
        // order plus one, e.g. existing 10000 and 10003 give 10004.
        int sotOrder = 10000;
        if (listSotOrder.Count > 0)
        {
            listSotOrder.Sort();
            sotOrder = listSotOrder.Last() + 1;
        }

        toast.GetComponentInChildren<Toast>().initData(msg, timeDelay, sotOrder);
        GGSoundManager.getInstance().playSFX("alert");
    }


    /// <summary>
    /// Instantiates the level-up popup under CanvasPopup; the popup prefab drives its own display
    /// after that.
    /// </summary>
    public static void levelUp()
    {
        GameObject obj = createPrefab("Prefabs/Common/PopupLevelUp") as GameObject;
        GameObject levelUp = UnityEngine.Object.Instantiate(obj) as GameObject;
        levelUp.transform.SetParent(CanvasPopupPanel);
    }

    /// <summary>
    /// Creates a new notify popup on every call, with no reuse, passes the message and optional
    /// callback to PopupNotify.Init, and plays the alert sound.
    /// </summary>
    public static void ShowNotify(string msg, CallFunc callback = null)
    {
        GameObject obj = createPrefab("Prefabs/Common/PopupNotify") as GameObject;

        GameObject popup = UnityEngine.Object.Instantiate(obj) as GameObject;
        popup.transform.SetParent(CanvasPopupPanel);
		popup.GetComponentInChildren<PopupNotify>().Init(msg , callback);
        GGSoundManager.getInstance().playSFX("alert");
    }

    /// <summary>
    /// An empty message shows nothing. An empty ok or no label hides that button.
    /// </summary>
    public static void ShowConfirm(string msg, CallFunc okCallback = null, CallFunc noCallback = null, string ok = "Đồng ý", string no = "Hủy")
    {
        if (msg.Equals(string.Empty))
            return;

        GameObject obj = createPrefab("Prefabs/Common/PopupConfirm") as GameObject;

        GameObject popup = UnityEngine.Object.Instantiate(obj) as GameObject;
        popup.transform.SetParent(CanvasPopupPanel);
        // Labels go to Init before the callbacks are set, and a callback passed as null leaves the
        // popup's own default for that button untouched.
        popup.GetComponentInChildren<PopupConfirm>().Init(msg, ok, no);
        if (okCallback != null)
        {
            popup.GetComponentInChildren<PopupConfirm>().okCallback = okCallback;
        }
        if (noCallback != null)
        {
            popup.GetComponentInChildren<PopupConfirm>().noCallback = noCallback;
        }
        GGSoundManager.getInstance().playSFX("alert");
    }

    /// <summary>
    /// The TitleYes and TitleNo arguments are overwritten with localized strings on entry, so the
    /// labels a caller passes do not reach the popup.
    /// </summary>
    public static void ShowNotifyDown(string msg, CallFunc okCallback = null, CallFunc noCallback = null, string TitleYes = "Chấp nhận", string TitleNo = "Từ Chối")
    {
		
		TitleYes = ScriptLocalization.Chapnhan;
		TitleNo = ScriptLocalization.Tuchoi;
		
        GameObject obj = createPrefab("Prefabs/Common/PopupNotifyDown") as GameObject;

        GameObject popup = UnityEngine.Object.Instantiate(obj) as GameObject;
        popup.name = "PopupNotifyDown";
        // Unlike the other popups, this one is parented under the NetController object rather than
        // CanvasPopup, and is named "PopupNotifyDown" so it can be found later.
        popup.transform.SetParent(GameObject.Find("NetController").transform);
        popup.GetComponent<PopupNotifyDown>().Init(msg, TitleYes, TitleNo);
        if (okCallback != null)
        {
            popup.GetComponent<PopupNotifyDown>().okCallback = okCallback;
        }
        if (noCallback != null)
        {
            popup.GetComponent<PopupNotifyDown>().noCallback = noCallback;
        }
        GGSoundManager.getInstance().playSFX("alert");
    }

    /// <summary>
    /// Reuses the first slide message not flagged destroy by swapping its text; only a newly
    /// created one has Play() called, so a reused one keeps running its current animation.
    /// </summary>
    public static void ShowSlideMessage(string msg, int loopCount = 1)
    {
        GameObject popup = null;
        PopupSlideMessage[] popups = GameObject.FindObjectsOfType<PopupSlideMessage>();
        if (popups.Length > 0)
        {
            for (int i = 0; i < popups.Length; i++)
            {
                if (!popups[i].destroy)
                {
                    popup = popups[i].gameObject;
                    popups[i].SetContentSlide(msg);
                    break;
                }
            }
        }
        if (popup == null)
        {
			GameObject obj = createPrefab("Prefabs/Common/SlideMessage") as GameObject;
            popup = UnityEngine.Object.Instantiate(obj) as GameObject;
            popup.GetComponentInChildren<PopupSlideMessage>().SetContentSlide(msg);
            popup.GetComponentInChildren<PopupSlideMessage>().Play();
            popup.name = "SlideMessage";
        }
    }

    /// <summary>
    /// Clears autoLogin and saves it before anything else, so the next launch does not log in
    /// automatically even if the popup is never confirmed.
    /// </summary>
    public static void ShowLogout(string msg)
    {
        Debug.Log("Server logout");

        UserModel.getInstance().mSave.autoLogin = 0;
        UserModel.getInstance().mSave.save();
		
		// A non-empty message asks the user first and resets only from the OK callback; an empty
		// message resets and returns to TeamScene immediately.
		if (msg.Length>0)
		{
	        GameObject obj = createPrefab("Prefabs/Common/PopupLogout") as GameObject;
	        GameObject popup = UnityEngine.Object.Instantiate(obj) as GameObject;
	        popup.transform.SetParent(GameObject.Find("NetController").transform);
	        popup.GetComponentInChildren<PopupConfirm>().Init(msg,"Đồng ý", "Hủy");
	        // Order matters here: local models are reset before the socket is closed and TeamScene
	        // is loaded, so the new scene starts from clean state.
	        popup.GetComponentInChildren<PopupConfirm>().okCallback = new CallFunc(delegate()
	        {
	            UserModel.Reset();
	            MiniModel.Reset();
	            FBUtilities.Reset();
	            Game.GetInstance().session.DisconnectSocket();
	            Game.GetInstance().mNetController.loadScene("TeamScene");
	        });
	         GGSoundManager.getInstance().playSFX("alert");
		}
		else
		{
            UserModel.Reset();
            MiniModel.Reset();
            FBUtilities.Reset();
            Game.GetInstance().session.DisconnectSocket();
            Game.GetInstance().mNetController.loadScene("TeamScene");
		}
    }

    /// <summary>
    /// The room type is recorded from the status even when it is neither TEAM, TRAIN nor BOSS; in
    /// that case no scene is loaded. data is only checked for null, not read.
    /// </summary>
    public static void TeamJoin(ProtoTeamStatus teamStatus, byte[] data)
    {
        if (teamStatus != null && data != null)
        {
            UserModel.getInstance().roomModel.currTypePlay = teamStatus.type;
            if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM ||
                UserModel.getInstance().roomModel.currTypePlay == RoomModel.TRAIN)
            {
                Game.GetInstance().mNetController.loadScene("RoomTeamScene");
            }
            else if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.BOSS)
            {
                Game.GetInstance().mNetController.loadScene("RoomBossScene");
            }
        }
    }

    /// <summary>
    /// Invites are ignored while the player already has a room type; -1 means none. Otherwise the
    /// invite is cached per inviting user, and the first invite from a user is the one kept.
    /// </summary>
    public static void InviteJoinBattle(ProtoInviteBattle value)
    {
        if (UserModel.getInstance().roomModel.currTypePlay != -1)
        {
            return;
        }

        if (!UserModel.getInstance().cacheDataInviteBattle.ContainsKey(value.userId))
        {
            UserModel.getInstance().cacheDataInviteBattle.Add(value.userId, value);
        }

        // A prompt is shown only when no PopupNotifyDown exists or the existing one reports done,
        // and never in GameScene; invites arriving while one is pending stay only in the cache.
        PopupNotifyDown popup = GameObject.FindObjectOfType<PopupNotifyDown>();
        if (popup == null)
        {
            if (value != null && Application.loadedLevelName != "GameScene")
            {
				string tmp = string.Empty;
				string local = ScriptLocalization.Moithamgiatrandau;
				tmp = local;
                Util.ShowNotifyDown(
                    value.name + tmp
                   , new CallFunc(delegate()
                   {
                       // Accepting clears every cached battle invite, not just this one, before
                       // asking the session to join the team.
                       UserModel.getInstance().cacheDataInviteBattle.Clear();
                       Game.GetInstance().session.joinTeam(value.teamId);
                   })
                   , new CallFunc(delegate()
                   {
                       // Declining removes only this user's cached invite and tells the server
                       // through cancleJoinTeam.
                       UserModel.getInstance().cacheDataInviteBattle.Remove(value.userId);
                       Game.GetInstance().session.cancleJoinTeam(value.teamId);
                   })
                   , "Chấp nhận", "Từ Chối"
                    );
            }
        }
        else
        {
            if (popup.done)
            {
                if (value != null && Application.loadedLevelName != "GameScene")
                {
					string tmp = string.Empty;
					string local = ScriptLocalization.Moithamgiatrandau;
					tmp = local;
                    Util.ShowNotifyDown(

                        value.name + tmp
                       , new CallFunc(delegate()
                       {
                           UserModel.getInstance().cacheDataInviteBattle.Clear();
                           Game.GetInstance().session.joinTeam(value.teamId);
                       })
                       , new CallFunc(delegate()
                       {
                           UserModel.getInstance().cacheDataInviteBattle.Remove(value.userId);
                           Game.GetInstance().session.cancleJoinTeam(value.teamId);
                       })
                       , "Chấp nhận", "Từ Chối"
                        );
                }
            }
        }
    }

    /// <summary>
    /// Expects aNumber[0] to be the clan id and aString[0] and aString[1] to be the inviter's name
    /// and the clan name; shorter lists throw.
    /// </summary>
    public static void InviteJoinClan(CommonVector value)
    {
        long clanId = value.aNumber[0];
        string name = value.aString[0];
        string clanName = value.aString[1];

        // Invites are cached per clan id in cacheDataInviteJoinClan; a repeat invite for the same
        // clan keeps the first entry.
        if (!UserModel.getInstance().cacheDataInviteJoinClan.ContainsKey(clanId))
        {
            UserModel.getInstance().cacheDataInviteJoinClan.Add(clanId, value);
        }

        PopupNotifyDown popup = GameObject.FindObjectOfType<PopupNotifyDown>();
        if (popup == null)
        {
            if (value != null && Application.loadedLevelName != "GameScene")
            {
				string tmp = string.Empty;
				string local = ScriptLocalization.Moithamgiabanghoi;
				tmp = local;
                Util.ShowNotifyDown(
                    StringColor(name, "#5EDD55") + tmp + StringColor(clanName, "#5EDD55")
                   , new CallFunc(delegate()
                   {
                       UserModel.getInstance().cacheDataInviteBattle.Clear();
                       Game.GetInstance().session.AcceptInviteJointClan(clanId);
                       // The long clan id is narrowed to int when stored on the local clan model,
                       // alongside the clan name, right after the accept request is sent.
                       UserModel.getInstance().clan.clanId = (int)clanId;
                       UserModel.getInstance().clan.nameClan = clanName;
                   })
                   , new CallFunc(delegate()
                   {
                       UserModel.getInstance().cacheDataInviteBattle.Remove(clanId);
                   })
                   , "Chấp nhận", "Từ Chối"
                    );
            }
        }
        else
        {
            if (popup.done)
            {
                if (value != null && Application.loadedLevelName != "GameScene")
                {
					string tmp = string.Empty;
					string local = ScriptLocalization.Moithamgiabanghoi;
					tmp = local;
                    Util.ShowNotifyDown(
                        StringColor(name, "#5EDD55") + tmp + StringColor(clanName, "#5EDD55")
                       , new CallFunc(delegate()
                       {
                           UserModel.getInstance().cacheDataInviteBattle.Clear();
                           Game.GetInstance().session.AcceptInviteJointClan(clanId);
                           UserModel.getInstance().clan.clanId = (int)clanId;
                           UserModel.getInstance().clan.nameClan = clanName;
                       })
                       , new CallFunc(delegate()
                       {
                           UserModel.getInstance().cacheDataInviteBattle.Remove(clanId);
                       })
                       , "Chấp nhận", "Từ Chối"
                        );
                }
            }
        }
    }

    /// <summary>
    /// Finds the bar by Unity's default "(Clone)" instance name, so it is created only once;
    /// renaming the instance would make every call add another bar.
    /// </summary>
    public static void ShowTopBar()
    {
        if (GameObject.Find("Top_Bar(Clone)") == null)
        {
            GameObject obj = Util.createPrefab("Prefabs/Common/Top_Bar") as GameObject;
            GameObject popup = GameObject.Instantiate(obj) as GameObject;
            popup.transform.SetParent(CanvasPopupPanel);

            // reset scale
            popup.transform.localScale = Vector2.one;
            // SetParent keeps the world position by default, so scale and anchored position are
            // reset afterwards to place the bar at its anchors under the canvas.
            popup.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
    }

    public static void ShowSearching()
    {
		GameObject obj = createPrefab("Prefabs/Common/PanelSearch") as GameObject;
        GameObject gObj = UnityEngine.Object.Instantiate(obj) as GameObject;
        gObj.transform.SetParent(Util.CanvasPopupPanel);
        // Moving the panel to the first sibling makes UI draw it behind every other popup already
        // under CanvasPopup.
        gObj.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Null-tolerant and activates only when inactive; hide below mirrors it, so both can be called
    /// repeatedly without side effects.
    /// </summary>
    public static void show(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        if (!go.activeSelf)
        {
            go.gameObject.SetActive(true);
        }
    }

    public static void hide(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        if (go.activeSelf)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Setter-only: assigning a transform makes its RectTransform's edges coincide with its anchors
    /// and resets local position and scale; the transform must have a RectTransform.
    /// </summary>
    public static Transform ResetPopupTrans
    {
        set
        {
            RectTransform cRect = value.GetComponent<RectTransform>();
            cRect.offsetMax = Vector2.zero;
            cRect.offsetMin = Vector2.zero;
            cRect.transform.localPosition = Vector3.zero;
            cRect.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Both canvas properties search the scene by name on every access, so they cost a lookup each
    /// time and throw if the named object is missing.
    /// </summary>
    public static Transform CanvasPanel
    {
        get
        {
            return GameObject.Find("Canvas").transform;
        }
    }

    public static Transform CanvasPopupPanel
    {
        get
        {
            return GameObject.Find("CanvasPopup").transform;
        }
    }

    /// <summary>
    /// Tweens the RectTransform's local position with the Go tween library; onComplete, if given,
    /// runs once the tween finishes.
    /// </summary>
    public static void MoveGameObject(GameObject go, Vector3 to, float duration, GoEaseType easeType, CallFunc onComplete = null)
    {
        GoTweenConfig config = new GoTweenConfig().localPosition(to, false).setEaseType(easeType).onComplete(delegate(AbstractGoTween obj)
        {
            if (onComplete != null)
            {
                onComplete.execute();
            }
        });
        Go.to(go.GetComponent<RectTransform>(), duration, config);
    }

    /// <summary>
    /// Same as MoveGameObject but tweens the world position of the plain Transform, so it also
    /// works on objects that have no RectTransform.
    /// </summary>
    public static void MoveGameObjectByWolrdPoint(GameObject go, Vector3 to, float duration, GoEaseType easeType, CallFunc onComplete = null)
    {
        GoTweenConfig config = new GoTweenConfig().position(to, false).setEaseType(easeType).onComplete(delegate(AbstractGoTween obj)
        {
            if (onComplete != null)
            {
                onComplete.execute();
            }
        });
        Go.to(go.transform, duration, config);
    }

    public static void ScaleGameObject(GameObject go, Vector3 to, float duration, GoEaseType easeType)
    {
        GoTweenConfig config = new GoTweenConfig().scale(to, false).setEaseType(easeType);
        Go.to(go.GetComponent<RectTransform>(), duration, config);
    }
    /// <summary>
    /// The generic form tweens scale on any component type T the object has, such as a plain
    /// Transform, instead of requiring a RectTransform.
    /// </summary>
    public static void ScaleGameObject<T>(GameObject go, Vector3 to, float duration, GoEaseType easeType)
    {
        GoTweenConfig config = new GoTweenConfig().scale(to, false).setEaseType(easeType);
        Go.to(go.GetComponent<T>(), duration, config);
    }
    /// <summary>
    /// Tweens the "color" property of the object's Image; the Spine variant below tweens the same
    /// property on its Renderer.
    /// </summary>
    public static void ColorGameObject(GameObject go, Color color, float duration, GoEaseType easeType)
    {
        GoTweenConfig config = new GoTweenConfig().colorProp("color", color, false).setEaseType(easeType);
        Go.to(go.GetComponent<Image>(), duration, config);
    }
    public static void ColorGameObjectSpine(GameObject go, Color color, float duration, GoEaseType easeType)
    {
        GoTweenConfig config = new GoTweenConfig().colorProp("color", color, false).setEaseType(easeType);
        Go.to(go.GetComponent<Renderer>(), duration, config);
    }

    public static Vector3 WorldToCanvasPoint(CanvasScaler canvasScaler, Vector3 worldPoint)
    {
        float referenceWidth = canvasScaler.referenceResolution.x;
        float referenceHeight = canvasScaler.referenceResolution.y;
        // Only a matchWidthOrHeight of exactly 0 counts as matching width; any other value,
        // including a blend such as 0.5, scales by height alone.
        bool matchWidth = (canvasScaler.matchWidthOrHeight == 0) ? true : false;

        // Starts in screen pixels and rescales x and y into reference-resolution units, leaving z
        // as the camera depth. With reference 1280x720, screen 2560x1440 and width matching, the
        // factor is 0.5, so screen point (1000, 500) becomes (500, 250).
        Vector3 canvasPoint = Camera.main.WorldToScreenPoint(worldPoint);

        float scaleMultiplier = 1.0f;
        if (matchWidth)
        {
            scaleMultiplier = referenceWidth / Screen.width;
        }
        else
        {
            scaleMultiplier = referenceHeight / Screen.height;
        }
        canvasPoint.x *= scaleMultiplier;
        canvasPoint.y *= scaleMultiplier;

        return canvasPoint;
    }

    /// <summary>
    /// The inverse of WorldToCanvasPoint: divides the canvas point by the same reference/screen
    /// ratio to get screen pixels, then converts those to world space.
    /// </summary>
    public static Vector3 CanvasPointToWorld(CanvasScaler canvasScaler, Vector3 canvasPoint)
    {
        float referenceWidth = canvasScaler.referenceResolution.x;
        float referenceHeight = canvasScaler.referenceResolution.y;
        bool matchWidth = (canvasScaler.matchWidthOrHeight == 0) ? true : false;

        float scaleMultiplier = 1.0f;
        if (matchWidth)
        {
            scaleMultiplier = referenceWidth / Screen.width;
        }
        else
        {
            scaleMultiplier = referenceHeight / Screen.height;
        }
        canvasPoint.x /= scaleMultiplier;
        canvasPoint.y /= scaleMultiplier;
        // The z value the caller passes through is used by ScreenToWorldPoint as the distance from
        // the camera, so it must be set for a perspective camera.
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(canvasPoint);
        return worldPoint;
    }

    /// <summary>
    /// Returns true only when the strings differ and str2 sorts before str1 under List.Sort's
    /// default culture-aware string order: ("b", "a") gives true, ("a", "b") gives false, and equal
    /// strings give false.
    /// </summary>
    public static bool CompareString(string str1, string str2)
    {
        if (str1.Equals(str2))
        {
            return false;
        }
        List<string> listStr = new List<string>();
        listStr.Add(str1);
        listStr.Add(str2);
        listStr.Sort();
        if (listStr[0].Equals(str2))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Coroutine: waits the given seconds, then starts a move tween and returns at once without
    /// waiting for the tween to finish.
    /// </summary>
    public static IEnumerator PopupShowAnim(GameObject content, Vector3 to, float waitForSeconds = 0f, float duration = 0.5f, GoEaseType easeType = GoEaseType.BackOut)
    {
        yield return new WaitForSeconds(waitForSeconds);
        MoveGameObject(content, to, duration, easeType);
    }

    /// <summary>
    /// Coroutine that waits for the download, then builds a sprite from the whole texture with
    /// pivot (0,0), the bottom-left corner.
    /// </summary>
    public static IEnumerator setImageSpriteFromUrl(Image image, string url)
    {
        WWW www = new WWW(url);
        yield return www;

        image.sprite = creareSpriteFromTexture2d(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
    }

    public static Sprite creareSpriteFromTexture2d(Texture2D texture, Rect rect, Vector2 pivot)
    {
        return Sprite.Create(texture, rect, pivot);
    }

    /// <summary>
    /// Looks the asset up by name in the "database" pack first, and only if that returns null loads
    /// it from Resources at the given path.
    /// </summary>
    public static TextAsset createTextAsset(string path, string assetName)
    {
        TextAsset txAsset = null;
        txAsset = GGAssetManager.Instance.getTextAsset("database", assetName);

        if (txAsset == null)
        {
            txAsset = Resources.Load(path) as TextAsset;
        }
        return txAsset;
    }

    public static AudioClip createAudioClip(string path)
    {
        AudioClip audio = (AudioClip)Resources.Load(path);
        return audio;
    }

    /// <summary>
    /// Reuses an existing object named "PopupExchange" by showing it again; in both paths Init
    /// receives the new numbers, so old data is always replaced.
    /// </summary>
    public static void ShowPopupExchange(List<long> aNumber)
    {
        GameObject popup = GameObject.Find("PopupExchange");
        if (popup == null)
        {
			GameObject obj = createPrefab("Prefabs/Common/PopupExchange") as GameObject;
            popup = UnityEngine.Object.Instantiate(obj) as GameObject;
            popup.name = "PopupExchange";
            popup.transform.SetParent(Util.CanvasPopupPanel);
            popup.GetComponent<PopupExchangeController>().Init(aNumber);
        }
        else
        {
            Util.show(popup);
            popup.GetComponent<PopupExchangeController>().Init(aNumber);
        }
    }

    /// <summary>
    /// Always creates a new player-info popup and passes the user id, the report flag and the
    /// optional option list to its controller.
    /// </summary>
    public static void ShowInfoUserCommon(int userId , bool needReport = false , List<string> options = null)
    {
        GameObject InfoCommon;
		GameObject obj = createPrefab("Prefabs/HomeScene/InfoPlayerCommon") as GameObject;
        InfoCommon = UnityEngine.Object.Instantiate(obj) as GameObject;
        InfoCommon.name = "InfoPlayerCommon";
        InfoCommon.transform.SetParent(CanvasPopupPanel);
        InfoCommon.GetComponent<InfoPlayerCommonController>().InitData(userId,needReport,options);
    }

    /// <summary>
    /// Keeps the first lenghtMax characters and appends "..." when the result has exactly lenghtMax
    /// characters. Splitting on an empty pattern yields an empty string before and after the
    /// characters, so "abcdef" with 3 gives "", "a", "b", "c" for i 0 to 3, making "abc...", while
    /// "ab" gives "ab".
    /// </summary>
    public static string SpilitString(string Content, int lenghtMax)
    {
        string NameSpilit = null;
        string[] stringSplit = Regex.Split(Content, string.Empty);
        for (int i = 0; i < stringSplit.Length; i++)
        {
            if (i > lenghtMax)
                break;
            NameSpilit += stringSplit[i];
        }
        if (NameSpilit.Length == lenghtMax)
            NameSpilit = NameSpilit + "...";
        return NameSpilit;
    }

    /// <summary>
    /// Wraps the text in a rich-text color tag, adding quotes around the color value: ("Hi",
    /// "#FF0000") gives &lt;color="#FF0000"&gt;Hi&lt;/color&gt;.
    /// </summary>
    public static string StringColor(string source, string colorHTMLformat)
    {
        string colorStr = "<color=\"" + colorHTMLformat + "\">" + source + "</color>";
        return colorStr;
    }

    /// <summary>
    /// The size value is written without quotes, so ("Hi", 20) gives
    /// &lt;size=20&gt;Hi&lt;/size&gt;.
    /// </summary>
    public static string StringSize(string source, int fontSize)
    {
        string colorStr = "<size=" + fontSize + ">" + source + "</size>";
        return colorStr;
    }

    public static string StringBoldface(string source)
    {
        string colorStr = "<b>" + source + "</b>";
        return colorStr;
    }

    public static string StringItalics(string source)
    {
        string colorStr = "<i>" + source + "</i>";
        return colorStr;
    }

    /// <summary>
    /// Trims only CR and LF from the ends, then collapses every run of whitespace, tabs and inner
    /// newlines included, into one space: "\r\nA \t B\n" becomes "A B", while a leading plain space
    /// is kept as a single space.
    /// </summary>
    public static string cleanString(string dirtyString)
    {
        string beginTrimmed = dirtyString.TrimStart('\r', '\n');
        string endTrimmed = beginTrimmed.TrimEnd('\r', '\n');
        string stripped = System.Text.RegularExpressions.Regex.Replace(endTrimmed, @"\s+", " ");
        return stripped;
    }

    /// <summary>
    /// Removes only these exact substrings; for size and color tags just the "&lt;size=" and
    /// "&lt;color=" openings are removed, and tags not listed here are left unchanged.
    /// </summary>
    public static string stripHTML(string p)
    {
        var sb = new System.Text.StringBuilder(p);
        sb.Replace("<b>", string.Empty);
        sb.Replace("</b>", string.Empty);

        sb.Replace("<i>", string.Empty);
        sb.Replace("</i>", string.Empty);

        sb.Replace("<size=", string.Empty);
        sb.Replace("</size>", string.Empty);

        sb.Replace("<color=", string.Empty);
        sb.Replace("</color>", string.Empty);

        return sb.ToString();
    }

    /// <summary>
    /// With toNormal the move eases out with BackOut and the callback, if any, runs after waiting
    /// duration; otherwise it eases in with BackIn and the wait happens whether or not a callback
    /// is given.
    /// </summary>
    public static IEnumerator PopupMove(GameObject obj, Vector3 pointTaget, bool toNormal = true, CallFunc callback = null, float duration = 0.5f)
    {
        if (toNormal)
        {
            // Even a 0.001 second wait defers the move by at least one frame after the coroutine
            // starts.
            yield return new WaitForSeconds(0.001f);
            Util.MoveGameObject(obj, pointTaget, duration, GoEaseType.BackOut);
            if (callback != null)
            {
                // Wait for move popup
                yield return new WaitForSeconds(duration);
                callback.execute();
            }
        }
        else if (!toNormal)
        {
            Util.MoveGameObject(obj, pointTaget, duration, GoEaseType.BackIn);
			yield return new WaitForSeconds(duration);
			if (callback != null)
            {
				callback.execute();
			}
        }
    }

	/// <summary>
	/// Coroutine that waits duration seconds and then runs the callback, if one was given.
	/// </summary>
	public static IEnumerator DelayCallFunc( CallFunc callback = null, float duration = 0.5f)
    {
		yield return new WaitForSeconds(duration);
		if (callback != null)
            {
				callback.execute();
			}
    }

    /// <summary>
    /// Mirrors PopupMove for scale: showing uses BackOut after a one-frame delay, hiding uses
    /// BackIn, and callbacks run after duration seconds.
    /// </summary>
    public static IEnumerator PopupScale(GameObject obj, Vector3 scaleTaget, bool isShow = true, CallFunc callback = null, float duration = 0.5f)
    {

        if (isShow)
        {
            yield return new WaitForSeconds(0.001f);
            Util.ScaleGameObject(obj, scaleTaget, duration, GoEaseType.BackOut);
            if (callback != null)
            {
                // Wait for move popup
                yield return new WaitForSeconds(duration);
                callback.execute();
            }
        }
        else if (!isShow)
        {
            Util.ScaleGameObject(obj, scaleTaget, duration, GoEaseType.BackIn);
            yield return new WaitForSeconds(duration);
            if (callback != null)
            {
                callback.execute();
            }
        }

    }

    /// <summary>
    /// Returns the value unchanged when it already is a T, otherwise converts it with
    /// Convert.ChangeType, e.g. the string "42" to int gives 42.
    /// </summary>
    public static T Parse<T>(object data)
    {
        if (data is T)
        {
            return (T)data;
        }

        try
        {
            return (T)Convert.ChangeType(data, typeof(T));
        }
        catch (InvalidCastException)
        {
            // Only InvalidCastException becomes default(T); a FormatException or
            // OverflowException, such as "abc" to int, reaches the caller.
            return default(T);
        }
    }
}
