namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
	using System;
	using System.Linq;
	using Quaberia.ERP.Sage50USV2023_0.Extensions;
	using Peachtree = global::Sage.Peachtree.API;
	using Objects = global::Quaberia.ERP.Sage50USV2023_0.Objects;
	using Lookups = global::Quaberia.ERP.Sage50USV2023_0.Lookups;
    using Extensions = global::Quaberia.ERP.Sage50USV2023_0.Extensions;

    /// <summary>
    /// An object that represents a single run of the Import Advance Receipts task.
    /// </summary>
    public class ImportAdvanceReceiptsRuntime : BaseImportDocumentRuntime<
		Objects.AdvanceReceipt,
		Peachtree.AdvanceReceipt
	>
	{
        /// <summary>
        /// Lookup utility for advance receipts.
        /// </summary>
        Lookups.AdvanceReceiptLookup m_AdvanceReceiptLookup;

        /// <summary>
        /// Lookup utility for customers.
        /// </summary>
        Lookups.CustomerLookup m_CustomerLookup;

        /// <summary>
        /// Lookup utility for payment methods.
        /// </summary>
        Lookups.PaymentMethodLookup m_PaymentMethodLookup;


        /// <summary>
        /// Finalizer.
        /// </summary>
		~ImportAdvanceReceiptsRuntime()
		{
			// Cleanup the lookup utilities.
			this.m_AdvanceReceiptLookup = null;
            // Only clears the references; the lookups are not disposed here.
            this.m_CustomerLookup = null;
            this.m_PaymentMethodLookup = null;
		}

        /// <summary>
        /// Connects the task runtime to the Sage 50 company database and builds lookup
        /// helper utilities.
        /// </summary>
        /// <returns>True if the connection was established and lookup helpers were
        /// created; false otherwise.</returns>
        public override bool Connect()
        {
            // Connect to the Sage 50 company database.
            var connected = base.Connect();

            // If connected, create lookups.
            if (connected == true)
            {
                // Create the lookup utilities.
                this.m_AdvanceReceiptLookup = this.Connection.Company.AdvanceReceiptLookup();
                // Each lookup is created only on a successful connection, so ProcessRecord must
                // not run after a failed Connect.
                this.m_CustomerLookup = this.Connection.Company.CustomerLookup();
                this.m_PaymentMethodLookup = this.Connection.Company.PaymentMethodLookup();
            }
            return connected;
        }

        /// <summary>
        /// Processes a Quaberia data object and returns a Sage 50 data object.
        /// </summary>
        /// <param name="record">The Quaberia data object to process.</param>
        /// <returns>A Sage 50 data object.</returns>
        public override Peachtree.AdvanceReceipt ProcessRecord(
			Objects.AdvanceReceipt record
        )
        {
            // Create the object to return.
            var result = this.Connection.Company.Factories.AdvanceReceiptFactory.Create();

            // Get the customer associated with this invoice.
            var customer = this.m_CustomerLookup.FromField("ID", record.CustomerReference);
            // A missing customer is logged but processing continues, so every other field error
            // for the same record is still reported.
            if (customer.HasValue == true)
            {
                // Populate fields inherited from the customer, where not provided by the user.
                var customer_value = customer.Value;
                // User-supplied address and sales rep win; customer defaults fill only null
                // fields, and they are written back into the input record.
                result.CustomerReference = customer.Reference;
                if (record.MainAddress == null)
                    record.MainAddress = customer_value.BillToContact.GetNameAndAddress();
                if (record.SalesRepresentativeReference == null)
                    record.SalesRepresentativeReference = this.m_EmployeeLookup.FromReference(customer_value.SalesRepresentativeReference).Id;
            }
            else
            {
                // Write a message to the import data file stating the error.
                this.LogImportError(record, new Quaberia.ERP.Sage50USV2023_0.Objects.ImportMessage()
                {
                    Type = Objects.ImportMessageTypeEnum.Error,
                    Field = "CustomerReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "customer", "ID", record.CustomerReference)
                });
            }

            // Populate remaining fields.
            if (record.MainAddress != null)
            {
                this.SetNameAndAddress(result.MainAddress, record.MainAddress);
            }
            // A missing date defaults to the local time at import, and that value is written back
            // into the record.
            if (record.Date == null)
            {
                record.Date = DateTime.Now;
            }
            result.Date = record.Date.Value;
            // Null and empty both skip the duplicate check, leaving Sage 50 to assign or leave
            // blank the number.
            if (string.IsNullOrEmpty(record.ReferenceNumber) == false)
            {
                // Note: Sage 50 will accept a null or empty string value for ReferenceNumber. But when a string is provided, validate it wasn't already used.
                if (this.m_AdvanceReceiptLookup.FromField("ReferenceNumber", record.ReferenceNumber).HasValue == true)
                {
                    // Write a message to the import data file stating the error.
                    this.LogImportError(record, new Quaberia.ERP.Sage50USV2023_0.Objects.ImportMessage()
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "ReferenceNumber",
                        Message = string.Format("Duplicate number")
                    });
                }
                else
                {
                    result.ReferenceNumber = record.ReferenceNumber;
                }
            }
            // Also covers the rep copied from the customer above, which is looked up again by ID
            // here.
            if (record.SalesRepresentativeReference != null)
            {
                // Get the reference to the sales rep employee.
                var employee = this.m_EmployeeLookup.FromField("ID", record.SalesRepresentativeReference);
                if (employee.HasValue == true)
                {
                    // Populate fields inherited from the employee, where not provided by the user.
                    result.SalesRepresentativeReference = employee.Reference;
                }
                else
                {
                    // Write a message to the import data file stating the error.
                    this.LogImportError(record, new Quaberia.ERP.Sage50USV2023_0.Objects.ImportMessage()
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "SalesRepresentativeReference",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "employee", "ID", record.SalesRepresentativeReference)
                    });
                }
            }
            // Falls back to the default cash account from the base runtime; this fallback is
            // written back into the record.
            if (record.AccountReference == null)
            {
                record.AccountReference = this.m_CashAccountReference;
            }
            var account = this.m_AccountLookup.FromField("ID", record.AccountReference);
            if (account.HasValue == true)
            {
                result.AccountReference = account.Reference;
            }
            else
            {
                // Write a message to the import data file stating the error.
                this.LogImportError(record, new Quaberia.ERP.Sage50USV2023_0.Objects.ImportMessage()
                {
                    Type = Objects.ImportMessageTypeEnum.Error,
                    Field = "AccountReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", record.AccountReference)
                });
            }
            // The comparison is with the value on a freshly created receipt, so a name equal to
            // that default skips the lookup.
            if (record.PaymentMethod != null && record.PaymentMethod != result.PaymentMethod)
            {
                // The lookup returns the stored payment method name, or null when none matches.
                var paymentMethodName = this.m_PaymentMethodLookup.Lookup(record.PaymentMethod);
                if (paymentMethodName != null)
                {
                    result.PaymentMethod = paymentMethodName;
                }
                else
                {
                    // Write a message to the import data file stating the error.
                    this.LogImportError(record, new Quaberia.ERP.Sage50USV2023_0.Objects.ImportMessage()
                    {
                        Type = Objects.ImportMessageTypeEnum.Error,
                        Field = "PaymentMethod",
                        Message = string.Format("No {0} with {1} '{2}' was found.", "payment method", "name", record.PaymentMethod)
                    });
                }
            }

            // Process invoice lines.
            foreach (var invoiceLine in record.AdvanceReceiptLines)
            {
                // Lines are added even when earlier header lookups logged errors.
                this.ProcessInvoiceLine(result, invoiceLine);
            }

			return result;
		}

        /// <summary>
        /// Adds a line to an existing invoice.
        /// </summary>
        /// <param name="receipt">The receipt to add a line item on.</param>
        /// <param name="receiptLine">The details of the line item.</param>
        private void ProcessInvoiceLine(
            Peachtree.AdvanceReceipt receipt,
            Quaberia.ERP.Sage50USV2023_0.Objects.AdvanceReceiptLine receiptLine
        )
        {
            // Add the line.
            var ln = receipt.AddLine();
            // A line with no account takes the receipt's account, which is only set when the
            // header account lookup succeeded; otherwise the Id resolved here can be null and the
            // line lookup below reports it.
            if (receiptLine.AccountReference == null)
            {
                receiptLine.AccountReference = this.m_AccountLookup.FromReference(receipt.AccountReference).Id;
            }

            // Find the cash account associated with the invoice.
            var account = this.m_AccountLookup.FromField("ID", receiptLine.AccountReference);
            if (account.HasValue == true)
            {
                ln.AccountReference = account.Reference;
            }
            else
            {
                // Write a message to the import data file stating the error.
                this.LogImportError(receiptLine, new Quaberia.ERP.Sage50USV2023_0.Objects.ImportMessage()
                {
                    Type = Objects.ImportMessageTypeEnum.Error,
                    Field = "AccountReference",
                    Message = string.Format("No {0} with {1} '{2}' was found.", "account", "ID", receiptLine.AccountReference)
                });
            }

            // Handle remaining fields.
            if (receiptLine.Amount != null)
            {
                // A null amount or description leaves the line's own default in place.
                ln.Amount = receiptLine.Amount.Value;
            }
            if (receiptLine.Description != null)
            {
                ln.Description = receiptLine.Description;
            }
        }
	}
}
