/// <summary>
/// Plain record of id, status, value, buy and receive values.
/// </summary>
public class CardMonthModel {
	public int id;
	public int status;
	public int value;
	public int buy;
	public int receive;
	
	public CardMonthModel() {
	}
}
