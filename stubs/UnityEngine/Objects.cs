// Stand-in for the Unity engine: objects, components, transforms and scripts, only as far as the
// game's scripts use them. Not the engine; see README.md.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A found object counts as true, a missing or destroyed one as false.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // Clones a prefab object (name, tag, layer) into the scene at the given place.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            // The clone has only a Transform; Unity also copies the original's components and
            // children.
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once here, while Unity destroys the object after the current Update
            // loop; a component passed in is flagged but stays on its object.
            obj.destroyed = true;
            Engine.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform t)
                transform = t;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // A child keeps its local position and scale, so it follows its parent.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        private Transform parentTransform;

        public Vector3 lossyScale => parent == null ? localScale : Scaled(parent.lossyScale, localScale);

        public Vector3 position
        {
            // The parent's rotation is ignored here, unlike Unity.
            get => parent == null ? localPosition : parent.position + Scaled(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                    localPosition = value;
                else
                {
                    var s = parent.lossyScale;
                    var d = value - parent.position;
                    localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
                }
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform = value;
                position = p;
            }
        }

        private static Vector3 Scaled(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;
    }
}
