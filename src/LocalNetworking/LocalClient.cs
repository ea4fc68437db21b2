/*
 * Represents one accepted local connection and dispatches what it receives. Received turns each
 * buffer into a Packet, looks up its header and type in Program.LocalHandlers, and calls the
 * matching handler with this connection and the packet. Handlers answer through SendPacket, which
 * serializes a Packet and passes the bytes to the base Client.
 */
using FilterAPI.Networking;
using System;
using System.Net;
using System.Net.Sockets;

namespace FilterCentral.LocalNetworking
{
    internal class LocalClient : Client, IDisposable
    {
        public LocalClient(Socket AcceptedSocket, IPEndPoint AcceptedEndPoint) : base(AcceptedSocket, AcceptedEndPoint)
        {
        }

        public override void Connected()
        {
        }

        public void SendPacket(Packet ServerPacket)
        {
            byte[] Buffer;
            ServerPacket.ToArray(out Buffer);
            base.Send(Buffer);
        }

        public override void Received(byte[] Buffer)
        {
            using (Packet Packet = new Packet(Buffer))
            {
                // A buffer whose header and type cannot be read closes this connection.
                if (!Packet.SetHeaderAndType())
                {
                    base.Dispose();
                }
                else if (Program.LocalHandlers.HasHandler(Packet.Header, Packet.Type))
                {
                    // Pairs with no handler never reach here and are dropped without a log line. A
                    // handler that throws is logged with its header, type and innermost message,
                    // and the connection stays open.
                    try
                    {
                        System.Reflection.MethodInfo Method = Program.LocalHandlers.GetHandler(Packet.Header, Packet.Type);
                        // Arguments are given in the order every handler signature takes them: the
                        // connection first, then the packet.
                        Action A = Program.LocalHandlers.GetAction(Method, new object[]
                        {
                            this,
                            Packet
                        });
                        A();
                    }
                    catch (Exception Ex)
                    {
                        Program.WriteLine(ConsoleColor.Red, "[Central]: Packet {0}/{1} could not be handled: {2}", new object[]
                        {
                            Packet.Header,
                            Packet.Type,
                            Ex.GetBaseException().Message
                        });
                    }
                }
            }
        }

        public override void Disconnected()
        {
        }
    }
}
