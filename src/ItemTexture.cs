using UnityEngine;

/// <summary>
/// The three sprites of an item cell, made by BaseItemUI.parseFromType.
/// </summary>
public class ItemTexture {
    public Sprite maskSprite;
    public Sprite iconSprite;
    public Sprite borderSprite;
}
