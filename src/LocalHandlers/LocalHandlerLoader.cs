/*
 * Builds the dispatch table that LocalClient.Received consults: each method that
 * FilterAssembly.FindHandlers reports with a LocalPacketHandler attribute is stored in the
 * inherited Handlers map under its Header, then its Type.
 */
using FilterAPI.Handlers;
using System;

namespace FilterCentral.LocalHandlers
{
    internal class LocalHandlerLoader : HandlerLoader
    {
        public LocalHandlerLoader()
        {
            foreach (Combine<LocalPacketHandler, System.Reflection.MethodInfo> Item in FilterAssembly.FindHandlers<LocalPacketHandler>())
            {
                LocalPacketHandler Attribute = Item.PacketAttribute;
                System.Reflection.MethodInfo Value = Item.MethodInfo;
                if (!Handlers.ContainsKey(Attribute.Header))
                {
                    Handlers.Add(Attribute.Header, new System.Collections.Generic.Dictionary<byte, System.Reflection.MethodInfo>());
                }
                // If two methods claim the same Header/Type pair, whichever FindHandlers returns
                // first is kept and the other is skipped without notice; a second
                // [LocalPacketHandler(5, 3)] method would never run.
                if (!Handlers[Attribute.Header].ContainsKey(Attribute.Type))
                {
                    Handlers[Attribute.Header].Add(Attribute.Type, Value);
                }
            }
        }
    }
}
