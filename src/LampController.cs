/*
 * Flickers a lamp by toggling its light at random intervals and switching the renderer between a
 * white and a black material to match. StartFlickering starts one coroutine, which runs until
 * StopFlickering clears isFlickering; the loop then exits at its next check. StopFlickering also
 * turns the light off and sets the material to black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LampController : MonoBehaviour
{
    public Light lampLight;
    public Renderer lampRenderer;
    public Material whiteMaterial;
    public Material blackMaterial;
    private bool isFlickering = false;

    void Start()
    {
        // The material starts out matching the light's initial state, and a missing light counts
        // as off.
        UpdateMaterial(lampLight != null && lampLight.enabled);
    }

    public void StartFlickering()
    {
        if (!isFlickering)
        {
            isFlickering = true;
            if (lampLight != null)
            {
                lampLight.enabled = true;
            }
            StartCoroutine(Flicker());
        }
    }

    public void StopFlickering()
    {
        isFlickering = false;
        StopCoroutine(Flicker());
        if (lampLight != null)
        {
            lampLight.enabled = false;
        }
        UpdateMaterial(false);
    }

    IEnumerator Flicker()
    {
        while (isFlickering)
        {
            if (lampLight != null)
            {
                lampLight.enabled = !lampLight.enabled;
                UpdateMaterial(lampLight.enabled);
            }
            // Each toggle waits between 0.1 and 0.5 seconds, so one full on-off cycle takes 0.2 to
            // 1 second.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
        }
    }

    void UpdateMaterial(bool isLightOn)
    {
        if (lampRenderer != null)
        {
            lampRenderer.material = isLightOn ? whiteMaterial : blackMaterial;
        }
    }
}
