// Stand-in for the engine's scene objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, Camera, colliders, coroutine waits) and for its frame loop, Engine.Frame.
// The engine itself is not rebuilt: this only lets the scripts run here as they run in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // A Component original fails this cast and throws, unlike the engine. Fields are
            // shallow copies, so references into the hierarchy are not redirected to the clones.
            GameObject copy = Copy(original as GameObject);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.active = original.active;
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
            }
            copy.transform.parentTransform = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // No OnDisable or OnDestroy is sent, and a destroyed object never compares equal to
            // null as it does in the engine.
            Engine.destroyed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects count too, unlike the engine's default.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.AllObjects().SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            roots.Add(this);
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
            {
                Attach((Component)Activator.CreateInstance(type));
            }
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Activating sends no OnEnable, unlike the engine.
            if (!value && activeInHierarchy)
            {
                foreach (GameObject obj in Engine.Below(this).Where(o => o.activeInHierarchy))
                {
                    obj.SendMessage("OnDisable");
                }
            }
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls no Awake or OnEnable here, unlike the engine.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Finds an object by its path from the scene's root objects, such as "/UI/Inventory".
        /// </summary>
        public static GameObject Find(string path)
        {
            // Finds inactive objects too, and a bare name matches root objects only. The engine
            // returns active objects only and searches the whole scene for a bare name.
            string[] names = path.TrimStart('/').Split('/');
            Transform found = roots.Select(o => o.transform).FirstOrDefault(t => t.name == names[0]);
            foreach (string name in names.Skip(1))
            {
                found = found?.children.FirstOrDefault(t => t.name == name);
            }
            return found?.gameObject;
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on each MonoBehaviour of the object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A method no behaviour has is skipped silently, whereas the engine logs an error for
            // a message with no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal object Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, null);
        }

        /// <summary>
        /// Runs the method's IEnumerator up to its first yield now, and on over the frames.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Engine.Step(new Engine.Coroutine { routine = (IEnumerator)Call(methodName) });
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        public void SetParent(Transform parent)
        {
            if (parentTransform == null)
            {
                GameObject.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            // Local values are kept, so the world position changes with the new parent. The engine
            // keeps the world position by default.
            parentTransform = parent;
            if (parent == null)
            {
                GameObject.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++)
            {
                yield return GetChild(i);
            }
        }

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = Quaternion.Euler(eulers) * rotation;
        }

        public Vector3 up => rotation * Vector3.up;

        public Vector3 right => rotation * Vector3.right;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector3 anchoredPosition3D
        {
            // Gives plain localPosition whatever the anchors are, unlike the engine.
            get => localPosition;
            set => localPosition = value;
        }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    /// <summary>
    /// A perspective camera with a 60 degree vertical field of view, at the Screen's aspect.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first Camera of any tag, unlike the engine, which wants an enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = local.z * MathF.Tan(MathF.PI / 6f);
            float width = height * Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / width * 0.5f, 0.5f + local.y / height * 0.5f, local.z);
        }
    }

    public class BoxCollider : Behaviour
    {
    }

    public class BoxCollider2D : Behaviour
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The host's side of the engine: Frame is called once a frame with the frame's length in seconds.
    /// </summary>
    public static class Engine
    {
        internal class Coroutine
        {
            internal IEnumerator routine;
            internal float wait;
        }

        static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyed = new List<Object>();

        internal static IEnumerable<GameObject> Below(GameObject obj) =>
            new[] { obj }.Concat(obj.transform.children.SelectMany(t => Below(t.gameObject)));

        internal static IEnumerable<GameObject> AllObjects() => GameObject.roots.ToList().SelectMany(Below);

        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                // WaitForEndOfFrame counts as zero here. The routine therefore resumes in the next
                // frame, not at the end of this one as in the engine.
                coroutine.wait = (coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0f;
                coroutines.Add(coroutine);
            }
        }

        /// <summary>
        /// Start for behaviours not yet started, then FixedUpdate and Update of the active and enabled
        /// ones, then the coroutines, then the frame's Destroys.
        /// </summary>
        public static void Frame(float seconds)
        {
            // Awake, OnEnable and LateUpdate are never called. FixedUpdate runs exactly once per
            // frame whatever its length, rather than on a fixed step.
            Time.deltaTime = seconds;
            List<MonoBehaviour> live = AllObjects().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            live.ForEach(b => b.Call("FixedUpdate"));
            live.ForEach(b => b.Call("Update"));

            List<Coroutine> running = coroutines;
            coroutines = new List<Coroutine>();
            foreach (Coroutine coroutine in running)
            {
                coroutine.wait -= seconds;
                if (coroutine.wait > 0.0001f)
                {
                    coroutines.Add(coroutine);
                }
                else
                {
                    Step(coroutine);
                }
            }

            foreach (Object obj in destroyed)
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.transform.SetParent(null);
                    GameObject.roots.Remove(gameObject);
                }
                else if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
            }
            destroyed.Clear();
        }

        /// <summary>
        /// Empties the scene before the host builds the next one.
        /// </summary>
        public static void NewScene()
        {
            GameObject.roots.Clear();
            coroutines.Clear();
            destroyed.Clear();
        }
    }
}
