/*
 * Toggles a light from a UI button, using its own on/off flag that starts off and is applied to
 * the light in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileFlashlight : MonoBehaviour
{
    public Light flashlight;
    public Button flashlightButton;

    private bool isFlashlightOn = false;

    void Start()
    {
        if (flashlight != null)
        {
            flashlight.enabled = isFlashlightOn;
        }
        flashlightButton.onClick.AddListener(ToggleFlashlight);
    }

    public void ToggleFlashlight()
    {
        isFlashlightOn = !isFlashlightOn;
        flashlight.enabled = isFlashlightOn;
    }
}
