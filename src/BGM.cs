using UnityEngine;

/// <summary>
/// Drives two AudioSources on the same GameObject, treating them as one music track for play and
/// stop.
/// </summary>
public class BGM : MonoBehaviour
{
    private AudioSource audioSource1; // musique in menu echap
    private AudioSource audioSource2; // musique in menu retry

    void Start()
    {
        // Get the Audio Sources attached to the GameObject
        audioSource1 = gameObject.GetComponents<AudioSource>()[0];
        // Indexes 0 and 1 assume at least two AudioSources on this object; with fewer, Start
        // throws.
        audioSource2 = gameObject.GetComponents<AudioSource>()[1];

        // Start playing the music
        PlayMusic();
    }

    // Play the music
    public void PlayMusic()
    {
        // The isPlaying check keeps a repeated call from restarting a track already playing.
        if (audioSource1 != null && !audioSource1.isPlaying)
        {
            audioSource1.Play();
        }

        if (audioSource2 != null && !audioSource2.isPlaying)
        {
            audioSource2.Play();
        }
    }

    // Stop the music
    public void StopMusic()
    {
        if (audioSource1 != null && audioSource1.isPlaying)
        {
            audioSource1.Stop();
        }

        if (audioSource2 != null && audioSource2.isPlaying)
        {
            audioSource2.Stop();
        }
    }

}
