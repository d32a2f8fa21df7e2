using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class HotKeyPanel : MonoBehaviour
{
    [SerializeField]
    HotKeyScript[] m_HotKeyScripts;

    /// <summary>
    /// Each hotkey entry restores its own default.
    /// </summary>
    public void onSetDefault()
    {
        for (int i = 0; i < m_HotKeyScripts.Length; i++)
        {
            m_HotKeyScripts[i].onReset();
        }
    }

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
