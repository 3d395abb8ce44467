// Stand-in for the Unity engine's animation, immediate GUI, audio, camera and textures. Nothing is
// drawn or heard: clips are blank, and each part keeps the plain state its callers read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

    public enum AnimationBlendMode { Blend, Additive }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public int layer;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public readonly List<Transform> mixingTransforms = new List<Transform>();

        public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
    }

    /// <summary>States for the clips it is given; Play and CrossFade enable a state and stop the others of its layer.</summary>
    public class Animation : Behaviour, IEnumerable, ICloneHook
    {
        List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states)
                if (o != s && o.layer == s.layer) o.enabled = false;
            s.enabled = true;
            if (s.weight == 0) s.weight = 1;
            return true;
        }

        public void CrossFade(string name) { Play(name); }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        public void OnCloned(Dictionary<Object, Object> map)
        {
            List<AnimationState> copy = new List<AnimationState>();
            foreach (AnimationState s in states)
                copy.Add(new AnimationState { name = s.name, clip = s.clip, layer = s.layer, weight = s.weight, wrapMode = s.wrapMode });
            states = copy;
        }
    }

    /// <summary>Immediate GUI: nothing is drawn; a slider returns the value the host dragged it to this frame, else the value passed.</summary>
    public static class GUILayout
    {
        static readonly Dictionary<int, float> dragged = new Dictionary<int, float>();
        static int slider;

        public static void SetSlider(int index, float value) { dragged[index] = value; }

        internal static void BeginFrame() { slider = 0; }

        internal static void Clear() { dragged.Clear(); slider = 0; }

        public static void BeginHorizontal() { }

        public static void EndHorizontal() { }

        public static float VerticalSlider(float value, float topValue, float bottomValue)
        {
            float v;
            return Mathf.Clamp(dragged.TryGetValue(slider++, out v) ? v : value, Mathf.Min(topValue, bottomValue), Mathf.Max(topValue, bottomValue));
        }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps its clip, loop and mute; logs what it would sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1;

        public void Play()
        {
            if (!mute) Debug.Log("audio: " + (clip == null ? "none" : clip.name));
        }

        public void Stop() { }

        public void PlayOneShot(AudioClip c, float volumeScale = 1)
        {
            if (!mute) Debug.Log("audio: " + (c == null ? "none" : c.name));
        }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    /// <summary>A plain orthographic camera: world x and y map to screen pixels around the screen's centre.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            float unit = Screen.height / 2f / orthographicSize;
            return new Vector3(Screen.width / 2f + local.x * unit, Screen.height / 2f + local.y * unit, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = Screen.height / 2f / orthographicSize;
            return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, p.z));
        }
    }
}
