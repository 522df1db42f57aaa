// Stand-in for the Unity engine, which can't be had here: only the types and members that the
// scripts in src/ use, plain behaviour computed from their input, and Host, through which a console
// program does the Unity player's part (scene builders, frames, the pointer, the screen). Nothing
// is rendered and no animation clip plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        /// <summary>
        /// A zero vector gives NaN components here; Unity returns the zero vector.
        /// </summary>
        public Vector3 normalized => this * (1 / MathF.Sqrt(Dot(this, this)));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            return u * (2 * Vector3.Dot(u, v)) + v * (q.w * q.w - Vector3.Dot(u, u)) + Vector3.Cross(u, v) * (2 * q.w);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        Vector3 normal;
        float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            enter = along == 0 ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / along;
            return enter > 0;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class HideInInspector : Attribute { }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only null is false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object exists) => exists is not null;

        /// <summary>
        /// Only a GameObject is removed, and at once; a component passed here is left in place,
        /// while Unity removes it too.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) { g.transform.SetParent(null); Host.Roots.Remove(g); }
        }

        // A copy with its children and components at the scene's root; component fields are
        // copied as they are.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var b in Host.Active<MonoBehaviour>(new[] { copy })) Host.Enable(b);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform = (Transform)original.transform.MemberwiseClone();
            copy.transform.gameObject = copy;
            copy.transform.children = new List<Transform>();
            copy.transform.parent = null;
            copy.transform.SetParent(parent);
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // Joins the loaded scene as a root; typeof(RectTransform) among the types makes a UI object.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Host.Roots.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour b && activeInHierarchy) Host.Enable(b);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var before = Host.Active<MonoBehaviour>(new[] { this });
            activeSelf = value;
            if (value) foreach (var b in Host.Active<MonoBehaviour>(new[] { this })) Host.Enable(b);
            else if (!Host.building) foreach (var b in before) Host.Send(b, "OnDisable");
        }

        public void SendMessage(string methodName, params object[] args)
        {
            // A component without the method is passed over silently; Unity's SendMessage by
            // default logs an error when no component receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.Send(b, methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // Positions are translations only: a child's position is its parent's plus its localPosition.
    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public int childCount => children.Count;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        // Keeps the localPosition.
        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this); else Host.Roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this); else Host.Roots.Add(gameObject);
        }
    }

    // In screen pixels, size around its position.
    public class RectTransform : Transform
    {
        public Vector3 size;
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector3 screenPoint) =>
            rect != null && MathF.Abs(screenPoint.x - rect.position.x) <= rect.size.x / 2 && MathF.Abs(screenPoint.y - rect.position.y) <= rect.size.y / 2;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Send(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.routines.Add(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float left;

        public WaitForSeconds(float seconds) { left = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    // A perspective camera looking along its transform's forward; rect does not change the projection.
    public class Camera : Component
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public Rect rect = new Rect(0, 0, 1, 1);

        public float aspect => (float)Screen.width / Screen.height;
        float halfHeight => MathF.Tan(fieldOfView * MathF.PI / 360);

        public static Camera main => Host.Active<Camera>(Host.Roots).FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation *
            new Vector3((2 * p.x / Screen.width - 1) * halfHeight * aspect * p.z, (2 * p.y / Screen.height - 1) * halfHeight * p.z, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * halfHeight * aspect) + 1) * Screen.width / 2, (l.y / (l.z * halfHeight) + 1) * Screen.height / 2, l.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }

    // An axis-aligned box around its transform's position, as large as its localScale.
    public class Collider : Component
    {
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (MathF.Abs(transform.position[i] - other.transform.position[i]) * 2 > MathF.Abs(transform.localScale[i]) + MathF.Abs(other.transform.localScale[i])) return false;
            return true;
        }

        internal bool Hit(Ray ray, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float offset = ray.origin[i] - transform.position[i], half = MathF.Abs(transform.localScale[i]) / 2;
                float t1 = (-half - offset) / ray.direction[i], t2 = (half - offset) / ray.direction[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var c in Host.Active<Collider>(Host.Roots))
                if (c.Hit(ray, out var d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d };
            return hitInfo.collider != null;
        }
    }

    public class Animator : Component
    {
        public List<string> triggers = new List<string>();
        public bool applyRootMotion = true;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class RuntimeAnimatorController : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public bool mute;

        /// <summary>
        /// Logs the clip's name and ignores mute; Unity plays the sound, silent when muted.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("Plays " + clip.name);
    }

    public class MeshRenderer : Component { public bool enabled = true; }

    public class Light : Component { public bool enabled = true; }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, held, up;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    /// <summary>
    /// Values live in memory only and are lost when the program exits; Unity keeps them between
    /// runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time { public static float timeScale = 1; }

    /// <summary>
    /// Writable here so the host can set the screen size; in Unity these are read-only.
    /// </summary>
    public static class Screen { public static int width = 1280, height = 720, sleepTimeout; }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Opens " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // What the Unity player does around the scripts: scenes built by registered builders, frames,
    // message dispatch, the pointer, Invoke timers and coroutines.
    public static class Host
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static string Scene;
        internal static bool building;
        internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static (string name, AsyncOperation operation)? pending;
        static GameObject dragged, pressed;

        public static bool Load(string name)
        {
            if (!Scenes.TryGetValue(name, out var build))
            {
                Debug.Log("Error: scene '" + name + "' couldn't be loaded: no scene has that name");
                return false;
            }
            Roots.Clear(); routines.Clear(); awoken.Clear(); started.Clear(); touching.Clear();
            dragged = pressed = null;
            Scene = Scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            building = true;
            build();
            building = false;
            foreach (var b in Active<MonoBehaviour>(Roots)) Enable(b);
            return true;
        }

        internal static AsyncOperation Queue(string name)
        {
            pending = (name, new AsyncOperation());
            return pending.Value.operation;
        }

        public static void Pointer(float x, float y, bool press)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = press && !Input.held;
            Input.up = !press && Input.held;
            Input.held = press;
        }

        public static void Frame(float seconds)
        {
            if (pending is var (name, operation))
            {
                pending = null;
                operation.isDone = Load(name);
            }
            Dispatch();
            var live = Active<MonoBehaviour>(Roots);
            foreach (var b in live) if (b.gameObject.activeInHierarchy && started.Add(b)) Send(b, "Start");
            // Only Start and Update are sent each frame; Unity also sends FixedUpdate and
            // LateUpdate.
            foreach (var b in live) if (b.gameObject.activeInHierarchy) Send(b, "Update");
            Triggers();
            foreach (var c in Active<Camera>(Roots))
            {
                c.gameObject.SendMessage("OnPreCull");
                c.gameObject.SendMessage("OnPostRender");
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.Current is WaitForSeconds wait && (wait.left -= seconds * Time.timeScale) > 1e-4f) continue;
                if (routine.Current is AsyncOperation load && !load.isDone) continue;
                if (!routine.MoveNext()) routines.Remove(routine);
            }
            Input.down = Input.up = false;
        }

        static void Dispatch()
        {
            var data = new PointerEventData { position = Input.mousePosition };
            if (Input.down)
            {
                dragged = Active<IDragHandler>(Roots).Select(h => ((Component)h).gameObject)
                    .FirstOrDefault(g => RectTransformUtility.RectangleContainsScreenPoint(g.transform as RectTransform, Input.mousePosition));
                if (dragged == null && Camera.main is Camera camera && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out var hit, float.PositiveInfinity))
                {
                    pressed = hit.collider.gameObject;
                    pressed.SendMessage("OnMouseDown");
                }
            }
            if (Input.held)
            {
                pressed?.SendMessage("OnMouseDrag");
                dragged?.GetComponent<IDragHandler>().OnDrag(data);
            }
            if (Input.up && dragged != null)
            {
                for (var t = dragged.transform; t != null; t = t.parent)
                    if (t.GetComponent<IDropHandler>() is IDropHandler drop) { drop.OnDrop(data); break; }
                dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
            }
            if (!Input.held) dragged = pressed = null;
        }

        /// <summary>
        /// Only OnTriggerEnter is sent; Unity also sends OnTriggerStay and OnTriggerExit.
        /// </summary>
        static void Triggers()
        {
            var colliders = Active<Collider>(Roots);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders)
                    if (other != trigger && trigger.Overlaps(other) && now.Add((trigger, other)) && !touching.Contains((trigger, other)))
                    {
                        trigger.gameObject.SendMessage("OnTriggerEnter", other);
                        other.gameObject.SendMessage("OnTriggerEnter", trigger);
                    }
            touching = now;
        }

        static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

        // The components of type T on the objects of these trees that are active in the hierarchy.
        internal static List<T> Active<T>(IEnumerable<GameObject> tops) =>
            tops.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void Enable(MonoBehaviour b)
        {
            if (building) return;
            if (awoken.Add(b)) Send(b, "Awake");
            Send(b, "OnEnable");
        }

        // Calls the method of that name, private ones too, as Unity's messages do.
        internal static void Send(MonoBehaviour b, string methodName, params object[] args)
        {
            var method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens in the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.Queue(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    // onClick is what Unity's On Click list holds: the host wires it and runs it on a click.
    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector3 position; }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public interface IDropHandler { void OnDrop(PointerEventData eventData); }

    public class EventSystem
    {
        /// <summary>
        /// Always present here; in Unity it is null while the scene has no EventSystem.
        /// </summary>
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
