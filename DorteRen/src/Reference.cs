/*
 * Defines six plain data classes for agreement records: additions, work-role and work-type
 * exclusions, a combined exclusion result, and board defaults in two shapes. Each class pairs
 * private backing fields with public get/set properties and holds no logic, so values pass in and
 * out unchanged and nothing is computed, validated or cross-checked. Apart from the int Id, and
 * BoardId on AgreementBoardDefaultFindResult, every value-typed member is Nullable, so an unset
 * member reads as null rather than zero or false. No constructors are declared, so a new instance
 * has Id 0 and null everywhere else, and no call order is required.
 */
namespace DorteRen {
    
    
    /// <summary>
    /// Flat record of one agreement addition line with quantities, prices, costs, dates, flags and
    /// audit fields. No property reads or updates another, so any consistency between them depends
    /// entirely on whoever fills the object.
    /// </summary>
    public class AgreementAdditionFindResult {
        
        /// <summary>
        /// The only non-nullable field in this class; a fresh instance reports Id 0, and this class
        /// cannot tell that apart from a record really numbered 0.
        /// </summary>
        private int idField;
        
        private System.Nullable<int> agreementIdField;
        
        private System.Nullable<int> productIdField;
        
        /// <summary>
        /// Nullable arithmetic is lifted, so Quantity - LessIncluded yields null if either side is
        /// unset. With Quantity 5 and LessIncluded null the difference is null, not 5; use
        /// GetValueOrDefault() on each side where a zero fallback is wanted.
        /// </summary>
        private System.Nullable<decimal> quantityField;
        
        private System.Nullable<decimal> lessIncludedField;
        
        /// <summary>
        /// UnitPrice and UnitCost are independent; setting one leaves the other, and every total
        /// below, untouched.
        /// </summary>
        private System.Nullable<decimal> unitPriceField;
        
        private System.Nullable<decimal> unitCostField;
        
        /// <summary>
        /// Lifted comparisons return false when either side is null, so EffectiveDate &lt; someDate
        /// is false for an unset date rather than true, and an unset date also fails EffectiveDate
        /// &gt;= someDate.
        /// </summary>
        private System.Nullable<System.DateTime> effectiveDateField;
        
        private System.Nullable<System.DateTime> cancelledDateField;
        
        /// <summary>
        /// Three states: true, false, or null when unset. A test written as Taxable == true treats
        /// null like false, while Taxable != false treats null like true, so the choice of test
        /// decides how unset rows behave.
        /// </summary>
        private System.Nullable<bool> taxableField;
        
        /// <summary>
        /// String fields start as null, not an empty string, so calls such as SerialNumber.Length
        /// throw NullReferenceException on an instance where the field was never assigned.
        /// </summary>
        private string serialNumberField;
        
        private string invoiceDescriptionField;
        
        private string descriptionField;
        
        private System.Nullable<decimal> billedQuantityField;
        
        /// <summary>
        /// Stored as given, not derived: with Quantity 3 and UnitPrice 10.50, ExtPrice stays null
        /// until something assigns it, and it keeps whatever value it was given even if Quantity or
        /// UnitPrice change later.
        /// </summary>
        private System.Nullable<decimal> extPriceField;
        
        private System.Nullable<decimal> extCostField;
        
        /// <summary>
        /// Not computed from ExtPrice and ExtCost; it holds only the value last assigned, or null.
        /// </summary>
        private System.Nullable<decimal> marginField;
        
        /// <summary>
        /// PurchaseItemFlag and SpecialOrderFlag are separate Nullable&lt;bool&gt; fields, so any
        /// combination, including both null, can be stored.
        /// </summary>
        private System.Nullable<bool> purchaseItemFlagField;
        
        private System.Nullable<bool> specialOrderFlagField;
        
        /// <summary>
        /// Audit values are plain storage; no setter in this class stamps UpdatedBy or LastUpdate
        /// when another property changes.
        /// </summary>
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdateField;
        
