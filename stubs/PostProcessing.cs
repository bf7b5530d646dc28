// A plain stand-in for Unity's post-processing package: a volume whose profile holds effect
// settings. Nothing is drawn; the volume tells its settings as text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile;

        public override string ToString() => base.ToString() + string.Concat(profile.settings.Select(s => " " + s));
    }

    public class PostProcessProfile
    {
        internal readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            // A second setting of an existing type is simply added here; the package throws when
            // the profile already holds that effect.
            T setting = new T();
            settings.Add(setting);
            return setting;
        }
    }

    public abstract class PostProcessEffectSettings
    {
    }

    public class FloatParameter
    {
        public float value;
    }

    public class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter { value = 10f };

        public override string ToString() => $"DepthOfField focus {focusDistance.value:0.##}";
    }
}
