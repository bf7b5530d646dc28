/*
 * Plays the assigned music when this object starts in the scene named MainMenu, and stops it on
 * any frame where the active scene has a different name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuMusic : MonoBehaviour
{
    public AudioSource mainMenuMusic;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            PlayMainMenuMusic();
        }
    }

    void PlayMainMenuMusic()
    {
        if (mainMenuMusic != null && !mainMenuMusic.isPlaying)
        {
            mainMenuMusic.Play();
        }
    }

    void Update()
    {
        // Runs every frame, so the music stops right after a scene change for as long as this
        // object still exists.
        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
            StopMainMenuMusic();
        }
    }

    void StopMainMenuMusic()
    {
        if (mainMenuMusic != null && mainMenuMusic.isPlaying)
        {
            mainMenuMusic.Stop();
        }
    }
}
