/*
 * Defines Items, a data object that XmlSerializer maps to and from elements in the namespace named
 * on its XmlType attribute, and that reports every property assignment through
 * INotifyPropertyChanged. Each public property reads and writes one private backing field, and
 * each setter stores the value first and then calls RaisePropertyChanged with the property's own
 * name, which invokes the PropertyChanged delegate if anyone subscribed. String elements are
 * written only when not null. Every bool, decimal, DateTime and other non-string element is paired
 * with an XmlIgnore'd ...Specified flag: the serializer reads that flag to decide whether to write
 * the element, and sets it to true when it reads the element back. Elements are written in the
 * sequence of their Order values, 0 for Key through 84 for Use_Cross_Docking, so any new element
 * needs its own Order number.
 */
namespace Quaberia.Microsoft.Nav.ServiceReferenceRef {
    
    
    /// <remarks/>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/items")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class Items : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backing field for Key. Like every string field here it starts as null, and XmlSerializer
        /// leaves out a null string element entirely. For that reason no string element has a
        /// ...Specified flag: null already means absent, and any non-null value is written.
        /// </summary>
        private string keyField;
        
        private string noField;
        
        private string descriptionField;
        
        private string description_2Field;
        
        private string base_Unit_of_MeasureField;
        
        /// <summary>
        /// Bool fields start as false. False is also a real value, so this field alone cannot tell
        /// a missing element from one sent as false; the flag on the next line records which case
        /// applies.
        /// </summary>
        private bool bill_of_MaterialsField;
        
        /// <summary>
        /// Companion flag for Bill_of_Materials, false in a new instance. While it is false, no
        /// Bill_of_Materials element is written, even after the bool has been set to true. When a
        /// document is read and the element is present, the serializer sets this flag to true.
        /// </summary>
        private bool bill_of_MaterialsFieldSpecified;
        
        private string shelf_NoField;
        
        private bool automatic_Ext_TextsField;
        
        private bool automatic_Ext_TextsFieldSpecified;
        
        private bool created_From_Nonstock_ItemField;
        
        private bool created_From_Nonstock_ItemFieldSpecified;
        
        private string item_Category_CodeField;
        
        private string product_Group_CodeField;
        
        private string search_DescriptionField;
        
        /// <summary>
        /// Decimal fields start at 0. After a read, a 0 here with inventoryFieldSpecified still
        /// false means the Inventory element was absent, while a 0 with the flag true means the
        /// document really carried 0.
        /// </summary>
        private decimal inventoryField;
        
        private bool inventoryFieldSpecified;
        
        private decimal qty_on_Purch_OrderField;
        
        private bool qty_on_Purch_OrderFieldSpecified;
        
        private decimal qty_on_Prod_OrderField;
        
        private bool qty_on_Prod_OrderFieldSpecified;
        
        private decimal qty_on_Component_LinesField;
        
        private bool qty_on_Component_LinesFieldSpecified;
        
        private decimal qty_on_Sales_OrderField;
        
        private bool qty_on_Sales_OrderFieldSpecified;
        
        private decimal qty_on_Service_OrderField;
        
        private bool qty_on_Service_OrderFieldSpecified;
        
        private string service_Item_GroupField;
        
        private bool blockedField;
        
        private bool blockedFieldSpecified;
        
        /// <summary>
        /// DateTime fields start at DateTime.MinValue. The matching property is mapped with
        /// DataType "date", so only the calendar date is written, and any time of day stored here
        /// does not reach the XML.
        /// </summary>
        private System.DateTime last_Date_ModifiedField;
        
        private bool last_Date_ModifiedFieldSpecified;
        
        /// <summary>
        /// Holds the Costing_Method value. As with the other non-string fields, it is written only
        /// while costing_MethodFieldSpecified is true, so its default counts as unsent until that
        /// flag is set.
        /// </summary>
        private Costing_Method costing_MethodField;
        
        private bool costing_MethodFieldSpecified;
        
        private bool cost_is_AdjustedField;
        
        private bool cost_is_AdjustedFieldSpecified;
        
        private bool cost_is_Posted_to_G_LField;
        
        private bool cost_is_Posted_to_G_LFieldSpecified;
        
        private decimal standard_CostField;
        
        private bool standard_CostFieldSpecified;
        
        private decimal unit_CostField;
        
        private bool unit_CostFieldSpecified;
        
        private decimal overhead_RateField;
        
        private bool overhead_RateFieldSpecified;
        
        private decimal indirect_Cost_PercentField;
        
        private bool indirect_Cost_PercentFieldSpecified;
        
        private decimal last_Direct_CostField;
        
        private bool last_Direct_CostFieldSpecified;
        
        private Price_Profit_Calculation price_Profit_CalculationField;
        
        private bool price_Profit_CalculationFieldSpecified;
        
        private decimal profit_PercentField;
        
        private bool profit_PercentFieldSpecified;
        
        private decimal unit_PriceField;
        
        private bool unit_PriceFieldSpecified;
        
        private string gen_Prod_Posting_GroupField;
        
        private string vAT_Prod_Posting_GroupField;
        
        private string inventory_Posting_GroupField;
        
        private decimal net_Invoiced_QtyField;
        
        private bool net_Invoiced_QtyFieldSpecified;
        
        private bool allow_Invoice_DiscField;
        
        private bool allow_Invoice_DiscFieldSpecified;
        
        private string item_Disc_GroupField;
        
        private string sales_Unit_of_MeasureField;
        
        /// <summary>
        /// Backs Dummy, which the serializer handles as an ordinary string element at Order 39,
        /// between Sales_Unit_of_Measure and Replenishment_System. No code in this class gives it
        /// any special treatment.
        /// </summary>
        private string dummyField;
        
        private Replenishment_System replenishment_SystemField;
        
        private bool replenishment_SystemFieldSpecified;
        
        private string vendor_NoField;
        
        private string vendor_Item_NoField;
        
