// Stand-in for the Unity engine (UnityEngine), not the engine: the members that src/ calls, plus the HOST calls
// (PlayerLoop, Input.Tap, Physics2D.Touch) with which the example, Scenes.cs and the tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    public string name;
    internal bool destroyed;
    internal static readonly List<(Object obj, double due)> doomed = new();

    // Unity's "fake null": a destroyed object equals null and converts to false
    public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => Alive(o);
    static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public override string ToString() => name;

    // removed at the end of the frame in which its scaled delay runs out
    public static void Destroy(Object obj, float t = 0) => doomed.Add((obj, Time.elapsed + t));
    internal static void DestroyDue()
    {
        foreach (var d in doomed.Where(d => Time.Due(d.due)).ToArray())
        {
            doomed.Remove(d);
            d.obj.Kill();
        }
    }
    internal virtual void Kill() => destroyed = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The rotation argument is ignored and the original's angles are copied, children are not
        // cloned, and the clone is always active. Unity applies the given rotation, clones the
        // whole hierarchy and keeps the original's active state.
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        copy.transform.localScale = original.transform.localScale;
        copy.transform.localEulerAngles = original.transform.localEulerAngles;
        foreach (Component c in original.components.Where(c => !(c is Transform)))
        {
            copy.Attach(c.Copy());
        }
        return copy;
    }
    public static T FindObjectOfType<T>() where T : Component =>
        PlayerLoop.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }
    // an object runs only while it and all its parents are active
    internal bool activeInHierarchy => activeSelf && ParentActive;
    bool ParentActive => transform.parent == null || transform.parent.gameObject.activeInHierarchy;

    public void SetActive(bool value)
    {
        if (value != activeSelf)
        {
            activeSelf = value;
            // Only this object's own awake scripts are told, disabled ones included. Unity also
            // tells the enabled scripts of active children and leaves disabled scripts out.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => m.awake && ParentActive).ToArray())
            {
                m.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }
    /// <summary>
    /// The new script gets Awake and OnEnable at the next frame, whereas Unity calls them inside
    /// AddComponent when the object is active.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
    internal Component Attach(Component c)
    {
        c.gameObject = this;
        c.name = name;
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    /// <summary>
    /// An object without the method gets nothing here. Unity's SendMessage with this signature
    /// requires a receiver and logs an error when no component has the method.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
        {
            m.Call(methodName, value);
        }
    }
    public static GameObject Find(string name) => PlayerLoop.objects.Find(g => g.name == name && g.activeInHierarchy);

    internal override void Kill()
    {
        base.Kill();
        components.ForEach(c => c.destroyed = true);
        transform.children.ForEach(t => t.gameObject.Kill());
        PlayerLoop.objects.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    internal Component Copy()
    {
        Component copy = (Component)MemberwiseClone();
        copy.Reset();
        return copy;
    }
    internal virtual void Reset() { }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    // a coroutine waits for a later frame and a scaled time; an invoke repeats a method
    class Routine
    {
        public IEnumerator steps;
        public string method;
        public float rate;
        public int frame;
        public double wake;
    }
    internal bool awake, started;
    List<Routine> routines = new(), invokes = new();

    internal override void Reset()
    {
        awake = started = false;
        routines = new();
        invokes = new();
    }
    public void StartCoroutine(IEnumerator routine)
    {
        routines.Add(new Routine { steps = routine });
        Advance(routines[^1]);
    }
    void Advance(Routine r)
    {
        if (!r.steps.MoveNext())
        {
            routines.Remove(r);
        }
        r.frame = PlayerLoop.frame;
        r.wake = r.steps.Current is WaitForSeconds wait ? Time.elapsed + wait.seconds : 0;
    }
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        invokes.Add(new Routine { method = methodName, rate = repeatRate, wake = Time.elapsed + time });
    public void CancelInvoke() => invokes.Clear();

    /// <summary>
    /// Step runs only for enabled scripts on running objects, so coroutines and invokes pause while
    /// a script is disabled or its object is inactive. Unity keeps both going on a disabled script
    /// and stops coroutines when the object is deactivated.
    /// </summary>
    internal void Step()
    {
        foreach (Routine r in routines.Where(r => r.frame < PlayerLoop.frame && Time.Due(r.wake)).ToArray())
        {
            Advance(r);
        }
        foreach (Routine i in invokes.Where(i => Time.Due(i.wake)).ToArray())
        {
            i.wake = Time.elapsed + i.rate;
            Call(i.method);
        }
    }
    // messages are found by name, private ones too
    internal void Call(string message, params object[] args)
    {
        MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // An exception thrown by a message escapes and ends the frame, whereas Unity logs it and
        // goes on with the other scripts.
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }
}

// HOST: the player loop, one frame a call
public static class PlayerLoop
{
    public static readonly List<GameObject> objects = new();
    internal static int frame;

    public static void Frame()
    {
        SceneManager.Apply();
        frame++;
        Time.elapsed += Time.deltaTime;
        foreach (MonoBehaviour m in Scripts().Where(m => !m.awake))
        {
            m.awake = true;
            m.Call("Awake");
            m.Call("OnEnable");
        }
        foreach (MonoBehaviour m in Scripts().Where(m => m.awake && !m.started))
        {
            m.started = true;
            m.Call("Start");
        }
        if (Time.timeScale > 0)
        {
            Each(m => m.Call("FixedUpdate"));
            // No collision is detected: bodies only fall and move by their velocity, and contacts
            // come only from Physics2D.Touch.
            objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList().ForEach(b => b.Step());
        }
        Each(m => m.Call("Update"));
        Each(m => m.Step());
        Each(m => m.Call("LateUpdate"));
        Object.DestroyDue();
        SceneManager.Apply();
    }
    static void Each(Action<MonoBehaviour> action)
    {
        foreach (MonoBehaviour m in Scripts())
        {
            action(m);
        }
    }
    // the enabled scripts of the objects that run, in creation order
    public static IEnumerable<MonoBehaviour> Scripts() =>
        objects.ToArray().SelectMany(g => g.components.ToArray().OfType<MonoBehaviour>().Where(m => m.enabled && g.activeInHierarchy));
}

public class Transform : Component
{
    public Vector3 position, localEulerAngles;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal readonly List<Transform> children = new();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            // The old parent keeps this child in its list, and null throws. In Unity a child
            // leaves its old parent, null detaches it, and a child moves with its parent, which
            // the stored positions here do not.
            parentTransform = value;
            value.children.Add(this);
        }
    }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
}

