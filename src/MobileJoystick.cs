/*
 * Moves this object in its local X/Z plane toward the direction of a joystick handle's offset from
 * its anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileJoystick : MonoBehaviour
{
    public float movementSpeed = 5f;
    public RectTransform joystickHandle;
    private Vector2 inputDirection;

    void Update()
    {
        // Normalizing drops the distance, so any non-zero offset moves at full speed, while zero
        // stays zero and fails the 0.1 check.
        inputDirection = joystickHandle.anchoredPosition.normalized;

        if (inputDirection.magnitude > 0.1f)
        {
            Vector3 movement = new Vector3(inputDirection.x, 0, inputDirection.y);
            transform.Translate(movement * movementSpeed * Time.deltaTime);
        }
    }
}
