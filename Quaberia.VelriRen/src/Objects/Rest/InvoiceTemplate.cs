/*
 * Holds the layout settings of an invoice template read from the /finance/invoiceTemplates
 * resource: page margins, logo and remit-to visibility, and the header fields printed on the
 * invoice. Most header entries come in pairs, a nullable VisibleFlag that turns a field on or off
 * and a Caption string that gives its label. The fields fall into three blocks: a general header,
 * a block for service ticket invoices and a block for project invoices. Every member is nullable,
 * so a value the service does not return stays null.
 */
using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Represents the VelriRen InvoiceTemplate object.
    /// </summary>
    [RestApiResource("/finance/invoiceTemplates")]
    public class InvoiceTemplate : BaseVelriRenRestObject
    {
        /// <summary>
        /// The name of the template
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Left margin for the template
        /// </summary>
        public decimal? marginLeft { get; set; }
        /// <summary>
        /// Right margin for the template
        /// </summary>
        public decimal? marginRight { get; set; }
        /// <summary>
        /// Top margin for the template
        /// </summary>
        public decimal? marginTop { get; set; }
        /// <summary>
        /// Bottom margin for the template
        /// </summary>
        public decimal? marginBottom { get; set; }
        /// <summary>
        /// Whether or not the logo is visible on the template
        /// </summary>
        public bool? logoVisibleFlag { get; set; }
        /// <summary>
        /// Position values for the logo, address and title are plain strings, so the class does not
        /// limit them to a set of choices.
        /// </summary>
        public string headerLogoPosition { get; set; }
        public bool? remitToVisibleFlag { get; set; }
        public string headerAddressPosition { get; set; }
        public bool? headerTitleVisibleFlag { get; set; }
        public string headerTitleCaption { get; set; }
        public string headerTitlePosition { get; set; }
        /// <summary>
        /// The title font is also kept as a string; this class does not parse or check it.
        /// </summary>
        public string headerTitleFont { get; set; }
        /// <summary>
        /// From here each VisibleFlag is followed by the Caption for the same field, for example
        /// headerTermsVisibleFlag and headerTermsCaption for the terms line.
        /// </summary>
        public bool? headerTermsVisibleFlag { get; set; }
        public string headerTermsCaption { get; set; }
        public bool? headerDueDateVisibleFlag { get; set; }
        public string headerDueDateCaption { get; set; }
        public bool? headerPoNumberVisibleFlag { get; set; }
        public string headerPoNumberCaption { get; set; }
        public bool? headerReferenceVisibleFlag { get; set; }
        public string headerReferenceCaption { get; set; }
        public bool? headerAccountVisibleFlag { get; set; }
        public string headerAccountCaption { get; set; }
        public bool? headerTaxIdVisibleFlag { get; set; }
        public string headerTaxIdCaption { get; set; }
        public bool? headerShipToVisibleFlag { get; set; }
        public string headerShipToCaption { get; set; }
        /// <summary>
        /// The serviceHeader fields set what the header for a service ticket shows, such as ticket
        /// number, company, summary, contact, description, resolution, amount and billing method,
        /// each with a flag and a caption.
        /// </summary>
        public bool? serviceHeaderTicketNumberVisibleFlag { get; set; }
        public string serviceHeaderTicketNumberCaption { get; set; }
        public bool? serviceHeaderCompanyNameVisibleFlag { get; set; }
        public string serviceHeaderCompanyNameCaption { get; set; }
        public bool? serviceHeaderSummaryVisibleFlag { get; set; }
        public string serviceHeaderSummaryCaption { get; set; }
        public bool? serviceHeaderContactNameVisibleFlag { get; set; }
        public string serviceHeaderContactNameCaption { get; set; }
        public bool? serviceHeaderDetailDescriptionVisibleFlag { get; set; }
        public string serviceHeaderDetailDescriptionCaption { get; set; }
        public bool? serviceHeaderResolutionVisibleFlag { get; set; }
        public string serviceHeaderResolutionCaption { get; set; }
        public bool? serviceHeaderAmountVisibleFlag { get; set; }
        public string serviceHeaderAmountCaption { get; set; }
        public bool? serviceHeaderBillingMethodVisibleFlag { get; set; }
        public string serviceHeaderBillingMethodCaption { get; set; }
        /// <summary>
        /// Closed tasks, open tasks and bundled tickets have only a visibility flag and no caption
        /// property.
        /// </summary>
        public bool? serviceHeaderClosedTasksVisibleFlag { get; set; }
        public bool? serviceHeaderOpenTasksVisibleFlag { get; set; }
        public bool? serviceHeaderBundledTicketsVisibleFlag { get; set; }
        /// <summary>
        /// The projectHeader fields set the header for project invoices in the same flag and
        /// caption pattern, covering project name, company, original downpayment, contact, amount,
        /// billing method and billing type.
        /// </summary>
        public bool? projectHeaderProjectNameVisibleFlag { get; set; }
        public string projectHeaderProjectNameCaption { get; set; }
        public bool? projectHeaderCompanyNameVisibleFlag { get; set; }
        public string projectHeaderCompanyNameCaption { get; set; }
        public bool? projectHeaderOriginalDownpaymentVisibleFlag { get; set; }
        public string projectHeaderOriginalDownpaymentCaption { get; set; }
        public bool? projectHeaderContactNameVisibleFlag { get; set; }
        public string projectHeaderContactNameCaption { get; set; }
        public bool? projectHeaderAmountVisibleFlag { get; set; }
        public string projectHeaderAmountCaption { get; set; }
        public bool? projectHeaderBillingMethodVisibleFlag { get; set; }
        public string projectHeaderBillingMethodCaption { get; set; }
        public bool? projectHeaderBillingTypeVisibleFlag { get; set; }
        public string projectHeaderBillingTypeCaption { get; set; }
    }
}
