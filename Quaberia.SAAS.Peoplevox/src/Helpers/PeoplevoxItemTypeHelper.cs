/*
 * Builds Peoplevox item type records from sales or purchase order lines, saves each as a
 * one-record CSV under the "Item types" template, and checks whether an item type already exists
 * by searching that same template. The caller's match field decides which item type property
 * carries the order line's item code. The enum name of that field also becomes the field in the
 * search clause, so creation and lookup must use the same value. A static dictionary keyed by code
 * and match field is shared by all calls; saves and successful lookups fill it so that repeat
 * checks skip the remote search, and ClearCache drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using Quaberia.Core;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Helpers
{
    public static class PeoplevoxItemTypeHelper
    {
	    /// <summary>
	    /// Process-wide cache from (code, match field) to the item code to place on an order. It is
	    /// null until the first create or lookup builds it, and ClearCache resets it to null.
	    /// </summary>
	    private static Dictionary<Tuple<string, MatchItemTypesOnEnum>, string> _lookupCache = null;

        #region Creating Item Types

        /// <summary>
        /// Reads the item type property that matches matchOn, mirroring the assignments in the two
        /// object builders below. Any enum value not listed falls through to the default and
        /// returns ItemCode.
        /// </summary>
        public static string GetMatchItemTypesOnValue(ItemType itemType, MatchItemTypesOnEnum matchOn)
        {
            switch (matchOn)
            {
                case MatchItemTypesOnEnum.Barcode:
                    return itemType.Barcode;
                case MatchItemTypesOnEnum.Name:
                    return itemType.Name;
                case MatchItemTypesOnEnum.DefaultSuppliersPartNumber:
                    return itemType.DefaultSuppliersPartNumber;
                case MatchItemTypesOnEnum.Attribute1:
                    return itemType.Attribute1;
                case MatchItemTypesOnEnum.Attribute2:
                    return itemType.Attribute2;
                case MatchItemTypesOnEnum.Attribute3:
                    return itemType.Attribute3;
                case MatchItemTypesOnEnum.Attribute4:
                    return itemType.Attribute4;
                case MatchItemTypesOnEnum.Attribute5:
                    return itemType.Attribute5;
                case MatchItemTypesOnEnum.Attribute6:
                    return itemType.Attribute6;
                case MatchItemTypesOnEnum.Attribute7:
                    return itemType.Attribute7;
                case MatchItemTypesOnEnum.Attribute8:
                    return itemType.Attribute8;
                case MatchItemTypesOnEnum.Attribute9:
                    return itemType.Attribute9;
                case MatchItemTypesOnEnum.Attribute10:
                    return itemType.Attribute10;
                case MatchItemTypesOnEnum.Attribute11:
                    return itemType.Attribute11;
                case MatchItemTypesOnEnum.Attribute12:
                    return itemType.Attribute12;
                case MatchItemTypesOnEnum.Attribute13:
                    return itemType.Attribute13;
                case MatchItemTypesOnEnum.Attribute14:
                    return itemType.Attribute14;
                case MatchItemTypesOnEnum.Attribute15:
                    return itemType.Attribute15;
                default:
                    return itemType.ItemCode;
            }
        }

        /// <summary>
        /// Builds an item type from a sales order line, serialises it and saves it through the
        /// connection's client. On success it caches the code, so a later ItemTypeExists call with
        /// the same code and match field returns true without a remote search. On failure it
        /// returns false with the service's Detail text in err. Exceptions from the client are not
        /// caught here.
        /// </summary>
        public static bool CreateItemTypeFromSalesOrderItem(PeoplevoxConnection connection,
            SalesOrderItem item,
            MatchItemTypesOnEnum matchOn,
            ItemTypeNameEnum itemTypeNameField,
            out string err)
        {
            // Starting empty means callers see an empty err whenever true is returned.
            err = string.Empty;

            //Create the item type object
            var itemType = CreateItemTypeObjectFromSalesOrderItem(item, matchOn, itemTypeNameField);

            //Save the item type
            var saveRequest = new SaveRequest {
                TemplateName = "Item types",
                CsvData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(new List<ItemType> { itemType })
            };

            // A ResponseId of 0 is treated as success; any other value is a failure.
            var saveResp = connection.Client.SaveData(connection.Credentials, saveRequest);

            // The cache is written only after a successful save, so a failed save leaves no entry
            // behind.
            if (saveResp.ResponseId != 0)
            {
                err = saveResp.Detail;
                return false;
            }

	        //Store the item code in case it didn't already exist
	        if (_lookupCache == null)
	        {
		        _lookupCache = new Dictionary<Tuple<string, MatchItemTypesOnEnum>, string>();
	        }

	        // Both the key and the value use the code copied from the order line. For example,
	        // saving "ABC-1" with matchOn Barcode stores ("ABC-1", Barcode) -> "ABC-1".
	        var tuple = new Tuple<string, MatchItemTypesOnEnum>(itemType.ItemCode, matchOn);
	        _lookupCache[tuple] = itemType.ItemCode;

            return true;
        }

        /// <summary>
        /// Copies the order line's item code and sale price, then also puts the item code into the
        /// one property named by matchOn. That lets the new record be found by the same search that
        /// ItemTypeExists builds. Values without a case leave only ItemCode holding the code.
        /// </summary>
        private static ItemType CreateItemTypeObjectFromSalesOrderItem(SalesOrderItem item, MatchItemTypesOnEnum matchOn, ItemTypeNameEnum itemTypeNameField)
        {
            var itemType = new ItemType();

            //Create the new item type by using the sales order item
            itemType.ItemCode = item.ItemCode;
            // The order line's sale price becomes the item type's retail price.
            itemType.RetailPrice = item.SalePrice;

            //Set the codes we can use to match item types on
            switch (matchOn)
            {
                case MatchItemTypesOnEnum.Barcode:
                    itemType.Barcode = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Name:
                    itemType.Name = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.DefaultSuppliersPartNumber:
                    itemType.DefaultSuppliersPartNumber = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute1:
                    itemType.Attribute1 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute2:
                    itemType.Attribute2 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute3:
                    itemType.Attribute3 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute4:
                    itemType.Attribute4 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute5:
                    itemType.Attribute5 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute6:
                    itemType.Attribute6 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute7:
                    itemType.Attribute7 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute8:
                    itemType.Attribute8 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute9:
                    itemType.Attribute9 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute10:
                    itemType.Attribute10 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute11:
                    itemType.Attribute11 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute12:
                    itemType.Attribute12 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute13:
                    itemType.Attribute13 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute14:
                    itemType.Attribute14 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute15:
                    itemType.Attribute15 = item.ItemCode;
                    break;
            }

            // This runs after the match switch. With matchOn Name the Name keeps the item code, so
            // later searches still find it. Any other value leaves Name as set above.
            if (matchOn != MatchItemTypesOnEnum.Name)
            switch (itemTypeNameField)
            {
                // Only the first three order line attributes can supply the name. Any other
                // itemTypeNameField value leaves Name as this method left it: unset unless matchOn
                // put the code there.
                case ItemTypeNameEnum.Attribute1:
                    itemType.Name = item.Attribute1;
                    break;
				case ItemTypeNameEnum.Attribute2:
                    itemType.Name = item.Attribute2;
                    break;
				case ItemTypeNameEnum.Attribute3:
                    itemType.Name = item.Attribute3;
                    break;
            }

            return itemType;
        }

        /// <summary>
        /// The purchase order counterpart uses the same save-then-cache flow and returns false with
        /// Detail in err on failure. It has no name option, and the line's cost price becomes the
        /// buy price.
        /// </summary>
        public static bool CreateItemTypeFromPurchaseOrderItem(PeoplevoxConnection connection, PurchaseOrderItem item,
            MatchItemTypesOnEnum matchOn, out string err)
        {
            err = string.Empty;
            //Create the item type object
            var itemType = CreateItemTypeObjectFromPurchaseOrderItem(item, matchOn);

            //Save the item type
            var saveRequest = new SaveRequest {
                TemplateName = "Item types",
                CsvData = new PeoplevoxSerializeHelper().DeserializeRecordsToCsv(new List<ItemType> { itemType })
            };

            var saveResp = connection.Client.SaveData(connection.Credentials, saveRequest);

            if (saveResp.ResponseId != 0)
            {
                err = saveResp.Detail;
                return false;
            }

	        //Store the item code in case it didn't already exist
	        if (_lookupCache == null)
	        {
		        _lookupCache = new Dictionary<Tuple<string,MatchItemTypesOnEnum>,string>();
	        }

	        var tuple = new Tuple<string, MatchItemTypesOnEnum>(itemType.ItemCode, matchOn);
	        _lookupCache[tuple] = itemType.ItemCode;

			return true;
        }
        /// <summary>
        /// Applies the same match-field mapping as the sales builder. Name is set only when
        /// matching on Name, because no separate name source is offered.
        /// </summary>
        private static ItemType CreateItemTypeObjectFromPurchaseOrderItem(PurchaseOrderItem item, MatchItemTypesOnEnum matchOn)
        {
            var itemType = new ItemType();

            //Create the new item type by using the purchase order item
            itemType.ItemCode = item.ItemCode;
            // The purchase line's cost price becomes the item type's buy price.
            itemType.BuyPrice = item.CostPrice;

            //Set the codes we can use to match item types on
            switch (matchOn)
            {
                case MatchItemTypesOnEnum.Barcode:
                    itemType.Barcode = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Name:
                    itemType.Name = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.DefaultSuppliersPartNumber:
                    itemType.DefaultSuppliersPartNumber = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute1:
                    itemType.Attribute1 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute2:
                    itemType.Attribute2 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute3:
                    itemType.Attribute3 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute4:
                    itemType.Attribute4 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute5:
                    itemType.Attribute5 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute6:
                    itemType.Attribute6 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute7:
                    itemType.Attribute7 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute8:
                    itemType.Attribute8 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute9:
                    itemType.Attribute9 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute10:
                    itemType.Attribute10 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute11:
                    itemType.Attribute11 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute12:
                    itemType.Attribute12 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute13:
                    itemType.Attribute13 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute14:
                    itemType.Attribute14 = item.ItemCode;
                    break;
                case MatchItemTypesOnEnum.Attribute15:
                    itemType.Attribute15 = item.ItemCode;
                    break;
            }

            return itemType;
        }

        /// <summary>
        /// Convenience overload that discards the resolved code or error text and keeps only the
        /// yes/no answer.
        /// </summary>
        public static bool ItemTypeExists(PeoplevoxConnection connection, string itemTypeCode, MatchItemTypesOnEnum matchOn)
        {
            var itemTypeCodeToUseOnOrder = string.Empty;
            return ItemTypeExists(connection, itemTypeCode, matchOn, out itemTypeCodeToUseOnOrder);
        }

        /// <summary>
        /// On a cache hit, returns true at once with the cached code. Otherwise it searches the
        /// "Item types" template with a clause such as Barcode == "ABC-1". On a match it returns
        /// true with that record's ItemCode. When false is returned, the out string is either empty
        /// (no match) or an error message, so callers must only use it as a code when the result is
        /// true.
        /// </summary>
        public static bool ItemTypeExists(PeoplevoxConnection connection, string itemTypeCode, MatchItemTypesOnEnum matchOn, out string itemTypeCodeToUseOnOrder)
        {
	        var exists = false;
            itemTypeCodeToUseOnOrder = string.Empty;

	        var tuple = new Tuple<string, MatchItemTypesOnEnum>(itemTypeCode, matchOn);

	        // The first call only creates the dictionary and goes straight to the remote search,
	        // since a new dictionary can hold nothing.
	        if (_lookupCache == null)
	        {
		        _lookupCache = new Dictionary<Tuple<string, MatchItemTypesOnEnum>, string>();
	        }
	        else if (_lookupCache.ContainsKey(tuple))
	        {
		        itemTypeCodeToUseOnOrder = _lookupCache[tuple];
		        return true;
	        }

	        // Any exception from the client call or from reading the reply is turned into an error
	        // message in the out string, and false is returned.
	        try
	        {
                //If it doesn't check if it exists in Peoplevox using the search clause
                var req = new GetRequest
                {
                    ItemsPerPage = 100,
                    SearchClause = String.Format("{0} == \"{1}\"", matchOn.ToString(), itemTypeCode),
                    TemplateName = "Item types"
                };

                // Only one page of up to 100 rows is requested, and at most the first row's code
                // is used.
                var resp = connection.Client.GetData(connection.Credentials, req);

                if (resp.ResponseId == 0)
                {
                    // Blank lines are dropped so a trailing newline yields no empty record. The
                    // first remaining line is the header row and later lines are records.
                    var responseLines = resp.Detail.Split('\n').Where((r) => !string.IsNullOrEmpty(r)).ToArray();

                    //Get the headers
                    var headerOrginal = responseLines[0].Split(',');

                    //Check that the integration template has ItemCode as an export header
                    var containsItemCode = false;
                    // Header names come back wrapped in double quotes, so the match is against the
                    // quoted form of ItemCode.
                    foreach (var headerItem in headerOrginal)
                    {
                        if (headerItem.Equals("\"ItemCode\""))
                        {
                            containsItemCode = true;
                            break;
                        }
                    }

                    // Without an ItemCode column the code cannot be read, so a setup message goes
                    // into the out string and false is returned.
                    if (!containsItemCode)
                    {
                        itemTypeCodeToUseOnOrder = String.Format("There was an error checking if the {0} '{1}' exists: {2}", "item type", itemTypeCode,
                            "The integration template is not set up correctly. Please login to Peoplevox, go to Integration, configure the template, select the Export Tab and set the ItemCode field to ItemCode. For more information on integration templates visit the documentation here, peoplevox/import-item-types.html");
                        return false;
                    }

                    // A TotalCount above zero means at least one record came back, so
                    // responseLines[1] is the first data row.
                    if (resp.TotalCount > 0)
                    {
                        //Get the item code
                        var data = responseLines[1].Split(',');
                        // The ItemCode column of the first record is read as the code to use on the
                        // order.
                        var itemCodeIndex = Array.IndexOf(headerOrginal, "\"ItemCode\"");
                        // The index comes from the header row, so the column is found wherever the
                        // template places it.
                        itemTypeCodeToUseOnOrder = data[itemCodeIndex];

                        // Surrounding quotes are stripped. For example, "\"ABC-1\"" has length 7,
                        // so Substring(1, 5) gives ABC-1. Only quoted values are cached. An
                        // unquoted value is still returned and still counts as found, but the next
                        // call searches again.
                        if (itemTypeCodeToUseOnOrder.StartsWith("\"") && itemTypeCodeToUseOnOrder.EndsWith("\""))
                        {
                            itemTypeCodeToUseOnOrder = itemTypeCodeToUseOnOrder.Substring(1, data[itemCodeIndex].Length - 2);

	                        _lookupCache[tuple] = itemTypeCodeToUseOnOrder;
                        }

                        // Counts the distinct values in the first column of every data row. More
                        // than one distinct value means several different item types matched. The
                        // first row's code is kept, and a warning is written only when runtime
                        // logging is available.
                        if (responseLines.Skip(1).Select(r => r.Split(',')).Select(r => r[0]).GroupBy(r => r).Select(group => group.Key).ToArray().Count() > 1)
                        {
							if(RunTime.CanLog)
                                RunTime.ActiveWorkflow.Log.Warning(String.Format("There was more than one item type found matching your criteria '{0}'. The first match found ({1}) has been selected.", req.SearchClause, itemTypeCodeToUseOnOrder));
                        }

                        // Reached only after a matching record was read, whether or not its code
                        // was cached.
                        exists = true;
                    }
                }
                else
                {
                    // For a non-zero response, the service's Detail text is wrapped into the error
                    // message returned in the out string.
                    itemTypeCodeToUseOnOrder = String.Format("There was an error checking if the {0} '{1}' exists: {2}", "item type", itemTypeCode, resp.Detail);
                }
            }
            catch (Exception ex)
            {
                itemTypeCodeToUseOnOrder = String.Format("There was an error checking if the {0} '{1}' exists: {2}", "item type", itemTypeCode, ex.Message);
            }

            return exists;
        }

        #endregion

        /// <summary>
        /// Drops every cached entry, so the next ItemTypeExists call searches remotely again. The
        /// next create or lookup builds a fresh empty dictionary.
        /// </summary>
        public static void ClearCache()
        {
	        _lookupCache = null;
        }
    }
}
