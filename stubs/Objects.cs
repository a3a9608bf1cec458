// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. It is not the engine; it does only what the scripts in src/, the
// host in example/ and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        public HideFlags hideFlags;

        internal virtual bool Alive => true;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = OwnerOf(original);
            Clone(source, map).name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c)
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            foreach (var c in map.Values.OfType<Component>())
            {
                Engine.Woken(c);
            }
            return (T)map[original];
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation; only the position of the copy's GameObject is set.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            OwnerOf(copy).transform.position = position;
            return copy;
        }

        // The GameObject itself, or the one a component is on.
        static GameObject OwnerOf(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                map[c] = copy.Create(c.GetType());
            }
            foreach (var child in source.transform.children)
            {
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // Copies what the engine serializes: the scripts' public fields and the engine components'
        // own state; references into the copied hierarchy point at the copies.
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || type.Assembly == typeof(Object).Assembly))
                    {
                        continue;
                    }
                    object value = field.GetValue(source);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    field.SetValue(copy, value);
                }
            }
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Engine.doomed.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target)
        {
            OwnerOf(target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only the components of registered GameObjects are searched, so asking for GameObject
            // itself gives an empty array here, unlike Unity, which returns GameObjects too.
            return Engine.objects.SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept, asset;
        public string tag = "Untagged";
        public Transform transform { get; }

        internal override bool Alive => !destroyed;

        // A RectTransform among the types becomes the object's transform.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)Create(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        internal Component Create(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = Create(type);
            Engine.Woken(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        [NonSerialized] internal bool destroyed;

        internal override bool Alive => !destroyed && gameObject.Alive;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // The parent's position plus the local position scaled by the parents' scale; no rotation.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                Vector3 d = parent == null ? value : value - parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Matches only a direct child by its whole name; unlike Unity, a path with slashes is not
        /// walked, so it finds nothing.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public void Translate(Vector3 translation) => position += translation;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }

    public sealed class HideInInspector : Attribute
    {
    }
}
