/// <summary>
/// Plain record of a character's name, min and max bounds for boom, lenght and speed, and four
/// float stats.
/// </summary>
public class CharacterModel {
	public int id;
	public string name;
	public int boom_min;
	public int boom_max;
	public int lenght_min;
	public int lenght_max;
	public float speed_min;
	public float speed_max;
	public float hp;
	public float atk;
	public float shp;
	public float satk;
	
	public CharacterModel() {
	}
}
