/*
 * Loads the saved volume, or 1 if none is stored, into the slider and the audio source, then saves
 * every slider change to PlayerPrefs under the volume key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionsMenuController : MonoBehaviour
{
    public Slider volumeSlider;
    public AudioSource audioSource;

    void Start()
    {
        float savedVolume = PlayerPrefs.GetFloat("volume", 1f);
        volumeSlider.value = savedVolume;
        audioSource.volume = savedVolume;

        // The listener is added after the slider is set, so the initial value is not saved again.
        volumeSlider.onValueChanged.AddListener(SetVolume);
    }

    public void SetVolume(float volume)
    {
        audioSource.volume = volume;
        PlayerPrefs.SetFloat("volume", volume);
    }
}
