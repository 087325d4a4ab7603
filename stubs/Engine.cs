// Stand-in for the Unity engine (objects, hierarchy, life cycle, frame driver); not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Object
    {
        internal bool destroyed;
        private string objectName;

        internal const BindingFlags AllMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public virtual string name { get => objectName; set => objectName = value; }

        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(b, null)) return !Alive(a);
            if (ReferenceEquals(a, null)) return !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be passed here, because the cast throws for a component. Unity
        /// also accepts a component, clones its object and returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = (GameObject)(Object)original;
            List<Transform> sources = source.Collect<Transform>(true);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            foreach (Transform t in sources)
            {
                map[t.gameObject] = (Object)t.gameObject.MemberwiseClone();
                foreach (Component c in t.gameObject.components) map[c] = (Object)c.MemberwiseClone();
            }
            foreach (Object copy in map.Values) Remap(copy, map);

            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.parentTransform = parent;
            foreach (Transform t in sources)
            {
                GameObject copy = (GameObject)map[t.gameObject];
                Frame.objects.Add(copy);
                foreach (Component c in copy.components) c.Fresh();
            }
            if (parent != null) parent.children.Add(root.transform);
            if (root.activeInHierarchy) Frame.Activated(root);
            return (T)(Object)root;
        }

        private static object Map(object value, Dictionary<Object, Object> map) =>
            value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;

        private static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AllMembers))
                {
                    object value = f.GetValue(copy);
                    if (value == null) continue;
                    Type vt = value.GetType();
                    Type element = vt.IsArray ? vt.GetElementType()
                        : vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>) ? vt.GetGenericArguments()[0] : null;
                    if (value is Object)
                    {
                        f.SetValue(copy, Map(value, map));
                    }
                    else if (element != null && typeof(Object).IsAssignableFrom(element))
                    {
                        IList fresh = vt.IsArray ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(vt, value);
                        for (int i = 0; i < fresh.Count; i++) fresh[i] = Map(fresh[i], map);
                        f.SetValue(copy, fresh);
                    }
                }
            }
        }

        /// <summary>
        /// Destruction takes effect at once here, while Unity destroys at the end of the current
        /// frame. No OnDisable or OnDestroy is called.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!Alive(obj)) return;
            if (obj is GameObject go)
            {
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.Halt();
            }
            obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            Frame.objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.Halt();
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private Transform transformComponent;
        private bool activeFlag = true;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag is set that the
        /// project does not define.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Frame.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => transformComponent;
        public bool activeSelf => activeFlag;
        public bool active { get => activeFlag; set => SetActive(value); }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeFlag) return false;
                return true;
            }
        }

        /// <summary>
        /// Activation calls only Awake, the first time, and deactivation only stops coroutines.
        /// OnEnable and OnDisable, which Unity calls on each change, are never called.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeFlag) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            if (!was && activeInHierarchy) Frame.Activated(this);
            else if (was && !value) Frame.Deactivated(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            // Its own components are found even while inactive (Star.SetColor runs before its map shows).
            T own = GetComponent<T>();
            if (own != null) return own;
            List<T> found = Collect<T>(includeInactive);
            return found.Count > 0 ? found[0] : default(T);
        }

        // Own components, then children depth-first; inactive objects only when asked.
        internal List<T> Collect<T>(bool includeInactive, List<T> found = null)
        {
            found = found ?? new List<T>();
            if (!includeInactive && !activeInHierarchy) return found;
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            foreach (Transform child in transformComponent.children) child.gameObject.Collect(includeInactive, found);
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            FillLists(c);
            if (c is Transform t)
            {
                Transform old = transformComponent;
                transformComponent = t;
                if (old != null)
                {
                    t.localPosition = old.localPosition;
                    t.localScale = old.localScale;
                    t.parentTransform = old.parentTransform;
                    t.children = old.children;
                    foreach (Transform child in t.children) child.parentTransform = t;
                    if (t.parentTransform != null)
                    {
                        List<Transform> siblings = t.parentTransform.children;
                        siblings[siblings.IndexOf(old)] = t;
                    }
                    components[components.IndexOf(old)] = t;
                    old.destroyed = true;
                    return c;
                }
            }
            components.Add(c);
            if (activeInHierarchy) Frame.Wake(c);
            return c;
        }

        private static void FillLists(Component c)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AllMembers))
                {
                    Type ft = f.FieldType;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && ft.IsGenericType
                        && ft.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Frame.Find(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Frame.Invoke(m, c, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.Collect<T>(includeInactive).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Life-cycle state: reset on a fresh copy, dropped when the object goes inactive.
        internal virtual void Fresh() { }
        internal virtual void Halt() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it only decides whether Start and Update run. In Unity,
        /// enabled is a property that also calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Starts the routine even on an inactive object; Unity refuses to start it and logs an
        /// error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            coroutines.Add(co);
            Frame.Advance(this, co);
            return co;
        }

        internal override void Fresh()
        {
            awoken = false;
            started = false;
            coroutines = new List<Coroutine>();
        }

        internal override void Halt()
        {
            foreach (Coroutine co in coroutines) co.stopped = true;
            coroutines.Clear();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition, so the world position moves. Unity's parent setter keeps the
            // world position instead.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Adds local offsets only and ignores parent scale and rotation, which Unity's world
            // position includes.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal float wait;
        internal float waited;
        internal bool stopped;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    // Stand-in only: drives frames for the host and tests.
    public static class Frame
    {
        public static List<GameObject> objects = new List<GameObject>();
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal const float Epsilon = 1e-4f;

        /// <summary>
        /// A step never calls FixedUpdate or LateUpdate and runs no physics, unlike Unity's player
        /// loop.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;

            foreach (MonoBehaviour mb in All<MonoBehaviour>())
                if (!mb.started && mb.enabled && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in All<MonoBehaviour>())
                if (mb.started && mb.enabled && Live(mb)) Call(mb, "Update");
            foreach (MonoBehaviour mb in All<MonoBehaviour>())
            {
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (co.stopped || !Live(mb) || co.frame == Time.frameCount) continue;
                    co.waited += deltaTime;
                    if (co.waited + Epsilon >= co.wait) Advance(mb, co);
                }
            }
            foreach (Animator animator in All<Animator>())
            {
                foreach (Animator.Pending p in animator.pending.ToArray())
                {
                    if (!Live(animator) || !animator.pending.Contains(p)) continue;
                    if (p.frame != Time.frameCount) p.waited += deltaTime;
                    if (p.waited + Epsilon < p.time) continue;
                    animator.pending.Remove(p);
                    animator.gameObject.SendMessage(p.method);
                }
            }
            foreach (ParticleSystem ps in All<ParticleSystem>())
            {
                if (ps.isStopped || !Live(ps)) continue;
                if (ps.frame != Time.frameCount) ps.left -= deltaTime;
                if (ps.left <= Epsilon) ps.Stop();
            }
            foreach (MonoBehaviour mb in All<MonoBehaviour>())
                if (mb.started && mb.enabled && Live(mb)) Call(mb, "OnRenderObject");
            Input.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            objects.Clear();
            Time.deltaTime = 0f;
            Time.time = 0f;
            Time.frameCount = 0;
            Input.Clear();
        }

        private static List<T> All<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is T t) list.Add(t);
            return list;
        }

        private static bool Live(Component c) => !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;

        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
                if (c is Animator animator) animator.Queue(null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activated(child.gameObject);
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in go.components) c.Halt();
            foreach (Transform child in go.transform.children) Deactivated(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
        }

        internal static void Advance(MonoBehaviour mb, Coroutine co)
        {
            co.frame = Time.frameCount;
            co.waited = 0f;
            if (!co.routine.MoveNext())
            {
                co.stopped = true;
                mb.coroutines.Remove(co);
                return;
            }
            WaitForSeconds w = co.routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds waits one frame. A yielded nested
            // IEnumerator or Coroutine is not waited for, as Unity would wait for it.
            co.wait = w != null ? w.seconds : 0f;
        }

        private static void Call(Component c, string name)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Invoke(m, c, null);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(Object.AllMembers).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
