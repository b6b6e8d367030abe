// Stand-in for the Unity engine: camera, animator and audio source, keeping only their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// The Camera on the object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindWithTag("MainCamera");
                return camera ? camera.GetComponent<Camera>() : null;
            }
        }
    }

    /// <summary>
    /// Keeps the parameters that the scripts set; a trigger is kept as a bool that stays set.
    /// </summary>
    public class Animator : Component
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public bool GetBool(string name) { return parameters.ContainsKey(name) && (bool)parameters[name]; }
        public float GetFloat(string name) { return parameters.ContainsKey(name) ? (float)parameters[name] : 0f; }
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
        public bool isPlaying;
        public int timesPlayed;

        public void Play()
        {
            isPlaying = true;
            timesPlayed++;
        }

        public void Stop() { isPlaying = false; }
    }
}
