// Stand-in for Unity's legacy Animation component and AnimationState: one clip per Animation (named by the
// layout field `clipName`, `clipLength` seconds long) whose time runs and loops while it plays. No bones move.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>The playing state of one clip.</summary>
    public class AnimationState
    {
        internal AnimationState(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public string name { get; set; }

        /// <summary>Length of the clip in seconds.</summary>
        public float length { get; }

        /// <summary>Current time in the clip, in seconds.</summary>
        public float time { get; set; }

        /// <summary>Playback speed (1 = normal).</summary>
        public float speed { get; set; } = 1f;

        /// <summary>Whether the clip is playing.</summary>
        public bool enabled { get; set; }

        internal AnimationState Copy()
        {
            AnimationState copy = new AnimationState(name, length);
            copy.time = time;
            copy.speed = speed;
            copy.enabled = enabled;
            return copy;
        }
    }

    /// <summary>
    /// Plays its clip: while playing, each frame moves the time on by Time.deltaTime * speed, looping at the clip's
    /// length. With playAutomatically it starts playing on its first frame, unless Play or Stop was called before.
    /// </summary>
    public class Animation : Behaviour
    {
        /// <summary>Name of the clip (layout field); "" = no clip.</summary>
        public string clipName = "";

        /// <summary>Length of the clip in seconds (layout field).</summary>
        public float clipLength;

        public bool playAutomatically = true;

        private AnimationState _state;
        private bool _autoPlayHandled;

        /// <summary>The state of the clip with this name, or null when there is no such clip.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = State();
                return state != null && state.name == name ? state : null;
            }
        }

        /// <summary>Whether the clip is playing.</summary>
        public bool isPlaying
        {
            get
            {
                AnimationState state = State();
                return state != null && state.enabled;
            }
        }

        /// <summary>Plays the clip; false when there is none.</summary>
        public bool Play()
        {
            _autoPlayHandled = true;
            AnimationState state = State();
            if (state == null) return false;
            state.enabled = true;
            return true;
        }

        /// <summary>Plays the clip with this name; false when there is none.</summary>
        public bool Play(string animation)
        {
            _autoPlayHandled = true;
            AnimationState state = this[animation];
            if (state == null) return false;
            state.enabled = true;
            return true;
        }

        /// <summary>Stops playing and rewinds to the start.</summary>
        public void Stop()
        {
            _autoPlayHandled = true;
            AnimationState state = State();
            if (state == null) return;
            state.enabled = false;
            state.time = 0f;
        }

        /// <summary>The clip's state, made from the layout fields on first use (null without a clip).</summary>
        private AnimationState State()
        {
            if (string.IsNullOrEmpty(clipName)) return null;
            if (_state == null) _state = new AnimationState(clipName, clipLength);
            return _state;
        }

        protected internal override void EngineUpdate()
        {
            if (!enabled) return;
            if (!_autoPlayHandled)
            {
                _autoPlayHandled = true;
                if (playAutomatically) Play();
            }
            AnimationState state = State();
            if (state == null || !state.enabled) return;
            // Every clip here loops at its length, unlike Unity's legacy Animation, where the
            // clip's wrap mode decides whether it loops.
            float t = state.time + Time.deltaTime * state.speed;
            float length = state.length;
            if (length > 0f)
            {
                t %= length;
                if (t < 0f) t += length;
            }
            state.time = t;
        }

        /// <summary>A copy made by Instantiate gets its own state and plays automatically again.</summary>
        protected internal override void OnCloned()
        {
            base.OnCloned();
            if (_state != null) _state = _state.Copy();
            _autoPlayHandled = false;
        }

        protected internal override string Describe()
        {
            AnimationState state = State();
            if (state == null) return "Animation \"\" (no clip)";
            return "Animation \"" + state.name + "\" time=" + state.time.ToString("0.00", CultureInfo.InvariantCulture)
                + " speed=" + state.speed.ToString("0.00", CultureInfo.InvariantCulture)
                + (state.enabled ? " playing" : " stopped");
        }
    }
}
