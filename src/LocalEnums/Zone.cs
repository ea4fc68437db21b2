/*
 * Plain holder pairing a manager client GUID with a zone ID string.
 */
using System;

namespace FilterCentral.LocalEnums
{
    internal class Zone
    {
        public Guid ManagerClientGUID
        {
            get;
            set;
        }

        public string ZoneID
        {
            get;
            set;
        }
    }
}
