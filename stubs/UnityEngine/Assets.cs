// Stand-in for the Unity engine, not Unity itself: art, sound, colliders and Resources. Nothing
// is drawn or heard: what a player would see or hear is reported to the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Report("music " + clip + (mute ? " (muted)" : ""));
        }

        public void Pause()
        {
            isPlaying = false;
            Host.Report("music paused");
        }

        public void PlayOneShot(AudioClip sound)
        {
            Host.Report("sound " + sound + (mute ? " (muted)" : ""));
        }
    }

    /// <summary>
    /// Animations are art: a clip only runs its length, then does what the host keyed at its end
    /// (which objects show, say). As in Unity, it plays by itself when its object comes alive.
    /// </summary>
    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public float clipLength;
        public Action clipEnd;
        float time;

        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            time = 0;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play();
        }

        internal void Tick(float deltaTime)
        {
            time += deltaTime;
            if (isPlaying && time >= clipLength)
            {
                isPlaying = false;
                clipEnd?.Invoke();
            }
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// An asset the host did not register is a blank placeholder named by its path.
        /// </summary>
        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Object found))
            {
                GameObject placeholder = Host.Prefab(path, null);
                placeholder.placeholder = true;
                found = placeholder;
                assets[path] = found;
            }
            return found;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
