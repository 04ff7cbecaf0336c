// Stands in for the outside on-screen joystick script (Joystick): the host's stick and tilt
// commands set position (-1..1 on each axis) while held; Disable turns it off and centres it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 position;

    public void Disable()
    {
        enabled = false;
        position = Vector2.zero;
    }
}
