// Stand-in for Unity's Animator, Animation, AnimationState and AnimationClip (engine is not available here): parameters and playing clips are recorded, clip time runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal float length = 1f;
        internal bool loop;
    }

    public sealed class AnimationState : TrackedReference
    {
        internal AnimationClip clip;
        internal string name;
        internal bool playing;
        public float length => clip.length;
        public float speed { get; set; } = 1f;
        public float time { get; set; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        internal AnimationClip[] clips = new AnimationClip[0];
        Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states != null) return states;
                states = new Dictionary<string, AnimationState>();
                foreach (var c in clips) if (c) states[c.name] = new AnimationState { clip = c, name = c.name };
                return states;
            }
        }

        public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : null;
        public AnimationClip GetClip(string name) => this[name]?.clip;
        public bool IsPlaying(string name) => this[name]?.playing == true;
        internal bool isPlaying { get { foreach (var s in States.Values) if (s.playing) return true; return false; } }
        internal string playing { get { foreach (var s in States.Values) if (s.playing) return s.name; return null; } }

        public bool Play(string animation)
        {
            var st = this[animation];
            if (st == null) { Engine.Log("The AnimationState '" + animation + "' could not be played because it couldn't be found!"); return false; }
            foreach (var s in States.Values) if (s != st) { s.playing = false; s.time = 0f; }
            st.playing = true;
            return true;
        }

        /// <summary>
        /// CrossFade here switches at once, exactly as Play does. Unity instead fades the new
        /// animation in and the others out, over 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);

        public void Stop() { foreach (var s in States.Values) { s.playing = false; s.time = 0f; } }

        public IEnumerator GetEnumerator() => new List<AnimationState>(States.Values).GetEnumerator();

        internal override void EngineCloned(Func<object, object> remap) => states = null;

        internal override void EngineStep(float dt)
        {
            foreach (var s in States.Values)
            {
                if (!s.playing) continue;
                s.time += dt * s.speed;
                if (!s.clip.loop && s.time >= s.length) { s.playing = false; s.time = 0f; }
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        Dictionary<int, float> layers = new Dictionary<int, float>();
        internal Vector3 lookAt;
        public float speed { get; set; } = 1f;

        /// <summary>
        /// A parameter that was never set reads as the type's default, and every setter adds
        /// whatever name it is given, with no message in either case. Unity's Animator logs a
        /// warning when the parameter does not exist.
        /// </summary>
        internal T Value<T>(string name) => values.TryGetValue(name, out var v) && v is T t ? t : default;
        internal float LayerWeight(int layer) => layers.TryGetValue(layer, out float w) ? w : layer == 0 ? 1f : 0f;

        public bool GetBool(string name) => Value<bool>(name);
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float cur = Value<float>(name);
            values[name] = dampTime > 0f ? cur + (value - cur) * Math.Min(1f, deltaTime / dampTime) : value;
        }
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetLayerWeight(int layerIndex, float weight) => layers[layerIndex] = weight;
        public void SetLookAtPosition(Vector3 lookAtPosition) => lookAt = lookAtPosition;

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        internal override void EngineCloned(Func<object, object> remap)
        {
            values = new Dictionary<string, object>(values);
            layers = new Dictionary<int, float>(layers);
        }
    }
}
