// Stand-in for the Unity engine (not Unity itself): time, input, the console and the components
// that the scripts use. There is no renderer, physics or sound device: these hold their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        D, E, Q, S, Z, Space
    }

    /// <summary>
    /// Reads what the host sets: the keys held, and the axes for the next frame.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        HashSet<string> keywords = new HashSet<string>();

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);

        internal override Object Copy()
        {
            Material copy = (Material)MemberwiseClone();
            copy.keywords = new HashSet<string>(keywords);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        /// <summary>
        /// On first use the renderer takes its own copy of its material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = (Material)sharedMaterial.Copy();
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float reach => radius * Math.Max(transform.lossyScale.x, Math.Max(transform.lossyScale.y, transform.lossyScale.z));
    }
}

namespace UnityEngine.UI
{
    // The scripts import this namespace and use nothing of it.
    internal class Empty
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace and use nothing of it.
    internal class Empty
    {
    }
}
