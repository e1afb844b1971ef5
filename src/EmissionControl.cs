/*
 * Switches the emission keyword of a list of materials on or off; Update reapplies the current
 * flag to every material each frame, so the flag set by emissiveTrigger or EmissionIsOn decides
 * the result.
 */
using System.Collections.Generic;
using UnityEngine;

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
        
        // Keeps emission off, so the next Update does not switch it on again.
        emissiveIsOn = false;
    }

    void Update()
    {
        // Reapplied every frame, so a keyword changed elsewhere is overwritten by the next Update.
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
        // Null list entries are skipped.
        if (matEmissive != null)
        {
            matEmissive.DisableKeyword("_EMISSION");
        }
    }

    void SwitchOnEmissive(Material matEmissive)
    {
        if (matEmissive != null)
        {
            matEmissive.EnableKeyword("_EMISSION");
        }
    }
}
