using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemRankMaterialAction : MonoBehaviour
{
    public Image iconMaterial;
	public Image border;

    public void initData(int idMaterial, int rank)
    {
        iconMaterial.sprite = Util.createSpriteMaterial(idMaterial);
		border.sprite = Util.createSpriteBorder(rank, "round");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
