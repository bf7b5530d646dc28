using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneTransition : MonoBehaviour
{
    public void StartGame()
    {
        // Start the coroutine to load scenes asynchronously
        StartCoroutine(LoadLoadingScreen());
    }

    private IEnumerator LoadLoadingScreen()
    {
        // Load the LoadingScreen scene asynchronously
        AsyncOperation loadingScreen = SceneManager.LoadSceneAsync("LoadingScreen");
        // GameScene is requested only after LoadingScreen has replaced the current scene, so the
        // loading screen shows while the game loads.
        yield return loadingScreen;  // Wait for LoadingScreen to fully load

        // Then, load the GameScene asynchronously
        AsyncOperation gameScene = SceneManager.LoadSceneAsync("GameScene");
        while (!gameScene.isDone)   // Wait until GameScene is fully loaded
        {
            yield return null;
        }
    }
}
