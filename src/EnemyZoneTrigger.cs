/*
 * Runs a single death sequence when a collider tagged Player enters this trigger. Audio listening
 * moves from the main camera to a jumpscare camera, the optional sound and spotlight start, the
 * enemy plays its jumpscare animation, and the main camera turns toward the enemy. After the turn
 * and a further two seconds, the jumpscare camera, its listener and the spotlight are switched off
 * again. Then the game-over screen appears with a free cursor. isPlayerDead keeps the sequence
 * from starting twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyZoneTrigger : MonoBehaviour
{
    public Transform player;
    public Camera mainCamera;
    public Camera jumpscareCamera;
    public EnemyAI enemyAI;
    public Animator enemyAnimator;
    public float cameraTurnDuration = 2f;
    public string jumpscareAnimationName = "Jumpscare";
    public GameObject gameOverScreen;
    public AudioSource jumpscareAudioSource;
    public Light jumpscareSpotlight;
    private bool isPlayerDead = false;

    void Start()
    {
        // Only the main camera renders and listens at start, because Unity expects a single active
        // AudioListener in a scene.
        jumpscareCamera.enabled = false;

        if (jumpscareCamera.GetComponent<AudioListener>() != null)
        {
            jumpscareCamera.GetComponent<AudioListener>().enabled = false;
        }

        gameOverScreen.SetActive(false);

        if (jumpscareSpotlight != null)
        {
            jumpscareSpotlight.enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isPlayerDead)
        {
            StartCoroutine(TriggerJumpscare());
        }
    }

    IEnumerator TriggerJumpscare()
    {
        // Set first, so any further trigger entries while the coroutine runs do not start a second
        // sequence.
        isPlayerDead = true;

        // The main listener is turned off before the jumpscare listener is turned on, which keeps
        // a single listener active at any time.
        mainCamera.GetComponent<AudioListener>().enabled = false;
        jumpscareCamera.enabled = true;
        jumpscareCamera.GetComponent<AudioListener>().enabled = true;

        if (jumpscareAudioSource != null)
        {
            jumpscareAudioSource.Play();
            Debug.Log("Playing jumpscare sound");
        }

        if (jumpscareSpotlight != null)
        {
            jumpscareSpotlight.enabled = true;
            Debug.Log("Spotlight turned on");
        }

        enemyAnimator.Play(jumpscareAnimationName);
        Debug.Log("Playing jumpscare animation");

        // Waiting on the nested coroutine means the two-second hold starts only after the camera
        // has finished turning.
        yield return StartCoroutine(TurnCameraTowardsEnemy());
        yield return new WaitForSeconds(2f);

        jumpscareCamera.enabled = false;
        jumpscareCamera.GetComponent<AudioListener>().enabled = false;
        mainCamera.GetComponent<AudioListener>().enabled = true;

        if (jumpscareSpotlight != null)
        {
            jumpscareSpotlight.enabled = false;
            Debug.Log("Spotlight turned off");
        }

        gameOverScreen.SetActive(true);
        Debug.Log("Player is dead. Game over.");
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    IEnumerator TurnCameraTowardsEnemy()
    {
        // The target direction is measured from the player's position, not from the camera's
        // position.
        Vector3 directionToEnemy = enemyAI.transform.position - player.position;
        Quaternion targetRotation = Quaternion.LookRotation(directionToEnemy);

        float timeElapsed = 0f;
        Quaternion initialRotation = mainCamera.transform.rotation;

        while (timeElapsed < cameraTurnDuration)
        {
            // Interpolates from the fixed starting rotation by the elapsed fraction; with a
            // duration of 2, after 0.5 s the camera is a quarter of the way round. The loop ends
            // before the fraction reaches 1, so the assignment after it snaps the camera to the
            // exact target.
            mainCamera.transform.rotation = Quaternion.Slerp(initialRotation, targetRotation, timeElapsed / cameraTurnDuration);
            timeElapsed += Time.deltaTime;
            yield return null;
        }

        mainCamera.transform.rotation = targetRotation;
    }
}
