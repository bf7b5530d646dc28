using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Starts with a blurred view, sharpens it over about two seconds, then shows one line of dialogue
/// for three seconds.
/// </summary>
public class WakeUpSequence : MonoBehaviour
{
    public PostProcessVolume postProcessVolume;  // Postprocessing volume
    private DepthOfField depthOfField;           // Depth of field control
    public Text dialogueText;                   // UI text to display dialogue

    void Start()
    {
        // Ensure the PostProcessVolume is assigned
        if (postProcessVolume == null)
        {
            Debug.LogError("PostProcessVolume is not assigned!");
            // Returning here skips the coroutine, so neither the focus change nor the dialogue
            // ever happens.
            return;
        }

        // Get the Depth of Field effect from the Post Process Volume
        postProcessVolume.profile.TryGetSettings(out depthOfField);

        // Set initial Depth of Field settings (blurry start)
        if (depthOfField != null)
        {
            // A focus distance of 0.1 blurs almost everything beyond arm's length.
            depthOfField.focusDistance.value = 0.1f;  // Start with blurry effect
        }

        // Initialize dialogue text (empty at the start)
        dialogueText.text = "";

        // Start the wake-up sequence
        StartCoroutine(WakeUp());
    }

    // Wake-up sequence (clear vision and dialogue)
    IEnumerator WakeUp()
    {
        // Wait for 2 seconds before starting the wake-up process
        yield return new WaitForSeconds(2f);

        // Gradually increase Depth of Field focus (simulating waking up)
        for (float t = 0; t < 1; t += Time.deltaTime / 2f)  // Over 2 seconds
        {
            // t grows by deltaTime/2 each frame, so 0 to 1 takes about 2 s. At t=0.5 the focus is
            // 5.05. The loop exits before t reaches 1, so the last value may fall just short of
            // 10.
            if (depthOfField != null)
            {
                depthOfField.focusDistance.value = Mathf.Lerp(0.1f, 10f, t);  // Transition from blur to clear vision
            }
            yield return null;
        }

        // Display the first dialogue after waking up
        dialogueText.text = "What happened...? Where am I..?";

        // Wait for 3 seconds so the player can read the dialogue
        yield return new WaitForSeconds(3f);

        // Clear dialogue (leaving the scene empty)
        dialogueText.text = "";
    }
}
