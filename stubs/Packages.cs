// Stand-in for Unity's TextMeshPro and post-processing packages (not the packages themselves).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Component
    {
        public PostProcessProfile profile = new PostProcessProfile();
    }

    public class PostProcessProfile : Object
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
    }

    public class PostProcessEffectSettings : Object
    {
    }

    public class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    /// <summary>
    /// Only the value is kept here; the post-processing package's FloatParameter also carries an
    /// override flag and interpolation, which this stub leaves out.
    /// </summary>
    public class FloatParameter
    {
        public float value;
    }
}
