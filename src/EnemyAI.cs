/*
 * Drives a NavMesh enemy that stays idle until ActivateEnemy is called. After that, while the
 * player is within detection range, it chases them only when they are not looking at it, and it
 * freezes when seen. The player counts as looking when the enemy is within 60 degrees of the
 * player's forward direction and a ray from the player hits this enemy first. The Animator's
 * isWalking flag is set in each branch, but at the end of every frame it is overwritten based on
 * the agent's actual speed.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public Transform player;
    public float detectionRange = 10f;
    public float stopDistance = 2f;
    private NavMeshAgent agent;
    private Animator animator;
    private Rigidbody rb;
    private bool isStopped = false;
    private bool isActive = false;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        // A kinematic body keeps physics from pushing the enemy, and the agent stays disabled so
        // it cannot move before ActivateEnemy.
        rb.isKinematic = true;
        agent.enabled = false;
    }

    void Update()
    {
        // The agent calls below only run after ActivateEnemy has enabled the agent and set
        // isActive.
        if (!isActive || player == null) return;

        float distance = Vector3.Distance(transform.position, player.position);
        Debug.Log("Distance to player: " + distance);
        if (distance <= detectionRange)
        {
            bool isPlayerLooking = IsPlayerLookingAtEnemy();
            Debug.Log("Player looking at enemy: " + isPlayerLooking);

            if (isPlayerLooking)
            {
                // isStopped mirrors agent.isStopped, so the stop and the idle animation are issued
                // once per sighting rather than every frame.
                if (!isStopped)
                {
                    agent.isStopped = true;
                    isStopped = true;
                    SetAnimationState(false);
                }
            }
            else
            {
                if (isStopped)
                {
                    agent.isStopped = false;
                    isStopped = false;
                }

                // Within stopDistance the path is cleared, so the enemy halts next to the player.
                if (distance > stopDistance)
                {
                    agent.SetDestination(player.position);
                    SetAnimationState(true);
                }
                else
                {
                    agent.ResetPath();
                    SetAnimationState(false);
                }
            }
        }
        else
        {
            agent.ResetPath();
            SetAnimationState(false);
        }

        // Final override on the animation: an agent still sliding above 0.1 units per second keeps
        // the walk animation even though a branch above set it to false.
        if (agent.velocity.magnitude > 0.1f)
        {
            SetAnimationState(true);
        }
        else
        {
            SetAnimationState(false);
        }
    }

    void SetAnimationState(bool walking)
    {
        animator.SetBool("isWalking", walking);
        Debug.Log("Setting isWalking to " + walking);
    }

    bool IsPlayerLookingAtEnemy()
    {
        Vector3 directionToEnemy = transform.position - player.position;
        // Angle between the player's facing and the direction to the enemy; an enemy straight
        // ahead gives 0 and one directly to the side gives 90, which fails the 60-degree check.
        float angle = Vector3.Angle(player.forward, directionToEnemy);

        if (angle < 60f)
        {
            RaycastHit hit;
            // Sight is confirmed only if this enemy is the first collider the ray hits within
            // detectionRange, so an object in between counts as not looking.
            if (Physics.Raycast(player.position, directionToEnemy, out hit, detectionRange))
            {
                if (hit.transform == transform)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void ActivateEnemy()
    {
        agent.enabled = true;
        isActive = true;
        Debug.Log("Enemy activated");
    }
}
