using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches the _EMISSION keyword on the listed materials every frame according to emissiveIsOn.
/// </summary>
public class EmissionControl : MonoBehaviour
{
    public List<Material> matsEmissive;
    private bool emissiveIsOn = true;

    public void emissiveTrigger()
    {
        foreach (Material matEmissive in matsEmissive)
        {
            SwitchOffEmissive(matEmissive);
        }
        
        // Sets emissiveIsOn back to true, so the next Update switches emission on again.
        emissiveIsOn = true;
    }

    void Update()
    {
        if (emissiveIsOn)
        {
            foreach (Material matEmissive in matsEmissive)
            {
                SwitchOnEmissive(matEmissive);
            }
        }
        else
        {
            foreach (Material matEmissive in matsEmissive)
            {
                SwitchOffEmissive(matEmissive);
            }
        }
    }

    public void EmissionIsOn(bool onoff)
    {
        emissiveIsOn = onoff;
    }

    void SwitchOffEmissive(Material matEmissive)
    {
        if (matEmissive != null)
        {
            // Each call creates a new copy under this transform, every frame, while the keyword is
            // set on the shared material.
            Instantiate(matEmissive, transform);
            matEmissive.DisableKeyword("_EMISSION");
        }
    }

    void SwitchOnEmissive(Material matEmissive)
    {
        if (matEmissive != null)
        {
            Instantiate(matEmissive, transform);
            matEmissive.EnableKeyword("_EMISSION");
        }
    }
}
