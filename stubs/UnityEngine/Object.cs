// Stand-in for the Unity 4 engine, not the engine: a plain scene of objects and components that lets
// the game's scripts run here. Written from the scripts' calls; see Engine.cs for the host's side.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = (object)a == null || a.destroyed, bIsNull = (object)b == null || b.destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object exists) => exists != null;

        public static Object Instantiate(Object original)
        {
            // Here only a Prefab can be cloned, by running its builder, and any other Object
            // throws InvalidCastException, while Unity's Instantiate copies any Object.
            GameObject clone = ((Prefab)original).build();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>Carried out at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keep = true;
        }

        public static Object[] FindSceneObjectsOfType(Type type)
        {
            return Engine.objects.SelectMany(go => go.components.Prepend<Object>(go)).Where(type.IsInstanceOfType).ToArray();
        }
    }

    /// <summary>A prefab the host registers as a resource: Instantiate runs its builder.</summary>
    public class Prefab : Object
    {
        internal readonly Func<GameObject> build;
        public Prefab(Func<GameObject> build) { this.build = build; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here position is a plain value that children do not inherit, so moving a parent leaves
        /// its children where they are, unlike Unity, where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string childName) => children.FirstOrDefault(child => child.name == childName);
        public void Translate(Vector3 translation) { position += translation; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// This stub writes to the console, while Unity's print sends the message to its log
        /// through Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }

        /// <summary>Calls the message by name, as the engine does, on this class or a base class.</summary>
        internal void Send(string message, object argument = null)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int parameters = method.GetParameters().Length;
                    if (method.Name == message && parameters <= 1)
                    {
                        method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, parameters == 0 ? null : new[] { argument }, null);
                        return;
                    }
                }
        }
    }
}
