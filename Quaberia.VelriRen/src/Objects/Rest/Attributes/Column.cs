namespace Quaberia.VelriRen.Objects.Rest.Attributes {
    using System;

    /// <summary>
    /// Defines how a property is mapped with VelriRen database columns
    /// </summary>
    /// <remarks>
    /// The attribute is used to control how properties map to columns in the database.
    /// Instead of using Name, this Attribute could be used, because when properties are used to build records in VelriRen (Such
    /// as Insert a new Locations) - Name is an invalid element that VelriRen returns as an error (since the column is VelriRenLocation). 
    /// ColumnName is reserved for mapping a property to a field
    /// that does not match the name of the Property. Examples where this might be needed are Name for a Location (the field is VelriRenLocationName normally)
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property)]
    public class Column : Attribute {
        /// <value>
        /// A Bool to indicate if this column must be populated.
        /// </value>
        /// <remarks>
        /// Default value = true. By setting this to false, this indicates that the property may be empty and be exempted from 
        /// database population checks.
        /// </remarks>
        public bool IsRequired { get; set; }

        /// <value>
        /// A Bool to indicate if this Column is read only.
        /// </value>
        /// <remarks>
        /// Default value = false.  By setting this value to true, this indicates that no other logic except what is in the getter
        /// will be invoked
        /// </remarks>
        public bool IsReadOnly { get; set; }

        /// <value>
        /// The name of the field in the VelriRen Database where this property maps
        /// </value>
        /// <remarks>
        /// Default value = Null. 
        /// </remarks>
        public string ColumnName { get; set; }

        /// <value>
        /// A Bool which indicates if the Table mapper of this property should automatically populate the Column with a value
        /// </value>
        /// <remarks>
        /// Default value = false.  Setting this element to true will indicate that the Table Mapper should automatically
        /// populate the associated Column during SELECT queries.
        /// </remarks>
        public bool IsAutoPopulated { get; set; }
    }
}
