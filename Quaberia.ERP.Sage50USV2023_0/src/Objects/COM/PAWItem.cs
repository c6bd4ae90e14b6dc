/*
 * Converts one item record to and from XML. WriteXml emits a single element made of scalar fields,
 * a Sales_Prices block, indexed custom fields, either substock attribute tables or a master stock
 * reference, two substock blocks, unit-of-measure fields and assembly components. ReadFrom moves a
 * reader forward to fill the same properties back in. The constructor must run first: it sizes the
 * price level list to 10 slots and each attribute list to 20, and both methods address those slots
 * by position. Each written value is passed with a numeric tag ID to the inherited WriteXmlElement
 * helper. ReadFrom matches on element names and document order only, and reads none of the Key or
 * Index attributes the writer adds.
 */
using Interop.PeachwServer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    /// <summary>
    /// Item record that round-trips through XML. Its nullable properties keep an unset field apart
    /// from a zero, false or empty value. Its list properties are slot tables that the writer and
    /// the reader both address by index.
    /// </summary>
    public class PAWItem : BaseComObject
    {
        #region Xml Serialisation Members

        public override string ListElementName
        {
            get { return "PAW_Items"; }
        }

        /// <summary>
        /// Name of the element WriteXml opens for the item. ReadFrom stops at the end tag of this
        /// same name, so this value must match the wrapper the reader is positioned inside.
        /// </summary>
        public override string ElementName
        {
            get { return "PAW_Item"; }
        }

        #endregion
        #region Simple Properties
        public string ItemID { get; set; }
        public string ItemDescription { get; set; }
        /// <summary>
        /// ItemClass decides the shape of the output. When it equals 8, WriteXml writes the primary
        /// and secondary attribute tables. Any other value, null included, writes the master stock
        /// ID and GUID instead.
        /// </summary>
        public int? ItemClass { get; set; }
        public bool? Inactive { get; set; }
        public string DescriptionForSales { get; set; }
        public string DescriptionForPurchases { get; set; }
        /// <summary>
        /// Ten slots created by the constructor. Slot n is written with Key n+1 and tag 7+n, but
        /// only when its Price has a value. ReadFrom refills the slots in the order the
        /// Sales_Price_Info elements appear.
        /// </summary>
        public List<PAWItemPriceLevel> PriceLevelCollection { get; set; }
        public string StockingUnitOfMeasure { get; set; }
        public string ItemType { get; set; }
        public string SalesAccountID { get; set; }
        public string InventoryAccountID { get; set; }
        public string COGSAccountID { get; set; }//Cost Of Goods Sold
        public int? CostingMethod { get; set; }
        public decimal? LastUnitCost { get; set; }
        public int? TaxType { get; set; }
        public string Location { get; set; }
        public bool? SubjectToCommission { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? ReorderQuantity { get; set; }
        public string PreferredVendorID { get; set; }
        /// <summary>
        /// The five custom fields are written only when non-null, with Index 1 to 5 and tags 30 to
        /// 34. On reading, each is filled by the position of its CustomField element, not by its
        /// Index attribute.
        /// </summary>
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomField4 { get; set; }
        public string CustomField5 { get; set; }
        public bool? PrintComponents { get; set; }
        public int? NumberOfComponents { get; set; }
        public string ItemNote { get; set; }
        public decimal? QuantityOnHand { get; set; }
        public bool? IsTaxable { get; set; }
        public Guid? GUID { get; set; }
        public string UPC_SKU { get; set; }
        public decimal? Weight { get; set; }
        public string BuyerID { get; set; }
        /// <summary>
        /// MasterStockItemID and MasterStockItemGUID are written only when ItemClass is not 8.
        /// ReadFrom accepts them whatever the class.
        /// </summary>
        public string MasterStockItemID { get; set; }
        /// <summary>
        /// Twenty slots each for primary and secondary attributes, created by the constructor. They
        /// are written in full only when ItemClass is 8. ReadFrom indexes into them and relies on
        /// that fixed size.
        /// </summary>
        public List<PAWItemSubStockItemAttribute> ItemPrimaryAttributes { get; set; }
        public List<PAWItemSubStockItemAttribute> ItemSecondaryAttributes { get; set; }
        public string SubstockPrimaryAttributeID { get; set; }
        public string SubstockPrimaryAttributeDescription { get; set; }
        public string SubstockSecondaryAttributeID { get; set; }
        public string SubstockSecondaryAttributeDescription { get; set; }
        public decimal? QuantityOnSalesOrders { get; set; }
        public decimal? QuantityOnPurchaseOrders { get; set; }
        public string PrimaryAttributeName { get; set; }
        public string SecondaryAttributeName { get; set; }
        public Guid? SalesAccountGUID { get; set; }
        public Guid? InventoryAccountGUID { get; set; }
        public Guid? COGSAccountGUID { get; set; }//Cost Of Goods Sold
        public Guid? PreferredVendorGUID { get; set; }
        public Guid? BuyerGUID { get; set; }
        public Guid? MasterStockItemGUID { get; set; }
        public string TaxTypeName { get; set; }
        public string ItemClassDescription { get; set; }
        public string QuantityDiscountID { get; set; }
        public bool? UseMultiPacks { get; set; }
        public string PurchasingUnitOfMeasureID { get; set; }
        public string PurchasingUnitOfMeasureDescription { get; set; }
        public decimal? PurchasingUnitOfMeasureStockingUnits { get; set; }
        public string PurchasingUPC_SCC { get; set; }
        public decimal? PurchasingWeight { get; set; }
        public bool? PurchasingUnitOfMeasureAsDefault { get; set; }
        public string SalesUnitOfMeasureID { get; set; }
        public string SalesUnitOfMeasureDescription { get; set; }
        public decimal? SalesUnitOfMeasureStockingUnits { get; set; }
        public string SalesUPC_SCC { get; set; }
        public decimal? SalesWeight { get; set; }
        public bool? SalesUnitOfMeasureAsDefault { get; set; }
        /// <summary>
        /// Starts empty. WriteXml writes one Component per entry. ReadFrom appends each parsed
        /// Component without clearing, so reading into an instance that already holds components
        /// adds to them.
        /// </summary>
        public List<PAWItemAssemblyComponent> AssemblyComponentCollection { get; set; }
        public string WarrantyPeriod { get; set; }
        public string PartNumber { get; set; }
        #endregion

        /// <summary>
        /// Sizes the slot lists up front: 10 price levels and 20 primary and 20 secondary
        /// attributes, each holding a new blank object. This is required because ReadFrom assigns
        /// into existing slots by index rather than adding, and WriteXml walks every slot.
        /// </summary>
        public PAWItem()
        {
            PriceLevelCollection = new List<PAWItemPriceLevel>();

            for (int index = 0; index < 10; index++)
            {
                PriceLevelCollection.Add(new PAWItemPriceLevel());
            }
            ItemPrimaryAttributes = new List<PAWItemSubStockItemAttribute>();
            for (int index = 0; index < 20; index++)
            {
                ItemPrimaryAttributes.Add(new PAWItemSubStockItemAttribute());
            }
            ItemSecondaryAttributes = new List<PAWItemSubStockItemAttribute>();
            for (int index = 0; index < 20; index++)
            {
                ItemSecondaryAttributes.Add(new PAWItemSubStockItemAttribute());
            }
            // Components are not sized up front, because ReadFrom adds them one at a time as they
            // are parsed.
            AssemblyComponentCollection = new List<PAWItemAssemblyComponent>();
        }

        /// <summary>
        /// Writes the whole item as one element, in a fixed order: identity and descriptions, then
        /// Sales_Prices, then account, stock and vendor fields, then CustomFields, then either the
        /// attribute tables or the master stock reference, then the substock blocks, quantities,
        /// unit-of-measure fields and Components, and finally part number and warranty. Container
        /// elements are opened and closed directly in this method, so every WriteStartElement here
        /// must keep a matching WriteEndElement.
        /// </summary>
        protected override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(ElementName);
            xmlWriter.WriteAttributeString("xsi:type", "paw:item");

            WriteXmlElement(xmlWriter, "ID", tagID: 0, ItemID , "ID");
            WriteXmlElement(xmlWriter, "Description", tagID: 1, ItemDescription);
            WriteXmlElement(xmlWriter, "Class", tagID: 2, ItemClass);
            WriteXmlElement(xmlWriter, "isInactive", tagID: 3, Inactive);
            WriteXmlElement(xmlWriter, "Subject_to_Commission", tagID: 26, SubjectToCommission);
            WriteXmlElement(xmlWriter, "Description_for_Sales", tagID: 4, DescriptionForSales);
            WriteXmlElement(xmlWriter, "Description_for_Purchases", tagID: 6, DescriptionForPurchases);
            // The Sales_Prices container is always written. When no slot has a price, it is
            // written with no children.
            xmlWriter.WriteStartElement("Sales_Prices");
            for (int index = 0; index < PriceLevelCollection.Count; index++)
            {
                PAWItemPriceLevel priceLevel = PriceLevelCollection[index];
                // A slot without a Price is skipped entirely, so its Calculation, Rounding and
                // RoundingNumber are not written even if they are set.
                if (priceLevel.Price.HasValue)
                {
                    // The tag comes from the slot position and is shared by all four price
                    // sub-elements. For example, slot 0 gives tag 7 and Key 1, and slot 9 gives
                    // tag 16 and Key 10.
                    short tagId = (short)(7 + index);
                    xmlWriter.WriteStartElement("Sales_Price_Info");
                    // Key is the one-based level number. ReadFrom never reads it back and places
                    // levels by order instead.
                    xmlWriter.WriteAttributeString("Key", (index + 1).ToString());
                    WriteXmlElement(xmlWriter, "Sales_Price", tagId, priceLevel.Price);
                    WriteXmlElement(xmlWriter, "Sales_Price_Calc", tagId, priceLevel.Calculation);
                    WriteXmlElement(xmlWriter, "Sales_Price_Rounding", tagId, priceLevel.Rounding);
                    WriteXmlElement(xmlWriter, "Sales_Price_Rounding_Cent", tagId, priceLevel.RoundingNumber);
                    xmlWriter.WriteEndElement();
                }
            }
            xmlWriter.WriteEndElement();
            // Quantity_Discount uses tag 471, which sits with the 469 to 484 range used further
            // down rather than with its neighbours in this list.
            WriteXmlElement(xmlWriter, "Quantity_Discount", tagID: 471, QuantityDiscountID);
            WriteXmlElement(xmlWriter, "Tax_Type", tagID: 24, TaxType);
            WriteXmlElement(xmlWriter, "Last_Unit_Cost", tagID: 23, LastUnitCost);
            WriteXmlElement(xmlWriter, "Costing_Method", tagID: 22, CostingMethod);
            // Account, vendor and buyer references are each written as an ID element plus a
            // separate GUID element with its own tag. The account ID calls also pass an extra id
            // argument to the helper.
            WriteXmlElement(xmlWriter, "GL_Sales_Account", tagID: 19, SalesAccountID, "id");
            WriteXmlElement(xmlWriter, "GL_Sales_Account_GUID", tagID: 333, SalesAccountGUID);
            WriteXmlElement(xmlWriter, "GL_Inventory_Account", tagID: 20, InventoryAccountID, "id");
            WriteXmlElement(xmlWriter, "GL_Inventory_Account_GUID", tagID: 334, InventoryAccountGUID);
            WriteXmlElement(xmlWriter, "GL_COGSSalary_Acct", tagID: (short)(21), COGSAccountID, "id");
            WriteXmlElement(xmlWriter, "GL_COGSSalary_Acct_GUID", tagID: 335, COGSAccountGUID);
            WriteXmlElement(xmlWriter, "UPC_SKU", tagID: 241, UPC_SKU);
            WriteXmlElement(xmlWriter, "Type", tagID: 18, ItemType);
            WriteXmlElement(xmlWriter, "Location", tagID: 25, Location);
            WriteXmlElement(xmlWriter, "Stocking_UM", tagID: 17, StockingUnitOfMeasure);
            WriteXmlElement(xmlWriter, "Weight", tagID: 242, Weight);
            WriteXmlElement(xmlWriter, "Minimum_Stock", tagID: 27, MinimumStock);
            WriteXmlElement(xmlWriter, "Reorder_Quantity", tagID: 28, ReorderQuantity);
            WriteXmlElement(xmlWriter, "Vendor_ID", tagID: 29, PreferredVendorID);
            WriteXmlElement(xmlWriter, "Vendor_GUID", tagID: 336, PreferredVendorGUID);
            WriteXmlElement(xmlWriter, "Buyer_ID", tagID: 243, BuyerID);
            WriteXmlElement(xmlWriter, "Buyer_GUID", tagID: 337, BuyerGUID);
            WriteXmlElement(xmlWriter, "GUID", tagID: 240, GUID);

            // CustomFields is always written as a container. Each field below adds its own
            // CustomField child only when non-null. For example, with only CustomField3 set, the
            // container holds one CustomField whose Value carries Index 3 and tag 32.
            xmlWriter.WriteStartElement("CustomFields");//first tag
            if (CustomField1 != null)
            {
                xmlWriter.WriteStartElement("CustomField"); //tag for any custom fields
                // The ("Index", "1") pair is passed to WriteXmlElement together with tag 30. The
                // next four fields step both values by one, ending at Index 5 and tag 34.
                WriteXmlElement(xmlWriter, "Value", tagID: 30, CustomField1, new[] { ("Index", "1") });
                xmlWriter.WriteEndElement(); 
            }
            if (CustomField2 != null)
            {
                xmlWriter.WriteStartElement("CustomField"); //tag for any custom fields
                WriteXmlElement(xmlWriter, "Value", tagID: 31, CustomField2, new[] { ("Index", "2") });
                xmlWriter.WriteEndElement();
            }
            if (CustomField3 != null)
            { 
                xmlWriter.WriteStartElement("CustomField"); //tag for any custom fields
                WriteXmlElement(xmlWriter, "Value", tagID: 32, CustomField3, new[] { ("Index", "3") });
                xmlWriter.WriteEndElement();
            }
            if (CustomField4 != null)
            {
                xmlWriter.WriteStartElement("CustomField"); //tag for any custom fields
                WriteXmlElement(xmlWriter, "Value", tagID: 33, CustomField4, new[] { ("Index", "4") });
                 xmlWriter.WriteEndElement(); 
            }
            if (CustomField5 != null)
            {
                xmlWriter.WriteStartElement("CustomField"); //tag for any custom fields
                WriteXmlElement(xmlWriter, "Value", tagID: 34, CustomField5, new[] { ("Index", "5") });
                 xmlWriter.WriteEndElement(); 
            }
            xmlWriter.WriteEndElement();
            // When ItemClass is 8, all 20 primary and 20 secondary attribute slots are written and
            // the master stock reference is omitted. A null ItemClass compares false with 8, so it
            // takes the else branch along with every other class.
            if (ItemClass == 8)
            {
                xmlWriter.WriteStartElement("Primary_Attributes");
                for (int index = 0; index < ItemPrimaryAttributes.Count; index++)
                {
                    // Each slot uses two consecutive tags, the ID first and then the description.
                    // Slot 0 gives 245 and 246, and slot 19 gives 283 and 284. Element names carry
                    // the one-based number, as in Primary_Attribute_1 and Primary_Attribute_ID_1.
                    int tagID = 245 + (index * 2);
                    int id = 246 + (index * 2);
                    xmlWriter.WriteStartElement($"Primary_Attribute_{(index+1)}");
                    WriteXmlElement(xmlWriter, $"Primary_Attribute_ID_{(index + 1)}", tagID: (short)tagID, ItemPrimaryAttributes[index].ID);
                    WriteXmlElement(xmlWriter, $"Primary_Attribute_Description_{(index + 1)}", tagID: (short)id, ItemPrimaryAttributes[index].Description);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("Secondary_Attributes");
                for (int index = 0; index < ItemSecondaryAttributes.Count; index++)
                {
                    // Secondary tags continue directly after the primary range. Slot 0 gives 285
                    // and 286, and slot 19 gives 323 and 324, leaving 325 upward free for the
                    // substock fields below.
                    int tagID = 285 + (index * 2);
                    int id = 286 + (index * 2);
                    xmlWriter.WriteStartElement($"Secondary_Attribute_{(index + 1)}");
                    WriteXmlElement(xmlWriter, $"Secondary_Attribute_ID_{(index + 1)}", tagID: (short)tagID, ItemSecondaryAttributes[index].ID);
                    WriteXmlElement(xmlWriter, $"Secondary_Attribute_Description_{(index + 1)}", tagID: (short)id, ItemSecondaryAttributes[index].Description);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
            else
            {
                // Written only outside class 8, whereas ReadFrom reads these elements whenever
                // they are present.
                WriteXmlElement(xmlWriter, "Master_Stock_ID", tagID: 244, MasterStockItemID);
                WriteXmlElement(xmlWriter, "Master_Stock_GUID", tagID: 338, MasterStockItemGUID);
            }
            // The attribute names and both substock blocks are written for every class. The two
            // Substock containers are always opened, even when both of their fields are null.
            WriteXmlElement(xmlWriter, "Primary_Attribute_Name", tagID: 331, PrimaryAttributeName);
            xmlWriter.WriteStartElement("Substock_Primary_Attributes");
            WriteXmlElement(xmlWriter, "Substock_Primary_Attribute_ID", tagID: 325, SubstockPrimaryAttributeID);
            WriteXmlElement(xmlWriter, "Substock_Primary_Attribute_Description", tagID: 326, SubstockPrimaryAttributeDescription);
            xmlWriter.WriteEndElement();
            WriteXmlElement(xmlWriter, "Secondary_Attribute_Name", tagID: 332, SecondaryAttributeName);
            xmlWriter.WriteStartElement("Substock_Secondary_Attributes");
            WriteXmlElement(xmlWriter, "Substock_Secondary_Attribute_ID", tagID: 327, SubstockSecondaryAttributeID);
            WriteXmlElement(xmlWriter, "Substock_Secondary_Attribute_Description", tagID: 328, SubstockSecondaryAttributeDescription);
            xmlWriter.WriteEndElement();
            // The quantity fields use tags 329, 330 and 238, so tag order does not follow element
            // order in this part of the output.
            WriteXmlElement(xmlWriter, "QuantityOnSO", tagID: 329, QuantityOnSalesOrders);
            WriteXmlElement(xmlWriter, "QuantityOnPO", tagID: 330, QuantityOnPurchaseOrders);
            WriteXmlElement(xmlWriter, "QuantityOnHand", tagID: 238, QuantityOnHand);
            WriteXmlElement(xmlWriter, "IsTaxable", tagID: 239, IsTaxable);
            WriteXmlElement(xmlWriter, "Tax_Type_Name", tagID: 469, TaxTypeName);
            WriteXmlElement(xmlWriter, "Class_Description", tagID: 470, ItemClassDescription);
            WriteXmlElement(xmlWriter, "Use_MultiPacks", tagID: 472, UseMultiPacks);
            WriteXmlElement(xmlWriter, "Note", tagID: 237, ItemNote);
            // The purchasing and sales unit-of-measure groups use the same six-field order: ID,
            // description, stocking units, UPC/SCC, weight and the as-default flag. Their tags are
            // 473 to 478 and 479 to 484.
            WriteXmlElement(xmlWriter, "Purchasing_UM", tagID: 473, PurchasingUnitOfMeasureID);
            WriteXmlElement(xmlWriter, "Purchasing_UM_Description", tagID: 474, PurchasingUnitOfMeasureDescription);
            WriteXmlElement(xmlWriter, "Purchasing_UM_Num_Stocking_Units", tagID: 475, PurchasingUnitOfMeasureStockingUnits);
            WriteXmlElement(xmlWriter, "Purchasing_UPC_SCC", tagID: 476, PurchasingUPC_SCC);
            WriteXmlElement(xmlWriter, "Purchasing_Weight", tagID: 477, PurchasingWeight);
            WriteXmlElement(xmlWriter, "Purchasing_UM_As_Default", tagID: 478, PurchasingUnitOfMeasureAsDefault);
            WriteXmlElement(xmlWriter, "Sales_UM", tagID: 479, SalesUnitOfMeasureID);
            WriteXmlElement(xmlWriter, "Sales_UM_Description", tagID: 480, SalesUnitOfMeasureDescription);
            WriteXmlElement(xmlWriter, "Sales_UM_Num_Stocking_Units", tagID: 481, SalesUnitOfMeasureStockingUnits);
            WriteXmlElement(xmlWriter, "Sales_UPC_SCC", tagID: 482, SalesUPC_SCC);
            WriteXmlElement(xmlWriter, "Sales_Weight", tagID: 483, SalesWeight);
            WriteXmlElement(xmlWriter, "Sales_UM_As_Default", tagID: 484, SalesUnitOfMeasureAsDefault);
            // NumberOfComponents is written as its own stored value and is not derived from
            // AssemblyComponentCollection.Count.
            WriteXmlElement(xmlWriter, "Print_Components", tagID: 35, PrintComponents);
            WriteXmlElement(xmlWriter, "Number_of_Components", tagID: 36, NumberOfComponents);
            // Components is always written. Each entry becomes one Component whose five fields use
            // tags 485 to 489. Component_ID takes the extra id argument, like the account IDs.
            xmlWriter.WriteStartElement("Components");
            for (int index = 0; index < AssemblyComponentCollection.Count; index++)
            {
                PAWItemAssemblyComponent assemblyComponent = AssemblyComponentCollection[index];
                xmlWriter.WriteStartElement("Component");
                WriteXmlElement(xmlWriter, "Revision_Number", tagID: 485, assemblyComponent.RevisionNumber);
                WriteXmlElement(xmlWriter, "Effective_Date", tagID: 486, assemblyComponent.EffectiveDate);
                WriteXmlElement(xmlWriter, "Component_ID", tagID: 488, assemblyComponent.ComponentID, "id");
                WriteXmlElement(xmlWriter, "Component_Number", tagID: 487, assemblyComponent.ComponentNumber);
                WriteXmlElement(xmlWriter, "Qty_Needed", tagID: 489, assemblyComponent.QuantityNeeded);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            WriteXmlElement(xmlWriter, "Part_Number", tagID: 491, PartNumber);
            WriteXmlElement(xmlWriter, "Warranty_Period", tagID: 490, WarrantyPeriod);

            // Closes the item element. This end tag is the one ReadFrom stops on when the output
            // is read back.
            xmlWriter.WriteEndElement();
        }


        /// <summary>
        /// Reads XML and sets the appropriate properties.
        /// </summary>
        public override void ReadFrom(XmlReader reader)
        {
            // Reads forward node by node until the item's end tag. Each if below tests the current
            // node, and the checks are not chained with else. When a ReadElementContent call moves
            // the reader onto the next node, the checks further down the list test that node in
            // the same pass.
            while (reader.Read())
            {
                // Stopping here leaves the reader on the item's end tag. Without this check, the
                // loop would keep reading into whatever follows the item and could overwrite these
                // properties from it.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == ElementName)
                    break;

                // Names are compared exactly, so longer names such as Component_ID or Vendor_ID
                // never match this check.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ID")
                {
                    // ReadElementContentAsString consumes the whole element, including its end
                    // tag, and leaves the reader on the node after it.
                    this.ItemID = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description")
                {
                    this.ItemDescription = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Class")
                {
                    // ReadElementContentAsInt throws when the content is empty or not an integer,
                    // and that ends the whole read. The same applies to Tax_Type, Costing_Method,
                    // Number_of_Components, the price Rounding and the component integers.
                    this.ItemClass = reader.ReadElementContentAsInt();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "isInactive")
                {
                    // Booleans, decimals, GUIDs and dates go through the inherited
                    // ReadXmlElementAs helpers rather than the reader's own typed methods.
                    this.Inactive = ReadXmlElementAsBool(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Subject_to_Commission")
                {
                    this.SubjectToCommission = ReadXmlElementAsBool(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description_for_Sales")
                {
                    this.DescriptionForSales = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description_for_Purchases")
                {
                    this.DescriptionForPurchases = reader.ReadElementContentAsString();
                }

                // Price levels are placed by order. The first Sales_Price_Info fills slot 0, the
                // next fills slot 1, and so on, whatever their Key attributes say.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Prices")
                {
                    int count = 0;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Price_Info")
                        {
                            // Once all 10 slots are filled, an eleventh Sales_Price_Info ends the
                            // Sales_Prices loop before its children are read. The outer loop then
                            // passes over the remaining price elements, since it has no checks for
                            // their names.
                            if (count == this.PriceLevelCollection.Count)
                                break;

                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Price")
                                {
                                    // The current slot is the count-th one. Each sub-element
                                    // overwrites only its own field, so a missing sub-element
                                    // leaves the constructor's blank value in place.
                                    this.PriceLevelCollection[count].Price = ReadXmlElementAsDecimal(reader);
                                }

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Price_Calc")
                                {
                                    this.PriceLevelCollection[count].Calculation = reader.ReadElementContentAsString();
                                }

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Price_Rounding")
                                {
                                    this.PriceLevelCollection[count].Rounding = reader.ReadElementContentAsInt();
                                }

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Price_Rounding_Cent")
                                {
                                    this.PriceLevelCollection[count].RoundingNumber = ReadXmlElementAsDecimal(reader);
                                }

                                // count advances only at the Info end tag, which keeps all four
                                // sub-elements on the same slot.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Sales_Price_Info")
                                {
                                    count += 1;
                                    break;
                                }
                            }
                        }

                        // Ends the price loop at the container's end tag.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Sales_Prices")
                            break;
                    }
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Quantity_Discount")
                {
                    this.QuantityDiscountID = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tax_Type")
                {
                    this.TaxType = reader.ReadElementContentAsInt();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Last_Unit_Cost")
                {
                    this.LastUnitCost = ReadXmlElementAsDecimal(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Costing_Method")
                {
                    this.CostingMethod = reader.ReadElementContentAsInt();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Sales_Account")
                {
                    this.SalesAccountID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Sales_Account_GUID")
                {
                    this.SalesAccountGUID = ReadXmlElementAsGuid(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Inventory_Account")
                {
                    this.InventoryAccountID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Inventory_Account_GUID")
                {
                    this.InventoryAccountGUID = ReadXmlElementAsGuid(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_COGSSalary_Acct")
                {
                    this.COGSAccountID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_COGSSalary_Acct_GUID")
                {
                    this.COGSAccountGUID = ReadXmlElementAsGuid(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UPC_SKU")
                {
                    this.UPC_SKU = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Type")
                {
                    this.ItemType = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Location")
                {
                    this.Location = reader.ReadElementContentAsString();
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Stocking_UM")
                {
                    this.StockingUnitOfMeasure = reader.ReadElementContentAsString();
                }

                // Only the bare Weight element matches here. Purchasing_Weight and Sales_Weight
                // have their own checks further down.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Weight")
                {
                    this.Weight = ReadXmlElementAsDecimal(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Minimum_Stock")
                {
                    this.MinimumStock = ReadXmlElementAsDecimal(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Reorder_Quantity")
                {
                    this.ReorderQuantity = ReadXmlElementAsDecimal(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Vendor_ID")
                {
                    this.PreferredVendorID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Vendor_GUID")
                {
                    this.PreferredVendorGUID = ReadXmlElementAsGuid(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Buyer_ID")
                {
                    this.BuyerID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Buyer_GUID")
                {
                    this.BuyerGUID = ReadXmlElementAsGuid(reader);
                }

                // The exact name match keeps the item's own GUID apart from the account, vendor,
                // buyer and master stock GUID elements.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GUID")
                {
                    this.GUID = ReadXmlElementAsGuid(reader);
                }

                // Custom fields are assigned by position: the value of the nth CustomField element
                // goes to CustomField n, and its Index attribute is not consulted.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CustomFields")
                {
                    int count = 0;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "CustomField")
                        {
                            // count rises at the start of each CustomField. A sixth or later
                            // CustomField therefore matches none of the branches below, and its
                            // value is not stored.
                            count++;
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Value")
                                {
                                    if (count == 1)
                                    {
                                        this.CustomField1 = reader.ReadElementContentAsString();
                                    }
                                    else if (count == 2)
                                    {
                                       this.CustomField2 = reader.ReadElementContentAsString();
                                    }
                                    else if (count == 3)
                                    {
                                       this.CustomField3 =reader.ReadElementContentAsString();
                                    }
                                    else if (count == 4)
                                    {
                                       this.CustomField4 = reader.ReadElementContentAsString();
                                    }
                                    else if (count == 5)
                                    {
                                       this.CustomField5 = reader.ReadElementContentAsString();
                                    }
                                }
                                // Leaving at the CustomField end tag returns the reader to
                                // scanning for the next CustomField or for the container's end
                                // tag.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "CustomField")
                                {
                                    break;
                                }
                            }
                        }

                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "CustomFields")
                            break;
                    }
                }
                // Attribute entries must appear in numbered sequence. count starts at 1 and the
                // loop enters only Primary_Attribute_{count}, so after Primary_Attribute_1 it
                // looks for Primary_Attribute_2. An entry out of sequence is passed over, and so
                // is every entry after it.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attributes")
                {
                    int count = 1;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_" + count.ToString())
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_ID_" + count.ToString())
                                {
                                    // The slot index is count minus 1. For example,
                                    // Primary_Attribute_1 fills slot 0. A Primary_Attribute_21
                                    // would index past the 20 slots made by the constructor and
                                    // throw ArgumentOutOfRangeException.
                                    this.ItemPrimaryAttributes[count - 1].ID = reader.ReadElementContentAsString();
                                }

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_Description_" + count.ToString())
                                {
                                    this.ItemPrimaryAttributes[count - 1].Description = reader.ReadElementContentAsString();
                                }

                                // count advances only here, and that is what moves the expected
                                // element names on to the next number.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Primary_Attribute_" + count.ToString())
                                {
                                    count += 1;
                                    break;
                                }
                            }
                        }

                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Primary_Attributes")
                            break;
                    }
                }

                // Secondary attributes follow the same numbered-sequence rule and the same 20-slot
                // limit as the primary ones, with slot count minus 1.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attributes")
                {
                    int count = 1;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attribute_" + count.ToString())
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attribute_ID_" + count.ToString())
                                {
                                    this.ItemSecondaryAttributes[count - 1].ID = reader.ReadElementContentAsString();
                                }

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attribute_Description_" + count.ToString())
                                {
                                    ItemSecondaryAttributes[count - 1].Description = reader.ReadElementContentAsString();
                                }

                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Secondary_Attribute_" + count.ToString())
                                {
                                    count += 1;
                                    break;
                                }
                            }
                        }

                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Secondary_Attributes")
                            break;
                    }
                }
                // The master stock fields are read regardless of ItemClass, even though WriteXml
                // writes them only outside class 8.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Master_Stock_ID")
                {
                    this.MasterStockItemID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Master_Stock_GUID")
                {
                    this.MasterStockItemGUID = ReadXmlElementAsGuid(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_Name")
                {
                    this.PrimaryAttributeName = reader.ReadElementContentAsString();
                }
                // The substock blocks are plain containers. The loop reads until the container's
                // end tag and picks up the ID and description whenever they appear inside it.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Primary_Attributes")
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Primary_Attribute_ID")
                        {
                            this.SubstockPrimaryAttributeID = reader.ReadElementContentAsString();
                        }

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Primary_Attribute_Description")
                        {
                            this.SubstockPrimaryAttributeDescription = reader.ReadElementContentAsString();
                        }

                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Substock_Primary_Attributes")
                            break;
                    }
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attribute_Name")
                {
                    this.SecondaryAttributeName = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Secondary_Attributes")
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Secondary_Attribute_ID")
                        {
                            this.SubstockSecondaryAttributeID = reader.ReadElementContentAsString();
                        }

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Secondary_Attribute_Description")
                        {
                            this.SubstockSecondaryAttributeDescription = reader.ReadElementContentAsString();
                        }

                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Substock_Secondary_Attributes")
                            break;
                    }
                }
                // The sales order, purchase order and on-hand quantities are all read as decimals
                // through the inherited helper.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "QuantityOnSO")
                {
                    this.QuantityOnSalesOrders = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "QuantityOnPO")
                {
                    this.QuantityOnPurchaseOrders = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "QuantityOnHand")
                {
                    this.QuantityOnHand = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "IsTaxable")
                {
                    this.IsTaxable = ReadXmlElementAsBool(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tax_Type_Name")
                {
                    this.TaxTypeName = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Class_Description")
                {
                    this.ItemClassDescription = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Use_MultiPacks")
                {
                    this.UseMultiPacks = ReadXmlElementAsBool(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Note")
                {
                    this.ItemNote = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM")
                {
                    this.PurchasingUnitOfMeasureID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM_Description")
                {
                    this.PurchasingUnitOfMeasureDescription = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM_Num_Stocking_Units")
                {
                    this.PurchasingUnitOfMeasureStockingUnits = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UPC_SCC")
                {
                    this.PurchasingUPC_SCC = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_Weight")
                {
                    this.PurchasingWeight = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM_As_Default")
                {
                    this.PurchasingUnitOfMeasureAsDefault = ReadXmlElementAsBool(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM")
                {
                    this.SalesUnitOfMeasureID = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM_Description")
                {
                    this.SalesUnitOfMeasureDescription = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM_Num_Stocking_Units")
                {
                    this.SalesUnitOfMeasureStockingUnits = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UPC_SCC")
                {
                    this.SalesUPC_SCC = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Weight")
                {
                    this.SalesWeight = ReadXmlElementAsDecimal(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM_As_Default")
                {
                    this.SalesUnitOfMeasureAsDefault = ReadXmlElementAsBool(reader);
                }
                // Print_Components and Number_of_Components are read independently of Components,
                // so NumberOfComponents keeps the value in the document, whatever the number of
                // Component elements.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Print_Components")
                {
                    this.PrintComponents = ReadXmlElementAsBool(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Number_of_Components")
                {
                    this.NumberOfComponents = reader.ReadElementContentAsInt();
                }
                // Each Component element builds a fresh component, which is added only when its
                // end tag is reached. A component's fields are therefore added together, and a
                // Component with no end tag is not added.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Components")
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Component")
                        {
                            PAWItemAssemblyComponent assemblyComponent = new PAWItemAssemblyComponent();
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Revision_Number")
                                {
                                    assemblyComponent.RevisionNumber = reader.ReadElementContentAsInt();
                                }
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Effective_Date")
                                {
                                    assemblyComponent.EffectiveDate = ReadXmlElementAsDateTime(reader);
                                }
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Component_ID")
                                {
                                    assemblyComponent.ComponentID = reader.ReadElementContentAsString();
                                }
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Component_Number")
                                {
                                    assemblyComponent.ComponentNumber = reader.ReadElementContentAsInt();
                                }
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Qty_Needed")
                                {
                                    // Commas are removed before converting, so content such as
                                    // 1,250.5 becomes 1250.5. Convert.ToDecimal then parses with
                                    // the current culture and throws on empty content.
                                    assemblyComponent.QuantityNeeded = Convert.ToDecimal(reader.ReadElementContentAsString().Replace(",",""));
                                }
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Component")
                                {
                                    AssemblyComponentCollection.Add(assemblyComponent);
                                    break;
                                }
                            }
                        }
                        // Ends the component loop at the container's end tag, returning control to
                        // the top-level checks.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Components")
                            break;
                    }
                }
                // Part_Number and Warranty_Period are read as plain strings with no conversion, so
                // any content is accepted, and an empty element yields an empty string.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Part_Number")
                {
                    this.PartNumber = reader.ReadElementContentAsString();
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Warranty_Period")
                {
                    this.WarrantyPeriod = reader.ReadElementContentAsString();
                }
            }
        }
    }
}
