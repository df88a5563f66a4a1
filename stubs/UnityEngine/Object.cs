// Stand-in for the Unity engine, written for these scripts (see README): objects, components,
// the transform hierarchy and MonoBehaviour's coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Applied at the end of the frame.
        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        // Clones original with its children and components, copies their public fields and
        // re-points each reference into the original's hierarchy at the clone's counterpart.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object known && map.TryGetValue(known, out Object mine) ? mine : value);
                    }
            copy.transform.position = position;
            copy.SetActive(true);
            return copy;
        }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Host.all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal List<GameObject> Children() => Host.all.Where(o => o.transform.parent == transform).ToList();

        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // As the engine's deserializer does, public lists left null start empty.
        Component AddComponent(System.Type type) {
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                    field.SetValue(component, System.Activator.CreateInstance(field.FieldType));
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components.ToList())
                Host.Call(component, methodName, value == null ? new object[0] : new[] { value });
        }

        internal GameObject Clone(Dictionary<Object, Object> map) {
            var copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
                map[component] = copy.AddComponent(component.GetType());
            foreach (GameObject child in Children())
                child.Clone(map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 angles;
        Transform parentTransform;

        // Setting the parent keeps the world position.
        public Transform parent {
            get => parentTransform;
            set { Vector3 world = position; parentTransform = value; position = world; }
        }

        public Vector3 position {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void Rotate(Vector3 axis, float angle) => angles += axis * angle;
    }

    public class MonoBehaviour : Component {
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
