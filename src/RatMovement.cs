using UnityEngine;

/// <summary>
/// Runs the rat from startSpot toward endSpot, then deactivates it.
/// </summary>
public class RatMovement : MonoBehaviour
{
    public Transform startSpot;  // Starting position
    public Transform endSpot;    // Ending position
    public float speed = 2f;     // Speed of the rat's movement

    private bool movingToEnd = true;  // Direction of movement

    /// <summary>
    /// Snaps the rat to startSpot whatever its placement in the scene.
    /// </summary>
    void Start()
    {
        // Set the initial position to the starting spot
        transform.position = startSpot.position;
    }

    void Update()
    {
        MoveRat();  // Constant movement towards the target
    }

    void MoveRat()
    {
        Transform target = movingToEnd ? endSpot : startSpot;  // Determine the target position

        // Move towards the target position
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        // If the rat has reached the endSpot, stop moving and hide it
        if (Vector3.Distance(transform.position, endSpot.position) < 0.1f && movingToEnd)
        {
            // The 0.1 unit margin ends the run near endSpot. Deactivating the object also stops
            // Update, so the rat moves no further.
            HideRat();  // Hide the rat once it reaches the end position
        }
    }

    void HideRat()
    {
        // Disable the rat game object
        gameObject.SetActive(false);
    }
}
