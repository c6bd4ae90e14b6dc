/*
 * Accounting-interface task that calls the remote method GetUnpostedInvoices with a parameter list
 * carrying a thru date and an owner level. The base class gets "unposted_invoices" in its
 * constructor, and the two overrides supply the method name and the parameter string.
 */
using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Exceptions;
using System.Web;
using Quaberia.Core.Attributes;
using Quaberia.Core;
using System.Xml.Serialization;
using System.Xml.XPath;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using System.ComponentModel;
using Quaberia.VelriRen.Settings;

namespace Quaberia.VelriRen
{
    [Serializable]
    public class UnpostedInvoicesTask : SingleCallBaseAccountingInterface
    {
        private const string GetUnpostedInvoices_Method = "GetUnpostedInvoices";

        [Category("Velriren Settings"),
        DisplayName("Owner Level"),
        Description("Optional owner level of the record.")]
        public QuaberiaObject OwnerLevel { get; set; }


        [Category("Velriren Settings")]
        [DisplayName("Thru Date")]
        [Description("Optional  thru date for the latest invoice to include.")]
        public DateTime ThruDate { get; set; }

        public UnpostedInvoicesTask()
            : base("unposted_invoices")
        {
            this.Name = "Unposted Invoices Task";
            // Owner level defaults to the static value 0.
            this.OwnerLevel = new QuaberiaObject(QuaberiaObjectType.StaticValue, "0");
            this.ThruDate = DateTime.Now;
        }

        protected override string GetParamList()
        {
            // With owner level 0 and a thru time of 14:05:00, the string is &paramList=ThruDate_
            // followed by the date, a space and 14:05:00, then |OwnerLevel_0. The time uses the
            // 24-hour invariant format, and the owner level comes from the QuaberiaObject's string
            // conversion.
            return "&paramList=ThruDate_" + this.ThruDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "|OwnerLevel_" + (string)this.OwnerLevel;
        }

        protected override string Method()
        {
            return GetUnpostedInvoices_Method;
        }

    }
}
