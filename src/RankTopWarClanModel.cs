/// <summary>
/// Holds one rank row; stt starts as "0" so int.Parse succeeds on an unset row.
/// </summary>
public class RankTopWarClanModel
{
    public int itemId;
    public string stt;
    public string nameItem;
    public int score;
    public int lien_thang;
    public RankTopWarClanModel()
    {
        stt = "0";
        score = 0;
    }
}
