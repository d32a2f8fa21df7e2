/*
 * An image notice received at login: the picture named by the notice (from the inform pack) and
 * its title.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformImage : MonoBehaviour {
    [SerializeField] private Text m_TxtTitle;
    [SerializeField] private Image m_ImgInform;

    public void fillData(InformModel model) {
        m_TxtTitle.text = model.title;
        m_ImgInform.sprite = Util.createSpriteInform(model.content);
    }

    public void CloseClick() {
        Destroy(gameObject);
    }

    public static void showYourSelf(InformModel model) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/HomeScene/InformImage")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<InformImage>().fillData(model);
    }
}
