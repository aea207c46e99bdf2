// Stand-in for the Unity engine: the objects and components that src/ calls, written from those calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here: a component fails the cast. Unity instead
            // clones the component's whole object and returns the new component.
            return (T)(Object)Engine.Copy((GameObject)(Object)original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroy(obj, t);
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        // A destroyed object counts as null, as in Unity.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // An inactive object is a prefab: no messages, no physics, not found by tag.
        public void SetActive(bool value)
        {
            active = value;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just gives an empty array, where Unity throws.
            return Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        // Only sibling order is kept: a child does not follow its parent.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(parent.childCount - 1);
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        // The game is 2D: only the turn about z is carried out.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = Quaternion.AngleAxis(eulers.z, Vector3.forward) * rotation;
        }
    }

    public class RectTransform : Transform
    {
    }

    // Orthographic: the screen centre shows the camera's position, 2 * orthographicSize units high.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float scale = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - Screen.width / 2f) * scale, c.y + (point.y - Screen.height / 2f) * scale, c.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            float scale = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (point.x - c.x) / scale, Screen.height / 2f + (point.y - c.y) / scale, point.z - c.z);
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity or drag: Engine.Physics only moves the body by velocity times deltaTime. A
        /// Unity Rigidbody2D falls with a gravity scale of 1 by default.
        /// </summary>
        public Vector2 velocity;
        public float angularVelocity;
    }

    // A circle of this radius, a trigger for OnTriggerEnter2D.
    public class Collider2D : Component
    {
        /// <summary>
        /// Overlaps fire without a Rigidbody2D on either object, which Unity requires for trigger
        /// messages.
        /// </summary>
        public float radius = 0.5f;
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
