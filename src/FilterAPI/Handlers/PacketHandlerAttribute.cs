/*
 * Marks a method as handling the packets with one header and type, both fixed when the attribute
 * is applied.
 */
using System;

namespace FilterAPI.Handlers
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PacketHandlerAttribute : Attribute
    {
        public byte Header { get; private set; }

        public byte Type { get; private set; }

        public PacketHandlerAttribute(byte Header, byte Type)
        {
            this.Header = Header;
            this.Type = Type;
        }
    }
}
