/*
 * Converts one inventory item to and from a PAW_Item XML element, with each element matched to a
 * property on this class. The constructor creates a fixed number of price-level and attribute
 * slots. Both WriteXml and ReadFrom address those slots by position, so the slots must exist
 * before either runs. WriteXml sends every field through the inherited WriteXmlElement helper
 * together with a numeric code, and opens wrapper elements around the grouped data: prices, custom
 * fields, attributes, substock attributes and assembly components. ReadFrom moves forward through
 * an XmlReader, matching element names, until the closing PAW_Item tag. It fills the same
 * properties, and each grouped section gets its own nested loop.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public class PAWItem : BaseComObject
    {
        /// <summary>
        /// Tag for a list of these items. Neither method in this class refers to it; only
        /// ElementName is used below.
        /// </summary>
        public override string ListElementName { get { return "PAW_Items"; } }
        /// <summary>
        /// Tag that WriteXml opens and closes around the item. ReadFrom also stops when it meets
        /// the end tag with this name, so changing it affects both directions.
        /// </summary>
        public override string ElementName { get { return "PAW_Item"; } }

        public string ItemID { get; set; }
        public string ItemDescription { get; set; }
        /// <summary>
        /// WriteXml branches on this value. When it equals 8, the primary and secondary attribute
        /// lists are written. Any other value, including null, writes the master stock ID and GUID
        /// instead.
        /// </summary>
        public int? ItemClass { get; set; }
        public bool? Inactive { get; set; }
        public string DescriptionForSales { get; set; }
        public string DescriptionForPurchases { get; set; }
        /// <summary>
        /// The constructor fills this list with ten slots. WriteXml sends the slot at index i with
        /// Key i+1 and code 7+i. ReadFrom writes into these existing slots rather than adding new
        /// ones.
        /// </summary>
        public List<PAWItemPriceLevel> PriceLevelCollection { get; set; }
        public string StockingUnitOfMeasure { get; set; }
        public string ItemType { get; set; }
        public string SalesAccountID { get; set; }
        public string InventoryAccountID { get; set; }
        public string COGSAccountID { get; set; }
        public int? CostingMethod { get; set; }
        public decimal? LastUnitCost { get; set; }
        public int? TaxType { get; set; }
        public string Location { get; set; }
        public bool? SubjectToCommission { get; set; }
        public decimal? MinimumStock { get; set; }
        public decimal? ReorderQuantity { get; set; }
        public string PreferredVendorID { get; set; }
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
        public System.Guid? GUID { get; set; }

        public string UPC_SKU { get; set; }
        public decimal? Weight { get; set; }
        public string BuyerID { get; set; }
        public string MasterStockItemID { get; set; }
        /// <summary>
        /// The constructor fills this list with twenty slots. Index i corresponds to element
        /// Primary_Attribute_{i+1} in both WriteXml and ReadFrom.
        /// </summary>
        public List<PAWItemSubStockItemAttribute> ItemPrimaryAttributes { get; set; }
        /// <summary>
        /// Also twenty slots, mapped the same way to Secondary_Attribute_{i+1} elements.
        /// </summary>
        public List<PAWItemSubStockItemAttribute> ItemSecondaryAttributes { get; set; }
        public string SubstockPrimaryAttributeID { get; set; }
        public string SubstockPrimaryAttributeDescription { get; set; }
        public string SubstockSecondaryAttributeID { get; set; }
        public string SubstockSecondaryAttributeDescription { get; set; }
        public decimal? QuantityOnSalesOrders { get; set; }
        public decimal? QuantityOnPurchaseOrders { get; set; }
        public string PrimaryAttributeName { get; set; }
        public string SecondaryAttributeName { get; set; }
        public System.Guid? SalesAccountGUID { get; set; }
        public System.Guid? InventoryAccountGUID { get; set; }
        public System.Guid? COGSAccountGUID { get; set; }
        public System.Guid? PreferredVendorGUID { get; set; }
        public System.Guid? BuyerGUID { get; set; }
        public System.Guid? MasterStockItemGUID { get; set; }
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
        /// Starts empty. ReadFrom appends one entry for each Component element, and WriteXml writes
        /// one Component element per entry, in list order.
        /// </summary>
        public List<PAWItemAssemblyComponent> AssemblyComponentCollection { get; set; }
        public string WarrantyPeriod { get; set; }
        public string PartNumber { get; set; }

        /// <summary>
        /// Pre-sizes the positional collections. ReadFrom indexes into them with [count] and [count
        /// - 1] and never adds price or attribute slots itself.
        /// </summary>
        public PAWItem()
        {
            // Ten empty levels. A level whose Price stays null is left out by WriteXml, so unused
            // slots cost nothing on output.
            this.PriceLevelCollection = new List<PAWItemPriceLevel>();
            for (int i = 0; i < 10; i++)
                this.PriceLevelCollection.Add(new PAWItemPriceLevel());

            // Twenty empty primary attribute slots. With class 8, WriteXml writes all twenty of
            // them, whether or not they hold data.
            this.ItemPrimaryAttributes = new List<PAWItemSubStockItemAttribute>();
            for (int i = 0; i < 20; i++)
                this.ItemPrimaryAttributes.Add(new PAWItemSubStockItemAttribute());

            this.ItemSecondaryAttributes = new List<PAWItemSubStockItemAttribute>();
            for (int i = 0; i < 20; i++)
                this.ItemSecondaryAttributes.Add(new PAWItemSubStockItemAttribute());

            // No components are pre-created. ReadFrom adds them as it reads them.
            this.AssemblyComponentCollection = new List<PAWItemAssemblyComponent>();
        }

        /// <summary>
        /// Writes the item as one PAW_Item element. Each scalar field goes through WriteXmlElement
        /// with the element name, a numeric code and the value. The fixed wrappers Sales_Prices,
        /// CustomFields, Substock_Primary_Attributes, Substock_Secondary_Attributes and Components
        /// are opened on every call, even when they end up with no children. The order of elements
        /// here matches the order of checks in ReadFrom.
        /// </summary>
        protected override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(this.ElementName);
            // Writes the attribute with the prefixed name string exactly as given.
            xmlWriter.WriteAttributeString("xsi:type", "paw:item");

            // The numeric codes do not follow element order. For example, Subject_to_Commission,
            // with code 26, is written right after isInactive, which has code 3. A fourth string
            // argument appears only on ID, the three GL account IDs and Component_ID.
            this.WriteXmlElement(xmlWriter, "ID", 0, this.ItemID, "ID");
            this.WriteXmlElement(xmlWriter, "Description", 1, this.ItemDescription);
            this.WriteXmlElement(xmlWriter, "Class", 2, this.ItemClass);
            this.WriteXmlElement(xmlWriter, "isInactive", 3, this.Inactive);
            this.WriteXmlElement(xmlWriter, "Subject_to_Commission", 26, this.SubjectToCommission);
            this.WriteXmlElement(xmlWriter, "Description_for_Sales", 4, this.DescriptionForSales);
            this.WriteXmlElement(xmlWriter, "Description_for_Purchases", 6, this.DescriptionForPurchases);

            // Opened even when no level has a price, which produces an empty Sales_Prices element.
            xmlWriter.WriteStartElement("Sales_Prices");
            for (int i = 0; i < this.PriceLevelCollection.Count; i++)
            {
                PAWItemPriceLevel priceLevel = this.PriceLevelCollection[i];
                // A level is written only when its Price has a value. Calculation, Rounding and
                // RoundingNumber on an unpriced level are never sent, even if they are set.
                if (priceLevel.Price.HasValue)
                {
                    // The code is derived from the slot index. Index 0 gives 7 and index 9 gives
                    // 16, and all four child elements of one level share the same code.
                    short sendOperation = Convert.ToInt16(7 + i);

                    xmlWriter.WriteStartElement("Sales_Price_Info");
                    // Key is 1-based and comes from the slot position, not from a count of written
                    // levels. If only the third level is priced, a single Sales_Price_Info with
                    // Key "3" is written.
                    xmlWriter.WriteAttributeString("Key", (i + 1).ToString());

                    this.WriteXmlElement(xmlWriter, "Sales_Price", sendOperation, priceLevel.Price);
                    this.WriteXmlElement(xmlWriter, "Sales_Price_Calc", sendOperation, priceLevel.Calculation);
                    this.WriteXmlElement(xmlWriter, "Sales_Price_Rounding", sendOperation, priceLevel.Rounding);
                    this.WriteXmlElement(xmlWriter, "Sales_Price_Rounding_Cent", sendOperation, priceLevel.RoundingNumber);

                    xmlWriter.WriteEndElement();
                }
            }
            xmlWriter.WriteEndElement();

            this.WriteXmlElement(xmlWriter, "Quantity_Discount", 471, this.QuantityDiscountID);
            this.WriteXmlElement(xmlWriter, "Tax_Type", 24, this.TaxType);
            this.WriteXmlElement(xmlWriter, "Last_Unit_Cost", 23, this.LastUnitCost);
            this.WriteXmlElement(xmlWriter, "Costing_Method", 22, this.CostingMethod);
            this.WriteXmlElement(xmlWriter, "GL_Sales_Account", 19, this.SalesAccountID, "id");
            this.WriteXmlElement(xmlWriter, "GL_Sales_Account_GUID", 333, this.SalesAccountGUID);
            this.WriteXmlElement(xmlWriter, "GL_Inventory_Account", 20, this.InventoryAccountID, "id");
            this.WriteXmlElement(xmlWriter, "GL_Inventory_Account_GUID", 334, this.InventoryAccountGUID);
            this.WriteXmlElement(xmlWriter, "GL_COGSSalary_Acct", 21, this.COGSAccountID, "id");
            this.WriteXmlElement(xmlWriter, "GL_COGSSalary_Acct_GUID", 335, this.COGSAccountGUID);
            this.WriteXmlElement(xmlWriter, "UPC_SKU", 241, this.UPC_SKU);
            this.WriteXmlElement(xmlWriter, "Type", 18, this.ItemType);
            this.WriteXmlElement(xmlWriter, "Location", 25, this.Location);
            this.WriteXmlElement(xmlWriter, "Stocking_UM", 17, this.StockingUnitOfMeasure);
            this.WriteXmlElement(xmlWriter, "Weight", 242, this.Weight);
            this.WriteXmlElement(xmlWriter, "Minimum_Stock", 27, this.MinimumStock);
            this.WriteXmlElement(xmlWriter, "Reorder_Quantity", 28, this.ReorderQuantity);
            this.WriteXmlElement(xmlWriter, "Vendor_ID", 29, this.PreferredVendorID);
            this.WriteXmlElement(xmlWriter, "Vendor_GUID", 336, this.PreferredVendorGUID);
            this.WriteXmlElement(xmlWriter, "Buyer_ID", 243, this.BuyerID);
            this.WriteXmlElement(xmlWriter, "Buyer_GUID", 337, this.BuyerGUID);
            this.WriteXmlElement(xmlWriter, "GUID", 240, this.GUID);

            // The CustomFields wrapper is always written. Each of the five fields below is added
            // only when it is non-null, and an empty string still counts as present.
            xmlWriter.WriteStartElement("CustomFields");
            if (this.CustomField1 != null)
            {
                xmlWriter.WriteStartElement("CustomField");
                // Each custom field uses its own fixed code, 30 through 34. The ("Index", n) pair
                // is passed to WriteXmlElement along with the value.
                this.WriteXmlElement(xmlWriter, "Value", 30, this.CustomField1, new[] { ("Index", "1") });
                xmlWriter.WriteEndElement();
            }
            if (this.CustomField2 != null)
            {
                xmlWriter.WriteStartElement("CustomField");
                this.WriteXmlElement(xmlWriter, "Value", 31, this.CustomField2, new[] { ("Index", "2") });
                xmlWriter.WriteEndElement();
            }
            if (this.CustomField3 != null)
            {
                xmlWriter.WriteStartElement("CustomField");
                this.WriteXmlElement(xmlWriter, "Value", 32, this.CustomField3, new[] { ("Index", "3") });
                xmlWriter.WriteEndElement();
            }
            if (this.CustomField4 != null)
            {
                xmlWriter.WriteStartElement("CustomField");
                this.WriteXmlElement(xmlWriter, "Value", 33, this.CustomField4, new[] { ("Index", "4") });
                xmlWriter.WriteEndElement();
            }
            if (this.CustomField5 != null)
            {
                xmlWriter.WriteStartElement("CustomField");
                this.WriteXmlElement(xmlWriter, "Value", 34, this.CustomField5, new[] { ("Index", "5") });
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            // Attribute lists are written only in this branch, and the master stock fields only in
            // the else branch, so an item never carries both in the output.
            if (this.ItemClass == 8) // Class == Primary/secondary attribute_enabled class
            {
                xmlWriter.WriteStartElement("Primary_Attributes");
                for (int i = 0; i < this.ItemPrimaryAttributes.Count; i++)
                {
                    // The ID and description codes are paired and step by two. The first attribute
                    // gets 245 and 246, and the twentieth gets 283 and 284.
                    short idOperation = Convert.ToInt16(245 + (i * 2));
                    short descriptionOperation = Convert.ToInt16(246 + (i * 2));

                    // Element names use 1-based numbering, i + 1, which ReadFrom matches by
                    // rebuilding the same names from its own counter.
                    xmlWriter.WriteStartElement(string.Format("Primary_Attribute_{0}", i + 1));
                    this.WriteXmlElement(xmlWriter, string.Format("Primary_Attribute_ID_{0}", i + 1), idOperation, this.ItemPrimaryAttributes[i].ID);
                    this.WriteXmlElement(xmlWriter, string.Format("Primary_Attribute_Description_{0}", i + 1), descriptionOperation, this.ItemPrimaryAttributes[i].Description);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Secondary_Attributes");
                for (int i = 0; i < this.ItemSecondaryAttributes.Count; i++)
                {
                    // The secondary codes continue the same pattern from 285 and 286, up to 323
                    // and 324 for the twentieth attribute.
                    short idOperation = Convert.ToInt16(285 + (i * 2));
                    short descriptionOperation = Convert.ToInt16(286 + (i * 2));

                    xmlWriter.WriteStartElement(string.Format("Secondary_Attribute_{0}", i + 1));
                    this.WriteXmlElement(xmlWriter, string.Format("Secondary_Attribute_ID_{0}", i + 1), idOperation, this.ItemSecondaryAttributes[i].ID);
                    this.WriteXmlElement(xmlWriter, string.Format("Secondary_Attribute_Description_{0}", i + 1), descriptionOperation, this.ItemSecondaryAttributes[i].Description);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
            else
            {
                // Reached when ItemClass is any value other than 8, including null.
                this.WriteXmlElement(xmlWriter, "Master_Stock_ID", 244, this.MasterStockItemID);
                this.WriteXmlElement(xmlWriter, "Master_Stock_GUID", 338, this.MasterStockItemGUID);
            }

            // The attribute names and substock attribute values are written whatever the class is,
            // so they also appear alongside the master stock fields.
            this.WriteXmlElement(xmlWriter, "Primary_Attribute_Name", 331, this.PrimaryAttributeName);
            xmlWriter.WriteStartElement("Substock_Primary_Attributes");
            this.WriteXmlElement(xmlWriter, "Substock_Primary_Attribute_ID", 325, this.SubstockPrimaryAttributeID);
            this.WriteXmlElement(xmlWriter, "Substock_Primary_Attribute_Description", 326, this.SubstockPrimaryAttributeDescription);
            xmlWriter.WriteEndElement();

            this.WriteXmlElement(xmlWriter, "Secondary_Attribute_Name", 332, this.SecondaryAttributeName);
            xmlWriter.WriteStartElement("Substock_Secondary_Attributes");
            this.WriteXmlElement(xmlWriter, "Substock_Secondary_Attribute_ID", 327, this.SubstockSecondaryAttributeID);
            this.WriteXmlElement(xmlWriter, "Substock_Secondary_Attribute_Description", 328, this.SubstockSecondaryAttributeDescription);
            xmlWriter.WriteEndElement();

            this.WriteXmlElement(xmlWriter, "QuantityOnSO", 329, this.QuantityOnSalesOrders);
            this.WriteXmlElement(xmlWriter, "QuantityOnPO", 330, this.QuantityOnPurchaseOrders);
            this.WriteXmlElement(xmlWriter, "QuantityOnHand", 238, this.QuantityOnHand);
            this.WriteXmlElement(xmlWriter, "IsTaxable", 239, this.IsTaxable);
            this.WriteXmlElement(xmlWriter, "Tax_Type_Name", 469, this.TaxTypeName);
            this.WriteXmlElement(xmlWriter, "Class_Description", 470, this.ItemClassDescription);
            this.WriteXmlElement(xmlWriter, "Use_MultiPacks", 472, this.UseMultiPacks);
            this.WriteXmlElement(xmlWriter, "Note", 237, this.ItemNote);
            this.WriteXmlElement(xmlWriter, "Purchasing_UM", 473, this.PurchasingUnitOfMeasureID);
            this.WriteXmlElement(xmlWriter, "Purchasing_UM_Description", 474, this.PurchasingUnitOfMeasureDescription);
            this.WriteXmlElement(xmlWriter, "Purchasing_UM_Num_Stocking_Units", 475, this.PurchasingUnitOfMeasureStockingUnits);
            this.WriteXmlElement(xmlWriter, "Purchasing_UPC_SCC", 476, this.PurchasingUPC_SCC);
            this.WriteXmlElement(xmlWriter, "Purchasing_Weight", 477, this.PurchasingWeight);
            this.WriteXmlElement(xmlWriter, "Purchasing_UM_As_Default", 478, this.PurchasingUnitOfMeasureAsDefault);
            this.WriteXmlElement(xmlWriter, "Sales_UM", 479, this.SalesUnitOfMeasureID);
            this.WriteXmlElement(xmlWriter, "Sales_UM_Description", 480, this.SalesUnitOfMeasureDescription);
            this.WriteXmlElement(xmlWriter, "Sales_UM_Num_Stocking_Units", 481, this.SalesUnitOfMeasureStockingUnits);
            this.WriteXmlElement(xmlWriter, "Sales_UPC_SCC", 482, this.SalesUPC_SCC);
            this.WriteXmlElement(xmlWriter, "Sales_Weight", 483, this.SalesWeight);
            this.WriteXmlElement(xmlWriter, "Sales_UM_As_Default", 484, this.SalesUnitOfMeasureAsDefault);

            this.WriteXmlElement(xmlWriter, "Print_Components", 35, this.PrintComponents);
            this.WriteXmlElement(xmlWriter, "Number_of_Components", 36, this.NumberOfComponents);
            // The Components wrapper is always written. Print_Components and Number_of_Components
            // come from separate properties and are not derived from the list's Count.
            xmlWriter.WriteStartElement("Components");
            for (int i = 0; i < this.AssemblyComponentCollection.Count; i++)
            {
                PAWItemAssemblyComponent component = this.AssemblyComponentCollection[i];

                xmlWriter.WriteStartElement("Component");
                // All five component fields use fixed codes, 485 through 489, so every component
                // in the list is sent with the same codes.
                this.WriteXmlElement(xmlWriter, "Revision_Number", 485, component.RevisionNumber);
                this.WriteXmlElement(xmlWriter, "Effective_Date", 486, component.EffectiveDate);
                this.WriteXmlElement(xmlWriter, "Component_ID", 488, component.ComponentID, "id");
                this.WriteXmlElement(xmlWriter, "Component_Number", 487, component.ComponentNumber);
                this.WriteXmlElement(xmlWriter, "Qty_Needed", 489, component.QuantityNeeded);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            this.WriteXmlElement(xmlWriter, "Part_Number", 491, this.PartNumber);
            this.WriteXmlElement(xmlWriter, "Warranty_Period", 490, this.WarrantyPeriod);

            // Closes the PAW_Item element opened at the top of the method.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads forward from the reader's current position and fills properties as matching
        /// elements appear, stopping at the end tag named ElementName or at the end of input.
        /// Elements with unknown names are passed over. Properties whose elements are absent keep
        /// their current values, including the slots the constructor created. The checks are
        /// independent ifs rather than else-ifs, so a single pass through the loop can handle more
        /// than one element.
        /// </summary>
        public override void ReadFrom(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                // This is the only exit apart from running out of input, and it matches by name
                // only. A nested element with the same name as ElementName would end the read
                // early.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == this.ElementName)
                {
                    break;
                }

                // Each ReadElementContentAs call consumes the element, including its end tag, and
                // leaves the reader on the next node. The following ifs then test that new node in
                // the same pass. Keeping these checks in the same order WriteXml uses lets
                // consecutive siblings be picked up without relying on the loop's next Read.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ID")
                    this.ItemID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description")
                    this.ItemDescription = reader.ReadElementContentAsString();

                // Read as a plain int, so the element's text has to parse as an integer.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Class")
                    this.ItemClass = reader.ReadElementContentAsInt();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "isInactive")
                    this.Inactive = this.ReadXmlElementAsBool(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Subject_to_Commission")
                    this.SubjectToCommission = this.ReadXmlElementAsBool(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description_for_Sales")
                    this.DescriptionForSales = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description_for_Purchases")
                    this.DescriptionForPurchases = reader.ReadElementContentAsString();

                // Fills the existing price-level slots in the order the Sales_Price_Info elements
                // appear. The Key attribute is not read, so an entry written with Key "3" lands in
                // slot 0 if it is the first entry.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Prices")
                {
                    // The slot index for the next Sales_Price_Info. It advances only when that
                    // element's end tag is reached.
                    int count = 0;

                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Price_Info")
                        {
                            // Once all ten slots are used, this stops reading the section. The
                            // outer loop then moves past the remaining entries, because their
                            // child names match none of its checks.
                            if (count == this.PriceLevelCollection.Count)
                                break;

                            // Reads the children of one Sales_Price_Info into slot count until its
                            // end tag. Children that are missing leave the slot's earlier values
                            // in place.
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "Sales_Price"))
                                    this.PriceLevelCollection[count].Price = this.ReadXmlElementAsDecimal(reader);

                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "Sales_Price_Calc"))
                                    this.PriceLevelCollection[count].Calculation = reader.ReadElementContentAsString();

                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "Sales_Price_Rounding"))
                                    this.PriceLevelCollection[count].Rounding = reader.ReadElementContentAsInt();

                                if (reader.NodeType == XmlNodeType.Element && (reader.Name == "Sales_Price_Rounding_Cent"))
                                    this.PriceLevelCollection[count].RoundingNumber = this.ReadXmlElementAsDecimal(reader);

                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Sales_Price_Info")
                                {
                                    // Incremented only at the end tag, so the four child fields of
                                    // one entry all go to the same slot.
                                    count++;
                                    break;
                                }
                            }
                        }
                        // Ends the section at its own end tag. An empty Sales_Prices element
                        // reaches this point without any slot being touched.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Sales_Prices")
                        {
                            break;
                        }
                    }
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Quantity_Discount")
                    this.QuantityDiscountID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tax_Type")
                    this.TaxType = reader.ReadElementContentAsInt();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Last_Unit_Cost")
                    this.LastUnitCost = this.ReadXmlElementAsDecimal(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Costing_Method")
                    this.CostingMethod = reader.ReadElementContentAsInt();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Sales_Account")
                    this.SalesAccountID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Sales_Account_GUID")
                    this.SalesAccountGUID = this.ReadXmlElementAsGuid(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Inventory_Account")
                    this.InventoryAccountID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Inventory_Account_GUID")
                    this.InventoryAccountGUID = this.ReadXmlElementAsGuid(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_COGSSalary_Acct")
                    this.COGSAccountID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_COGSSalary_Acct_GUID")
                    this.COGSAccountGUID = this.ReadXmlElementAsGuid(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UPC_SKU")
                    this.UPC_SKU = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Type")
                    this.ItemType = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Location")
                    this.Location = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Stocking_UM")
                    this.StockingUnitOfMeasure = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Weight")
                    this.Weight = this.ReadXmlElementAsDecimal(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Minimum_Stock")
                    this.MinimumStock = this.ReadXmlElementAsDecimal(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Reorder_Quantity")
                    this.ReorderQuantity = this.ReadXmlElementAsDecimal(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Vendor_ID")
                    this.PreferredVendorID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Vendor_GUID")
                    this.PreferredVendorGUID = this.ReadXmlElementAsGuid(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Buyer_ID")
                    this.BuyerID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Buyer_GUID")
                    this.BuyerGUID = this.ReadXmlElementAsGuid(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GUID")
                    this.GUID = this.ReadXmlElementAsGuid(reader);

                // Custom fields are assigned by order of appearance, not by the Index value
                // written with them. The first CustomField element fills CustomField1, the second
                // fills CustomField2, and so on. A sixth or later element matches no branch and is
                // dropped.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CustomFields")
                {
                    int count = 0;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "CustomField")
                        {
                            // Incremented when each CustomField starts, so its Value child sees a
                            // count of 1 to 5 for the first five elements.
                            count++;
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Value")
                                {
                                    if (count == 1)
                                        this.CustomField1 = reader.ReadElementContentAsString();

                                    else if (count == 2)
                                        this.CustomField2 = reader.ReadElementContentAsString();

                                    else if (count == 3)
                                        this.CustomField3 = reader.ReadElementContentAsString();

                                    else if (count == 4)
                                        this.CustomField4 = reader.ReadElementContentAsString();

                                    else if (count == 5)
                                        this.CustomField5 = reader.ReadElementContentAsString();
                                }

                                // Ends one CustomField. Control returns to the section loop, which
                                // looks for the next CustomField or the end tag of CustomFields.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "CustomField")
                                {
                                    break;
                                }
                            }
                        }
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "CustomFields")
                        {
                            break;
                        }
                    }
                }

                // The counter starts at 1 and matches only the next expected name,
                // Primary_Attribute_{count}. Values go into slot count - 1. An element out of
                // sequence does not match, and the counter does not move past it.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attributes")
                {
                    int count = 1;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_" + count.ToString())
                        {
                            while (reader.Read())
                            {
                                // The child names carry the same number as their parent, so only
                                // children of the current attribute are stored.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_ID_" + count.ToString())
                                    this.ItemPrimaryAttributes[count - 1].ID = reader.ReadElementContentAsString();

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_Description_" + count.ToString())
                                    this.ItemPrimaryAttributes[count - 1].Description = reader.ReadElementContentAsString();

                                // The counter moves forward only at the matching end tag. This
                                // keeps the ID and description of one attribute in the same slot.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Primary_Attribute_" + count.ToString())
                                {
                                    count++;
                                    break;
                                }
                            }
                        }
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Primary_Attributes")
                        {
                            break;
                        }
                    }
                }

                // Same positional scheme as the primary attributes, filling
                // ItemSecondaryAttributes[count - 1] in order.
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
                                    this.ItemSecondaryAttributes[count - 1].ID = reader.ReadElementContentAsString();

                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attribute_Description_" + count.ToString())
                                    this.ItemSecondaryAttributes[count - 1].Description = reader.ReadElementContentAsString();

                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Secondary_Attribute_" + count.ToString())
                                {
                                    count++;
                                    break;
                                }
                            }
                        }
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Secondary_Attributes")
                        {
                            break;
                        }
                    }
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Master_Stock_ID")
                    this.MasterStockItemID = reader.ReadElementContentAsString();

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Master_Stock_GUID")
                    this.MasterStockItemGUID = this.ReadXmlElementAsGuid(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Primary_Attribute_Name")
                    this.PrimaryAttributeName = reader.ReadElementContentAsString();

                // Reads the ID and description of the single substock primary attribute until the
                // wrapper's end tag.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Primary_Attributes")
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Primary_Attribute_ID")
                            this.SubstockPrimaryAttributeID = reader.ReadElementContentAsString();

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Primary_Attribute_Description")
                            this.SubstockPrimaryAttributeDescription = reader.ReadElementContentAsString();

                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Substock_Primary_Attributes")
                        {
                            break;
                        }
                    }
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Secondary_Attribute_Name")
                    this.SecondaryAttributeName = reader.ReadElementContentAsString();
                // Same pattern for the single substock secondary attribute.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Secondary_Attributes")
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Secondary_Attribute_ID")
                            this.SubstockSecondaryAttributeID = reader.ReadElementContentAsString();
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Substock_Secondary_Attribute_Description")
                            this.SubstockSecondaryAttributeDescription = reader.ReadElementContentAsString();
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Substock_Secondary_Attributes")
                        {
                            break;
                        }
                    }
                }

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "QuantityOnSO")
                    this.QuantityOnSalesOrders = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "QuantityOnPO")
                    this.QuantityOnPurchaseOrders = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "QuantityOnHand")
                    this.QuantityOnHand = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "IsTaxable")
                    this.IsTaxable = this.ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tax_Type_Name")
                    this.TaxTypeName = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Class_Description")
                    this.ItemClassDescription = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Use_MultiPacks")
                    this.UseMultiPacks = this.ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Note")
                    this.ItemNote = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM")
                    this.PurchasingUnitOfMeasureID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM_Description")
                    this.PurchasingUnitOfMeasureDescription = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM_Num_Stocking_Units")
                    this.PurchasingUnitOfMeasureStockingUnits = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UPC_SCC")
                    this.PurchasingUPC_SCC = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_Weight")
                    this.PurchasingWeight = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Purchasing_UM_As_Default")
                    this.PurchasingUnitOfMeasureAsDefault = this.ReadXmlElementAsBool(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM")
                    this.SalesUnitOfMeasureID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM_Description")
                    this.SalesUnitOfMeasureDescription = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM_Num_Stocking_Units")
                    this.SalesUnitOfMeasureStockingUnits = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UPC_SCC")
                    this.SalesUPC_SCC = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Weight")
                    this.SalesWeight = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_UM_As_Default")
                    this.SalesUnitOfMeasureAsDefault = this.ReadXmlElementAsBool(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Print_Components")
                    this.PrintComponents = this.ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Number_of_Components")
                    this.NumberOfComponents = reader.ReadElementContentAsInt();

                // Builds a new component for each Component element and adds it to the list at
                // that element's end tag. Entries are appended, so components already in the list
                // before ReadFrom runs are kept alongside the new ones.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Components")
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Component")
                        {
                            // A fresh object for each element, so fields not present in one
                            // Component keep their default values instead of carrying over from
                            // the previous one.
                            PAWItemAssemblyComponent component = new PAWItemAssemblyComponent();

                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Revision_Number")
                                    component.RevisionNumber = reader.ReadElementContentAsInt();
                                // The date is parsed through the inherited
                                // ReadXmlElementAsDateTime helper rather than a built-in reader
                                // call.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Effective_Date")
                                    component.EffectiveDate = this.ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Component_ID")
                                    component.ComponentID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Component_Number")
                                    component.ComponentNumber = reader.ReadElementContentAsInt();
                                // Commas are removed before parsing. For example, "1,250.5"
                                // becomes "1250.5" and then 1250.5. Convert.ToDecimal uses the
                                // current culture, so the decimal separator must fit that culture.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Qty_Needed")
                                    component.QuantityNeeded = Convert.ToDecimal(reader.ReadElementContentAsString().Replace(",", ""));

                                // A component is added only when its end tag is reached. Input
                                // that stops partway through a Component adds nothing for it.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Component")
                                {
                                    this.AssemblyComponentCollection.Add(component);

                                    break;
                                }
                            }
                        }
                        // Ends the Components section. An empty wrapper leaves
                        // AssemblyComponentCollection unchanged.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Components")
                        {
                            break;
                        }
                    }
                }

                // Part_Number is checked before Warranty_Period, the same order WriteXml writes
                // them in.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Part_Number")
                    this.PartNumber = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Warranty_Period")
                    this.WarrantyPeriod = reader.ReadElementContentAsString();
            }
        }
    }
}
