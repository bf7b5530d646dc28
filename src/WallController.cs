using UnityEngine;

/// <summary>
/// Keeps the wall invisible and passable until a Player-tagged collider enters. OnTriggerEnter
/// fires for the trigger on this GameObject.
/// </summary>
public class WallController : MonoBehaviour
{
    public GameObject wall;         // Assign a placeholder 3D wall in the Inspector
    public Collider triggerArea;    // Assign a trigger volume in the Inspector

    private MeshRenderer wallRenderer;
    private Collider wallCollider;

    void Start()
    {
        // Get the MeshRenderer and Collider of the wall
        wallRenderer = wall.GetComponent<MeshRenderer>();
        wallCollider = wall.GetComponent<Collider>();

        // Initially disable the wall
        wallRenderer.enabled = false;
        // With its collider off, the player can walk through the wall until the trigger fires.
        wallCollider.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Check if the player entered the trigger area
        if (other.CompareTag("Player"))
        {
            // Make the wall visible and solid
            wallRenderer.enabled = true;
            wallCollider.enabled = true;

            Debug.Log("Wall appeared and now blocks the player.");
        }
    }
}
