// Stand-in for the on-screen joystick asset that the scripts reach as "CNJoystick.Y": it keeps a usable flag.
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
    public bool usable = true;

    public void setUsableFalse() => usable = false;
}
