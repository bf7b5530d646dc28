/*
 * Checks each frame whether the player is within range of this door and shows a prompt while they
 * are close. Pressing E in range ends the run: the escape canvas appears, time stops and the
 * cursor is freed so its buttons can be clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorInteraction : MonoBehaviour
{
    public float interactionRange = 3.0f;
    public GameObject escapeMessageUI;
    public GameObject escapedCanvasUI;
    public Transform player;
    private bool isNearDoor = false;

    void Start()
    {
        escapeMessageUI.SetActive(false);
        escapedCanvasUI.SetActive(false);
        // Locks and hides the cursor for first-person play; Escape undoes both for the escaped
        // screen.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Update()
    {
        float distance = Vector3.Distance(player.position, transform.position);
        if (distance <= interactionRange)
        {
            isNearDoor = true;
            escapeMessageUI.SetActive(true);
            if (Input.GetKeyDown(KeyCode.E) && isNearDoor)
            {
                Escape();
            }
        }
        else
        {
            isNearDoor = false;
            escapeMessageUI.SetActive(false);
        }
    }

    void Escape()
    {
        escapeMessageUI.SetActive(false);
        escapedCanvasUI.SetActive(true);
        // Freezing timeScale stops scaled time; ReturnToMainMenu sets it back to 1 before loading,
        // because the value carries over into the next scene.
        Time.timeScale = 0f;
        // Disabling this component stops Update, so the prompt is not shown again behind the
        // escaped screen.
        enabled = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void ReturnToMainMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
