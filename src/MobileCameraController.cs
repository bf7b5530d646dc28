/*
 * Rotates this object each frame from the movement of the first touch, scaled by touchSensitivity.
 */
using UnityEngine;

public class MobileCameraController : MonoBehaviour
{
    public float touchSensitivity = 0.1f;
    private Vector2 lastTouchPosition;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Moved)
            {
                // With sensitivity 0.1, a horizontal drag of 50 pixels in one frame yaws the
                // object 5 degrees.
                Vector2 deltaPosition = touch.deltaPosition * touchSensitivity;

                // Invierte el movimiento vertical
                transform.Rotate(-deltaPosition.y, deltaPosition.x, 0);
            }
        }
    }
}
