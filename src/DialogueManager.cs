/*
 * Shows a given string in a UI text element by activating its dialogue box, and hides the box
 * again when EndDialogue is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public Text dialogueText;
    public GameObject dialogueBox;

    public void StartDialogue(string dialogue)
    {
        dialogueBox.SetActive(true);
        dialogueText.text = dialogue;
    }

    public void EndDialogue()
    {
        dialogueBox.SetActive(false);
    }
}
