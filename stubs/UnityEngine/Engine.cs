// Stands in for the Unity engine: objects, components, coroutines and contacts, and the frame
// loop that plays them. Engine is the stand-in's own class; the rest are Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    // The scenes that SceneManager.LoadScene can build, by name.
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    // The objects of the current scene, in the order they were made.
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> destroyed = new List<Object>();
    internal static readonly List<Routine> routines = new List<Routine>();
    private static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
    internal static string sceneToLoad;

    public static void Step(float deltaTime)
    {
        if (sceneToLoad != null)
        {
            Clear();
            scenes[sceneToLoad]();
            sceneToLoad = null;
        }
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;

        var components = objects.SelectMany(o => o.components).ToList();
        foreach (var c in components.Where(c => !c.started))
        {
            c.started = true;
            Call(c, "Start");
        }
        foreach (var c in components)
        {
            Call(c, "Update");
        }
        // A routine whose wait is 0 (any yield other than WaitForSeconds) resumes as soon as
        // Time.time reaches resumeAt. So a coroutine started in Start or Update this frame that
        // yields null moves on again in this same pass, whereas Unity resumes yield null only in
        // the next frame.
        foreach (var r in routines.ToList())
        {
            if (r.owner == null)
            {
                routines.Remove(r);
            }
            else if (Time.time >= r.resumeAt)
            {
                Resume(r);
            }
        }
        ReportContacts();

        foreach (var o in destroyed.ToList())
        {
            o.Kill();
        }
        destroyed.Clear();
        Array.Copy(Input.mouseHeld, Input.mouseHeldBefore, Input.mouseHeld.Length);
    }

    // Empties the scene and starts time again from 0.
    public static void Reset()
    {
        Clear();
        sceneToLoad = null;
        Time.time = 0;
    }

    // The inspector's part: sets a field, [SerializeField] private ones too, by name.
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    internal static void Call(Component c, string method, params object[] args)
    {
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
    }

    internal static void Resume(Routine r)
    {
        if (r.body.MoveNext())
        {
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
        else
        {
            routines.Remove(r);
        }
    }

    private static void Clear()
    {
        foreach (var o in objects.ToList())
        {
            o.Kill();
        }
        destroyed.Clear();
        routines.Clear();
        contacts.Clear();
    }

    // Two colliders whose circles begin to overlap get OnCollisionEnter2D, once per contact.
    private static void ReportContacts()
    {
        // Unity sends OnCollisionEnter2D only if one of the pair has a Rigidbody2D; this stub
        // needs only a CircleCollider2D on each and compares circles around the transform
        // positions, with no offset or scale.
        var colliders = objects.Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
        var now = new HashSet<(GameObject, GameObject)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                GameObject a = colliders[i].gameObject, b = colliders[j].gameObject;
                float dx = a.transform.position.x - b.transform.position.x;
                float dy = a.transform.position.y - b.transform.position.y;
                float reach = colliders[i].radius + colliders[j].radius;
                if (dx * dx + dy * dy >= reach * reach)
                {
                    continue;
                }
                now.Add((a, b));
                if (!contacts.Contains((a, b)))
                {
                    Collide(a, b);
                    Collide(b, a);
                }
            }
        }
        contacts = now;
    }

    private static void Collide(GameObject self, GameObject other)
    {
        foreach (var c in self.components.ToList())
        {
            Call(c, "OnCollisionEnter2D", new Collision2D(other));
        }
    }
}

internal class Routine
{
    public MonoBehaviour owner;
    public IEnumerator body;
    public float resumeAt;
}

public class Object
{
    public string name;
    // Set at the end of the frame in which Destroy was called; from then on this equals null.
    private bool dead;

    public static void Destroy(Object obj)
    {
        Engine.destroyed.Add(obj);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.transform.position = position;
        foreach (var c in original.components)
        {
            copy.Attach(c.Clone());
        }
        return copy;
    }

    internal virtual void Kill()
    {
        dead = true;
    }

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.dead, bNull = b is null || b.dead;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public override bool Equals(object other)
    {
        return other is Object o && this == o;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform = new Transform();
    internal readonly List<Component> components = new List<Component>();
    private readonly bool isPrefab;

    // A prefab stays out of the scene, for Instantiate to copy; its components get no Awake.
    public GameObject(string name, bool isPrefab = false)
    {
        this.name = name;
        this.isPrefab = isPrefab;
        if (!isPrefab)
        {
            Engine.objects.Add(this);
        }
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T();
        Attach(component);
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        return components.OfType<T>().FirstOrDefault();
    }

    internal void Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        if (!isPrefab)
        {
            Engine.Call(component, "Awake");
        }
    }

    internal override void Kill()
    {
        base.Kill();
        components.ForEach(c => c.Kill());
        Engine.objects.Remove(this);
    }
}

public class Transform
{
    public Vector3 position;
}

public class Component : Object
{
    internal bool started;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    internal Component Clone()
    {
        // MemberwiseClone is shallow, so a list or array field of a copy is the same object as the
        // prefab's, whereas Unity's Instantiate gives each copy its own copies of serialized
        // fields.
        return (Component)MemberwiseClone();
    }
}

public class MonoBehaviour : Component
{
    // Runs to the first yield at once, then on once each wait has passed.
    public void StartCoroutine(IEnumerator routine)
    {
        var r = new Routine { owner = this, body = routine };
        Engine.routines.Add(r);
        Engine.Resume(r);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class CircleCollider2D : Component
{
    public float radius = 0.5f;
}

public class Collision2D
{
    public GameObject gameObject { get; }

    internal Collision2D(GameObject other)
    {
        gameObject = other;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}
