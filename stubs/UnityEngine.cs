// Stand-in for the Unity engine, which is not rebuilt here: plain objects with only what the
// plug-in and its host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        // Like the engine, a new object goes into the active scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.GetActiveScene().objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag; Unity also runs OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Runs the new component's Awake, as the engine does.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Only Awake runs here; Unity also calls OnEnable on an enabled behaviour.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        // Looks at this object, then at each parent.
        public T GetComponentInParent<T>()
        {
            // Walks inactive objects too, while Unity's default search skips them.
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; _parent?.children.Add(this); }
        }

        // Takes an "a/b/c" path through the children's names.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.Find(c => c.gameObject.name == part)) == null)
                    return null;
            return t;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
    }

    // A bundle here is a zip archive of Ogg Vorbis clips.
    public class AssetBundle : Object
    {
        private ZipArchive archive;

        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle { archive = new ZipArchive(new MemoryStream(binary)) };

        public T LoadAsset<T>(string name) where T : Object
        {
            MemoryStream data = new MemoryStream();
            // A missing name throws here, where Unity returns null.
            using (Stream s = archive.GetEntry(name).Open())
                s.CopyTo(data);
            data.Position = 0;
            using (NVorbis.VorbisReader vorbis = new NVorbis.VorbisReader(data))
                return new AudioClip { name = name, length = (float)vorbis.TotalTime.TotalSeconds } as T;
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        internal readonly List<GameObject> objects = new List<GameObject>();
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        private static Scene active = new Scene();

        public static Scene GetActiveScene() => active;
        /// <summary>
        /// Replaces the scene at once with an empty one named sceneName; Unity finishes loading in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
    }
}
