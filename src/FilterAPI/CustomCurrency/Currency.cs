/*
 * Holds one parsed row of the currency data file: ID, name, table name and two flags.
 */
namespace FilterAPI.CustomCurrency
{
    public class Currency
    {
        public int CurrencyID { get; set; }

        public string CurrencyName { get; set; }

        public string TableName { get; set; }

        public bool IsCharacter { get; set; }

        public bool HasMaximum { get; set; }
    }
}
