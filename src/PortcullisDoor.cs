using UnityEngine;

/// <summary>
/// Lowers the door toward targetYPosition once the player comes within activationDistance of this
/// object, which need not be the door transform itself.
/// </summary>
public class PortcullisDoor : MonoBehaviour
{

    public float targetYPosition = 0f;  // Base level target Y position
    public float speed = 2f;            // Speed of movement
    public float activationDistance = 5f; // Distance to trigger movement
    public Transform door;              // Portcullis door transform
    public Transform player;            // Player transform

    private bool isMoving = false;  // Flag to check if the door is currently moving

    void Update()
    {
        // Calculate the distance between the player and the door
        float distance = Vector3.Distance(player.position, this.transform.position);

        // Check if the player is within the specified distance and door is not already moving
        if (distance < activationDistance && !isMoving)
        {
            // Only reaching the target clears this flag. If the player stays close, it is set
            // again, but the door is already at the target, so nothing changes.
            isMoving = true;  // Start moving the door only once
        }

        // If the door is moving, update its position
        if (isMoving)
        {
            MoveDoorDown();
        }
    }

    void MoveDoorDown()
    {
        Vector3 doorPosition = door.position;

        // Move the door towards the target Y position (level of the tilemap)
        doorPosition.y = Mathf.MoveTowards(door.position.y, targetYPosition, speed * Time.deltaTime);

        // Set the new position of the portcullis door
        door.position = doorPosition;

        // If the door has reached the target position, stop moving
        if (door.position.y == targetYPosition)
        {
            // Exact equality is reached because MoveTowards returns the target itself once the
            // remaining gap is smaller than one step.
            isMoving = false;  // Stop the door from moving
        }
    }
}
