// The host's scene-building helpers: plain code standing in for the engine's scene files.
using System;
using UnityEngine;

namespace Example
{
    public static class Build
    {
        /// <summary>A new object under the parent (or at the scene root), optionally inactive.</summary>
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, bool active = true) { return Obj(name, parent != null ? parent.transform : null, active); }

        /// <summary>A UI object (with a RectTransform).</summary>
        public static GameObject Ui(string name, GameObject parent, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            go.AddComponent<RectTransform>();
            return go;
        }

        /// <summary>Adds a component and sets its serialized fields, pairs of name and value.</summary>
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            T c = go.AddComponent<T>();
            Set(c, fields);
            return c;
        }

        public static T Set<T>(T target, params object[] fields)
        {
            for (int i = 0; i + 1 < fields.Length; i += 2) EngineHost.SetField(target, (string)fields[i], fields[i + 1]);
            return target;
        }

        public static GameObject Template(string name) { return EngineHost.Template(name); }

        public static Sprite Art(string name) { return Sprite.Create(name); }
        public static AudioClip Sound(string name) { return AudioClip.Create(name); }

        public static GameObject At(this GameObject go, float x, float y, float z = 0)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Tagged(this GameObject go, string tag) { go.tag = tag; return go; }
    }
}
