using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The asset packs (bundles) loaded at login, by pack name. Util asks here first and loads from
/// Resources when the answer is null (pack not loaded or asset not in it).
/// </summary>
public class GGAssetManager
{
    public static GGAssetManager Instance = new GGAssetManager();

    public Dictionary<string, AssetVersion> dictAsset = new Dictionary<string, AssetVersion>();

    public void addAssetBundle(string name, AssetVersion asset)
    {
        dictAsset[name] = asset;
    }

    public Object getObject(string pack, string name)
    {
        AssetVersion asset;
        if (string.IsNullOrEmpty(pack) || !dictAsset.TryGetValue(pack, out asset) || asset.bundle == null)
        {
            return null;
        }
        return asset.bundle.LoadAsset(name);
    }

    public Sprite getSprite(string pack, string name)
    {
        return getObject(pack, name) as Sprite;
    }

    public TextAsset getTextAsset(string pack, string name)
    {
        return getObject(pack, name) as TextAsset;
    }
}
