/// <summary>
/// Which Spine animation set Util.getSpineDataAsset / getSpineMaterial look in.
/// </summary>
public enum SpineType {
    Bomb,
    Effect,
    Hero,
    Monster,
    Pet,
    Symbol,
    Ufo
}
