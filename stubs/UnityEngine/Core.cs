// Stand-in for the Unity engine (UnityEngine): the object model the scripts run on.
// Skeleton only: the engine helper fills in the behaviour (hierarchy, messages, frame driver).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        public static void Destroy(Object obj) { }
        public static void Destroy(Object obj, float t) { }
        public static void DontDestroyOnLoad(Object target) { }
        public override string ToString() { return name; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; }
        public T GetComponent<T>() { return default(T); }
        public T AddComponent<T>() where T : Component, new() { return default(T); }
        public void SetActive(bool value) { }
        public bool activeSelf { get; internal set; } = true;
    }

    public class Transform : Component, IEnumerable
    {
        public Transform parent { get; set; }
        public int childCount { get { return 0; } }
        public IEnumerator GetEnumerator() { yield break; }
    }

    public class RectTransform : Transform
    {
    }
}
