using UnityEngine;

/// <summary>
/// Switches the bull's Animator between its gaits; an attack hurts the player once, and death
/// plays the death clip.
/// </summary>
public class BullAnimator : MonoBehaviour
{
    public bool isDead;
    public AudioClip deathClip;

    public void Walk()
    {
        SetGait("Walk");
    }

    public void Run()
    {
        SetGait("Run");
    }

    public void Attack()
    {
        SetGait("Attack");
        PlayerHealth.instance.ReduceHealth();
    }

    public void Death()
    {
        isDead = true;
        SetGait("Death");
        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource && deathClip)
        {
            audioSource.loop = false;
            audioSource.clip = deathClip;
            audioSource.Play();
        }
    }

    void SetGait(string gait)
    {
        Animator animator = GetComponent<Animator>();
        foreach (string state in new[] { "Walk", "Run", "Attack", "Death" })
        {
            animator.SetBool(state, state == gait);
        }
    }
}
