// Stand-in for the Unity engine, which no registry serves: only the UnityEngine members that the
// game's scripts call, plus the few members a host needs to play the engine's part (marked
// "Host:"). No drawing, sound output or collision detection: the host reports touches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  /// <summary>Host: the scene, the frame step, key presses and the scene builders.</summary>
  public static class Engine
  {
    public static readonly List<GameObject> Objects = new List<GameObject>();
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
    public static string Scene { get; private set; }
    internal static readonly Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
    internal static HashSet<string> keysDown = new HashSet<string>();
    internal static string sceneToLoad;
    static HashSet<string> pressed = new HashSet<string>();

    /// <summary>The key is down during the next frame.</summary>
    public static void Press(string key) => pressed.Add(key);

    public static void Frame(float seconds)
    {
      Time.deltaTime = seconds * Time.timeScale;
      Time.time += Time.deltaTime;
      (keysDown, pressed) = (pressed, new HashSet<string>());
      var atStart = Behaviours(Objects);
      var fresh = atStart.Where(b => !b.started).ToList();
      // Awake runs here, on the first frame after the object appears. Unity calls Awake at once,
      // inside AddComponent or Instantiate.
      foreach (var b in fresh) Call(b, "Awake");
      foreach (var b in fresh) { b.started = true; Call(b, "Start"); }
      foreach (var b in atStart) if (b.gameObject.activeSelf) Call(b, "Update");
      foreach (var body in Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
      {
        var p = body.transform.position;
        body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
      }
      foreach (var o in destroyAt.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
      {
        destroyAt.Remove(o);
        Objects.Remove(o);
      }
      if (sceneToLoad != null)
      {
        Objects.Clear();
        destroyAt.Clear();
        Scene = sceneToLoad;
        sceneToLoad = null;
        Scenes[Scene]();
      }
    }

    /// <summary>A clean state: no scene objects, no keys, empty PlayerPrefs, timeScale 1.</summary>
    public static void Reset()
    {
      Objects.Clear();
      destroyAt.Clear();
      pressed.Clear();
      keysDown.Clear();
      Scene = sceneToLoad = null;
      Time.timeScale = 1;
      PlayerPrefs.DeleteAll();
    }

    static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
      objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    internal static bool Call(MonoBehaviour b, string method, object value = null)
    {
      var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (m == null) return false;
      var args = m.GetParameters().Length == 0 ? null : new[] { value };
      m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
      return true;
    }
  }

  public class Object
  {
    public string name;

    public static void Destroy(Object obj, float t = 0f)
    {
      // Only a GameObject is removed. A component passed here is ignored, while Unity's Destroy
      // removes that component from its object.
      if (obj is GameObject o) Engine.destroyAt[o] = Time.time + t;
    }

    public static Object Instantiate(Object original)
    {
      // A component is refused here, whereas Unity's Instantiate copies the component's whole
      // GameObject and returns the new component.
      if (!(original is GameObject o)) throw new ArgumentException("The Object you want to instantiate is null.");
      var copy = new GameObject(o.name + "(Clone)") { tag = o.tag };
      copy.components.Clear();
      var map = new Dictionary<object, object> { [o] = copy };
      foreach (var c in o.components)
      {
        var k = (Component)c.MemberwiseClone();
        k.gameObject = copy;
        if (k is MonoBehaviour b) b.started = false;
        copy.components.Add(k);
        map[c] = k;
      }
      foreach (var k in copy.components)
        foreach (var f in k.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
          if (f.GetValue(k) is object v && map.TryGetValue(v, out var to)) f.SetValue(k, to);
      return copy;
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      var copy = (GameObject)Instantiate(original);
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      return copy;
    }
  }

  public class GameObject : Object
  {
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
      this.name = name;
      AddComponent<Transform>();
      Engine.Objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
      var c = new T { gameObject = this };
      components.Add(c);
      return c;
    }

    /// <summary>
    /// An unknown tag gives null here; Unity throws when the tag is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) =>
      Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

    public void SendMessage(string methodName, object value = null)
    {
      var received = false;
      foreach (var b in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(b, methodName, value);
      if (!received) Console.Error.WriteLine($"SendMessage {methodName} has no receiver!");
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
  }

  public class MonoBehaviour : Component
  {
    internal bool started;
  }

  public class Transform : Component
  {
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
  }

  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
  }

  public struct Quaternion { }

  public class Rigidbody2D : Component
  {
    /// <summary>
    /// Velocity alone moves the body, once per frame. There is no gravity, unlike Unity's default
    /// gravity scale of 1.
    /// </summary>
    public Vector2 velocity;
  }

  public class Collider2D : Component { }

  public class Collision2D
  {
    /// <summary>Host: a touch to report with SendMessage("OnCollisionEnter2D", …).</summary>
    public Collision2D(Collider2D collider) => this.collider = collider;
    public Collider2D collider { get; }
  }

  public class Animator : Component
  {
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
  }

  public class AudioSource : Component
  {
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    /// <summary>
    /// The delay is ignored here, while Unity starts playback only after delay seconds.
    /// </summary>
    public void PlayDelayed(float delay) => isPlaying = true;
    public void Pause() => isPlaying = false;
  }

  public static class Time
  {
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1f;
    internal static float time;
  }

  public static class Debug
  {
    public static void LogWarning(object message) => Console.Error.WriteLine(message);
  }

  public static class Input
  {
    public static bool GetKeyDown(string name) => Engine.keysDown.Contains(name);
  }

  public static class PlayerPrefs
  {
    /// <summary>
    /// Values are kept in memory only and are lost when the process ends; Unity's PlayerPrefs keep
    /// them between runs.
    /// </summary>
    static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
    public static void DeleteAll() => ints.Clear();
  }

  public static class Random
  {
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
  }

  /// <summary>The game's prefabs are not part of this code: each path gives a blank placeholder.</summary>
  public static class Resources
  {
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static Object Load(string path)
    {
      if (!prefabs.TryGetValue(path, out var prefab))
      {
        prefabs[path] = prefab = new GameObject(path);
        Engine.Objects.Remove(prefab);
      }
      return prefab;
    }
  }
}

namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    public static void LoadScene(string sceneName)
    {
      if (Engine.Scenes.ContainsKey(sceneName)) Engine.sceneToLoad = sceneName;
      else Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: no builder is registered for it.");
    }
  }
}

namespace UnityEngine.UI
{
  public class Text : Component
  {
    public string text;
  }
}
