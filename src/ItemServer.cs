using UnityEngine;
using UnityEngine.UI;

public class ItemServer : MonoBehaviour
{
    public Text labelServer;
    public int id;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void itemClicked()
    {
        // Needs a scene object named "Script" that carries a LoginScene.
        GameObject.Find("Script").GetComponent<LoginScene>().selectServer(id);
    }
}
