/*
 * Plays the shark's attack, hurt and death clips through its one AudioSource.
 */
using UnityEngine;

public class SharkAudioController : MonoBehaviour
{
    [SerializeField] private AudioClip _clipAttack;
    [SerializeField] private AudioClip _clipReceiveDamage;
    [SerializeField] private AudioClip _clipDie;

    private AudioSource _audioSource;
    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void Attack()
    {
        // All three methods share that source, so each swaps the clip and restarts playback,
        // cutting off any sound still playing.
        _audioSource.clip = _clipAttack;
        _audioSource.Play();
    }

    public void ReceiveDamage()
    {
        _audioSource.clip = _clipReceiveDamage;
        _audioSource.Play();
    }

    public void Die()
    {
        _audioSource.clip = _clipDie;
        _audioSource.Play();
    }
}
