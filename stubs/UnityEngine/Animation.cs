// Stand-in for Unity: Animator (parameters and current state, no clips are played) and AnimatorStateInfo.
// The clips' animation events are what the host registers (EngineHost.AddAnimationEvent).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int stateHash;
        private readonly int pathHash;

        internal AnimatorStateInfo(int stateHash, int pathHash, float normalizedTime, float length)
        {
            this.stateHash = stateHash;
            this.pathHash = pathHash;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }
        public float length { get; }

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == stateHash || hash == pathHash;
        }
    }

    /// <summary>
    /// Parameters are only stored here. No transition reads them, so the current state changes only
    /// through Play or the entry state, whereas a Unity controller moves between states when their
    /// conditions hold.
    /// </summary>
    public class Animator : Behaviour
    {
        // No clips exist in the stand-in: every state lasts one second.
        private const float StateLength = 1f;
        private const string BaseLayerName = "Base Layer";

        private class LayerState
        {
            public int stateHash;
            public int pathHash;
            public float time;
        }

        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        private readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
        internal List<ClipEvent> clipEvents = new List<ClipEvent>();
        internal string entryState;
        [NonSerialized] private List<ClipEvent> pendingEvents = new List<ClipEvent>();
        internal static List<Animator> playing = new List<Animator>();

        internal class ClipEvent
        {
            public string name;
            public float time;
            public string function;
            public object parameter;
        }
        [NonSerialized] private float animatorSpeed = 1f;
        [NonSerialized] private float lastSampleTime = -1f;

        public float speed
        {
            get { return animatorSpeed; }
            set
            {
                Sample();
                animatorSpeed = value;
            }
        }

        public bool isInitialized
        {
            get { return true; }
        }

        public static int StringToHash(string name)
        {
            if (name == null)
            {
                return 0;
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = 0; i < name.Length; i++)
            {
                crc ^= name[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return unchecked((int)~crc);
        }

        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        /// <summary>
        /// The trigger stays set until ResetTrigger, since no transition here consumes it; in Unity
        /// a transition that uses a trigger clears it.
        /// </summary>
        public void SetTrigger(int id)
        {
            bools[id] = true;
            StartClipEvents(id);
        }

        public void ResetTrigger(string name)
        {
            ResetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
            bools[id] = false;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            bools[id] = value;
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            bool value;
            return bools.TryGetValue(id, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(StringToHash(name), value);
        }

        public void SetFloat(int id, float value)
        {
            floats[id] = value;
        }

        public void SetInteger(string name, int value)
        {
            SetInteger(StringToHash(name), value);
        }

        public void SetInteger(int id, int value)
        {
            ints[id] = value;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string path = stateName;
            if (stateName != null && stateName.IndexOf('.') < 0)
            {
                path = BaseLayerName + "." + stateName;
            }
            Enter(StringToHash(stateName), StringToHash(path), layer, normalizedTime);
            StartClipEvents(StringToHash(stateName));
        }

        /// <summary>
        /// Unlike the string overload, this starts no clip events; in Unity, playing a state by
        /// hash plays its clip with its events the same way.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Enter(stateNameHash, stateNameHash, layer, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sample();
            LayerState state = Layer(layerIndex);
            return new AnimatorStateInfo(state.stateHash, state.pathHash, state.time / StateLength, StateLength);
        }

        private void Enter(int stateHash, int pathHash, int layer, float normalizedTime)
        {
            Sample();
            // A layer of -1 means layer 0 here; Unity then plays the first state with that name in
            // any layer.
            LayerState state = Layer(layer < 0 ? 0 : layer);
            bool same = state.stateHash == stateHash || state.pathHash == pathHash;
            state.stateHash = stateHash;
            state.pathHash = pathHash;
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (!same)
                {
                    state.time = 0f;
                }
            }
            else
            {
                state.time = normalizedTime * StateLength;
            }
        }

        // The events of the clip that a trigger or a played state starts come due as the clip plays.
        private void StartClipEvents(int id)
        {
            foreach (ClipEvent e in clipEvents)
            {
                if (StringToHash(e.name) == id)
                {
                    pendingEvents.Add(new ClipEvent { name = e.name, time = e.time, function = e.function, parameter = e.parameter });
                    if (!playing.Contains(this))
                    {
                        playing.Add(this);
                    }
                }
            }
        }

        internal void AdvanceClipEvents()
        {
            if (destroyed || !isActiveAndEnabled)
            {
                return;
            }
            foreach (ClipEvent e in pendingEvents.ToArray())
            {
                e.time -= Time.deltaTime * animatorSpeed;
                if (e.time <= 0f && pendingEvents.Remove(e))
                {
                    // A missing receiver is silently skipped here; Unity logs an error for an
                    // animation event that no component receives.
                    gameObject.SendMessage(e.function, e.parameter, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (pendingEvents.Count == 0)
            {
                playing.Remove(this);
            }
        }

        private LayerState Layer(int index)
        {
            LayerState state;
            if (!layers.TryGetValue(index, out state))
            {
                state = new LayerState();
                layers[index] = state;
            }
            return state;
        }

        // Advances the time spent in the current states up to Time.time.
        private void Sample()
        {
            float now = Time.time;
            if (lastSampleTime >= 0f && now > lastSampleTime && isActiveAndEnabled)
            {
                float advance = (now - lastSampleTime) * animatorSpeed;
                foreach (LayerState state in layers.Values)
                {
                    state.time += advance;
                }
            }
            lastSampleTime = now;
        }
    }
}
