/*
 * First-person controller built on a Rigidbody. Each frame it reads the movement axes, the sprint
 * key, jump and mouse look, then bobs the camera and chooses a looping footstep clip. Ground state
 * comes from two sources, a short downward raycast in FixedUpdate and collision callbacks on
 * objects tagged Ground, and both jumping and footstep audio read it. Horizontal look turns the
 * whole body, while vertical look tilts only the camera.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float walkSpeed = 5f;
    public float sprintSpeed = 10f;
    public float jumpForce = 5f;
    public float mouseSensitivity = 2f;
    public Transform playerCamera;

    private bool isCrouching = false;
    private Rigidbody rb;
    private float verticalLookRotation;
    private bool isGrounded;
    private float currentSpeed;

    public float bobbingSpeed = 7.5f;
    public float bobbingAmount = 0.07f;
    public Vector3 spawnDirection = Vector3.forward;
    private float defaultYPos = 0f;
    private float bobbingTimer = 0f;

    public AudioSource audioSource;
    public AudioClip walkClip;
    public AudioClip runClip;

    private bool isWalking = false;
    private bool isRunning = false;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Cursor.lockState = CursorLockMode.Locked;
        currentSpeed = walkSpeed;
        // Stores the camera's resting height; head bobbing swings around it and eases back to it
        // when the player stops.
        defaultYPos = playerCamera.localPosition.y;
        transform.forward = spawnDirection;

        if (audioSource != null)
        {
            audioSource.loop = true;
        }
    }

    void Update()
    {
        HandleMovement();
        HandleJump();
        HandleLook();
        HandleHeadBobbing();
        HandleAudio();
    }

    void HandleMovement()
    {
        float moveX = Input.GetAxis("Horizontal");
        float moveZ = Input.GetAxis("Vertical");

        // Walking means either axis is beyond 0.1. Running only reflects LeftShift, so holding it
        // while standing still sets isRunning but plays no sound.
        isWalking = Mathf.Abs(moveX) > 0.1f || Mathf.Abs(moveZ) > 0.1f;
        isRunning = Input.GetKey(KeyCode.LeftShift);

        currentSpeed = isRunning ? sprintSpeed : walkSpeed;

        Vector3 move = (transform.right * moveX + transform.forward * moveZ) * currentSpeed * Time.deltaTime;
        // Moves by this frame's share of speed; for example, walkSpeed 5 at 60 fps gives about
        // 0.083 units per frame.
        rb.MovePosition(rb.position + move);
    }

    void HandleJump()
    {
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        }
    }

    void HandleLook()
    {
        // At 60 fps, one unit of mouse axis turns 2 × 1/60 × 120 = 4 degrees with the default
        // sensitivity.
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime * 120f;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime * 120f;

        verticalLookRotation -= mouseY;
        // Pitch is clamped to ±90 degrees, so the camera cannot flip over the top.
        verticalLookRotation = Mathf.Clamp(verticalLookRotation, -90f, 90f);
        playerCamera.localRotation = Quaternion.Euler(verticalLookRotation, 0f, 0f);

        transform.Rotate(Vector3.up * mouseX);
    }

    void HandleHeadBobbing()
    {
        if (isWalking)
        {
            // Running advances the phase 1.5 times faster: with bobbingSpeed 7.5 that is 11.25
            // radians per second, giving a cycle of about 0.56 s instead of 0.84 s.
            bobbingTimer += Time.deltaTime * (isRunning ? bobbingSpeed * 1.5f : bobbingSpeed);
            playerCamera.localPosition = new Vector3(
                playerCamera.localPosition.x,
                defaultYPos + Mathf.Sin(bobbingTimer) * bobbingAmount,
                playerCamera.localPosition.z
            );
        }
        else
        {
            // Resetting the timer restarts the next bob from the neutral phase, while the height
            // eases back by a factor of 10 × deltaTime each frame instead of snapping.
            bobbingTimer = 0f;
            playerCamera.localPosition = new Vector3(
                playerCamera.localPosition.x,
                Mathf.Lerp(playerCamera.localPosition.y, defaultYPos, Time.deltaTime * 10f),
                playerCamera.localPosition.z
            );
        }
    }

    void FixedUpdate()
    {
        CheckGroundStatus();
    }

    void CheckGroundStatus()
    {
        // The ray starts at the body's origin and reaches 1.1 units, so the origin must be within
        // that distance above a surface for the player to count as grounded.
        isGrounded = Physics.Raycast(transform.position, Vector3.down, 1.1f);
    }

    private void OnCollisionStay(Collision collision)
    {
        // Contact with a Ground-tagged collider also marks the player as grounded, even where the
        // raycast misses; leaving such a collider clears the flag until the next raycast hits.
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            isGrounded = false;
        }
    }

    void HandleAudio()
    {
        // Footsteps need both movement input and ground contact; idling or being in the air
        // silences them.
        if (isWalking && isGrounded)
        {
            if (isRunning)
            {
                PlayAudio(runClip);
            }
            else
            {
                PlayAudio(walkClip);
            }
        }
        else
        {
            StopAudio();
        }
    }

    void PlayAudio(AudioClip clip)
    {
        // Starts playback only when the clip changes or has stopped, so calling this every frame
        // keeps one looping clip running without restarting it.
        if (audioSource != null && (audioSource.clip != clip || !audioSource.isPlaying))
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }

    void StopAudio()
    {
        if (audioSource != null && audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }
}
