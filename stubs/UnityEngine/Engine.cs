// Stand-in for the Unity player loop: the frame driver the host and the tests call, coroutines, invokes and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Step(float dt = 1f / 30f)
        {
            Time.Advance(dt);
            SceneManager.Apply();
            foreach (var mb in Behaviours())
            {
                if (!mb.live || mb.started || Doomed(mb)) continue;
                mb.started = true;
                object r;
                mb.Call("Start", null, out r);
                if (r is IEnumerator e && mb) mb.StartCoroutine(e);
            }
            // FixedUpdate runs exactly once per Step whatever dt is, unlike Unity, which runs it
            // zero or more times per frame to keep a fixed timestep.
            Pass("FixedUpdate");
            Pass("Update");
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (!i.owner) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, 0.0001f);
                if (!i.owner.Call(i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (var c in coroutines.ToArray()) if (!c.done) c.Advance();
            Pass("LateUpdate");
            foreach (var o in pendingDestroy.ToArray())
                if (o.destroyAt <= Time.time) { pendingDestroy.Remove(o); DestroyNow(o); }
            Input.EndFrame();
        }

        public static void Steps(int frames, float dt = 1f / 30f) { for (int i = 0; i < frames; i++) Step(dt); }

        public static bool StepUntil(Func<bool> done, int maxFrames = 3000, float dt = 1f / 30f, int sleepMs = 0)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Step(dt);
                if (sleepMs > 0) System.Threading.Thread.Sleep(sleepMs);
            }
            return done();
        }

        public static void Reset(string scene = "")
        {
            foreach (var go in objects.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset(scene);
            Application.Reset();
            Debug.logs.Clear();
        }

        public static void ApplicationPause(bool paused) { Send("OnApplicationPause", paused); }
        public static void ApplicationFocus(bool focus) { Send("OnApplicationFocus", focus); }
        public static void ApplicationQuit() { Send("OnApplicationQuit", null); }
        static void Send(string message, object arg) { foreach (var mb in Behaviours()) if (mb.gameObject.activeInHierarchy) mb.Call(message, arg); }

        static List<MonoBehaviour> Behaviours() { return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
        static void Pass(string message)
        {
            foreach (var mb in Behaviours()) if (mb.live && mb.started && !mb.destroyed && !Doomed(mb)) mb.Call(message);
        }

        static bool Due(Object o) { return o.destroyAt >= 0 && o.destroyAt <= Time.time; }
        static bool Doomed(MonoBehaviour mb)
        {
            if (Due(mb)) return true;
            for (var t = mb.transform; t != null; t = t.parent) if (Due(t.gameObject)) return true;
            return false;
        }

        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            string key = type.FullName + "." + name + withArg;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).ToList();
                m = all.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[key] = m;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        internal static void Activate(GameObject go)
        {
            if (go == null || go.destroyed) return;
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) mb.Sync();
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            pendingDestroy.Remove(o);
            var go = o as GameObject;
            if (go != null)
            {
                go.transform.Unlink();
                Kill(go);
                return;
            }
            var c = o as Component;
            if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (c != null) { KillComponent(c); c.go.components.Remove(c); return; }
            o.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (!(c is Transform)) KillComponent(c);
            foreach (Transform ch in go.transform.children.ToArray()) Kill(ch.gameObject);
            go.transform.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void KillComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !mb.destroyed)
            {
                if (mb.live) { mb.live = false; mb.Call("OnDisable"); }
                StopCoroutines(x => x.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
                if (mb.awoken) mb.Call("OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, bool deferActivate = false)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Other objects, such as ScriptableObjects, get a shallow MemberwiseClone, so
                // reference-type fields stay shared with the original, unlike Unity, which gives
                // the copy its own serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.Link(parent);
            if (!deferActivate) Activate(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActiveRaw(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, map).transform.Link(go.transform);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            if (from is Behaviour b) ((Behaviour)to).on = b.on;
            for (var t = from.GetType(); t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == "parentT" || f.Name == "children")) continue;
                    if (!stub && (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, stub, depth));
                }
            }
        }

        static bool IsEvent(Type type)
        {
            for (var t = type; t != null; t = t.BaseType) if (t.Namespace == "UnityEngine.Events") return true;
            return false;
        }

        // As a scene would hold a new script: null serialized strings, arrays, Lists, events and
        // [Serializable] classes come up empty.
        internal static void InitSerialized(object c)
        {
            for (var t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    if (f.GetValue(c) != null || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(ft) || typeof(Object).IsAssignableFrom(ft)) continue;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEvent(t) || t.Namespace == "UnityEngine") return true;
            if (t.IsGenericType || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object v, Dictionary<Object, Object> map, bool stub, int depth)
        {
            if (v == null) return null;
            var o = v as Object;
            if (!ReferenceEquals(o, null)) { Object r; return map.TryGetValue(o, out r) ? r : v; }
            var type = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map, stub, depth), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) n.Add(Remap(x, map, stub, depth));
                return n;
            }
            if (IsEvent(type)) return type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : v;
            if (!stub && type.IsClass && type != typeof(string) && Serialized(type))
            {
                if (depth >= 7) return null;
                var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                type.GetConstructor(Type.EmptyTypes)?.Invoke(n, null);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        public bool isDone
        {
            get { return done; }
            protected internal set { bool was = done; done = value; if (value && !was) completed?.Invoke(this); }
        }
        public float progress { get; protected internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object wait;
        int waitFrame;
        float until;

        internal void Advance(bool first = false)
        {
            if (!first && !Ready()) return;
            wait = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator e2 && !(y is CustomYieldInstruction)) { stack.Push(e2); continue; }
                wait = y;
                waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) until = Time.time + w.seconds;
                return;
            }
            Finish();
        }

        bool Ready()
        {
            if (Time.frameCount <= waitFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= until;
            if (wait is CustomYieldInstruction c) return !c.keepWaiting;
            if (wait is AsyncOperation a) return a.isDone;
            if (wait is Coroutine r) return r.done;
            // A WaitForEndOfFrame falls through to here and resumes on the next Step after Update,
            // unlike Unity, which resumes it later in the same frame after rendering.
            return true;
        }

        void Finish() { done = true; Engine.coroutines.Remove(this); }
    }
}
