// Stand-in for Unity's runtime services (Time, Input, Screen, PlayerPrefs, Resources, scene
// loading, yield instructions, Debug, Application): plain own code; preferences live in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            s_TimeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            unscaledTime += dt;
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    /// <summary>What the host hands on: the mouse position and the keys down this frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Always empty here, unlike Unity, which lists the current touches; touchCount is likewise
        /// fixed at zero.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        /// <summary>For the host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { s_Next.Add(key); }

        internal static void Reset()
        {
            s_Next.Clear();
            s_Down.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            s_Down.UnionWith(s_Next);
            s_Next.Clear();
        }

        internal static void EndFrame() { s_Down.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 × 720 here, where Unity reports the real size of the screen or window.
        /// </summary>
        internal static int s_Width = 1280, s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> s_Values = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
    }

    public class AsyncOperation
    {
        internal string m_Name;

        public bool isDone { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Finishes on a later frame, with what the host registered for the path.</summary>
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest r = new ResourceRequest { m_Name = path };
            Engine.RequestLoad(r);
            return r;
        }

        /// <summary>
        /// Done at once and unloads nothing here, unlike Unity, which frees unreferenced assets
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSecondsRealtime(float seconds) { m_Seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public static class Application
    {
        /// <summary>Ends the host's run.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class LayerMask
    {
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Knows only the listed built-in names; a layer that a project defines gives -1 here,
        /// where Unity gives its number.
        /// </summary>
        public static int NameToLayer(string name) { return Array.IndexOf(s_Names, name); }
    }

    /// <summary>Editor drawing: nothing visible here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Finishes on a later frame: the scene on screen is destroyed and the host builds the new one.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { m_Name = sceneName };
            Engine.RequestLoad(op);
            return op;
        }
    }
}
