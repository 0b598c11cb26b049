// Stand-in for the rest of the Unity engine that the game's scripts call: Time, Resources, Debug,
// WaitForSeconds, colliders, Rigidbody2D, renderers' sorting, audio, attributes, scene loading.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public static class Resources
    {
        /// <summary>A blank placeholder prefab named after the path: art is not part of the scripts.</summary>
        public static Object Load(string path)
        {
            var prefab = new GameObject(path);
            prefab.SetActive(false);
            return prefab;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>Touches are boxes at the object's position, size wide, 1×1 unless set.</summary>
    public class Collider2D : Component
    {
        public bool enabled = true;
        public Vector2 size = new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class LineRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Plays nothing aloud; it knows what it plays and for how long.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        double playingUntil;

        public bool isPlaying => Host.unscaledTime < playingUntil;

        public void Play() => playingUntil = Host.unscaledTime + (clip?.length ?? 0);

        public void PlayOneShot(AudioClip oneShot) => playingUntil = Math.Max(playingUntil, Host.unscaledTime + oneShot.length);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Scenes are not written: every object not kept is destroyed and whoever plays the host builds the new one.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in Host.objects.Where(g => g.transform.parent == null && !Host.kept.Contains(g)).ToList()) Host.DestroyObject(g);
            active.name = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>The scripts name this namespace in a using and use nothing of it.</summary>
    internal static class Placeholder { }
}
