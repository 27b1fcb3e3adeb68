// A plain stand-in for the Unity engine, not the engine: Unity's own names for only the members that
// the game's scripts, the example scene and its tests call, and a frame loop (Engine) that does the
// engine's part: Start, Update, NavMeshAgent movement and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key) => strings.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => strings[key] = value;
    }

    public class Object
    {
        public string name { get; set; }

        // A later call for the same object does not put off the first.
        public static void Destroy(Object obj, float t) => Engine.destroyAt.TryAdd((GameObject)obj, Engine.time + t);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// When no object has the tag, this gives null. Unity throws instead when the tag itself is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The stand-in keeps no hierarchy; Unity too returns the object's own component first.
        public T GetComponentInChildren<T>() => GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

        public void LookAt(Vector3 worldPosition)
        {
            float distance = Vector3.Distance(position, worldPosition);
            // Only forward changes here, since this Transform has no rotation. A target at the
            // same position leaves forward as it was.
            if (distance > 0) forward = (worldPosition - position) * (1 / distance);
        }
    }

    public class Animation : Component
    {
        // The stand-in has no clips, so what plays goes on until another is started.
        string playing;

        public void CrossFade(string animation, float fadeLength) => playing = animation;
        public bool Play() { playing = "default"; return true; }
        public bool IsPlaying(string name) => playing == name;
        public bool isPlaying => playing != null;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        // The stand-in's speaker: a line naming the clip.
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip.name}");
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    /// <summary>The engine's frame loop, driven by the example and the tests; not a Unity class.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
        internal static double time;

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<Component> live = objects.SelectMany(o => o.components).ToList();
            foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>()) Call(behaviour, "Update");
            foreach (NavMeshAgent agent in live.OfType<NavMeshAgent>())
                agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * deltaTime);
            foreach (GameObject gone in destroyAt.Where(d => d.Value <= time).Select(d => d.Key).ToList())
            {
                objects.Remove(gone);
                destroyAt.Remove(gone);
            }
        }

        public static void Clear()
        {
            objects.Clear();
            destroyAt.Clear();
            time = 0;
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        Vector3? target;

        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        /// <summary>
        /// This always returns true. Unity returns false when no destination can be set.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
