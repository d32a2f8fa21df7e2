/*
 * Shows the icon and name of a newly reached rank, both set by initData, and removes itself when
 * destroy is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRankUp : MonoBehaviour
{
    public Image iconRank;
    public Text labelRank;

	public void initData(int rank,string rankName)
	{
        iconRank.sprite = Util.createSpriteRank(rank);
		labelRank.text = "" + rankName;
	}

	public void destroy()
	{
		Destroy(gameObject);
	}
	
	void Start ()
    {
	
	}

    void Update ()
    {
	
	}
}
