/*
 * Plain holder pairing a user number with an ID string.
 */
namespace FilterCentral.LocalEnums
{
    internal class Manager
    {
        public int nUserNo
        {
            get;
            set;
        }
        public string sID
        {
            get;
            set;
        }
    }
}
