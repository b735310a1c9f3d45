// Stand-in for the Unity engine: the small types and services the game's scripts call. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "deckbuilder-roguelike");

        // The host may point it elsewhere; the folder is made on first use.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity's persistentDataPath is read-only; only this stub lets code assign it.
            set { dataPath = value; }
        }

        public static void Quit() => Host.quit = true;
    }

    public enum KeyCode
    {
        Space,
        Escape,
        Mouse0
    }

    public static class Input
    {
        // True during the frame in which the host pressed the key.
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity is the rotation (0, 0, 0, 1); this Quaternion has no fields, so
        /// identity holds no rotation at all.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays on the host's clock: playing for the clip's length, or until Stop when it loops.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume;
        public float pitch;
        public bool loop;
        float startTime = float.NaN;

        public void Play() => startTime = Host.time;
        public void Stop() => startTime = float.NaN;
        public bool isPlaying => clip != null && Host.time >= startTime && (loop || Host.time < startTime + clip.length);
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play does nothing in this stub, unlike Unity, where it starts the particle system
        /// emitting.
        /// </summary>
        public void Play()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame, all that DontDestroyOnLoad did not keep goes and the host builds the scene.
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent<T0>
    {
        /// <summary>
        /// Only listeners added through AddListener run here; Unity's UnityEvent also invokes
        /// persistent calls set up in the Inspector.
        /// </summary>
        [NonSerialized] readonly System.Collections.Generic.List<UnityAction<T0>> listeners = new System.Collections.Generic.List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public int value;
    }
}
