/*
 * Loads the files named by the CurrencyFile and CurrencyItemFile settings into two lists once, at
 * construction. Fields are read by position, so a missing setting, a row with too few fields or an
 * unparsable number or flag throws and construction fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FilterAPI.CustomCurrency
{
    public class CurrencyLoader
    {
        public List<Currency> Currencies;

        public List<CurrencyItem> CurrencyItemIDs;

        public CurrencyLoader(Authentication Auth)
        {
            Currencies = DataFile.Read(Auth.ConfigValues["CurrencyFile"]).Select(Fields => new Currency
            {
                CurrencyID = Convert.ToInt32(Fields[0]),
                CurrencyName = Fields[1],
                TableName = Fields[2],
                IsCharacter = Convert.ToBoolean(Fields[3]),
                HasMaximum = Convert.ToBoolean(Fields[4])
            }).ToList();
            // Columns are item ID then currency ID, so the row 60001,1 ties item 60001 to currency
            // 1.
            CurrencyItemIDs = DataFile.Read(Auth.ConfigValues["CurrencyItemFile"]).Select(Fields => new CurrencyItem
            {
                ItemID = Convert.ToInt32(Fields[0]),
                CurrencyID = Convert.ToInt32(Fields[1])
            }).ToList();
        }
    }
}
