// Stand-in for the CnControls on-screen input package: on-screen buttons pressed by the host are down for one
// frame; the move stick and the look pad are axes.
using UnityEngine;
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        /// <summary>
        /// Stand-in only: the on-screen button is down for the next frame.
        /// </summary>
        public static void Press(string buttonName)
        {
            down.Add(buttonName);
        }

        /// <summary>
        /// Stand-in only: the axis holds the value for the next frame.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            down.Clear();
            axes.Clear();
        }
    }

    /// <summary>
    /// The look pad: a swipe turns the view, scaled by Sensivity.
    /// </summary>
    public class Touchpad : MonoBehaviour
    {
        public float Sensivity = 1f;

        /// <summary>
        /// Stand-in only: a swipe across the pad, for the next frame.
        /// </summary>
        public void Swipe(float delta)
        {
            CnInputManager.SetAxis("Mouse X", delta * Sensivity);
        }
    }
}
