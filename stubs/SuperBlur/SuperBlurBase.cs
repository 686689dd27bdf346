// Stand-in for the SuperBlur effect's base: it keeps the blur's settings; rendering does nothing
// visible here.
using UnityEngine;

namespace SuperBlur
{
    public enum RenderMode { Default, UI, OnlyUI }

    public class SuperBlurBase : MonoBehaviour
    {
        protected static class Uniforms
        {
            public static readonly int _BackgroundTexture = Shader.PropertyToID("_SuperBlurTexture");
        }

        public RenderMode renderMode = RenderMode.Default;
        [Range(0, 4)]
        public int downsample = 1;
        public Material blurMaterial;
        public Material UIMaterial;

        protected void Blur(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination, blurMaterial, 0);
        }
    }
}
