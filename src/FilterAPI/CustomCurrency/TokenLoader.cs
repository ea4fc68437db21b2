/*
 * Loads the files named by the TokenFile and TokenItemFile settings into two lists at
 * construction, reading fields by position as CurrencyLoader does but without a maximum flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FilterAPI.CustomCurrency
{
    public class TokenLoader
    {
        public List<Token> TokenInfo;

        public List<TokenItem> TokenItemIDs;

        public TokenLoader(Authentication Auth)
        {
            TokenInfo = DataFile.Read(Auth.ConfigValues["TokenFile"]).Select(Fields => new Token
            {
                TokenID = Convert.ToInt32(Fields[0]),
                TokenName = Fields[1],
                TableName = Fields[2],
                IsCharacter = Convert.ToBoolean(Fields[3])
            }).ToList();
            // An empty item file yields an empty list here, not an error.
            TokenItemIDs = DataFile.Read(Auth.ConfigValues["TokenItemFile"]).Select(Fields => new TokenItem
            {
                ItemID = Convert.ToInt32(Fields[0]),
                TokenID = Convert.ToInt32(Fields[1])
            }).ToList();
        }
    }
}
