// Stand-in for Unity's legacy networking value types (engine is not available here): NetworkPlayer, NetworkViewID, RPCMode, NetworkConnectionError and the RPC attribute.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Lacks Unity's buffered modes, OthersBuffered and AllBuffered.
    /// </summary>
    public enum RPCMode { Server = 0, Others = 1, All = 2 }

    /// <summary>
    /// Declares no members, unlike Unity's, which lists codes such as NoError.
    /// </summary>
    public enum NetworkConnectionError { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    public struct NetworkPlayer
    {
        internal int index;
        internal NetworkPlayer(int index) { this.index = index; }
        public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs) => lhs.index == rhs.index;
        public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs) => lhs.index != rhs.index;
        public override bool Equals(object o) => o is NetworkPlayer p && p.index == index;
        public override int GetHashCode() => index;
        public override string ToString() => index.ToString();
    }

    public struct NetworkViewID
    {
        static int last;
        internal int id;
        internal NetworkPlayer owner;
        internal static NetworkViewID Allocate(NetworkPlayer owner) => new NetworkViewID { id = ++last, owner = owner };
        internal static void ResetCounter() => last = 0;
        public static bool operator ==(NetworkViewID lhs, NetworkViewID rhs) => lhs.id == rhs.id && lhs.owner == rhs.owner;
        public static bool operator !=(NetworkViewID lhs, NetworkViewID rhs) => !(lhs == rhs);
        public override bool Equals(object o) => o is NetworkViewID v && v == this;
        public override int GetHashCode() => HashCode.Combine(id, owner.index);
        public override string ToString() => "AllocatedID: " + id;
    }
}
