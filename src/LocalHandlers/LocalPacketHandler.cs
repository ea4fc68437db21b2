/*
 * Attribute marking a method as the local handler for one header and type byte pair.
 */
using FilterAPI.Handlers;
using System;

namespace FilterCentral.LocalHandlers
{
    internal class LocalPacketHandler : PacketHandlerAttribute
    {
        public LocalPacketHandler(byte Header, byte Type) : base(Header, Type)
        {
        }
    }
}
