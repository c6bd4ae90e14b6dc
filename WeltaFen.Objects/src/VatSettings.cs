/*
 * Holds four Setting groups for the base, EU, VAT-registered EU and rest-of-world cases; the
 * constructor gives each a default, all disabled, and ToString prints the four Sales values.
 */
using System;


namespace WeltaFen.Objects
{
    [Serializable]
    public class VatSettings
    {
        /// <summary>
        /// the base country
        /// </summary>
        public Setting Base { get; set; }

        /// <summary>
        /// EU (non-VAT registered)	
        /// </summary>
        public Setting Eu { get; set; }

        /// <summary>
        /// EU (VAT Registered)
        /// </summary>
        public Setting EuVatReg { get; set; }

        /// <summary>
        /// Rest of the World
        /// </summary>
        public Setting Row { get; set; }

        public VatSettings()
        {
            // Defaults per group: Base and Eu use 1, EuVatReg uses 4, Row uses 0 for both Sales
            // and Carriage.
            Base = new Setting() { Enabled = false, Sales = 1, Carriage = 1 };
            Eu = new Setting() { Enabled = false, Sales = 1, Carriage = 1 };
            EuVatReg = new Setting() { Enabled = false, Sales = 4, Carriage = 4 };
            Row = new Setting() { Enabled = false, Sales = 0, Carriage = 0 };
        }

        public override string ToString()
        {
            // Reads Sales from all four groups, so none may be null; with the defaults it returns
            // "Base: T1 - EU: T1 - EU(VAT): T4 - ROW: T0".
            return string.Format("Base: T{0} - EU: T{1} - EU(VAT): T{2} - ROW: T{3}",Base.Sales, Eu.Sales, EuVatReg.Sales, Row.Sales);
        }
    }

    [Serializable]
    public class Setting
    {
        public bool Enabled { get; set; }
        public int Sales { get; set; }
        public int Carriage { get; set; }
    }
}
