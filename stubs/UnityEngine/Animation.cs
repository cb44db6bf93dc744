// Stand-in for the game engine (UnityEngine): animation clips with a length, events and curves. A clip
// runs for its length and sends its events as messages to the object's behaviours; of the curves, only
// a GameObject's active state (m_IsActive) is animated: while the clip plays, the object at the curve's
// path is active where the curve is above one half, and the value at the clip's end stays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        internal float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();

        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void AddEvent(AnimationEvent e) { events.Add(e); }
        /// <summary>
        /// The type argument is ignored here, while Unity uses it to pick the component whose
        /// property the curve animates; only the path and the property name are kept.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { curves.Add((relativePath, propertyName, curve)); }
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        internal float time, previous;

        public string name { get; internal set; }
        public float speed = 1;
        public float normalizedTime
        {
            get { return clip.length > 0 ? time / clip.length : 0; }
            set { time = value * clip.length; previous = time; }
        }

        public static implicit operator bool(AnimationState s) { return s != null; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Queue<string> queued = new Queue<string>();

        internal AnimationClip clip;

        public void AddClip(AnimationClip c, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = c, name = newName });
            if (clip == null) clip = c;
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool Play()
        {
            return clip != null && Play(states.Find(s => s.clip == clip).name);
        }

        // Starts the clip and stops the others; a clip that is not there plays nothing.
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null) return false;
            foreach (AnimationState s in states) s.playing = false;
            queued.Clear();
            state.playing = true;
            state.time = 0;
            state.previous = -1;
            return true;
        }

        public void PlayQueued(string name)
        {
            if (isPlaying) queued.Enqueue(name);
            else Play(name);
        }

        public bool isPlaying { get { return states.Exists(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

        /// <summary>
        /// Unlike Unity, whose Stop also rewinds the stopped states, this Stop leaves each state's
        /// time where it was.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState s in states) s.playing = false;
            queued.Clear();
        }

        public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
        /// <summary>
        /// The body is empty, so nothing is sampled here, unlike Unity, which applies the current
        /// state of the animations to the object.
        /// </summary>
        public void Sample() { }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.playing) continue;
                float from = s.previous;
                s.time += dt * s.speed;
                s.previous = s.time;
                foreach ((string path, string property, AnimationCurve curve) in s.clip.curves)
                    if (property == "m_IsActive")
                        (path == "" ? transform : transform.FindChild(path)).gameObject.SetActive(curve.Evaluate(Math.Min(s.time, s.clip.length)) > 0.5f);
                bool over = s.time >= s.clip.length;
                foreach (AnimationEvent e in s.clip.events.ToArray())
                    if (e.time > from && e.time <= s.time || over && e.time >= s.clip.length && from < e.time)
                        Engine.SendMessage(gameObject, e.functionName);
                if (s.playing && s.time >= s.clip.length)
                {
                    s.playing = false;
                    if (queued.Count > 0) Play(queued.Dequeue());
                }
            }
        }

        internal override void CopyFrom(Component source)
        {
            Animation a = (Animation)source;
            foreach (AnimationState s in a.states) AddClip(s.clip, s.name);
            clip = a.clip;
        }
    }
}
