/*
 * Holds one parsed row of the currency item file, tying an item to a currency.
 */
namespace FilterAPI.CustomCurrency
{
    public class CurrencyItem
    {
        public int ItemID { get; set; }

        public int CurrencyID { get; set; }
    }
}
