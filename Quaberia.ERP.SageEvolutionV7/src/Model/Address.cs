using System;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    /// <summary>
    /// A Simple Address
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Line 1
        /// </summary>
        public string Line1 { get; set; }
        /// <summary>
        /// Line 2
        /// </summary>
        public string Line2 { get; set; }
        /// <summary>
        /// Line 3
        /// </summary>
        public string Line3 { get; set; }
        /// <summary>
        /// Line 4
        /// </summary>
        public string Line4 { get; set; }
        /// <summary>
        /// Line 5
        /// </summary>
        public string Line5 { get; set; }
        /// <summary>
        /// Line 6
        /// </summary>
        public string Line6 { get; set; }
        /// <summary>
        /// Postal Code
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Address()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="address">Sage Evolution Address Object</param>
        public Address(Pastel.Evolution.Address address)
        {
            // Copies each of the seven address fields from the SDK object. A null argument throws
            // NullReferenceException here.
            this.Line1 = address.Line1;
            this.Line2 = address.Line2;
            this.Line3 = address.Line3;
            this.Line4 = address.Line4;
            this.Line5 = address.Line5;
            this.Line6 = address.Line6;
            this.PostalCode = address.PostalCode;
        }

        /// <summary>
        /// Convert this object to a Sage Evolution address
        /// </summary>
        /// <returns>Sage Evolution Address Object</returns>
        public Pastel.Evolution.Address ToSageAddress()
        {
            // Builds a new SDK address from the same seven fields, so converting an SDK address in
            // and back out keeps those values. Any other SDK Address members keep their defaults.
            return new Pastel.Evolution.Address()
            {
                Line1 = Line1,
                Line2 = Line2,
                Line3 = Line3,
                Line4 = Line4,
                Line5 = Line5,
                Line6 = Line6,
                PostalCode = PostalCode,
            };
        }
    }
}
