namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;

    #region TaxLevel

    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.TaxLevel.
    /// Object which represents a tax level.
    /// </summary>
    public class TaxLevel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the agencyXref.
        /// </summary>
        /// <value>The agencyXref.</value>
        public string agencyXref { get; set; }

        /// <summary>
        /// Return true if agencyXref should be serialized
        /// </summary>
        public bool ShouldSerializeagencyXref()
        {
            // Both Newtonsoft.Json and XmlSerializer find this method by name, so it must stay
            // "ShouldSerialize" plus the exact, case-sensitive property name; renaming either side
            // makes it silently ignored and agencyXref gets written even when null.
            return (agencyXref != null); 
        }

        /// <summary>
        /// Gets or sets the taxableFlag.
        /// </summary>
        /// <value>The taxableFlag.</value>
        public bool? taxableFlag { get; set; }

        /// <summary>
        /// Return true if taxableFlag should be serialized
        /// </summary>
        public bool ShouldSerializetaxableFlag()
        {
            // A null taxableFlag is left out of the output entirely rather than written as null,
            // so the receiver sees no value instead of an explicit empty one.
            return (taxableFlag != null);
        }

        /// <summary>
        /// Gets or sets the taxableAmount.
        /// </summary>
        /// <value>The taxableAmount.</value>
        public double? taxableAmount { get; set; }

        /// <summary>
        /// Return true if taxableAmount should be serialized
        /// </summary>
        public bool ShouldSerializetaxableAmount()
        {
            // Only a null taxableAmount is skipped; 0 is still written, so a zero amount stays
            // distinguishable from an unset one.
            return (taxableAmount != null);
        }

        /// <summary>
        /// Gets or sets the taxAmount.
        /// </summary>
        /// <value>The taxAmount.</value>
        public double? taxAmount { get; set; }

        /// <summary>
        /// Return true if taxAmount should be serialized
        /// </summary>
        public bool ShouldSerializetaxAmount()
        {
            return (taxAmount != null);
        }

        /// <summary>
        /// Gets or sets the taxCodeXref.
        /// </summary>
        /// <value>The taxCodeXref.</value>
        public string taxCodeXref { get; set; }

        /// <summary>
        /// Return true if taxCodeXref should be serialized
        /// </summary>
        public bool ShouldSerializetaxCodeXref()
        {
            // An empty string is not null and is still serialized.
            return (taxCodeXref != null);
        }

        /// <summary>
        /// Gets or sets the taxLevel.
        /// </summary>
        /// <value>The taxLevel.</value>
        public int? taxLevel { get; set; }

        /// <summary>
        /// Return true if taxLevel should be serialized
        /// </summary>
        public bool ShouldSerializetaxLevel()
        {
            // A taxLevel of 0 is written; only null is omitted.
            return (taxLevel != null);
        }

        /// <summary>
        /// Gets or sets the taxRate.
        /// </summary>
        /// <value>The taxRate.</value>
        public double? taxRate { get; set; }

        /// <summary>
        /// Return true if taxRate should be serialized
        /// </summary>
        public bool ShouldSerializetaxRate()
        {
            return (taxRate != null);
        }

        #endregion
    }

    #endregion
}
