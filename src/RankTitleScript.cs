/*
 * Writes one label per Text slot of a title bar, or hides the whole bar when the labels are null.
 */
using UnityEngine;

public class RankTitleScript : MonoBehaviour {

	[SerializeField] private UnityEngine.UI.Text[] m_Text;

	public void fillData(string[] labels){

		if (labels == null) {
			Util.hide(gameObject);
			return;
		}

		Util.show(gameObject);

		// Every slot is cleared first; with three slots and labels {"x"}, slot 0 shows x and the
		// other two stay empty.
		for (int i = 0; i < m_Text.Length; i++) {
			m_Text [i].text = string.Empty;
			if (i < labels.Length) {
				string label = labels [i];
				if (!string.IsNullOrEmpty(label)) {
					m_Text[i].text = labels[i];
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
