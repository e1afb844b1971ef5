using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Pulses the Bloom intensity of a post-process profile over time.
/// </summary>
public class EmissiveWave: MonoBehaviour
{
    public PostProcessVolume postProcessVolume;
    public float minIntensity = 1.0f; // Minimum intensity for the fluctuation
    public float maxIntensity = 20.0f; // Maximum intensity for the fluctuation
    public float fluctuationSpeed = 2.0f; // Speed of the fluctuation

    private Bloom bloom;

    void Start()
    {
        fluctuationSpeed = 2.0f;
        // Find the Bloom effect from the Post Process Profile
        postProcessVolume.profile.TryGetSettings(out bloom);
    }

    void Update()
    {
        if (bloom != null)
        {
            // Calculate the fluctuating intensity using a sine wave
            float intensity = Mathf.Lerp(minIntensity, maxIntensity, Mathf.Sin(Time.time * fluctuationSpeed) * 0.5f + 0.5f);

            // Set the Bloom effect intensity
            bloom.intensity.value = intensity;
        }
    }
}
