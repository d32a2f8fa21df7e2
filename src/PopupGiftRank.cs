/*
 * Shows a popup that lists the keys of DatabaseModel's dataRank in a vertical pool, with each cell
 * filled by ItemGiftRank from one key. Start first sets the content to scale zero and shows
 * loading, then scales it up. Only when that animation ends does it fill the pool and hide
 * loading. onClose scales the content down and then destroys the popup.
 */
using UnityEngine;

public class PopupGiftRank : MonoBehaviour {

	[SerializeField] private VerticalPoolGroup m_PoolRank;
	[SerializeField] private GameObject m_GoContent;

	public void onClose(){
		StartCoroutine (Util.PopupScale (m_GoContent, Vector3.zero, false, new CallFunc (() => {
			Destroy(gameObject);
		}), 0.5f));
	}

	// Use this for initialization
	void Start () {
		m_PoolRank.howToUseCellData (delegate(GameObject go, object data) {
			go.GetComponent<ItemGiftRank>().fillData((int)data);
		});

		System.Collections.Generic.List<object> adapter = new System.Collections.Generic.List<object>();
		// Walks the keys from last to first, so keys enumerated as A, B, C are added as C, B, A.
		for(int i = DatabaseModel.getInstance().dataRank.Count - 1; i>=0; i--){
			int key = System.Linq.Enumerable.ElementAt(DatabaseModel.getInstance().dataRank.Keys, i);
			adapter.Add(key);
		}

		m_GoContent.transform.localScale = Vector3.zero;
		Game.GetInstance().mNetController.showLoadingNow ();
		StartCoroutine (Util.PopupScale (m_GoContent, Vector3.one, true, new CallFunc(()=>{
			if (adapter.Count > 0) {
				m_PoolRank.setAdapter (adapter, true);
			}
			Game.GetInstance().mNetController.hiddenLoading();
		}), 0.5f));
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static void showYourSelf(){
		GameObject gameObj = Instantiate (Util.createPrefab ("Prefabs/HomeScene/PopupGiftRank")) as GameObject;
		gameObj.transform.SetParent (Util.CanvasPopupPanel);
	}
}
