/// <summary>
/// The screen a top bar sits on (TopBarController.type).
/// </summary>
public enum SCENE_ENUM {
    HomeScene,
    RoomScene,
    LuckySpinScene,
    UpgradeBoomScene,
    ShopScene
}
