/*
 * Drives the Animator's attack and die flags and plays the matching sound from the
 * WhaleAudioController on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class WhaleAnimationController : MonoBehaviour
{
    private Animator _animator;

    private WhaleAudioController _whaleAudioController;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _whaleAudioController = GetComponent<WhaleAudioController>();
    }

    public void Attack()
    {
        _whaleAudioController.Attack();
        _animator.SetBool("attack", true);
    }

    public void Die()
    {
        _whaleAudioController.Die();
        _animator.SetBool("die", true);
    }

    public void Swim()
    { 
        // Clears both flags without a sound; RandomPointGenerator and Respawn use it to return to
        // swimming.
        _animator.SetBool("die", false);
        _animator.SetBool("attack", false);
    }
}