// one frame is 0.02 s
public static class Time
{
    public static float timeScale = 1;
    internal static double elapsed;
    public static float deltaTime => 0.02f * timeScale;
    public static float unscaledDeltaTime => 0.02f;
    internal static bool Due(double when) => when <= elapsed + 1e-6;
}

public static class Input
{
    static int downFrame = -1;
    public static Vector3 mousePosition { get; private set; }
    public static bool GetMouseButtonDown(int button) => button == 0 && downFrame == PlayerLoop.frame;
    // HOST: a tap on screen pixel (x, y) for the next frame
    public static void Tap(float x, float y)
    {
        mousePosition = new Vector3(x, y, 0);
        downFrame = PlayerLoop.frame + 1;
    }
}

public class Camera : Behaviour
{
    public static Camera main => PlayerLoop.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
        .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    // orthographic, half-height 5 world units, over a 1080 x 1920 pixel screen
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3((position.x - 540) / 192, (position.y - 960) / 192, position.z);
}

public struct LayerMask
{
    int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Physics2D
{
    /// <summary>
    /// Only object centres are tested against the radius, whereas Unity tests the collider shapes
    /// for overlap.
    /// </summary>
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
        PlayerLoop.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0
            && new Vector2(g.transform.position.x - point.x, g.transform.position.y - point.y).magnitude <= radius)
        .Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c && c.enabled);

    // HOST: one contact as the physics engine would deliver it, body being the mover
    public static void Touch(GameObject body, GameObject other)
    {
        Collider2D collider = other.GetComponent<Collider2D>();
        if (!collider && other.GetComponent<ParticleSystem>())
        {
            other.SendMessage("OnParticleCollision", body);
        }
        else if (collider.isTrigger)
        {
            other.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
            other.SendMessage("OnTriggerStay2D", body.GetComponent<Collider2D>());
        }
        else
        {
            // the bounce of a bouncy material, and one contact midway
            Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
            rb.velocity = rb.velocity * -1;
            Vector3 a = body.transform.position, b = other.transform.position;
            ContactPoint2D[] contacts = { new ContactPoint2D { point = new Vector2((a.x + b.x) / 2, (a.y + b.y) / 2) } };
            body.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other, contacts = contacts });
            other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = body, contacts = contacts });
        }
    }
}

