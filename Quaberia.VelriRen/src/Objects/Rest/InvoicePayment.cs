using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.Objects.Rest.Interfaces;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Represents the VelriRen Invoice Payment object.
    /// </summary>
    [RestApiResource("finance/invoices/{id}/payments")]
    public class InvoicePayment : BaseVelriRenRestObject, ISupportDelete
    {
        /// <summary>
        /// Payment Type
        /// </summary>
		[JsonConverter(typeof(StringEnumConverter))] 
        public InvoicePaymentTypeEnum type { get; set; }

        /// <summary>
        /// Applied invoice
        /// </summary>
        public InvoiceReference invoice { get; set; }

        /// <summary>
        /// Payment Amount
        /// </summary>
        public double? amount { get; set; }

        /// <summary>
        /// Payment Date
        /// </summary>
        public DateTime? paymentDate { get; set; }

        /// <summary>
        /// Payment Member Identifier
        /// </summary>
        public string appliedBy { get; set; }

        /// <summary>
        /// Used for tracking whether or not the payment should be created, updated, or deleted.
        /// </summary>
		[JsonIgnore] 
        public OperationEnum operation { get; set; } = OperationEnum.replace;


        /// <summary>
        /// Only remove marks a payment for deletion; the default replace and any other operation
        /// keep it, to be created or updated.
        /// </summary>
        public bool ShouldDelete()
        {
            return operation == OperationEnum.remove;
        }
    }
}
