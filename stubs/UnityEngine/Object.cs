// Stand-in for the Unity engine (UnityEngine): the object model. Objects, game objects with their
// components and transforms, the engine's null rule for destroyed objects, and the cloning of
// templates (prefabs). Plain C#, written from the scripts' calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
        /// <summary>
        /// For an object with a parent, this stub moves the root of the whole hierarchy to the kept
        /// scene. Unity instead warns that DontDestroyOnLoad only works for root objects and does
        /// not keep the object.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.Root.gameObject.MoveToScene(EngineHost.dontDestroyScene);
        }

        public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Clone(original, parent, position, rotation); }

        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Cloner.CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return (T)(Object)copy;
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Cloner.CloneHierarchy(source, map);
            foreach (Object o in map.Values) if (o is GameObject g) g.isTemplate = false;
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            if (parent != null) t.SetParent(parent, false);
            else clone.MoveToScene(EngineHost.ActiveScene);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            if (parent == null && !position.HasValue) { t.localPosition = source.transform.localPosition; t.localRotation = source.transform.localRotation; }
            foreach (var pair in map) Cloner.CopyFields(pair.Key, pair.Value, map);
            EngineHost.Wake(clone);
            return (T)map[original];
        }
    }

    /// <summary>Copies templates as the engine's Instantiate does: serialized fields are copied,
    /// references inside the template point at the copies.</summary>
    internal static class Cloner
    {
        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            if (source.transform is RectTransform) copy.UseRectTransform();
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CloneHierarchy(child.gameObject, map);
                cg.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static readonly object Skip = new object();

        internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject || from is Transform) return;
            if (from is Behaviour b) ((Behaviour)to).enabledSelf = b.enabledSelf;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object v = CopyValue(f.GetValue(from), map, engine);
                    if (v != Skip) f.SetValue(to, v);
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, bool engine)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType && IsEngineType(t)) return value;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object v = CopyValue(a.GetValue(i), map, engine); copy.SetValue(v == Skip ? null : v, i); }
                return copy;
            }
            // In this stub, a UnityEvent in a template comes out of the copy as a fresh, empty
            // event. Unity copies the event's serialized persistent listeners into the clone.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(t);
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) { object v = CopyValue(item, map, engine); copy.Add(v == Skip ? null : v); }
                return copy;
            }
            if (engine) return value;
            if (t.IsValueType || !t.IsGenericType && t.IsSerializable && !(value is Delegate) && t.Assembly != typeof(object).Assembly)
            {
                object copy = t.IsValueType ? value : Activator.CreateInstance(t, true);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsNotSerialized || f.IsInitOnly) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        object v = CopyValue(f.GetValue(value), map, false);
                        if (v != Skip) f.SetValue(copy, v);
                    }
                return copy;
            }
            return Skip;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal Scene scene;
        internal bool isTemplate;
        public bool activeSelf { get; internal set; } = true;
        /// <summary>
        /// This stub accepts any string as a tag. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            isTemplate = template;
            Attach(new Transform());
            if (!template) { scene = EngineHost.SceneForNewObjects(); scene.data.roots.Add(this); }
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return transformComponent; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || IsTemplate) return false;
                for (Transform t = transformComponent; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelf) return false;
                return true;
            }
        }
        internal bool IsTemplate { get { return transformComponent.Root.gameObject.isTemplate; } }

        internal void Attach(Component c)
        {
            c.owner = this;
            if (c is Transform t) transformComponent = t;
            components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
        }

        internal void UseRectTransform()
        {
            RectTransform rt = new RectTransform();
            Transform old = transformComponent;
            rt.TakeOver(old);
            components[components.IndexOf(old)] = rt;
            rt.owner = this;
            transformComponent = rt;
        }

        internal void MoveToScene(Scene target)
        {
            if (scene.data != null) scene.data.roots.Remove(this);
            scene = target;
            if (transformComponent.parentTransform == null && !isTemplate) target.data.roots.Add(this);
            foreach (Transform c in transformComponent.children) c.gameObject.MoveToScene(target);
            if (transformComponent.parentTransform != null) target.data.roots.Remove(this);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform)) { UseRectTransform(); return (T)(Component)transformComponent; }
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            EngineHost.Wake(this);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineHost.Wake(this);
            else if (was && !now) EngineHost.Sleep(this);
        }

        public T GetComponent<T>() { return transformComponent.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return transformComponent.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return transformComponent.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return transformComponent.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transformComponent.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>The first active object of that name in the loaded scenes.</summary>
        public static GameObject Find(string name)
        {
            // This stub matches each root's subtree by exact object name. A name containing '/'
            // finds only an object literally named that way, whereas Unity's GameObject.Find reads
            // such a name as a hierarchy path.
            foreach (Scene s in EngineHost.LoadedScenes())
                foreach (GameObject root in s.data.roots.ToArray())
                {
                    GameObject found = FindIn(root.transform, name);
                    if (found != null) return found;
                }
            return null;
        }
        static GameObject FindIn(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.gameObject.name == name) return t.gameObject;
            foreach (Transform c in t.children)
            {
                GameObject found = FindIn(c, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transformComponent; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public T GetComponent<T>()
        {
            foreach (Component c in owner.components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy && !t.gameObject.IsTemplate) continue;
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            GameObject go = t.gameObject;
            if (!includeInactive && !go.activeInHierarchy && !go.IsTemplate) return;
            if (!includeInactive && go.IsTemplate && !go.activeSelf) return;
            foreach (Component c in go.components) if (c is T x && !c.destroyed) list.Add(x);
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, list);
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool enabledSelf = true;
        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && mb.awoken)
                {
                    if (value) EngineHost.CallEnable(mb);
                    else EngineHost.CallDisable(mb);
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Vector3 localPos;
        [NonSerialized] Quaternion localRot = Quaternion.identity;
        [NonSerialized] Vector3 localScl = Vector3.one;

        internal void TakeOver(Transform old)
        {
            localPos = old.localPos; localRot = old.localRot; localScl = old.localScl;
            parentTransform = old.parentTransform;
            children.AddRange(old.children);
            foreach (Transform c in children) c.parentTransform = this;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
        }

        internal Transform Root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else if (gameObject.scene.data != null) gameObject.scene.data.roots.Remove(this.gameObject);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (!newParent.gameObject.IsTemplate) gameObject.isTemplate = false;
                if (newParent.gameObject.scene.data != null) gameObject.MoveToScene(newParent.gameObject.scene);
            }
            else gameObject.MoveToScene(gameObject.scene.data != null ? gameObject.scene : EngineHost.ActiveScene);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) EngineHost.Wake(gameObject);
            else if (wasActive && !nowActive) EngineHost.Sleep(gameObject);
        }
        static float Div(float a, float b) { return Math.Abs(b) < 1e-6f ? a : a / b; }

        /// <summary>
        /// In this stub, a root object keeps its place because only a parent's child list is
        /// reordered. In Unity, these calls also reorder root objects among the scene's roots.
        /// </summary>
        public void SetAsFirstSibling() { if (parentTransform != null) { parentTransform.children.Remove(this); parentTransform.children.Insert(0, this); } }
        public void SetAsLastSibling() { if (parentTransform != null) { parentTransform.children.Remove(this); parentTransform.children.Add(this); } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// This stub scales by lossyScale and then rotates. That matches Unity's matrix only while
        /// scales are uniform. With non-uniform scale under a rotation, Unity's localToWorldMatrix
        /// includes shear that this formula leaves out.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRot = localRot * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        /// <summary>Not the engine's: the child path lookup the host uses ("A/B/C").</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This stub reads and writes anchoredPosition as the local position's x and y. In Unity it
        /// is measured from the anchor reference point, so the two agree only when that point
        /// coincides with the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
