using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraLookBehind : MonoBehaviour
{
    public Transform playerCamera; // Assign your player camera in the Inspector
    public float rotationSpeed = 1f; // Speed at which the camera looks behind
    public float startDelay = 2f; // Delay before the camera starts looking behind

    private Quaternion initialRotation;

    void Start()
    {
        initialRotation = playerCamera.rotation;
        StartCoroutine(LookBehind());
    }

    /// <summary>
    /// Waits startDelay seconds, then turns the camera 180 degrees about y, keeping its x and z
    /// angles as read at that moment.
    /// </summary>
    IEnumerator LookBehind()
    {
        yield return new WaitForSeconds(startDelay);

        Quaternion targetRotation = Quaternion.Euler(
            playerCamera.eulerAngles.x,
            playerCamera.eulerAngles.y + 180f,
            playerCamera.eulerAngles.z
        );

        float elapsedTime = 0f;
        // The loop lasts one second of scaled time whatever rotationSpeed is, and the final line
        // snaps exactly to the target.
        while (elapsedTime < 1f)
        {
            playerCamera.rotation = Quaternion.Slerp(playerCamera.rotation, targetRotation, elapsedTime * rotationSpeed);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        playerCamera.rotation = targetRotation;
    }
}
