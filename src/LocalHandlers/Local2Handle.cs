/*
 * Handles a local connection's naming handshake and the console lines it sends in. A 2/1 name
 * decides which shared slot in Program the connection fills (login, manager, or a ZoneClients
 * entry), and each 2/1 is answered with 2/2. A 2/3 prints a colored, labeled line on this console.
 */
using FilterAPI;
using FilterAPI.Networking;
using FilterCentral.LocalNetworking;
using System;

namespace FilterCentral.LocalHandlers
{
    internal class Local2Handle
    {
        [LocalPacketHandler(2, 1)]
        public static void HandleName(LocalClient ClientSocket, Packet ClientPacket)
        {
            string Name = ClientPacket.PacketReader.ReadString();
            if (Name == "FilterLogin")
            {
                Program.LoginClient = ClientSocket;
                Program.WriteLine(ConsoleColor.Magenta, "[Central]: Assigned login connection.", new object[0]);
            }
            else if (Name == "FilterManager")
            {
                Program.ManagerClient = ClientSocket;
                Program.WriteLine(ConsoleColor.Magenta, "[Central]: Assigned manager connection.", new object[0]);
            }
            else if (Name.StartsWith("FilterZone"))
            {
                // TrimStart removes leading characters that appear anywhere in the prefix's
                // character set, not the prefix as a unit; for "FilterZone3" it leaves "3".
                string ZoneID = Name.TrimStart("FilterZone".ToCharArray());
                // A zone that reconnects under an ID already held has its old connection disposed
                // and removed, so the new one can take the key.
                if (Program.ZoneClients.ContainsKey(ZoneID))
                {
                    Program.ZoneClients[ZoneID].Dispose();
                    Program.ZoneClients.TryRemove(ZoneID, out _);
                }
                Program.ZoneClients.TryAdd(ZoneID, ClientSocket);
                Program.WriteLine(ConsoleColor.Magenta, "[Central]: Assigned zone ({0}) connection.", new object[]
                {
                    ZoneID
                });
            }
            // Also sent for names that matched no branch, so the 2/2 does not confirm that a slot
            // was assigned.
            using (Packet Packet = new Packet(2, 2))
            {
                ClientSocket.SendPacket(Packet);
            }
        }

        [LocalPacketHandler(2, 3)]
        public static void HandleConsoleText(LocalClient ClientSocket, Packet ClientPacket)
        {
            // Fields are read in the order the sender writes them: color byte, label, then text.
            byte Color = ClientPacket.PacketReader.ReadByte();
            string Label = ClientPacket.PacketReader.ReadString();
            string Text = ClientPacket.PacketReader.ReadString();
            Console.ForegroundColor = ConsoleColorConverter.IDToConsoleColor(Color);
            Console.WriteLine(string.Format("[{0}]: {1}", Label, Text));
        }
    }
}
