// Stand-in for Unity's built-in components and assets (Camera, Animation, Animator, AudioSource,
// renderers, materials, particles, sprites): plain own code that keeps the state the scripts set,
// so a player or a test can see it. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_Objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float w = Screen.width / 2f, h = Screen.height / 2f;
            return new Vector3(w + v.x / (v.z * TanHalf * Aspect) * w, h + v.y / (v.z * TanHalf) * h, v.z);
        }

        Vector3 ViewDirection(Vector3 s)
        {
            float w = Screen.width / 2f, h = Screen.height / 2f;
            return new Vector3((s.x - w) / w * TanHalf * Aspect, (s.y - h) / h * TanHalf, 1f);
        }

        /// <summary>The point at depth s.z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 s) { return transform.position + transform.rotation * (ViewDirection(s) * s.z); }

        public Ray ScreenPointToRay(Vector3 s) { return new Ray(transform.position, transform.rotation * ViewDirection(s)); }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name;
        public float length;
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Plays its clips by name; a clip plays until its length has passed.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        List<AnimationClip> m_Clips = new List<AnimationClip>();
        string m_Playing;
        float m_PlayStart;

        public void AddClip(AnimationClip c, string newName)
        {
            // Unlike Unity, which leaves the clip asset as it is and gives only the new state that
            // name, this renames the clip itself.
            c.name = newName;
            m_Clips.Add(c);
            if (clip == null) clip = c;
        }

        AnimationClip Find(string n) { return m_Clips.Find(c => c.name == n); }

        public AnimationState this[string n]
        {
            get
            {
                AnimationClip c = Find(n);
                // A new state is made on each lookup, so anything written to it is lost, whereas
                // Unity hands back the same state object each time.
                return c == null ? null : new AnimationState { name = n, length = c.length };
            }
        }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string n)
        {
            if (Find(n) == null) return false;
            m_Playing = n;
            m_PlayStart = Time.time;
            return true;
        }

        public void Stop() { m_Playing = null; }

        /// <summary>The clip that is playing, or null.</summary>
        public string playing { get { return isPlaying ? m_Playing : null; } }

        /// <summary>
        /// No wrap mode is kept, so a looping clip stops counting as playing once one length has
        /// passed, unlike Unity.
        /// </summary>
        public bool isPlaying { get { return m_Playing != null && Time.time - m_PlayStart < Find(m_Playing).length; } }
    }

    /// <summary>Keeps its parameters; the triggers set are kept in order.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public List<string> triggers = new List<string>();
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        public int playedState = -1;

        public void SetTrigger(string n) { triggers.Add(n); }
        public void SetBool(string n, bool v) { m_Bools[n] = v; }
        public bool GetBool(string n) { bool v; return m_Bools.TryGetValue(n, out v) && v; }
        public void Play(int stateNameHash) { playedState = stateNameHash; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public List<AudioClip> oneShots = new List<AudioClip>();
        bool m_Playing, m_Paused;

        /// <summary>
        /// Unlike Unity, this stays true after the clip's length has passed; only Stop or Pause
        /// make it false.
        /// </summary>
        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public void Play() { m_Playing = true; m_Paused = false; }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { m_Paused = true; }
        public void UnPause() { m_Paused = false; }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        /// <summary>
        /// The volume scale is ignored here; the clip is only recorded.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public enum RenderTextureFormat { Default, ARGB32 }

    public class RenderTexture : Texture
    {
        public int width, height;
        public RenderTextureFormat format;

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            return new RenderTexture { width = width, height = height, format = format };
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    /// <summary>Rendering: nothing visible here.</summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }

    public class Shader : Object
    {
        public static int PropertyToID(string n) { return n.GetHashCode(); }
    }

    public class Material : Object
    {
        public void SetTexture(int nameID, Texture value) { }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        public bool enabled = true;

        /// <summary>A copy of the renderer's array, as in Unity; assign it back to change them.</summary>
        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); }
        }

        public Material material
        {
            // This gives the shared first material, whereas Unity's material getter first gives
            // the renderer its own copy.
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white;
    }

    public class ParticleSystem : Component
    {
        Color m_StartColor = Color.white;
        int m_MaxParticles = 1000;

        public MainModule main { get { return new MainModule(this); } }

        /// <summary>Writes go to the particle system it came from.</summary>
        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public Color startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
            public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
        }
    }
}
