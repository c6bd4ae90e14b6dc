using System;
using System.Collections.Generic;

namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to query a result set.
    /// </summary>
    public class FieldInfo
    {
        #region Properties

        /// <summary>
        /// The name of this field.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The type of this field.
        /// </summary>
        public FindConditionsType Type { get; set; }

        /// <summary>
        /// Indicates whether this field is nullable or not.
        /// </summary>
        public bool IsNullable { get; set; }

        #endregion
    }

    /// <summary>
    /// Defines external properties used to describe a result row.
    /// </summary>
    public class ResultRow
    {

        #region Properties

        /// <summary>
        /// The index of this result row.
        /// </summary>
        public long Number { get; set; }

        /// <summary>
        /// The list of field values for this row.
        /// </summary>
        public List<FieldValue> Values { get; set; }

        #endregion

    }

    /// <summary>
    /// Defines external properties used to describe a field value within a result row.
    /// </summary>
    public class FieldValue
    {
        #region Properties

        /// <summary>
        /// The name of this field.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The type of this field.
        /// </summary>
        public FindConditionsType Type { get; set; }

        /// <summary>
        /// Indicates whether this field's value is nullable.
        /// </summary>
        public bool IsNullable { get; set; }  

        /// <summary>
        /// The string representation of this field's value.
        /// </summary>
        /// <remarks>
        /// If this field is nullable, a value of "_Unified_DataChasm_Nulled_Value" would indicate
        /// that this field was returned as null.
        /// </remarks>
        public string Value { get; set; }

        #endregion
    }
}
