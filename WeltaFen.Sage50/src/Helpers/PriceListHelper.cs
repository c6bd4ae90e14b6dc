/*
 * Reads currency codes and price list records from a Sage 50 workspace, converting each price list
 * row into a Price and adding it to a PriceCollection.
 */
using System;
using System.Text;
using SageDataObject120;
using Quaberia.Core.Helpers;
using WeltaFen.Objects;

namespace WeltaFen.Sage50.Helpers
{
    public static class PriceListHelper
    {
        public static string GetCurrency(WorkSpace ws, string currencyCode)
        {
            // The currency code is base 0, so increment to get the base 1 version SageID field index
            var cur = (CurrencyData)ws.CreateObject("CURRENCYDATA");
            // Convert.ToInt32 throws FormatException for non-numeric text; for example "0" reads
            // currency record 1.
            cur.Read(Convert.ToInt32(currencyCode) + 1);

            return FieldHelper.GetString(cur.Fields, "CODE");
        }

        /// <summary>
        /// Starts from the first record, and the major version comes from the text before the first
        /// dot, so "24.2" gives 24. Rows of Type -1 are skipped. StoredPrice is read only above
        /// version 9. Any exception inside the loop returns the prices collected so far.
        /// </summary>
        public static PriceCollection ExportPriceCollection(WorkSpace ws)
        {
            var priceCollection = new PriceCollection();

            int version;

            int.TryParse(ws.Version.Substring(0, ws.Version.IndexOf(".")), out version);

            try
            {

                var priceRecord = (PriceListRecord)ws.CreateObject("PRICELISTRECORD");
                priceRecord.MoveFirst();
                var priceCount = priceRecord.Count;
                var i = 1;
                if (priceCount > 0)
                {
                    do
                    {
                        // In a do-while loop, continue jumps to the MoveNext condition, so skipped
                        // rows still advance the record.
                        if (FieldHelper.GetInt(priceRecord.Fields, "Type") == -1)
                            continue;

                        i++;
                        Price priceListItem = new Price();
                        priceListItem.DiscountType = (PriceListDiscountType)FieldHelper.GetInt(priceRecord.Fields, "Discount_Type");
                        priceListItem.ExternalReference = FieldHelper.GetString(priceRecord.Fields, "Ext_Ref");
                        priceListItem.PriceListReference = FieldHelper.GetString(priceRecord.Fields, "Reference");
                        priceListItem.Type = (PriceListType)FieldHelper.GetChar(priceRecord.Fields, "Type");
                        priceListItem.StockCode = FieldHelper.GetString(priceRecord.Fields, "Stock_Code");
                        priceListItem.Value = FieldHelper.GetDouble(priceRecord.Fields, "Value");

                        if (version > 9)
                        {
                            priceListItem.StoredPrice = FieldHelper.GetDouble(priceRecord.Fields, "Stored_Price");
                        }

                        priceCollection.Add(priceListItem);

                    }
                    while (priceRecord.MoveNext());
                }

                return priceCollection;

            }
            catch (Exception)
            {
                return priceCollection;
            }
        }
    }
}
