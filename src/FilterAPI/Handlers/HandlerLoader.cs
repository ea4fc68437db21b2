/*
 * Serves as the base for a table from packet header and type to a handler method, which subclasses
 * fill in. Callers check HasHandler before GetHandler, which throws for an unknown pair.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace FilterAPI.Handlers
{
    public abstract class HandlerLoader
    {
        protected Dictionary<byte, Dictionary<byte, MethodInfo>> Handlers = new Dictionary<byte, Dictionary<byte, MethodInfo>>();

        public bool HasHandler(byte Header, byte Type)
        {
            Dictionary<byte, MethodInfo> Types;
            return Handlers.TryGetValue(Header, out Types) && Types.ContainsKey(Type);
        }

        public MethodInfo GetHandler(byte Header, byte Type)
        {
            return Handlers[Header][Type];
        }

        public Action GetAction(MethodInfo Method, object[] Args)
        {
            // Invoke gets a null target, so only static methods work, and the call waits until the
            // Action runs.
            return () => Method.Invoke(null, Args);
        }
    }
}
