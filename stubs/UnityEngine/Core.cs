// Stand-in for the engine's static services the scripts call: Time, Input (as the host sets it),
// Debug, Application, Cursor, Resources (what the host registered), LayerMask (layer names the host
// sets), scene loading and the inspector attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        /// <summary>Seconds of the frame, scaled; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime { get { return Host.inFixedStep ? fixedDeltaTime : Host.frameTime * scale; } }
        /// <summary>
        /// Fixed at 0.02 with no setter, whereas Unity's Time.fixedDeltaTime can be changed.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// This always gives the frame's scaled time, even inside FixedUpdate, where Unity's
        /// Time.time returns the fixed-step time instead.
        /// </summary>
        public static float time { get { return (float)Host.time; } }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift,
        Mouse0, Mouse1, Mouse2
    }

    /// <summary>Input as the host set it for this frame.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Host.heldThisFrame.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return Host.heldThisFrame.Contains(key) && !Host.heldLastFrame.Contains(key); }

        /// <summary>The characters typed this frame: letters, digits, space, return and backspace.</summary>
        public static string inputString
        {
            get
            {
                string typed = "";
                foreach (KeyCode key in Host.heldThisFrame)
                {
                    if (Host.heldLastFrame.Contains(key)) continue;
                    if (key >= KeyCode.A && key <= KeyCode.Z) typed += (char)('a' + (key - KeyCode.A));
                    else if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) typed += (char)('0' + (key - KeyCode.Alpha0));
                    else if (key == KeyCode.Space) typed += " ";
                    else if (key == KeyCode.Return) typed += "\n";
                    else if (key == KeyCode.Backspace) typed += "\b";
                }
                return typed;
            }
        }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        /// <summary>"Horizontal" from A/D and the arrows, "Vertical" from W/S and the arrows: -1, 0 or 1.</summary>
        public static float GetAxis(string axisName)
        {
            // Returns -1, 0 or 1 straight away with no smoothing, unlike Unity's GetAxis, which
            // eases toward the held value over several frames.
            if (axisName == "Horizontal")
                return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axisName == "Vertical")
                return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        public static Vector3 mousePosition { get { return Host.mouse; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message?.ToString() ?? "Null", false); }
        public static void LogError(object message) { Host.Log("error: " + message, true); }
        public static void LogException(Exception exception) { Host.Log("exception: " + exception, true); }

        /// <summary>Editor drawing only: nothing to do here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>Recorded for the host: Host.quitRequested.</summary>
        public static void Quit() { Host.quitRequested = true; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under the path, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return Host.resources.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int bits) { return new LayerMask { value = bits }; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(Host.layers, layerName); }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? Host.layers[layer] ?? "" : ""; }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Host.SceneName(buildIndex); } }
    }

    /// <summary>Loads the scenes the host registered, at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }

        /// <summary>
        /// A name that is not registered throws ArgumentException from Host.SceneIndex. Unity only
        /// logs an error for a scene that is not in the build.
        /// </summary>
        public static void LoadScene(string sceneName) { Host.RequestScene(Host.SceneIndex(sceneName)); }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }
    }
}
