// A stand-in for Unity's engine: time, input, randomness, logging and the application.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>The frame's seconds, scaled by timeScale.</summary>
        public static float deltaTime
        {
            get { return Host.frameSeconds * timeScale; }
        }
    }

    public static class Input
    {
        internal static readonly System.Collections.Generic.HashSet<string> pressed = new System.Collections.Generic.HashSet<string>();
        internal static readonly System.Collections.Generic.Dictionary<string, float> axes = new System.Collections.Generic.Dictionary<string, float>();

        /// <summary>True in the frame the button is pressed only.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("Log " + message);
        }

        public static void LogWarning(object message)
        {
            Host.Print("Warning " + message);
        }

        public static void LogError(object message)
        {
            Host.Print("Error " + message);
        }
    }

    public static class LayerMask
    {
        public static string LayerToName(int layer)
        {
            return Host.layerNames[layer] ?? "";
        }
    }

    public static class Application
    {
        /// <summary>The host clears the scene and builds the level at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Host.Print("LoadLevel " + index);
            Host.levelToLoad = index;
        }

        public static void Quit()
        {
            Host.Print("Quit");
            Host.quit = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
