using System;

namespace WeltaFen.Objects
{
    [Serializable]
    public class TaxRate : BaseObject
    {

        /// <summary>
        /// Default constructor
        /// </summary>
        public TaxRate() : base(){}


        /// <summary>
        /// Quick assign constructor
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="description"></param>
        /// <param name="rate"></param>
        public TaxRate(int reference, string description, double rate)
            : this()
        {
            // Reference and Rate are nullable, but this constructor always sets them. The default
            // constructor leaves both null.
            this.Reference = reference;
            this.Description = description;
            this.Rate = rate;
        }

        /// <summary>
        /// Gets or sets Reference.
        /// </summary>
        public int? Reference { get; set; }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description { get; set; }


        /// <summary>
        /// Null means no rate was given, which is distinct from a 0 rate.
        /// </summary>
        public double? Rate { get; set; }

    }
}
