/*
 * Holds one parsed row of the token data file: ID, name, table name and a flag.
 */
namespace FilterAPI.CustomCurrency
{
    public class Token
    {
        public int TokenID { get; set; }

        public string TokenName { get; set; }

        public string TableName { get; set; }

        public bool IsCharacter { get; set; }
    }
}
