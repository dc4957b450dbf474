// Stand-in for the engine's scene objects: Object, GameObject, components and transforms.
// Objects live in one list that the player loop (Engine.cs) runs; prefabs sit outside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyQueue.Add(obj);
        }

        // Copies the hierarchy with each component's fields; references into the copied
        // hierarchy are pointed at the copy.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Copy((GameObject)(Object)original, parent, map).name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && map.ContainsKey(o))
                        {
                            value = map[o];
                        }
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.transform.parent = parent;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            if (source.transform is RectTransform rect)
            {
                copy.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Add(c.GetType());
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, destroyed;
        public int layer;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool live { get { return !destroyed && !isPrefab && (transform.parent == null || transform.parent.gameObject.live); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component
        {
            bool rect = typeof(T) == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(typeof(T));
            if (rect && !(transform is RectTransform))
            {
                var r = new RectTransform { gameObject = this };
                r.Take(transform);
                components[components.IndexOf(transform)] = r;
                transform = r;
            }
            if (typeof(T) == typeof(RectTransform))
            {
                return (T)(Component)transform;
            }
            return (T)Add(typeof(T));
        }

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.live && o.activeInHierarchy);
        }

        // Calls the named method on every behaviour of this object, with or without the argument.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                PlayerLoop.Call(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal void Take(Transform old)
        {
            parentTransform = old.parentTransform;
            parentTransform?.children.Insert(parentTransform.children.IndexOf(old), this);
            parentTransform?.children.Remove(old);
            children = old.children;
            children.ForEach(c => c.parentTransform = this);
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
        }

        public int childCount { get { return children.Count; } }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
