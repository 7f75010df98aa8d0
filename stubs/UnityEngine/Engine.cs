// Stand-in for the Unity engine (not Unity's code): time, input, logging, application, scenes and
// the attributes that the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Reads what the host holds: buttons every frame, Down in the frame they went down, Up in the
    /// frame after release; axes as set; unknown names read 0.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> last = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>();

        internal static void Clear()
        {
            held.Clear();
            axes.Clear();
            last.Clear();
            now.Clear();
        }

        internal static void BeginFrame()
        {
            last = now;
            now = new HashSet<string>(held);
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButton(string buttonName) => now.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => now.Contains(buttonName) && !last.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !now.Contains(buttonName) && last.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// A folder the host may set; tests point it at a temporary folder.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.GetTempPath().TrimEnd('/');

        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    /// <summary>
    /// A load happens at the end of the frame: every scene object but the DontDestroyOnLoad ones
    /// goes, and the named scene becomes the active one for the host to build.
    /// </summary>
    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = new Scene(sceneName, -1);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingScene = new Scene("", sceneBuildIndex);
        }
    }
}
