/// <summary>
/// A flying unit (drawn by GameScene.addUnitMovingUI).
/// </summary>
public class UnitMoving : Unit
{
	public UnitMovingUI gameObj;
}