        private string purch_Unit_of_MeasureField;
        
        /// <summary>
        /// Lead_Time_Calculation is kept as plain text. This class does not parse or check its
        /// format, so whatever string is assigned is written unchanged, and whatever text is read
        /// is stored unchanged.
        /// </summary>
        private string lead_Time_CalculationField;
        
        private Manufacturing_Policy manufacturing_PolicyField;
        
        private bool manufacturing_PolicyFieldSpecified;
        
        private string routing_NoField;
        
        private string production_BOM_NoField;
        
        private decimal rounding_PrecisionField;
        
        private bool rounding_PrecisionFieldSpecified;
        
        private Flushing_Method flushing_MethodField;
        
        private bool flushing_MethodFieldSpecified;
        
        private decimal scrap_PercentField;
        
        private bool scrap_PercentFieldSpecified;
        
        private decimal lot_SizeField;
        
        private bool lot_SizeFieldSpecified;
        
        private Reordering_Policy reordering_PolicyField;
        
        private bool reordering_PolicyFieldSpecified;
        
        private bool include_InventoryField;
        
        private bool include_InventoryFieldSpecified;
        
        /// <summary>
        /// The field's type is Reserve1, but the property that exposes it is named Reserve. Its
        /// XmlElement attribute sets no ElementName, so the element takes the property's name,
        /// Reserve, not the type's name.
        /// </summary>
        private Reserve1 reserveField;
        
        private bool reserveFieldSpecified;
        
        private Order_Tracking_Policy order_Tracking_PolicyField;
        
        private bool order_Tracking_PolicyFieldSpecified;
        
        private bool stockkeeping_Unit_ExistsField;
        
        private bool stockkeeping_Unit_ExistsFieldSpecified;
        
        private bool criticalField;
        
        private bool criticalFieldSpecified;
        
        /// <summary>
        /// Reorder_Cycle and Safety_Lead_Time are strings. Unlike the decimal quantities around
        /// them, they have no Specified flag and are left out only when null.
        /// </summary>
        private string reorder_CycleField;
        
        private string safety_Lead_TimeField;
        
        private decimal safety_Stock_QuantityField;
        
        private bool safety_Stock_QuantityFieldSpecified;
        
        private decimal reorder_PointField;
        
        private bool reorder_PointFieldSpecified;
        
        private decimal reorder_QuantityField;
        
        private bool reorder_QuantityFieldSpecified;
        
        private decimal maximum_InventoryField;
        
        private bool maximum_InventoryFieldSpecified;
        
        private decimal minimum_Order_QuantityField;
        
        private bool minimum_Order_QuantityFieldSpecified;
        
        private decimal maximum_Order_QuantityField;
        
        private bool maximum_Order_QuantityFieldSpecified;
        
        private decimal order_MultipleField;
        
        private bool order_MultipleFieldSpecified;
        
        private string tariff_NoField;
        
        private string country_Region_of_Origin_CodeField;
        
        private decimal net_WeightField;
        
        private bool net_WeightFieldSpecified;
        
        private decimal gross_WeightField;
        
        private bool gross_WeightFieldSpecified;
        
        private string item_Tracking_CodeField;
        
        private string serial_NosField;
        
        private string lot_NosField;
        
        private string expiration_CalculationField;
        
        private string common_Item_NoField;
        
        private string special_Equipment_CodeField;
        
        private string put_away_Template_CodeField;
        
        private string put_away_Unit_of_Measure_CodeField;
        
        private string phys_Invt_Counting_Period_CodeField;
        
        /// <summary>
        /// The two counting dates below use the same date-only mapping as Last_Date_Modified. Each
        /// has its own flag, so either date can be sent without the other.
        /// </summary>
        private System.DateTime last_Phys_Invt_DateField;
        
        private bool last_Phys_Invt_DateFieldSpecified;
        
        private System.DateTime last_Counting_Period_UpdateField;
        
        private bool last_Counting_Period_UpdateFieldSpecified;
        
        private string next_Counting_PeriodField;
        
        private string identifier_CodeField;
        
        private bool use_Cross_DockingField;
        
