/*
 * Starts the hub once inside the test process and drives it over loopback TCP with Peer, checking
 * framing, naming, console output, forwarding and bad input. The hub and the Program statics are
 * shared by every test in the class, so the tests use distinct zone names, and the naming test
 * clears LoginClient before asserting on it.
 */
using FilterAPI;
using FilterCentral.LocalHandlers;
using FilterCentral.LocalNetworking;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace FilterCentral.Tests
{
    // The hub in this process, joined as Program.Main joins it, with peers on real TCP connections.
    public class NetworkTests
    {
        /// <summary>
        /// Static initialisation runs StartHub once, the first time the class is used.
        /// </summary>
        private static readonly int Port = StartHub();

        private static int StartHub()
        {
            int Port = Peer.FreePort();
            Program.Auth = new Authentication();
            // The peers connect on this port, so the override goes in before LocalListener is
            // built.
            Program.Auth.ConfigValues["CentralBindPort"] = Port.ToString();
            Program.LocalHandlers = new LocalHandlerLoader();
            new LocalListener();
            return Port;
        }

        [Fact]
        public void PingIsAnsweredWhetherPacketsComeSplitOrJoined()
        {
            using (Peer Client = new Peer(Port))
            {
                // The frame is 02 00 01 01; the first send holds just one length byte, so the hub
                // has to wait for the rest.
                byte[] Ping = Peer.Frame(1, 1);
                Client.Send(Ping.Take(1).ToArray());
                Thread.Sleep(200);
                Client.Send(Ping.Skip(1).ToArray());
                Assert.Equal(Peer.Frame(1, 2), Client.Receive());
                // Two frames in one write must still give two replies.
                Client.Send(Ping.Concat(Ping).ToArray());
                Assert.Equal(Peer.Frame(1, 2), Client.Receive());
                Assert.Equal(Peer.Frame(1, 2), Client.Receive());
            }
        }

        [Fact]
        public void NamesAreAssignedAndAZoneRegisteringAgainReplacesItsOldConnection()
        {
            // Cleared first, so the NotNull below proves that this test's login set it.
            Program.LoginClient = null;
            using (Peer Login = Peer.Named(Port, "FilterLogin"))
            using (Peer OldZone = Peer.Named(Port, "FilterZone7"))
            using (Peer NewZone = Peer.Named(Port, "FilterZone7"))
            {
                Assert.NotNull(Program.LoginClient);
                // Naming a second FilterZone7 closes the first connection and keeps the new one
                // under the key 7.
                Assert.True(OldZone.IsClosed());
                Assert.Equal(Peer.Frame(1, 2), NewZone.Ask(Peer.Frame(1, 1)));
                Assert.True(Program.ZoneClients.ContainsKey("7"));
            }
        }

        [Fact]
        public void ConsoleTextIsPrintedUnderItsLabel()
        {
            TextWriter Before = Console.Out;
            StringWriter Output = new StringWriter();
            Console.SetOut(Output);
            try
            {
                using (Peer Zone = new Peer(Port))
                {
                    // Header 2, type 3 carries a colour byte (14, Yellow), a label and the text.
                    Zone.Send(Peer.Frame(2, 3, (byte)ConsoleColor.Yellow, "Zone 3", "Map loaded"));
                    // Packets on one connection are handled in order on its receive thread, so the
                    // ping's reply means the text has already been written.
                    Zone.Ask(Peer.Frame(1, 1));
                }
            }
            finally
            {
                Console.SetOut(Before);
            }
            Assert.Contains("[Zone 3]: Map loaded", Output.ToString());
        }

        [Fact]
        public void ManagerCommandsAreForwardedUnchanged()
        {
            using (Peer Manager = Peer.Named(Port, "FilterManager"))
            using (Peer Sender = new Peer(Port))
            {
                // Each command must reach the manager byte for byte, length prefix included.
                foreach (byte[] Command in new byte[][] { Peer.Frame(3, 3, "key"), Peer.Frame(4, 6), Peer.Frame(4, 7, "Player"), Peer.Frame(4, 8, "Hello"), Peer.Frame(4, 9, "Player", "Hello") })
                {
                    Sender.Send(Command);
                    Assert.Equal(Command, Manager.Receive());
                }
            }
        }

        [Fact]
        public void ZoneCommandsReachEveryZonePastADeadOne()
        {
            // A zone is named and closed at once, so forwarding has to carry on past it.
            Peer.Named(Port, "FilterZone20").Dispose();
            using (Peer ZoneA = Peer.Named(Port, "FilterZone21"))
            using (Peer ZoneB = Peer.Named(Port, "FilterZone22"))
            using (Peer Sender = new Peer(Port))
            {
                // Each zone command type from 3 to 17 under header 5 must reach both live zones.
                for (byte Type = 3; Type <= 17; Type++)
                {
                    byte[] Command = Peer.Frame(5, Type, "Player");
                    Sender.Send(Command);
                    Assert.Equal(Command, ZoneA.Receive());
                    Assert.Equal(Command, ZoneB.Receive());
                }
            }
        }

        [Fact]
        public void UnknownPacketsAreIgnoredAndOnesTooShortForAHeaderCloseTheConnection()
        {
            using (Peer Client = new Peer(Port))
            {
                // There is no handler for 9/9, so the hub ignores it and the ping after it is
                // still answered.
                Client.Send(Peer.Frame(9, 9));
                Assert.Equal(Peer.Frame(1, 2), Client.Ask(Peer.Frame(1, 1)));
                // This frame has length 1 and the single byte 01, too short for a header and type;
                // the hub then drops the connection.
                Client.Send(new byte[] { 1, 0, 1 });
                Assert.True(Client.IsClosed());
            }
        }
    }
}
