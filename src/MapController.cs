/*
 * Pressing M shows the map UI when it is hidden and hides it when it is shown.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public GameObject mapUI;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            mapUI.SetActive(!mapUI.activeSelf);
        }
    }
}
