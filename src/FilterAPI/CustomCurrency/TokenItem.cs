/*
 * Holds one parsed row of the token item file, tying an item to a token.
 */
namespace FilterAPI.CustomCurrency
{
    public class TokenItem
    {
        public int ItemID { get; set; }

        public int TokenID { get; set; }
    }
}
