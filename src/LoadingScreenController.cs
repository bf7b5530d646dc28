using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenController : MonoBehaviour
{
    public string targetSceneName = "GameScene"; // Asegúrate de que sea el nombre correcto en tu proyecto

    void Start()
    {
        StartCoroutine(LoadTargetSceneAfterDelay());
    }

    /// <summary>
    /// Loads targetSceneName after a two-second pause. A null or empty name only logs an error.
    /// </summary>
    IEnumerator LoadTargetSceneAfterDelay()
    {
        yield return new WaitForSeconds(2f); // Ajusta el tiempo según lo necesites

        if (!string.IsNullOrEmpty(targetSceneName))
        {
            SceneManager.LoadScene(targetSceneName);
        }
        else
        {
            Debug.LogError("Scene name is empty. Cannot load the scene.");
        }
    }
}
