// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, the components
// and the assets that src/ and the example use. Positions are world positions; a parent is only the
// hierarchy. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        internal virtual Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = (T)original.Copy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Console.WriteLine("instantiated " + copy.name);
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Active.SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public static GameObject Find(string name) => Engine.Active.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active.Where(g => g.tag == tag).ToArray();

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Add(Engine.Construct(() => new T()));
            Engine.Wake(this);
            return component;
        }

        // An object made active gets its Awake then.
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        // Calls the method of that name on each behaviour that has one, private ones too.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in GetComponents<MonoBehaviour>())
                Engine.Send(behaviour, methodName, value);
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        // Copies the object with its children; references inside it are pointed at the copy.
        internal override Object Copy()
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(this, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Object).Assembly)
                            {
                                var value = field.GetValue(from);
                                field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                            }
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
                map[component] = copy.Add(Engine.Construct(() => (Component)Activator.CreateInstance(component.GetType())));
            foreach (var child in original.transform.children)
                Clone(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Schedule(this, null, methodName, time, 0);
        public void CancelInvoke() => Engine.Cancel(this, false);
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void StopAllCoroutines() => Engine.Cancel(this, true);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        public void Rotate(Vector3 axis, float angle, Space relativeTo) => rotation = relativeTo == Space.World
            ? Quaternion.AngleAxis(angle, axis) * rotation
            : rotation * Quaternion.AngleAxis(angle, axis);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        // Acceleration over one fixed step of 0.02 s; mass is not modelled.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
                velocity += force * 0.02f;
        }
    }

    // A box of the object's scale around its position, unrotated.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector2 textureCoord;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var viewport = ScreenToViewportPoint(position);
            float height = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * position.z, width = height * Screen.width / Screen.height;
            return transform.position + transform.rotation * new Vector3((viewport.x * 2 - 1) * width, (viewport.y * 2 - 1) * height, position.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public Texture GetTexture(string name) => _textures.GetValueOrDefault(name);
        public void SetTexture(string name, Texture value) => _textures[name] = value;
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = { new Material { name = "Default" } };

        public Material material { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }

        // A copy of the array, as in Unity: a change takes effect when it is assigned back.
        public Material[] materials { get => (Material[])sharedMaterials.Clone(); set => sharedMaterials = (Material[])value.Clone(); }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
                _pixels[y * width + x] = color;
        }

        public Color[] GetPixels() => (Color[])_pixels.Clone();

        // Uploads the pixels to the graphics card in Unity; there is none here.
        public void Apply() { }

        internal override Object Copy()
        {
            var copy = (Texture2D)base.Copy();
            copy._pixels = GetPixels();
            return copy;
        }
    }

    public class Sprite : Object { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1, startLifetime = 5;
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public struct Particle { }
    }
}
