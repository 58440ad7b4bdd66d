// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (engine is not available here): scripts get their messages from the Engine loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = go.activeInHierarchy && Engine.Send(go, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// These two hooks have no counterpart in Unity's Component. The Engine loop calls
        /// EngineStep once per frame, with the scaled frame time, on each live component. It calls
        /// EngineCloned on each copied component after Instantiate has filled in its fields.
        /// </summary>
        internal virtual void EngineStep(float dt) { }
        internal virtual void EngineCloned(Func<object, object> remap) { }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (go != null && awoken && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCo(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Engine.Coroutines.ForEach(c => { if (c.owner == this && c.root == routine) c.done = true; });
        public void StopCoroutine(string methodName) => Engine.Coroutines.ForEach(c => { if (c.owner == this && c.name == methodName) c.done = true; });
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string name;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal double resumeAt;
        internal int stepFrame;
        internal Coroutine waitCo;
        internal AsyncOperation waitOp;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int framesLeft;
        internal Action onDone;
        internal float prog;
        public bool isDone => framesLeft <= 0;
        public float progress => isDone ? 1f : prog;
    }
}
