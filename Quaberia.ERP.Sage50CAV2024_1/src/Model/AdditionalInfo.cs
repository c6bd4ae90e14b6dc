/*
 * Optional extra date and text field carried by sales and purchase invoices.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    using System;

    public class AdditionalInfo
    {
        public DateTime? AdditionalDate { get; set; }

        public string AdditionalField { get; set; }
    }
}
