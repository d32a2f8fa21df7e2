/*
 * Shows one boss type entry in a rank list. Even idItem values show the first background and odd
 * values the second. A click runs the optional onClick callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTypeBossRank : MonoBehaviour {

	public Text nameBoss;
	public GameObject bgr_1;
	public GameObject bgr_2;
	public CallFunc onClick;

	public void initItem(int idItem, string nameB)
	{
		if(idItem%2 == 0)
		{
			Util.hide(bgr_2);
			Util.show(bgr_1);
		}
		else
		{
			Util.hide(bgr_1);
			Util.show(bgr_2);
		}

		nameBoss.text = nameB;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void itemClick()
	{
		if(onClick != null)
		{
			onClick.execute();
		}
	}
}
