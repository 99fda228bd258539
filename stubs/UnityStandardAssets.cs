// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects) and the
// CrossPlatformInput namespace. Nothing is rendered here; the effects keep what the scripts set.
namespace UnityStandardAssets.ImageEffects
{
    using UnityEngine;

    public enum BloomScreenBlendMode { Screen = 0, Add = 1 }
    public enum HDRBloomMode { Auto = 0, On = 1, Off = 2 }

    /// <summary>
    /// Empty here, unlike the Standard Assets class, which checks shader support and builds the
    /// materials its effects draw with.
    /// </summary>
    public class PostEffectsBase : MonoBehaviour { }
    public class Blur : PostEffectsBase { public int iterations = 3; public float blurSpread = 0.6f; public Shader blurShader; }
    public class BlurOptimized : PostEffectsBase { public float blurSize = 3f; public int blurIterations = 2; public int downsample = 1; public Shader blurShader; }
    public class BloomOptimized : PostEffectsBase { public float threshold = 0.25f; public float intensity = 0.75f; public Shader fastBloomShader; }
    public class BloomAndFlares : PostEffectsBase
    {
        public BloomScreenBlendMode screenBlendMode;
        public HDRBloomMode hdr;
        public float bloomIntensity = 1f, bloomThreshold = 0.5f, sepBlurSpread = 1.5f;
        public int bloomBlurIterations = 2;
        public Shader addBrightStuffOneOneShader, brightPassFilterShader, hollywoodFlaresShader, lensFlareShader,
            screenBlendShader, separableBlurShader, vignetteShader;
    }
}

namespace UnityStandardAssets.CrossPlatformInput { }
