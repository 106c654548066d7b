// A plain stand-in for the Unity engine: input that the host sets, the application and the log,
// with only the members that the project's scripts and its host call. Written from those callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Set by the host, in screen points
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        // The host says which keys are down for the coming frame and takes them up after it
        public static void SetKeyDown(KeyCode key, bool down)
        {
            if(down)
            {
                keysDown.Add(key);
            }
            else
            {
                keysDown.Remove(key);
            }
        }

        // The host says what an axis reads, such as "Fire1" at 1 while the mouse button is held
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; private set; } = true;

        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
