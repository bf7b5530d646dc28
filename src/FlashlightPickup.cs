/*
 * Lets the player pick up this flashlight by pressing E while inside its trigger and aiming the
 * main camera at it. Pickup parents the flashlight to the hand and turns its light on. If they are
 * assigned, it also starts the lamp flickering and begins two five-second timers: one stops the
 * flicker and the other activates the enemy. Entering and leaving the trigger shows and hides the
 * optional prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlashlightPickup : MonoBehaviour
{
    public Transform playerHand;
    public Light flashlight;
    public EnemyAI enemyAI;
    public GameObject pickupMessage;
    public LampController lampController;
    private bool isNearby = false;
    /// <summary>
    /// Guards Pickup, so the reparenting and the timers run once.
    /// </summary>
    private bool isPickedUp = false;

    void Start()
    {
        if (pickupMessage != null)
        {
            pickupMessage.SetActive(false);
        }
    }

    void Update()
    {
        if (isNearby && Input.GetKeyDown(KeyCode.E) && IsLookingAtFlashlight())
        {
            Pickup();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isNearby = true;
            Debug.Log("Player entered the trigger. Showing pickup message.");
            ShowPickupMessage(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isNearby = false;
            Debug.Log("Player exited the trigger. Hiding pickup message.");
            ShowPickupMessage(false);
        }
    }

    void Pickup()
    {
        if (!isPickedUp)
        {
            isPickedUp = true;
            // Zeroing the local position and rotation after parenting snaps the flashlight to the
            // hand's origin and orientation.
            transform.SetParent(playerHand);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            flashlight.enabled = true;
            ShowPickupMessage(false);

            if (lampController != null)
            {
                lampController.StartFlickering();
                StartCoroutine(StopFlickeringAfterDelay());
            }

            if (enemyAI != null)
            {
                // The enemy activates five seconds after pickup, on its own timer separate from
                // the flicker one.
                StartCoroutine(ActivateEnemyAfterDelay());
            }
        }
    }

    IEnumerator ActivateEnemyAfterDelay()
    {
        yield return new WaitForSeconds(5f);
        enemyAI.ActivateEnemy();
    }

    IEnumerator StopFlickeringAfterDelay()
    {
        yield return new WaitForSeconds(5f);
        if (lampController != null)
        {
            lampController.StopFlickering();
        }
    }

    bool IsLookingAtFlashlight()
    {
        RaycastHit hit;
        // Scaling by 10 only affects the direction; with no distance given the raycast is
        // unbounded, so the trigger check in Update is what limits the range.
        Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward) * 10;
        if (Physics.Raycast(Camera.main.transform.position, forward, out hit))
        {
            // Returns true only when the first collider hit belongs to this object, so anything in
            // front of it blocks the pickup.
            return hit.transform == transform;
        }
        return false;
    }

    void ShowPickupMessage(bool show)
    {
        if (pickupMessage != null)
        {
            pickupMessage.SetActive(show);
        }
    }
}
