/*
 * Sets the panel controller's mode from three UI toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerCheck : MonoBehaviour
{
    public PanelController mPanelController;
    public Toggle mToggleFixed;
    public Toggle mToggleDPad;
    public Toggle mToggleFollowFinger;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Checks the toggles in the order fixed, D-pad, follow-finger and applies the first one that
    /// is on; if none is on, SetMode isn't called and the mode stays as it was.
    /// </summary>
    public void ToggleValueChanged()
    {
        if (mToggleFixed.isOn)
        {
            mPanelController.SetMode(PanelController.ControllerMode.FIXED_MODE);
        }
        else if (mToggleDPad.isOn)
        {
            mPanelController.SetMode(PanelController.ControllerMode.DPAD_MODE);
        }
        else if (mToggleFollowFinger.isOn)
        {
            mPanelController.SetMode(PanelController.ControllerMode.FOLLOW_FINGER_MODE);
        }
    }
}