public enum ForceMode2D { Impulse }

// mass 1
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public Vector2 position => transform.position;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    internal void Step()
    {
        velocity += new Vector2(0, -9.81f) * (gravityScale * Time.deltaTime);
        transform.position += (Vector3)(velocity * Time.deltaTime);
    }
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
    public ContactPoint2D[] contacts;
}

public struct ContactPoint2D
{
    public Vector2 point;
}

// holds one burst of main.maxParticles particles at its object's position from its first frame,
// each kept until its remainingLifetime is 0
public class ParticleSystem : Component
{
    public struct Particle
    {
        public Vector3 position;
        public float remainingLifetime;
    }
    public struct MainModule
    {
        public int maxParticles;
    }
    public MainModule main = new MainModule { maxParticles = 100 };
    Particle[] live;

    public int GetParticles(Particle[] particles)
    {
        live ??= Enumerable.Repeat(new Particle { position = transform.position, remainingLifetime = 1 }, main.maxParticles).ToArray();
        int count = Math.Min(live.Length, particles.Length);
        Array.Copy(live, particles, count);
        return count;
    }
    public void SetParticles(Particle[] particles, int size) => live = particles.Take(size).Where(p => p.remainingLifetime > 0).ToArray();
    // one event for each live particle within half a unit of other
    public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> collisionEvents)
    {
        collisionEvents.Clear();
        collisionEvents.AddRange(live.Where(p => Vector3.Distance(p.position, other.transform.position) < 0.5f)
            .Select(p => new ParticleCollisionEvent { intersection = p.position }));
        return collisionEvents.Count;
    }
    internal override void Reset() => live = null;
}

public struct ParticleCollisionEvent
{
    public Vector3 intersection;
}

public class AudioClip : Object { }

// the speaker's stand-in
public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("play " + clip.name);
}

// kept in PlayerPrefs.txt in the working directory, written on each change
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, string> prefs;
    static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
        ? File.ReadAllLines(file).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new();

    public static float GetFloat(string key, float defaultValue) =>
        Prefs.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
    public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
    public static bool HasKey(string key) => Prefs.ContainsKey(key);
    public static void DeleteKey(string key)
    {
        Prefs.Remove(key);
        Save();
    }
    public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
    static void Set(string key, string value)
    {
        Prefs[key] = value;
        Save();
    }
}

public class TextMesh : Component
{
    public string text;
}

public class Mesh : Object
{
    public Vector3[] normals = new Vector3[0];
    readonly Dictionary<int, int[]> triangles = new();
    public int subMeshCount => triangles.Count;
    public int[] GetTriangles(int submesh) => (int[])triangles[submesh].Clone();
    public void SetTriangles(int[] triangles, int submesh) => this.triangles[submesh] = (int[])triangles.Clone();
}

public class MeshFilter : Component
{
    public Mesh mesh;
}

public class MeshCollider : Component
{
    public Mesh sharedMesh;
}

public class CanvasGroup : Component
{
    public float alpha = 1;
}

[AttributeUsage(AttributeTargets.Class)]
public class RequireComponentAttribute : Attribute
{
    /// <summary>
    /// The required component is not added here; Unity adds it along with the script.
    /// </summary>
    public RequireComponentAttribute(Type requiredComponent) { }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float value => (float)random.NextDouble();
    /// <summary>
    /// NextDouble stays below 1, so maxInclusive itself is never returned, while Unity's float
    /// Range can return it.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Mathf
{
    public static float MoveTowards(float current, float target, float maxDelta) =>
        Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    public static Color red => new Color(1, 0, 0, 1);
    public static Color black => new Color(0, 0, 0, 1);
    public static Color Lerp(Color a, Color b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector2(0, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 to = target - current;
        float distance = to.magnitude;
        return distance <= maxDistanceDelta || distance == 0 ? target : current + to * (maxDistanceDelta / distance);
    }
}
