/*
 * Touch version of the door exit. Each frame it shows a prompt and a button while the player is
 * within interactionRange. Pressing the button, whose listener is added in Start, opens the
 * escaped canvas and frees the cursor; time is not paused here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MobileDoorInteraction : MonoBehaviour
{
    public float interactionRange = 3.0f;
    public Transform player;
    public Canvas escapedCanvas;
    public Text interactionText;
    public Button interactionButton;
    public string mainMenuSceneName = "MainMenu";
    private bool isPlayerNearDoor = false;

    void Start()
    {
        interactionText.gameObject.SetActive(false);
        interactionButton.gameObject.SetActive(false);
        escapedCanvas.gameObject.SetActive(false);

        interactionButton.onClick.AddListener(InteractWithDoor);
    }

    void Update()
    {
        // Distance is measured from this door to the player, so interactionRange is a radius
        // around the door.
        float distance = Vector3.Distance(transform.position, player.position);

        if (distance <= interactionRange)
        {
            interactionText.gameObject.SetActive(true);
            interactionButton.gameObject.SetActive(true);
            isPlayerNearDoor = true;
        }
        else
        {
            interactionText.gameObject.SetActive(false);
            interactionButton.gameObject.SetActive(false);
            isPlayerNearDoor = false;
        }
    }

    public void InteractWithDoor()
    {
        // The button is hidden when the player is out of range, but this method is public, so it
        // checks the flag again itself.
        if (isPlayerNearDoor)
        {
            escapedCanvas.gameObject.SetActive(true);
            interactionText.gameObject.SetActive(false);
            interactionButton.gameObject.SetActive(false);
            // Disabling the component stops Update, so the prompt and button are not shown again
            // over the escaped canvas.
            enabled = false;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    public void ReturnToMainMenu()
    {
        // Loads the configured scene name, which defaults to MainMenu.
        SceneManager.LoadScene(mainMenuSceneName);
    }
}
