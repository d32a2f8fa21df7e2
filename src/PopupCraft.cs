/*
 * A MonoBehaviour with only an empty constructor and empty lifecycle methods, holding no state.
 */
using UnityEngine;

public class PopupCraft : MonoBehaviour
{
    public PopupCraft()
    {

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
