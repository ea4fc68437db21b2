/*
 * Broadcasts fifteen packet types, 5/3 through 5/17, to every registered zone. Each handler passes
 * the received packet to each LocalClient in ZoneClients without reading it, so the zones, not
 * this hub, interpret the body and decide what it applies to. With no zones registered the packet
 * goes nowhere and nothing is logged. A sender that is itself a zone gets its own packet back.
 */
using FilterAPI.Networking;
using FilterCentral.LocalNetworking;

namespace FilterCentral.LocalHandlers
{
    internal class Local5Handle
    {
        [LocalPacketHandler(5, 3)]
        public static void HandleSpawnMobAll(LocalClient ClientSocket, Packet ClientPacket)
        {
            // ConcurrentDictionary.Values returns a snapshot, so a zone registering or being
            // replaced during this loop does not break the enumeration.
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        /// <summary>
        /// Same broadcast as 5/3: although the name points at one player, the hub does no
        /// targeting, so every zone receives the packet.
        /// </summary>
        [LocalPacketHandler(5, 4)]
        public static void HandleSpawnMobPlayer(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 5)]
        public static void HandleItemAll(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        /// <summary>
        /// Delivered to all zones alike; picking the recipient is left to whatever the zones read
        /// from the body.
        /// </summary>
        [LocalPacketHandler(5, 6)]
        public static void HandleGiveItem(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        /// <summary>
        /// Sent to every zone rather than to a single one, since ZoneClients maps only zone IDs to
        /// connections and holds nothing that could pick a target.
        /// </summary>
        [LocalPacketHandler(5, 7)]
        public static void HandleTp(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 8)]
        public static void HandleTpAll(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 9)]
        public static void HandleMap(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 10)]
        public static void HandleSetLevel(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 11)]
        public static void HandleAbstate(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        /// <summary>
        /// Like every handler here it ignores ClientSocket, so a 5/12 is broadcast the same way
        /// whichever connection sent it.
        /// </summary>
        [LocalPacketHandler(5, 12)]
        public static void HandleKQReward(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        /// <summary>
        /// Every zone gets the same 5/13, and nothing here sends a reply back to the sender.
        /// </summary>
        [LocalPacketHandler(5, 13)]
        public static void HandleRunCommand(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 14)]
        public static void HandleCanWalk(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 15)]
        public static void HandleLearnSkill(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        [LocalPacketHandler(5, 16)]
        public static void HandleLearnPassive(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }

        /// <summary>
        /// Last handler in this class. A new 5/x type needs its own method with a
        /// LocalPacketHandler attribute, which LocalHandlerLoader picks up at startup.
        /// </summary>
        [LocalPacketHandler(5, 17)]
        public static void HandleRGB(LocalClient ClientSocket, Packet ClientPacket)
        {
            foreach (LocalClient Client in Program.ZoneClients.Values)
            {
                Client.SendPacket(ClientPacket);
            }
        }
    }
}
