/*
 * Holds Inspector-assigned references to a gadget tile's icon, border, name, level, HP and attack
 * texts and their containers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGadget : MonoBehaviour {
    [SerializeField] private Image m_ImgItem;
    [SerializeField] private Image m_ImgBorder;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtLevel;
    [SerializeField] private Text m_TxtHp;
    [SerializeField] private Text m_TxtAtk;
    [SerializeField] private GameObject m_GoHp;
    [SerializeField] private GameObject m_GoAtk;

    public void onClick() {
    }
    

    // Use this for initialization
    void Start() {

    }
    
    // Update is called once per frame
    void Update() {
    
    }
}
