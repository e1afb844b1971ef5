// Stand-in for the Unity engine (not Unity itself): objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.roots.Add(copy);
            Engine.Awaken(copy.Tree());
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame, children included.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Step only detaches the object: no OnDisable or OnDestroy is sent, and references
            // never compare equal to null afterward, unlike Unity.
            Engine.doomed.Add(obj);
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// A new object is a root of the scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes, with no OnEnable or OnDisable, unlike Unity's SetActive; a
            // first Awake waits for the next Engine.Step.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, unlike Unity on an active object; they wait for
            // the next Engine.Step or Instantiate.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Active objects only, at any depth.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub, unlike Unity, which throws.
            return Engine.Scene().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Tree()));
        }

        internal void Detach()
        {
            if (transform.parent == null)
            {
                Engine.roots.Remove(this);
            }
            else
            {
                transform.parent.children.Remove(transform);
                transform.parent = null;
            }
        }

        /// <summary>
        /// The whole hierarchy with its components' field values, outside the scene.
        /// </summary>
        internal override Object Copy()
        {
            GameObject copy = (GameObject)MemberwiseClone();
            // Fields are copied shallowly, so references into the original hierarchy stay there,
            // unlike Unity's Instantiate, which redirects them to the copies.
            copy.components = components.Select(c => c.Copy()).Cast<Component>().ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.parent = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                Transform childCopy = ((GameObject)child.gameObject.Copy()).transform;
                childCopy.parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal override Object Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// Left-handed, y up, z forward; Euler angles turn about z, then x, then y.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                Vector3 scale = parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        /// <summary>
        /// Keeps the world position and rotation, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            gameObject.Detach();
            parent = newParent;
            newParent.children.Add(this);
            position = oldPosition;
            rotation = oldRotation;
        }

        public void GetPositionAndRotation(out Vector3 position, out Quaternion rotation)
        {
            position = this.position;
            rotation = this.rotation;
        }

        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        /// <summary>
        /// Turns forward to the point with the world's up, so no roll.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 0)
            {
                rotation = Quaternion.LookRotation(forward);
            }
        }
    }
}
