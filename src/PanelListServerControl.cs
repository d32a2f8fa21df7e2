/*
 * Builds and shows the server picker. The static ShowYourSelt instantiates the panel prefab under
 * Util.CanvasPanel and calls InitListServer, which hides the three sections and removes rows it
 * generated on an earlier call. It then fills the recent and recommended slots and adds one row
 * per server to the other section. Each ItemServer gets the server's index in the passed list as
 * its id, and CloseClick slides the content up and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class PanelListServerControl : MonoBehaviour
{
	public Transform serverRecent;
	public Transform serverImportant;
	public Transform serverOther;
	public GameObject content;
	public RectTransform lstContent;

	public void InitListServer (List<ServerModel> lstServer)
	{
		lstContent.localPosition = Vector3.zero;
		Util.hide (serverRecent.gameObject);
		Util.hide (serverImportant.gameObject);
		Util.hide (serverOther.gameObject);

		// Only children named Itemserver are removed; these are the rows this method itself
		// creates below, so any other children of the section stay.
		foreach (Transform obj in serverOther) 
		{
			if (obj.name.Equals ("Itemserver")) 
			{
				Destroy (obj.gameObject);
			}
		}

		for (int i = 0; i < lstServer.Count;i ++) 
		{
			// The activeSelf check means only the first playing server fills the recent slot; e.g.
			// with servers 2 and 5 both playing, the slot's id stays 2. The recommended slot works
			// the same way.
			if (lstServer[i].playing == true && serverRecent.gameObject.activeSelf == false) {
				Util.show (serverRecent.gameObject);
				serverRecent.GetComponentInChildren<ItemServer>().id = i;
				serverRecent.GetComponentInChildren<ItemServer>().labelServer.text = lstServer[i].serverName;
			}

			if (lstServer[i].recommend == true && serverImportant.gameObject.activeSelf == false) {
				Util.show (serverImportant.gameObject);
				serverImportant.GetComponentInChildren<ItemServer>().id = i;
				serverImportant.GetComponentInChildren<ItemServer>().labelServer.text = lstServer[i].serverName;
			}
		}

		for(int i = 0; i< lstServer.Count; i++)
		{
			Util.show (serverOther.gameObject);
			Object objPrefab = Util.createPrefab ("Prefabs/LoginScene/Itemserver_1");
			GameObject gameObj = (GameObject)Instantiate(objPrefab)  as GameObject; 
			gameObj.name = "Itemserver";
			gameObj.transform.SetParent (serverOther);
			gameObj.transform.localScale = Vector3.one;

			gameObj.GetComponent<ItemServer> ().id = i;
			gameObj.GetComponent<ItemServer> ().labelServer.text = lstServer [i].serverName;
		}

		StartCoroutine (Util.PopupMove (content, Vector3.zero, true, null, 0.5f));
	}

	public void CloseClick()
	{
		StartCoroutine (Util.PopupMove (content, new Vector3(0, 800, 0), false, new CallFunc (new CallFunc.CallBack2 (delegate() {
			Util.hide(gameObject);
		})), 0.5f));
	} 

	void Start()
	{

	}

	void Update()
	{

	}

	public static GameObject ShowYourSelt(List<ServerModel> lstServer)
	{
		Object objPrefab = Util.createPrefab("Prefabs/LoginScene/PanelListServer");
		GameObject obj = (GameObject)Instantiate(objPrefab)  as GameObject; 
		obj.transform.SetParent(Util.CanvasPanel);
		obj.GetComponent<PanelListServerControl>().InitListServer(lstServer);
		return obj;
	}
}
