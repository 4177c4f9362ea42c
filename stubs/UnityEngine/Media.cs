// Stand-in for the Unity engine (not Unity's code): Animator is a store of parameters and the state
// last played; legacy Animation plays named clips of a set length and sends the clip's end event to
// its object; audio is blank clips whose plays are recorded for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state { get; private set; }
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) => state = stateName;
    }

    /// <summary>Legacy animation: clips the scene gives a name, a length and optionally an end event.</summary>
    public class Animation : Behaviour
    {
        class Clip { internal string name, endEvent; internal float length; }
        readonly List<Clip> clips = new List<Clip>();
        [NonSerialized] Clip playing;
        [NonSerialized] float elapsed;

        public void AddClip(string name, float length, string endEvent = null) =>
            clips.Add(new Clip { name = name, length = length, endEvent = endEvent });

        public string clip => playing?.name;

        public bool Play() => clips.Count > 0 && Play(clips[0].name);

        public bool Play(string name)
        {
            playing = clips.Find(c => c.name == name);
            elapsed = 0;
            return playing != null;
        }

        internal void Tick(float dt)
        {
            if (playing == null || !enabled || !gameObject.activeInHierarchy) return;
            elapsed += dt;
            if (elapsed < playing.length) return;
            Clip done = playing;
            playing = null;
            if (done.endEvent != null) gameObject.SendMessage(done.endEvent);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() => Engine.Heard(clip, volume);
        public void PlayOneShot(AudioClip oneShot) => Engine.Heard(oneShot, volume);
    }
}
