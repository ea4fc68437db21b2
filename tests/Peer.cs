using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace FilterCentral.Tests
{
    // One of the other filter programs (login, manager or a zone) as the hub sees it: a plain socket speaking the wire format.
    internal class Peer : IDisposable
    {
        private readonly TcpClient Tcp;

        private readonly NetworkStream Stream;

        public Peer(int Port)
        {
            Tcp = new TcpClient("127.0.0.1", Port);
            Stream = Tcp.GetStream();
            Stream.ReadTimeout = 10000;
        }

        // Connects and names the connection as the program of that name does, checking the hub's answer.
        public static Peer Named(int Port, string Name)
        {
            Peer Client = new Peer(Port);
            Assert.Equal(Frame(2, 2), Client.Ask(Frame(2, 1, Name)));
            return Client;
        }

        public static int FreePort()
        {
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            return Port;
        }

        // A whole packet as it goes on the wire; strings and bytes in its data are written as a BinaryWriter writes them.
        public static byte[] Frame(byte Header, byte Type, params object[] Data)
        {
            MemoryStream Body = new MemoryStream();
            BinaryWriter Writer = new BinaryWriter(Body);
            Writer.Write(Header);
            Writer.Write(Type);
            foreach (object Item in Data)
            {
                if (Item is string Text)
                {
                    Writer.Write(Text);
                }
                else
                {
                    Writer.Write((byte)Item);
                }
            }
            return BitConverter.GetBytes((ushort)Body.Length).Concat(Body.ToArray()).ToArray();
        }

        public void Send(byte[] Buffer)
        {
            Stream.Write(Buffer);
        }

        public byte[] Receive()
        {
            byte[] Length = new byte[2];
            Stream.ReadExactly(Length);
            byte[] Body = new byte[BitConverter.ToUInt16(Length)];
            Stream.ReadExactly(Body);
            return Length.Concat(Body).ToArray();
        }

        public byte[] Ask(byte[] Buffer)
        {
            Send(Buffer);
            return Receive();
        }

        public bool IsClosed()
        {
            try
            {
                return Stream.Read(new byte[1]) == 0;
            }
            catch (IOException Error)
            {
                return (Error.InnerException as SocketException)?.SocketErrorCode != SocketError.TimedOut;
            }
        }

        public void Dispose()
        {
            Tcp.Dispose();
        }
    }
}
