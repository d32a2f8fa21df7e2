/*
 * The text notices received at login (MiniModel.lstInformText), one after another: NextClick shows
 * the next one and closes the popup after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformText : MonoBehaviour {
    [SerializeField] private Text m_TxtTitle;
    [SerializeField] private Text m_TxtContent;

    private int m_Index = -1;

    public void NextClick() {
        m_Index++;
        if (m_Index >= MiniModel.Instance.lstInformText.Count) {
            Destroy(gameObject);
            return;
        }
        InformModel model = MiniModel.Instance.lstInformText[m_Index];
        m_TxtTitle.text = model.title;
        m_TxtContent.text = model.content;
    }

    public static void showYourSelf() {
        if (MiniModel.Instance.lstInformText.Count == 0) {
            return;
        }
        GameObject go = Instantiate(Util.createPrefab("Prefabs/HomeScene/InformText")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<InformText>().NextClick();
    }
}
