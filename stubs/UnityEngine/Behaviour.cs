// Stand-in for the Unity engine (UnityEngine): behaviours, coroutines, 2D bodies, audio and small assets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Behaviour : Component {
        public bool enabled = true;
    }

    // Awake, Start and Update are found by reflection (PlayerLoop)
    public class MonoBehaviour : Behaviour {
        internal bool started, awoken;

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.t + time, Time.frameCount));
        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.m == this && i.n == methodName);
        public void CancelInvoke() => PlayerLoop.invokes.RemoveAll(i => i.m == this);
        public bool IsInvoking(string methodName) => PlayerLoop.invokes.Exists(i => i.m == this && i.n == methodName);

        // runs at once up to its first yield, like Unity
        public Coroutine StartCoroutine(IEnumerator routine) {
            var c = new Coroutine { m = this, e = routine };
            // On an inactive object the Coroutine returned here never runs; Unity logs an error
            // and starts nothing.
            if (gameObject.activeInHierarchy) {
                PlayerLoop.cos.Add(c);
                PlayerLoop.Step(c);
            }
            return c;
        }

        public void StopAllCoroutines() => PlayerLoop.cos.RemoveAll(c => c.m == this);
    }

    public class Coroutine {
        internal MonoBehaviour m;
        internal IEnumerator e;
        internal double at;
        internal int frame;
        internal bool eof;
    }

    public class WaitForSeconds {
        internal float s;
        public WaitForSeconds(float seconds) => s = seconds;
    }

    public class WaitForEndOfFrame { }

    public class RequireComponent : Attribute {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public static class Physics2D {
        public static Vector2 gravity = new(0, -9.81f);
    }

    // moved by PlayerLoop: velocity += gravity * gravityScale * dt, position += velocity * dt
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class GUIText : Behaviour {
        public string text;
    }

    public class AudioClip : Object { }

    // silent: records the clip names it is asked to play
    public class AudioSource : Behaviour {
        public static List<string> Played = new();
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;
        bool on;

        // clips have no length: only a looping one keeps playing
        public bool isPlaying => on && loop;

        public void Play() {
            on = true;
            if (!mute && clip) Played.Add(clip.name);
        }

        public void Stop() => on = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) {
            if (!mute) Played.Add(clip.name);
        }
    }
}
