// Stand-in for the CnControls on-screen joystick plugin: the settings the game sets, no touch input here.
using UnityEngine;
using UnityEngine.UI;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public float MovementRange = 50f;
        public bool SnapsToFinger = true;
        public bool SnapsToFingerOne;
        public bool isActive = true;
        public Image JoystickBase;
        public Image Stick;
    }

    public class Dpad : MonoBehaviour { }
}
