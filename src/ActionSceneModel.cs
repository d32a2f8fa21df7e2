// the activities' attack counts (UserModel.actionSceneModel)
public class ActionSceneModel
{
	public ActionModel actionGoldHunting = new ActionModel();
	public ActionModel actionBoss = new ActionModel();
	public ActionModel actionMaterial = new ActionModel();
	// set when the counts changed, the activity scene then asks for the status again
	public bool updateInfo;
}
