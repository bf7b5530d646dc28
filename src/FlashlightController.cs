/*
 * Toggles the assigned light on or off each time F is pressed.
 */
using UnityEngine;

public class FlashlightController : MonoBehaviour
{
    public Light flashlight;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            flashlight.enabled = !flashlight.enabled;
        }
    }
}
