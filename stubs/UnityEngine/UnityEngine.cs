// A plain stand-in for the Unity engine: only what the scripts, the example and the tests call, and
// a frame loop (Engine). Transforms are plain: world and local values are the same.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Q = System.Numerics.Quaternion;

namespace UnityEngine;

public class HideInInspector : Attribute { }

public struct Vector2 { public float x, y; }

public struct Vector3 {
    public float x, y, z;
    public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new (0, 0, 0);
    public static Vector3 forward => new (0, 0, 1);
    public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
    public static implicit operator Vector2 (Vector3 v) => new () { x = v.x, y = v.y };
    public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion {
    Q q;
    Quaternion (Q q) { this.q = q; }
    public static Quaternion AngleAxis (float angle, Vector3 axis) =>
        new (Q.CreateFromAxisAngle (new (axis.x, axis.y, axis.z), angle / Mathf.Rad2Deg));
    public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new (Q.Slerp (a.q, b.q, Math.Clamp (t, 0, 1)));
    // Turns about z, then x, then y.
    public static Quaternion Euler (Vector3 e) =>
        new (Q.CreateFromYawPitchRoll (e.y / Mathf.Rad2Deg, e.x / Mathf.Rad2Deg, e.z / Mathf.Rad2Deg));
    public Vector3 eulerAngles {
        get {
            float x = q.X, y = q.Y, z = q.Z, w = q.W;
            return new (Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
                Degrees (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                Degrees (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
        }
    }
    static float Degrees (float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
}

public static class Mathf {
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2 (float y, float x) => MathF.Atan2 (y, x);
}

public static class Random {
    static readonly System.Random random = new ();
    /// <summary>
    /// NextDouble stays below 1, so this never returns max, whereas Unity's float Range can return
    /// either bound.
    /// </summary>
    public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
}

public class GameObject {
    internal static readonly List<GameObject> scene = new ();
    internal readonly List<Component> components = new ();
    public string tag = "Untagged";
    public readonly Transform transform;

    public GameObject () { transform = AddComponent<Transform> (); scene.Add (this); }

    public T AddComponent<T> () where T : Component, new () {
        var component = new T { gameObject = this };
        components.Add (component);
        return component;
    }

    /// <summary>
    /// Gives null for a tag no object carries, where Unity throws if the tag is not defined; it
    /// also finds objects Unity would skip as inactive.
    /// </summary>
    public static GameObject FindGameObjectWithTag (string tag) => scene.Find (o => o.tag == tag);
}

public class Component {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T> () => gameObject.components.OfType<T> ().FirstOrDefault ();
}

public class Transform : Component {
    readonly List<Transform> children = new ();
    public Vector3 position;
    public Quaternion rotation = Quaternion.Euler (Vector3.zero);
    public Vector3 localScale = new (1, 1, 1);

    /// <summary>
    /// Unlike Unity, setting a new parent leaves the transform in the old parent's child list, and
    /// a null parent throws instead of detaching.
    /// </summary>
    public Transform parent { get; set { field = value; value.children.Add (this); } }
    public Transform GetChild (int index) => children[index];
    public Vector3 localPosition { get => position; set => position = value; }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
    public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
}

// Nothing is animated: log keeps the triggers and states in order.
public class Animator : Component {
    public readonly List<string> log = new ();
    public void SetTrigger (string name) => log.Add (name);
    public void Play (string stateName) => log.Add (stateName);
}

public class MonoBehaviour : Component {
    public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, 0);
    public void InvokeRepeating (string methodName, float time, float repeatRate) =>
        Engine.invokes.Add ((this, methodName, Engine.time + time, repeatRate));
}

// Each frame calls Start once on each behaviour new to it, then Update, then the invokes due.
public static class Engine {
    public const float frame = 0.02f;
    public static float time;
    internal static readonly List<(MonoBehaviour by, string name, float at, float rate)> invokes = new ();
    static readonly HashSet<MonoBehaviour> started = new ();

    public static void Reset () {
        GameObject.scene.Clear ();
        invokes.Clear ();
        started.Clear ();
        time = 0;
    }

    public static void Run (float seconds) {
        for (int n = (int) MathF.Round (seconds / frame); n > 0; n--, time += frame) {
            var behaviours = GameObject.scene.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
            foreach (var b in behaviours.Where (started.Add).ToList ()) Call (b, "Start");
            foreach (var b in behaviours) Call (b, "Update");
            foreach (var i in invokes.Where (i => i.at <= time).ToList ()) {
                invokes.Remove (i);
                if (i.rate > 0) invokes.Add ((i.by, i.name, i.at + i.rate, i.rate));
                if (!Call (i.by, i.name)) Console.Error.WriteLine ($"No method {i.name} to invoke in {i.by.GetType ()}");
            }
        }
    }

    static bool Call (MonoBehaviour behaviour, string name) {
        var method = behaviour.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try {
            method?.Invoke (behaviour, null);
        } catch (TargetInvocationException e) {
            Console.Error.WriteLine (e.InnerException);
        }
        return method != null;
    }
}
