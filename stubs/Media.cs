// Stand-in for Unity's Animator, audio, Camera and SpriteRenderer. Nothing is drawn or heard:
// animation and audio print what they would play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Set by the host, as the animator controller would: a state with a length returns to the entry state.
        public string entryState = "idle";
        public Dictionary<string, float> lengths = new Dictionary<string, float>();
        string state;
        float since;

        public void Play(string stateName)
        {
            state = stateName;
            since = Time.time;
            Console.WriteLine("[anim] " + name + ": " + stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state ?? entryState); }

        void Update()
        {
            float length;
            if (state != null && lengths.TryGetValue(state, out length) && Time.time - since >= length)
                state = entryState;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        /// <summary>
        /// Only the bare state name matches; Unity's IsName also accepts the layer-qualified name
        /// such as "Base Layer.idle".
        /// </summary>
        public bool IsName(string name) { return name == state; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Console.WriteLine("[audio] " + name + ": " + (clip == null ? "(none)" : clip.name)); }
    }

    // Orthographic, with a 16:9 view.
    public class Camera : Behaviour
    {
        const float aspect = 16f / 9f;
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera on an active object, whatever its tag or enabled flag; Unity's
        /// Camera.main takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }
}