        /// <summary>
        /// Plain pass-through: the setter stores the value without any range check, so negative or
        /// zero ids are accepted.
        /// </summary>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
            }
        }
        
        public System.Nullable<int> ProductId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }
        
        public System.Nullable<decimal> Quantity {
            get {
                // Returns the stored Nullable itself; reading .Value on the result when HasValue
                // is false throws InvalidOperationException.
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        public System.Nullable<decimal> LessIncluded {
            get {
                return this.lessIncludedField;
            }
            set {
                this.lessIncludedField = value;
            }
        }
        
        public System.Nullable<decimal> UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        public System.Nullable<decimal> UnitCost {
            get {
                return this.unitCostField;
            }
            set {
                this.unitCostField = value;
            }
        }
        
        public System.Nullable<System.DateTime> EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        public System.Nullable<System.DateTime> CancelledDate {
            get {
                return this.cancelledDateField;
            }
            set {
                this.cancelledDateField = value;
            }
        }
        
        public System.Nullable<bool> Taxable {
            get {
                return this.taxableField;
            }
            set {
                this.taxableField = value;
            }
        }
        
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        public string InvoiceDescription {
            get {
                return this.invoiceDescriptionField;
            }
            set {
                this.invoiceDescriptionField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// BilledQuantity is separate from Quantity and LessIncluded; no code here relates the
        /// three.
        /// </summary>
        public System.Nullable<decimal> BilledQuantity {
            get {
                return this.billedQuantityField;
            }
            set {
                this.billedQuantityField = value;
            }
        }
        
        public System.Nullable<decimal> ExtPrice {
            get {
                return this.extPriceField;
            }
            set {
                this.extPriceField = value;
            }
        }
        
        public System.Nullable<decimal> ExtCost {
            get {
                return this.extCostField;
            }
            set {
                this.extCostField = value;
            }
        }
        
        public System.Nullable<decimal> Margin {
            get {
                return this.marginField;
            }
            set {
                this.marginField = value;
            }
        }
        
        public System.Nullable<bool> PurchaseItemFlag {
            get {
                return this.purchaseItemFlagField;
            }
            set {
                this.purchaseItemFlagField = value;
            }
        }
        
        public System.Nullable<bool> SpecialOrderFlag {
            get {
                return this.specialOrderFlagField;
            }
            set {
                this.specialOrderFlagField = value;
            }
        }
        
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
            }
        }
        
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
            }
        }
    }
    
    /// <summary>
    /// Links one agreement to a work role, plus two bulk flags. AddAllWorkRoles and
    /// RemoveAllWorkRoles are independent Nullable&lt;bool&gt; fields, and this class does not stop
    /// both being true, both null, or WorkRoleId being set alongside them.
    /// </summary>
    public class AgreementWorkRoleExclusion {
        
        private int idField;
        
        private System.Nullable<int> agreementIdField;
        
        /// <summary>
        /// Null when unset; a value of 0 is stored as given and is distinct from null.
        /// </summary>
        private System.Nullable<int> workRoleIdField;
        
        private System.Nullable<bool> addAllWorkRolesField;
        
        private System.Nullable<bool> removeAllWorkRolesField;
        
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdateField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
            }
        }
        
        public System.Nullable<int> WorkRoleId {
            get {
                return this.workRoleIdField;
            }
            set {
                this.workRoleIdField = value;
            }
        }
        
        public System.Nullable<bool> AddAllWorkRoles {
            get {
                return this.addAllWorkRolesField;
            }
            set {
                this.addAllWorkRolesField = value;
            }
        }
        
        /// <summary>
        /// Setting this does not clear AddAllWorkRoles or WorkRoleId; each property changes only
        /// its own field.
        /// </summary>
        public System.Nullable<bool> RemoveAllWorkRoles {
            get {
                return this.removeAllWorkRolesField;
            }
            set {
                this.removeAllWorkRolesField = value;
            }
        }
        
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
            }
        }
        
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
            }
        }
    }
    
    /// <summary>
    /// Same layout as AgreementWorkRoleExclusion with WorkTypeId in place of WorkRoleId. The two
    /// classes share no base type or interface, so code handling both must treat them separately or
    /// copy members by name.
    /// </summary>
    public class AgreementWorkTypeExclusion {
        
        private int idField;
        
        private System.Nullable<int> agreementIdField;
        
        private System.Nullable<int> workTypeIdField;
        
        /// <summary>
        /// Nullable&lt;bool&gt;, so an unset flag is null; code testing AddAllWorkTypes.Value
        /// without checking HasValue throws InvalidOperationException.
        /// </summary>
        private System.Nullable<bool> addAllWorkTypesField;
        
        private System.Nullable<bool> removeAllWorkTypesField;
        
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdateField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
            }
        }
        
        public System.Nullable<int> WorkTypeId {
            get {
                return this.workTypeIdField;
            }
            set {
                this.workTypeIdField = value;
            }
        }
        
        public System.Nullable<bool> AddAllWorkTypes {
            get {
                return this.addAllWorkTypesField;
            }
            set {
                this.addAllWorkTypesField = value;
            }
        }
        
        public System.Nullable<bool> RemoveAllWorkTypes {
            get {
                return this.removeAllWorkTypesField;
            }
            set {
                this.removeAllWorkTypesField = value;
            }
        }
        
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
            }
        }
        
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
            }
        }
    }
    
    /// <summary>
    /// Carries both WorkRoleId and WorkTypeId in one record but lacks the add-all and remove-all
    /// flags. Either, both or neither id may be null, and nothing in the class marks which kind of
    /// exclusion a row is.
    /// </summary>
    public class AgreementExclusionFindResult {
        
        private int idField;
        
        private System.Nullable<int> agreementIdField;
        
        /// <summary>
        /// When filled from only one of the exclusion classes, the id that source lacks stays null
        /// by default.
        /// </summary>
        private System.Nullable<int> workRoleIdField;
        
        private System.Nullable<int> workTypeIdField;
        
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdateField;
        
        /// <summary>
        /// None of these classes overrides Equals or GetHashCode, so two instances with the same Id
        /// compare unequal with == and Equals, and collections such as HashSet or Distinct treat
        /// them as different items.
        /// </summary>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
            }
        }
        
        public System.Nullable<int> WorkRoleId {
            get {
                return this.workRoleIdField;
            }
            set {
                this.workRoleIdField = value;
            }
        }
        
        public System.Nullable<int> WorkTypeId {
            get {
                return this.workTypeIdField;
            }
            set {
                this.workTypeIdField = value;
            }
        }
        
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
            }
        }
        
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
            }
        }
    }
    
    /// <summary>
    /// Default board settings for an agreement and service type; BoardId is nullable here but a
    /// plain int on AgreementBoardDefaultFindResult.
    /// </summary>
    public class AgreementBoardDefault {
        
        private int idField;
        
        /// <summary>
        /// Copying into AgreementBoardDefaultFindResult.BoardId needs a choice for null:
        /// BoardId.GetValueOrDefault() turns null into 0, while BoardId.Value or an (int) cast
        /// throws InvalidOperationException.
        /// </summary>
        private System.Nullable<int> boardIdField;
        
        private System.Nullable<int> agreementIdField;
        
        private System.Nullable<int> serviceTypeIdField;
        
        /// <summary>
        /// Three-valued like the other flags; null means it was never set, which a test such as
        /// DefaultFlag == true treats the same as false.
        /// </summary>
        private System.Nullable<bool> defaultFlagField;
        
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdateField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.Nullable<int> BoardId {
            get {
                return this.boardIdField;
            }
            set {
                this.boardIdField = value;
            }
        }
        
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
            }
        }
        
        public System.Nullable<int> ServiceTypeId {
            get {
                return this.serviceTypeIdField;
            }
            set {
                this.serviceTypeIdField = value;
            }
        }
        
        public System.Nullable<bool> DefaultFlag {
            get {
                return this.defaultFlagField;
            }
            set {
                this.defaultFlagField = value;
            }
        }
        
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
            }
        }
        
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
            }
        }
    }
    
    /// <summary>
    /// Same members as AgreementBoardDefault except BoardId is a non-nullable int, so an instance
    /// always reports a board number, 0 when never assigned.
    /// </summary>
    public class AgreementBoardDefaultFindResult {
        
        private int idField;
        
        /// <summary>
        /// Defaults to 0 rather than null, so a missing board and a board numbered 0 look identical
        /// here.
        /// </summary>
        private int boardIdField;
        
        private System.Nullable<int> agreementIdField;
        
        private System.Nullable<int> serviceTypeIdField;
        
        private System.Nullable<bool> defaultFlagField;
        
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdateField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int BoardId {
            get {
                return this.boardIdField;
            }
            // Assigning from a Nullable<int> source needs an explicit conversion; the compiler
            // rejects an implicit one because null has no int form.
            set {
                this.boardIdField = value;
            }
        }
        
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
            }
        }
        
        public System.Nullable<int> ServiceTypeId {
            get {
                return this.serviceTypeIdField;
            }
            set {
                this.serviceTypeIdField = value;
            }
        }
        
        public System.Nullable<bool> DefaultFlag {
            get {
                return this.defaultFlagField;
            }
            set {
                this.defaultFlagField = value;
            }
        }
        
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
            }
        }
        
        /// <summary>
        /// Stores the DateTime with whatever Kind it was given; this class does not convert between
        /// local time and UTC.
        /// </summary>
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.lastUpdateField;
            }
            set {
                this.lastUpdateField = value;
            }
        }
    }
}
