// Stand-in for Unity's legacy UnityEngine.Network and NetworkView (engine is not available here): this process is the server
// and has no other peers; RPCs sent to All or Server run on the view's own scripts here, RPCs to Others reach nobody.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Network
    {
        static readonly NetworkPlayer self = new NetworkPlayer(0);
        public static NetworkPlayer player => self;
        public static bool isServer => player.index == 0;
        public static NetworkPlayer[] connections => new NetworkPlayer[0];
        internal static void Reset() => NetworkViewID.ResetCounter();

        /// <summary>
        /// group is ignored here, while Unity uses it as the communication group of the new views.
        /// </summary>
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            Object copy = Object.Instantiate(prefab, position, rotation);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null)
                foreach (NetworkView v in go.GetComponentsInChildren<NetworkView>(true)) v.viewID = NetworkViewID.Allocate(player);
            return copy;
        }

        public static void Destroy(GameObject gameObject) => Object.Destroy(gameObject);

        public static void Disconnect()
        {
            foreach (GameObject go in new List<GameObject>(Engine.AllObjects))
                if (go != null && go.activeInHierarchy) Engine.Send(go, "OnDisconnectedFromServer", null);
        }
    }

    public sealed class NetworkView : Behaviour
    {
        NetworkViewID id;
        public NetworkViewID viewID
        {
            get { if (id.id == 0) id = NetworkViewID.Allocate(id.owner); return id; }
            set { id = value; }
        }
        public bool isMine => id.owner == Network.player;
        public NetworkPlayer owner => viewID.owner;

        internal override void EngineCloned(Func<object, object> remap) { id = default; }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode == RPCMode.Others) return;
            args = args ?? new object[0];
            bool found = false;
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = null; object[] call = null;
                for (Type t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (c.Name == name && Fit(c.GetParameters(), args, out call)) { m = c; break; }
                if (m == null) continue;
                found = true;
                try { m.Invoke(mb, call); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            }
            if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + gameObject.name + "'");
        }

        static bool Fit(ParameterInfo[] ps, object[] args, out object[] call)
        {
            call = new object[args.Length];
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                object a = args[i];
                if (a == null ? !pt.IsValueType : pt.IsInstanceOfType(a)) { call[i] = a; continue; }
                if (a == null || !(a is IConvertible) || a is string) return false;
                if (!pt.IsEnum && !pt.IsPrimitive) return false;
                try { call[i] = pt.IsEnum ? Enum.ToObject(pt, Convert.ToInt64(a, CultureInfo.InvariantCulture)) : Convert.ChangeType(a, pt, CultureInfo.InvariantCulture); }
                catch (Exception) { return false; }
            }
            return true;
        }
    }
}