        /// <summary>
        /// Last backing field, paired with Use_Cross_Docking at Order 84, the highest Order value
        /// in the class.
        /// </summary>
        private bool use_Cross_DockingFieldSpecified;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Key {
            // Getters return the backing field exactly as stored, with no defaulting. For a string
            // this means null whenever the element was missing from the document that was read.
            get {
                return this.keyField;
            }
            // Every setter in this class takes the same two steps: store the value, then raise
            // PropertyChanged. It never compares the new value with the old one, so assigning the
            // same Key twice raises the event twice.
            set {
                // The field is written before the event is raised, so a handler that reads Key
                // inside its callback already sees the new value.
                this.keyField = value;
                // This string must match the property name exactly, because PropertyChanged
                // listeners match on it. Renaming Key without changing this literal would leave
                // listeners watching a name that never fires. Renaming the property also changes
                // the XML element name, since no ElementName is set.
                this.RaisePropertyChanged("Key");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string No {
            get {
                return this.noField;
            }
            set {
                // No is stored exactly as given, with no trimming or case change, so " A1" and
                // "A1" are written as different element values.
                this.noField = value;
                this.RaisePropertyChanged("No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Description_2 {
            get {
                return this.description_2Field;
            }
            set {
                // Description_2 is its own element at Order 3, separate from Description at Order
                // 2; setting one never changes the other.
                this.description_2Field = value;
                this.RaisePropertyChanged("Description_2");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Base_Unit_of_Measure {
            get {
                return this.base_Unit_of_MeasureField;
            }
            set {
                this.base_Unit_of_MeasureField = value;
                this.RaisePropertyChanged("Base_Unit_of_Measure");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool Bill_of_Materials {
            get {
                return this.bill_of_MaterialsField;
            }
            set {
                // Assigning Bill_of_Materials does not set Bill_of_MaterialsSpecified. A caller
                // who sets this to true but leaves the flag false sends no Bill_of_Materials
                // element, so both properties must be set for the value to be written.
                this.bill_of_MaterialsField = value;
                this.RaisePropertyChanged("Bill_of_Materials");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Bill_of_MaterialsSpecified {
            // XmlIgnore keeps this flag from becoming an element of its own. XmlSerializer finds
            // it by name, the element property's name plus "Specified", and calls this getter
            // while writing. If the flag is renamed, that link is lost, and the bool is then
            // written every time.
            get {
                return this.bill_of_MaterialsFieldSpecified;
            }
            set {
                // The flag raises its own change notification, under the name
                // Bill_of_MaterialsSpecified. A listener that needs to know whether the element
                // will be sent has to watch this name as well as Bill_of_Materials.
                this.bill_of_MaterialsFieldSpecified = value;
                this.RaisePropertyChanged("Bill_of_MaterialsSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Shelf_No {
            get {
                return this.shelf_NoField;
            }
            set {
                this.shelf_NoField = value;
                this.RaisePropertyChanged("Shelf_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool Automatic_Ext_Texts {
            get {
                return this.automatic_Ext_TextsField;
            }
            set {
                this.automatic_Ext_TextsField = value;
                this.RaisePropertyChanged("Automatic_Ext_Texts");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Automatic_Ext_TextsSpecified {
            get {
                return this.automatic_Ext_TextsFieldSpecified;
            }
            set {
                this.automatic_Ext_TextsFieldSpecified = value;
                this.RaisePropertyChanged("Automatic_Ext_TextsSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool Created_From_Nonstock_Item {
            get {
                return this.created_From_Nonstock_ItemField;
            }
            set {
                this.created_From_Nonstock_ItemField = value;
                this.RaisePropertyChanged("Created_From_Nonstock_Item");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Created_From_Nonstock_ItemSpecified {
            get {
                return this.created_From_Nonstock_ItemFieldSpecified;
            }
            set {
                this.created_From_Nonstock_ItemFieldSpecified = value;
                this.RaisePropertyChanged("Created_From_Nonstock_ItemSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Item_Category_Code {
            get {
                return this.item_Category_CodeField;
            }
            set {
                this.item_Category_CodeField = value;
                this.RaisePropertyChanged("Item_Category_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Product_Group_Code {
            get {
                return this.product_Group_CodeField;
            }
            set {
                this.product_Group_CodeField = value;
                this.RaisePropertyChanged("Product_Group_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Search_Description {
            get {
                return this.search_DescriptionField;
            }
            set {
                this.search_DescriptionField = value;
                this.RaisePropertyChanged("Search_Description");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal Inventory {
            get {
                return this.inventoryField;
            }
            set {
                // Example: after Inventory = 12.50m and InventorySpecified = true, the element
                // text is 12.50, because decimal text keeps its scale. With the flag left false,
                // nothing is written, and a reader gets 0 with InventorySpecified false.
                this.inventoryField = value;
                this.RaisePropertyChanged("Inventory");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InventorySpecified {
            get {
                return this.inventoryFieldSpecified;
            }
            set {
                // During a read, the serializer calls this setter with true only when an Inventory
                // element is present. When the element is absent, the setter is not called and the
                // flag keeps the value it already had, which is false in a new instance.
                this.inventoryFieldSpecified = value;
                this.RaisePropertyChanged("InventorySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal Qty_on_Purch_Order {
            get {
                return this.qty_on_Purch_OrderField;
            }
            set {
                // The Qty_on_ quantities are independent decimals. No code here adds them up or
                // compares them with Inventory, so a reading of Qty_on_Purch_Order 10 with
                // Inventory 3 is kept exactly as read.
                this.qty_on_Purch_OrderField = value;
                this.RaisePropertyChanged("Qty_on_Purch_Order");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Qty_on_Purch_OrderSpecified {
            get {
                return this.qty_on_Purch_OrderFieldSpecified;
            }
            set {
                this.qty_on_Purch_OrderFieldSpecified = value;
                this.RaisePropertyChanged("Qty_on_Purch_OrderSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal Qty_on_Prod_Order {
            get {
                return this.qty_on_Prod_OrderField;
            }
            set {
                // Qty_on_Prod_Order is stored without any sign or range check, so a negative
                // amount is kept and written as it is.
                this.qty_on_Prod_OrderField = value;
                this.RaisePropertyChanged("Qty_on_Prod_Order");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Qty_on_Prod_OrderSpecified {
            get {
                return this.qty_on_Prod_OrderFieldSpecified;
            }
            set {
                this.qty_on_Prod_OrderFieldSpecified = value;
                this.RaisePropertyChanged("Qty_on_Prod_OrderSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal Qty_on_Component_Lines {
            get {
                return this.qty_on_Component_LinesField;
            }
            set {
                this.qty_on_Component_LinesField = value;
                this.RaisePropertyChanged("Qty_on_Component_Lines");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Qty_on_Component_LinesSpecified {
            get {
                return this.qty_on_Component_LinesFieldSpecified;
            }
            set {
                this.qty_on_Component_LinesFieldSpecified = value;
                this.RaisePropertyChanged("Qty_on_Component_LinesSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal Qty_on_Sales_Order {
            get {
                return this.qty_on_Sales_OrderField;
            }
            set {
                // Qty_on_Sales_Order and Qty_on_Service_Order each need their own flag. Setting
                // one quantity's flag does nothing for the other.
                this.qty_on_Sales_OrderField = value;
                this.RaisePropertyChanged("Qty_on_Sales_Order");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Qty_on_Sales_OrderSpecified {
            get {
                return this.qty_on_Sales_OrderFieldSpecified;
            }
            set {
                this.qty_on_Sales_OrderFieldSpecified = value;
                this.RaisePropertyChanged("Qty_on_Sales_OrderSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal Qty_on_Service_Order {
            get {
                return this.qty_on_Service_OrderField;
            }
            set {
                this.qty_on_Service_OrderField = value;
                this.RaisePropertyChanged("Qty_on_Service_Order");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Qty_on_Service_OrderSpecified {
            get {
                return this.qty_on_Service_OrderFieldSpecified;
            }
            set {
                this.qty_on_Service_OrderFieldSpecified = value;
                this.RaisePropertyChanged("Qty_on_Service_OrderSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string Service_Item_Group {
            get {
                return this.service_Item_GroupField;
            }
            set {
                // Service_Item_Group is a string code and is not checked against anything in this
                // class.
                this.service_Item_GroupField = value;
                this.RaisePropertyChanged("Service_Item_Group");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool Blocked {
            get {
                return this.blockedField;
            }
            set {
                // Blocked is a plain bool. This class does not act on it, so the setters still
                // change fields and send them whether Blocked is true or false.
                this.blockedField = value;
                this.RaisePropertyChanged("Blocked");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlockedSpecified {
            get {
                return this.blockedFieldSpecified;
            }
            set {
                this.blockedFieldSpecified = value;
                this.RaisePropertyChanged("BlockedSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=20)]
        public System.DateTime Last_Date_Modified {
            get {
                return this.last_Date_ModifiedField;
            }
            set {
                // The value is stored as assigned, time of day included. After a round trip
                // through XML, though, the date mapping brings it back with a time of 00:00 on the
                // same date.
                this.last_Date_ModifiedField = value;
                this.RaisePropertyChanged("Last_Date_Modified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Last_Date_ModifiedSpecified {
            get {
                return this.last_Date_ModifiedFieldSpecified;
            }
            set {
                // While this flag is false, Last_Date_Modified is not written, so the
                // DateTime.MinValue default is never sent as if it were a real date.
                this.last_Date_ModifiedFieldSpecified = value;
                this.RaisePropertyChanged("Last_Date_ModifiedSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public Costing_Method Costing_Method {
            get {
                return this.costing_MethodField;
            }
            set {
                // Costing_Method works like the other typed members here
                // (Price_Profit_Calculation, Replenishment_System, Manufacturing_Policy,
                // Flushing_Method, Reordering_Policy, Reserve and Order_Tracking_Policy): its
                // value needs its Specified flag set before it is sent.
                this.costing_MethodField = value;
                this.RaisePropertyChanged("Costing_Method");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Costing_MethodSpecified {
            get {
                return this.costing_MethodFieldSpecified;
            }
            set {
                this.costing_MethodFieldSpecified = value;
                this.RaisePropertyChanged("Costing_MethodSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool Cost_is_Adjusted {
            get {
                return this.cost_is_AdjustedField;
            }
            set {
                // Cost_is_Adjusted and Cost_is_Posted_to_G_L are independent bools. Neither setter
                // reads or changes the other.
                this.cost_is_AdjustedField = value;
                this.RaisePropertyChanged("Cost_is_Adjusted");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Cost_is_AdjustedSpecified {
            get {
                return this.cost_is_AdjustedFieldSpecified;
            }
            set {
                this.cost_is_AdjustedFieldSpecified = value;
                this.RaisePropertyChanged("Cost_is_AdjustedSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool Cost_is_Posted_to_G_L {
            get {
                return this.cost_is_Posted_to_G_LField;
            }
            set {
                this.cost_is_Posted_to_G_LField = value;
                this.RaisePropertyChanged("Cost_is_Posted_to_G_L");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Cost_is_Posted_to_G_LSpecified {
            get {
                return this.cost_is_Posted_to_G_LFieldSpecified;
            }
            set {
                this.cost_is_Posted_to_G_LFieldSpecified = value;
                this.RaisePropertyChanged("Cost_is_Posted_to_G_LSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public decimal Standard_Cost {
            get {
                return this.standard_CostField;
            }
            set {
                // No cost figure is computed from another one here. Setting Standard_Cost leaves
                // Unit_Cost, Overhead_Rate and Indirect_Cost_Percent as they were, and each of
                // them needs its own flag.
                this.standard_CostField = value;
                this.RaisePropertyChanged("Standard_Cost");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Standard_CostSpecified {
            get {
                return this.standard_CostFieldSpecified;
            }
            set {
                this.standard_CostFieldSpecified = value;
                this.RaisePropertyChanged("Standard_CostSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public decimal Unit_Cost {
            get {
                return this.unit_CostField;
            }
            set {
                this.unit_CostField = value;
                this.RaisePropertyChanged("Unit_Cost");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Unit_CostSpecified {
            get {
                return this.unit_CostFieldSpecified;
            }
            set {
                this.unit_CostFieldSpecified = value;
                this.RaisePropertyChanged("Unit_CostSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public decimal Overhead_Rate {
            get {
                return this.overhead_RateField;
            }
            set {
                // Overhead_Rate is written as the raw decimal it holds; nothing scales or rounds
                // it before serialization.
                this.overhead_RateField = value;
                this.RaisePropertyChanged("Overhead_Rate");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Overhead_RateSpecified {
            get {
                return this.overhead_RateFieldSpecified;
            }
            set {
                this.overhead_RateFieldSpecified = value;
                this.RaisePropertyChanged("Overhead_RateSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public decimal Indirect_Cost_Percent {
            get {
                return this.indirect_Cost_PercentField;
            }
            set {
                // Percent fields hold the number as given: 15 stays 15, not 0.15. No range check
                // applies, so 150 or -5 would be stored and written unchanged.
                this.indirect_Cost_PercentField = value;
                this.RaisePropertyChanged("Indirect_Cost_Percent");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Indirect_Cost_PercentSpecified {
            get {
                return this.indirect_Cost_PercentFieldSpecified;
            }
            set {
                this.indirect_Cost_PercentFieldSpecified = value;
                this.RaisePropertyChanged("Indirect_Cost_PercentSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public decimal Last_Direct_Cost {
            get {
                return this.last_Direct_CostField;
            }
            set {
                this.last_Direct_CostField = value;
                this.RaisePropertyChanged("Last_Direct_Cost");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Last_Direct_CostSpecified {
            get {
                return this.last_Direct_CostFieldSpecified;
            }
            set {
                this.last_Direct_CostFieldSpecified = value;
                this.RaisePropertyChanged("Last_Direct_CostSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public Price_Profit_Calculation Price_Profit_Calculation {
            get {
                return this.price_Profit_CalculationField;
            }
            set {
                // Price_Profit_Calculation is stored only. Setting it does not recompute
                // Profit_Percent or Unit_Price here.
                this.price_Profit_CalculationField = value;
                this.RaisePropertyChanged("Price_Profit_Calculation");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Price_Profit_CalculationSpecified {
            get {
                return this.price_Profit_CalculationFieldSpecified;
            }
            set {
                this.price_Profit_CalculationFieldSpecified = value;
                this.RaisePropertyChanged("Price_Profit_CalculationSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public decimal Profit_Percent {
            get {
                return this.profit_PercentField;
            }
            set {
                this.profit_PercentField = value;
                this.RaisePropertyChanged("Profit_Percent");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Profit_PercentSpecified {
            get {
                return this.profit_PercentFieldSpecified;
            }
            set {
                this.profit_PercentFieldSpecified = value;
                this.RaisePropertyChanged("Profit_PercentSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public decimal Unit_Price {
            get {
                return this.unit_PriceField;
            }
            set {
                // Unit_Price is stored as given and is not derived from Unit_Cost or
                // Profit_Percent. If one of those changes, this value stays as it was until a
                // caller assigns a new one.
                this.unit_PriceField = value;
                this.RaisePropertyChanged("Unit_Price");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Unit_PriceSpecified {
            get {
                return this.unit_PriceFieldSpecified;
            }
            set {
                this.unit_PriceFieldSpecified = value;
                this.RaisePropertyChanged("Unit_PriceSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Gen_Prod_Posting_Group {
            get {
                return this.gen_Prod_Posting_GroupField;
            }
            set {
                this.gen_Prod_Posting_GroupField = value;
                this.RaisePropertyChanged("Gen_Prod_Posting_Group");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string VAT_Prod_Posting_Group {
            get {
                return this.vAT_Prod_Posting_GroupField;
            }
            set {
                // Posting-group codes are plain strings. A null value drops the element, and any
                // other value is written exactly as held.
                this.vAT_Prod_Posting_GroupField = value;
                this.RaisePropertyChanged("VAT_Prod_Posting_Group");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string Inventory_Posting_Group {
            get {
                return this.inventory_Posting_GroupField;
            }
            set {
                this.inventory_Posting_GroupField = value;
                this.RaisePropertyChanged("Inventory_Posting_Group");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public decimal Net_Invoiced_Qty {
            get {
                return this.net_Invoiced_QtyField;
            }
            set {
                // Net_Invoiced_Qty is written only with its flag set. After a read, a 0 with the
                // flag false means the element was not received.
                this.net_Invoiced_QtyField = value;
                this.RaisePropertyChanged("Net_Invoiced_Qty");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Net_Invoiced_QtySpecified {
            get {
                return this.net_Invoiced_QtyFieldSpecified;
            }
            set {
                this.net_Invoiced_QtyFieldSpecified = value;
                this.RaisePropertyChanged("Net_Invoiced_QtySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public bool Allow_Invoice_Disc {
            get {
                return this.allow_Invoice_DiscField;
            }
            set {
                this.allow_Invoice_DiscField = value;
                this.RaisePropertyChanged("Allow_Invoice_Disc");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Allow_Invoice_DiscSpecified {
            get {
                return this.allow_Invoice_DiscFieldSpecified;
            }
            set {
                this.allow_Invoice_DiscFieldSpecified = value;
                this.RaisePropertyChanged("Allow_Invoice_DiscSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string Item_Disc_Group {
            get {
                return this.item_Disc_GroupField;
            }
            set {
                this.item_Disc_GroupField = value;
                this.RaisePropertyChanged("Item_Disc_Group");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string Sales_Unit_of_Measure {
            get {
                return this.sales_Unit_of_MeasureField;
            }
            set {
                this.sales_Unit_of_MeasureField = value;
                this.RaisePropertyChanged("Sales_Unit_of_Measure");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string Dummy {
            get {
                return this.dummyField;
            }
            set {
                // Assigning Dummy raises PropertyChanged like any other setter. Null leaves the
                // element out, as for every string here.
                this.dummyField = value;
                this.RaisePropertyChanged("Dummy");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public Replenishment_System Replenishment_System {
            get {
                return this.replenishment_SystemField;
            }
            set {
                // Replenishment_System needs Replenishment_SystemSpecified set to true before it
                // is written. Otherwise the default value of its type is never sent.
                this.replenishment_SystemField = value;
                this.RaisePropertyChanged("Replenishment_System");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Replenishment_SystemSpecified {
            get {
                return this.replenishment_SystemFieldSpecified;
            }
            set {
                this.replenishment_SystemFieldSpecified = value;
                this.RaisePropertyChanged("Replenishment_SystemSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string Vendor_No {
            get {
                return this.vendor_NoField;
            }
            set {
                // Vendor_No and Vendor_Item_No are independent strings. This class does not check
                // that one is present when the other is.
                this.vendor_NoField = value;
                this.RaisePropertyChanged("Vendor_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string Vendor_Item_No {
            get {
                return this.vendor_Item_NoField;
            }
            set {
                this.vendor_Item_NoField = value;
                this.RaisePropertyChanged("Vendor_Item_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string Purch_Unit_of_Measure {
            get {
                return this.purch_Unit_of_MeasureField;
            }
            set {
                this.purch_Unit_of_MeasureField = value;
                this.RaisePropertyChanged("Purch_Unit_of_Measure");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string Lead_Time_Calculation {
            get {
                return this.lead_Time_CalculationField;
            }
            set {
                this.lead_Time_CalculationField = value;
                this.RaisePropertyChanged("Lead_Time_Calculation");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public Manufacturing_Policy Manufacturing_Policy {
            get {
                return this.manufacturing_PolicyField;
            }
            set {
                // Manufacturing_Policy follows the value-plus-flag rule: store the value, set
                // Manufacturing_PolicySpecified, and only then will the element appear in the
                // output.
                this.manufacturing_PolicyField = value;
                this.RaisePropertyChanged("Manufacturing_Policy");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Manufacturing_PolicySpecified {
            get {
                return this.manufacturing_PolicyFieldSpecified;
            }
            set {
                this.manufacturing_PolicyFieldSpecified = value;
                this.RaisePropertyChanged("Manufacturing_PolicySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string Routing_No {
            get {
                return this.routing_NoField;
            }
            set {
                // Routing_No and Production_BOM_No are free strings. No lookup or format check
                // happens when they are assigned.
                this.routing_NoField = value;
                this.RaisePropertyChanged("Routing_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string Production_BOM_No {
            get {
                return this.production_BOM_NoField;
            }
            set {
                this.production_BOM_NoField = value;
                this.RaisePropertyChanged("Production_BOM_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public decimal Rounding_Precision {
            get {
                return this.rounding_PrecisionField;
            }
            set {
                // Rounding_Precision is only a stored number, and this class rounds nothing with
                // it. A value of 0 is written as 0 once its flag is set.
                this.rounding_PrecisionField = value;
                this.RaisePropertyChanged("Rounding_Precision");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Rounding_PrecisionSpecified {
            get {
                return this.rounding_PrecisionFieldSpecified;
            }
            set {
                this.rounding_PrecisionFieldSpecified = value;
                this.RaisePropertyChanged("Rounding_PrecisionSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public Flushing_Method Flushing_Method {
            get {
                return this.flushing_MethodField;
            }
            set {
                this.flushing_MethodField = value;
                this.RaisePropertyChanged("Flushing_Method");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Flushing_MethodSpecified {
            get {
                return this.flushing_MethodFieldSpecified;
            }
            set {
                this.flushing_MethodFieldSpecified = value;
                this.RaisePropertyChanged("Flushing_MethodSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public decimal Scrap_Percent {
            get {
                return this.scrap_PercentField;
            }
            set {
                // Scrap_Percent has no range check here, so a value above 100 or below 0 is kept
                // and written.
                this.scrap_PercentField = value;
                this.RaisePropertyChanged("Scrap_Percent");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Scrap_PercentSpecified {
            get {
                return this.scrap_PercentFieldSpecified;
            }
            set {
                this.scrap_PercentFieldSpecified = value;
                this.RaisePropertyChanged("Scrap_PercentSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public decimal Lot_Size {
            get {
                return this.lot_SizeField;
            }
            set {
                // Lot_Size is stored as given and is not compared with Order_Multiple or the order
                // quantity limits.
                this.lot_SizeField = value;
                this.RaisePropertyChanged("Lot_Size");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Lot_SizeSpecified {
            get {
                return this.lot_SizeFieldSpecified;
            }
            set {
                this.lot_SizeFieldSpecified = value;
                this.RaisePropertyChanged("Lot_SizeSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public Reordering_Policy Reordering_Policy {
            get {
                return this.reordering_PolicyField;
            }
            set {
                // Reordering_Policy and the quantity fields after it are independent members;
                // setting the policy does not fill in or clear Reorder_Point or Reorder_Quantity.
                this.reordering_PolicyField = value;
                this.RaisePropertyChanged("Reordering_Policy");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Reordering_PolicySpecified {
            get {
                return this.reordering_PolicyFieldSpecified;
            }
            set {
                this.reordering_PolicyFieldSpecified = value;
                this.RaisePropertyChanged("Reordering_PolicySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public bool Include_Inventory {
            get {
                return this.include_InventoryField;
            }
            set {
                this.include_InventoryField = value;
                this.RaisePropertyChanged("Include_Inventory");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Include_InventorySpecified {
            get {
                return this.include_InventoryFieldSpecified;
            }
            set {
                this.include_InventoryFieldSpecified = value;
                this.RaisePropertyChanged("Include_InventorySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public Reserve1 Reserve {
            get {
                return this.reserveField;
            }
            set {
                // The property is named Reserve even though its type is Reserve1, so the event
                // name and the element name are both Reserve.
                this.reserveField = value;
                this.RaisePropertyChanged("Reserve");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReserveSpecified {
            get {
                return this.reserveFieldSpecified;
            }
            set {
                this.reserveFieldSpecified = value;
                this.RaisePropertyChanged("ReserveSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public Order_Tracking_Policy Order_Tracking_Policy {
            get {
                return this.order_Tracking_PolicyField;
            }
            set {
                this.order_Tracking_PolicyField = value;
                this.RaisePropertyChanged("Order_Tracking_Policy");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Order_Tracking_PolicySpecified {
            get {
                return this.order_Tracking_PolicyFieldSpecified;
            }
            set {
                this.order_Tracking_PolicyFieldSpecified = value;
                this.RaisePropertyChanged("Order_Tracking_PolicySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public bool Stockkeeping_Unit_Exists {
            get {
                return this.stockkeeping_Unit_ExistsField;
            }
            set {
                // Stockkeeping_Unit_Exists can be assigned like any other bool; this class does
                // not derive it from anything.
                this.stockkeeping_Unit_ExistsField = value;
                this.RaisePropertyChanged("Stockkeeping_Unit_Exists");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Stockkeeping_Unit_ExistsSpecified {
            get {
                return this.stockkeeping_Unit_ExistsFieldSpecified;
            }
            set {
                this.stockkeeping_Unit_ExistsFieldSpecified = value;
                this.RaisePropertyChanged("Stockkeeping_Unit_ExistsSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public bool Critical {
            get {
                return this.criticalField;
            }
            set {
                // Critical is sent only when CriticalSpecified is true; a bare assignment of true
                // does not reach the XML.
                this.criticalField = value;
                this.RaisePropertyChanged("Critical");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CriticalSpecified {
            get {
                return this.criticalFieldSpecified;
            }
            set {
                this.criticalFieldSpecified = value;
                this.RaisePropertyChanged("CriticalSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public string Reorder_Cycle {
            get {
                return this.reorder_CycleField;
            }
            set {
                this.reorder_CycleField = value;
                this.RaisePropertyChanged("Reorder_Cycle");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=59)]
        public string Safety_Lead_Time {
            get {
                return this.safety_Lead_TimeField;
            }
            set {
                this.safety_Lead_TimeField = value;
                this.RaisePropertyChanged("Safety_Lead_Time");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public decimal Safety_Stock_Quantity {
            get {
                return this.safety_Stock_QuantityField;
            }
            set {
                this.safety_Stock_QuantityField = value;
                this.RaisePropertyChanged("Safety_Stock_Quantity");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Safety_Stock_QuantitySpecified {
            get {
                return this.safety_Stock_QuantityFieldSpecified;
            }
            set {
                this.safety_Stock_QuantityFieldSpecified = value;
                this.RaisePropertyChanged("Safety_Stock_QuantitySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=61)]
        public decimal Reorder_Point {
            get {
                return this.reorder_PointField;
            }
            set {
                // Reorder_Point, Reorder_Quantity and Maximum_Inventory are checked against
                // nothing here; for example, a reorder point of 100 with a maximum inventory of 20
                // is stored and written as is.
                this.reorder_PointField = value;
                this.RaisePropertyChanged("Reorder_Point");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Reorder_PointSpecified {
            get {
                return this.reorder_PointFieldSpecified;
            }
            set {
                this.reorder_PointFieldSpecified = value;
                this.RaisePropertyChanged("Reorder_PointSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=62)]
        public decimal Reorder_Quantity {
            get {
                return this.reorder_QuantityField;
            }
            set {
                this.reorder_QuantityField = value;
                this.RaisePropertyChanged("Reorder_Quantity");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Reorder_QuantitySpecified {
            get {
                return this.reorder_QuantityFieldSpecified;
            }
            set {
                this.reorder_QuantityFieldSpecified = value;
                this.RaisePropertyChanged("Reorder_QuantitySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=63)]
        public decimal Maximum_Inventory {
            get {
                return this.maximum_InventoryField;
            }
            set {
                this.maximum_InventoryField = value;
                this.RaisePropertyChanged("Maximum_Inventory");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Maximum_InventorySpecified {
            get {
                return this.maximum_InventoryFieldSpecified;
            }
            set {
                this.maximum_InventoryFieldSpecified = value;
                this.RaisePropertyChanged("Maximum_InventorySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=64)]
        public decimal Minimum_Order_Quantity {
            get {
                return this.minimum_Order_QuantityField;
            }
            set {
                // Minimum_Order_Quantity and Maximum_Order_Quantity are not compared with each
                // other. A minimum of 50 with a maximum of 10 is accepted and written unchanged.
                this.minimum_Order_QuantityField = value;
                this.RaisePropertyChanged("Minimum_Order_Quantity");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Minimum_Order_QuantitySpecified {
            get {
                return this.minimum_Order_QuantityFieldSpecified;
            }
            set {
                this.minimum_Order_QuantityFieldSpecified = value;
                this.RaisePropertyChanged("Minimum_Order_QuantitySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=65)]
        public decimal Maximum_Order_Quantity {
            get {
                return this.maximum_Order_QuantityField;
            }
            set {
                this.maximum_Order_QuantityField = value;
                this.RaisePropertyChanged("Maximum_Order_Quantity");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Maximum_Order_QuantitySpecified {
            get {
                return this.maximum_Order_QuantityFieldSpecified;
            }
            set {
                this.maximum_Order_QuantityFieldSpecified = value;
                this.RaisePropertyChanged("Maximum_Order_QuantitySpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=66)]
        public decimal Order_Multiple {
            get {
                return this.order_MultipleField;
            }
            set {
                // Order_Multiple is not applied to any other quantity here. A value of 0 is stored
                // and, once flagged, written as 0.
                this.order_MultipleField = value;
                this.RaisePropertyChanged("Order_Multiple");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Order_MultipleSpecified {
            get {
                return this.order_MultipleFieldSpecified;
            }
            set {
                this.order_MultipleFieldSpecified = value;
                this.RaisePropertyChanged("Order_MultipleSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=67)]
        public string Tariff_No {
            get {
                return this.tariff_NoField;
            }
            set {
                // Tariff_No and Country_Region_of_Origin_Code are strings written exactly as held,
                // or left out when null.
                this.tariff_NoField = value;
                this.RaisePropertyChanged("Tariff_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=68)]
        public string Country_Region_of_Origin_Code {
            get {
                return this.country_Region_of_Origin_CodeField;
            }
            set {
                this.country_Region_of_Origin_CodeField = value;
                this.RaisePropertyChanged("Country_Region_of_Origin_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=69)]
        public decimal Net_Weight {
            get {
                return this.net_WeightField;
            }
            set {
                // Net_Weight and Gross_Weight are not compared, so a net weight above the gross
                // weight is kept. Each weight has its own flag.
                this.net_WeightField = value;
                this.RaisePropertyChanged("Net_Weight");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Net_WeightSpecified {
            get {
                return this.net_WeightFieldSpecified;
            }
            set {
                this.net_WeightFieldSpecified = value;
                this.RaisePropertyChanged("Net_WeightSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=70)]
        public decimal Gross_Weight {
            get {
                return this.gross_WeightField;
            }
            set {
                this.gross_WeightField = value;
                this.RaisePropertyChanged("Gross_Weight");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Gross_WeightSpecified {
            get {
                return this.gross_WeightFieldSpecified;
            }
            set {
                this.gross_WeightFieldSpecified = value;
                this.RaisePropertyChanged("Gross_WeightSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=71)]
        public string Item_Tracking_Code {
            get {
                return this.item_Tracking_CodeField;
            }
            set {
                this.item_Tracking_CodeField = value;
                this.RaisePropertyChanged("Item_Tracking_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=72)]
        public string Serial_Nos {
            get {
                return this.serial_NosField;
            }
            set {
                // Serial_Nos and Lot_Nos are independent strings. Item_Tracking_Code does not
                // require either of them in this class.
                this.serial_NosField = value;
                this.RaisePropertyChanged("Serial_Nos");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=73)]
        public string Lot_Nos {
            get {
                return this.lot_NosField;
            }
            set {
                this.lot_NosField = value;
                this.RaisePropertyChanged("Lot_Nos");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=74)]
        public string Expiration_Calculation {
            get {
                return this.expiration_CalculationField;
            }
            set {
                this.expiration_CalculationField = value;
                this.RaisePropertyChanged("Expiration_Calculation");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=75)]
        public string Common_Item_No {
            get {
                return this.common_Item_NoField;
            }
            set {
                this.common_Item_NoField = value;
                this.RaisePropertyChanged("Common_Item_No");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=76)]
        public string Special_Equipment_Code {
            get {
                return this.special_Equipment_CodeField;
            }
            set {
                this.special_Equipment_CodeField = value;
                this.RaisePropertyChanged("Special_Equipment_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=77)]
        public string Put_away_Template_Code {
            get {
                return this.put_away_Template_CodeField;
            }
            set {
                this.put_away_Template_CodeField = value;
                this.RaisePropertyChanged("Put_away_Template_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=78)]
        public string Put_away_Unit_of_Measure_Code {
            get {
                return this.put_away_Unit_of_Measure_CodeField;
            }
            set {
                this.put_away_Unit_of_Measure_CodeField = value;
                this.RaisePropertyChanged("Put_away_Unit_of_Measure_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=79)]
        public string Phys_Invt_Counting_Period_Code {
            get {
                return this.phys_Invt_Counting_Period_CodeField;
            }
            set {
                this.phys_Invt_Counting_Period_CodeField = value;
                this.RaisePropertyChanged("Phys_Invt_Counting_Period_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=80)]
        public System.DateTime Last_Phys_Invt_Date {
            get {
                return this.last_Phys_Invt_DateField;
            }
            set {
                // Last_Phys_Invt_Date goes out as a date only, and only while
                // Last_Phys_Invt_DateSpecified is true.
                this.last_Phys_Invt_DateField = value;
                this.RaisePropertyChanged("Last_Phys_Invt_Date");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Last_Phys_Invt_DateSpecified {
            get {
                return this.last_Phys_Invt_DateFieldSpecified;
            }
            set {
                this.last_Phys_Invt_DateFieldSpecified = value;
                this.RaisePropertyChanged("Last_Phys_Invt_DateSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=81)]
        public System.DateTime Last_Counting_Period_Update {
            get {
                return this.last_Counting_Period_UpdateField;
            }
            set {
                // Last_Counting_Period_Update has its own flag, separate from Last_Phys_Invt_Date,
                // so either date can be sent alone.
                this.last_Counting_Period_UpdateField = value;
                this.RaisePropertyChanged("Last_Counting_Period_Update");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Last_Counting_Period_UpdateSpecified {
            get {
                return this.last_Counting_Period_UpdateFieldSpecified;
            }
            set {
                this.last_Counting_Period_UpdateFieldSpecified = value;
                this.RaisePropertyChanged("Last_Counting_Period_UpdateSpecified");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=82)]
        public string Next_Counting_Period {
            get {
                return this.next_Counting_PeriodField;
            }
            set {
                // Next_Counting_Period is a string, not a DateTime, so it has no date mapping and
                // no Specified flag. Its text is written as assigned.
                this.next_Counting_PeriodField = value;
                this.RaisePropertyChanged("Next_Counting_Period");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=83)]
        public string Identifier_Code {
            get {
                return this.identifier_CodeField;
            }
            set {
                this.identifier_CodeField = value;
                this.RaisePropertyChanged("Identifier_Code");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=84)]
        public bool Use_Cross_Docking {
            get {
                return this.use_Cross_DockingField;
            }
            set {
                // Use_Cross_Docking holds the value of the element at Order 84, the last one
                // written; like the other bools, it needs its flag set.
                this.use_Cross_DockingField = value;
                this.RaisePropertyChanged("Use_Cross_Docking");
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Use_Cross_DockingSpecified {
            get {
                return this.use_Cross_DockingFieldSpecified;
            }
            set {
                // This is the last flag in the class. Like every other Specified setter, it raises
                // its own change event and does not touch the value it guards.
                this.use_Cross_DockingFieldSpecified = value;
                this.RaisePropertyChanged("Use_Cross_DockingSpecified");
            }
        }
        /// <summary>
        /// Raised by every setter, for values and for their Specified flags alike. Handlers run
        /// synchronously on the thread making the assignment. While the serializer is filling a new
        /// instance during a read, nothing can have subscribed yet, so no events reach anyone
        /// during that fill.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected, so a derived class can raise the event for its own members. It takes the name
        /// as a plain string and does not check that a property with that name exists.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // The delegate is copied into a local first. If another thread removes the last
            // handler between the null test and the call, the call still goes to the copy instead
            // of failing on null.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers the delegate is null, and the method returns without creating
            // event args, which keeps setters cheap when nothing is listening.
            if ((propertyChanged != null)) {
                // A new PropertyChangedEventArgs is created for each call. If a handler throws,
                // the exception reaches the code that assigned the property after the backing
                // field has already changed, so the new value stays in place.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
