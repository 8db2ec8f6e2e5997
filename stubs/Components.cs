// Stand-in for Unity's built-in components that keep state only: Camera, AudioSource, Animator, and the
// Sprite and AudioClip assets (blank placeholders).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>
        /// Every viewport point maps to the camera's position, moved z along its view.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + transform.forward * position.z;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return _bools.TryGetValue(name, out bool value) && value;
        }
    }
}
