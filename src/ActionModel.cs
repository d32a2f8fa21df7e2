/// <summary>
/// One activity's parsed status; timesWar stays -1 unless the server entry supplies it.
/// </summary>
public class ActionModel
{
    public int id;
    public int timesWar;
    public long timesAttack;
    public int actionStatus;
    public TimeStruct timeCountDown;
    public string descrStt;

    public ActionModel()
    {
        timesWar = -1;
    }
}
