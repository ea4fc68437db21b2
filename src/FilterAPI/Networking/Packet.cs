/*
 * Wraps a received packet body for reading, or builds a bare header-and-type packet, and frames
 * the bytes for sending behind a 2-byte length.
 */
using System;
using System.Buffers.Binary;
using System.IO;

namespace FilterAPI.Networking
{
    public class Packet : IDisposable
    {
        private readonly MemoryStream Stream;

        public byte Header { get; private set; }

        public byte Type { get; private set; }

        public BinaryReader PacketReader { get; private set; }

        public Packet(byte Header, byte Type) : this(new byte[] { Header, Type })
        {
            SetHeaderAndType();
        }

        public Packet(byte[] Buffer)
        {
            Stream = new MemoryStream(Buffer, false);
            PacketReader = new BinaryReader(Stream);
        }

        public bool SetHeaderAndType()
        {
            // With fewer than two bytes the method returns false and leaves Header and Type at 0.
            if (Stream.Length < 2)
            {
                return false;
            }
            Stream.Position = 0;
            Header = PacketReader.ReadByte();
            Type = PacketReader.ReadByte();
            // The reader now sits at byte 2, where any payload begins.
            return true;
        }

        public void ToArray(out byte[] Buffer)
        {
            byte[] Body = Stream.ToArray();
            Buffer = new byte[Body.Length + 2];
            // The whole stream is framed whatever the reader's position, so new Packet(1, 2)
            // becomes 02 00 01 02.
            BinaryPrimitives.WriteUInt16LittleEndian(Buffer, (ushort)Body.Length);
            Body.CopyTo(Buffer, 2);
        }

        public void Dispose()
        {
            PacketReader.Dispose();
        }
    }
}
