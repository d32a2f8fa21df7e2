using UnityEngine;
using UnityEngine.UI;

public class ItemChatIcon : MonoBehaviour
{
    public Image icon;
    public CallFunc onclick;

    public void Init(int id)
    {
        icon.sprite = Util.createIconChat(id);
    }

    public void IconClick()
    {
        if (onclick != null)
        {
            onclick.execute();
        }
    }



	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
