/*
 * Exports B2B Wave customers to XML, with optional filters on company, email, name and price list.
 * Parameters feeds those filters into the base class's single customers.json request. The base
 * then calls Process once per customer, which makes one more addressbooks.json request per
 * customer to add its address book. A failed address-book request is only logged as a warning, so
 * that customer is still exported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
	/// <summary>
	/// Export customers from B2B wave to a .xml file
	/// </summary>
	[Serializable]
	[HelpLink("b2b-wave/export-customers.html")]
	[TaskAttribute("Export Customers", "Workflow")]
	public class ExportCustomers : B2BWaveBaseExportTask<B2BWaveCustomer>
	{
		[Category("Filter Settings")]
		[DisplayName("Company")]
		[Description("Optionally filter the export from B2B wave by customer company name.")]
		public QuaberiaObject CustomerCompany { get; set; }

		/// <summary>
		/// The operator's name is appended to the query key, so eq gives company_name_eq and cont
		/// gives company_name_cont.
		/// </summary>
		[Category("Filter Settings")]
		[DisplayName("Company Operator")]
		[Description("Either filter company for an exact match (eq) or a wildcard match (cont)")]
		public OperatorEnum CustomerCompanyOperator { get; set; }

		[Category("Filter Settings")]
		[DisplayName("Email")]
		[Description("Optionally filter the export from B2B wave by customer email")]
		public QuaberiaObject CustomerEmail { get; set; }

		[Category("Filter Settings")]
		[DisplayName("Email Operator")]
		[Description("Either filter email for an exact match (eq) or a wildcard match (cont)")]
		public OperatorEnum CustomerEmailOperator { get; set; }

		[Category("Filter Settings")]
		[DisplayName("Name")]
		[Description("Optionally filter the export from B2B wave by customer name.")]
		public QuaberiaObject CustomerName { get; set; }

		[Category("Filter Settings")]
		[DisplayName("Name Operator")]
		[Description("Either filter name for an exact match (eq) or a wildcard match (cont)")]
		public OperatorEnum CustomerNameOperator { get; set; }

		[Category("Filter Settings")]
		[DisplayName("Price List ID")]
		[Description("Optionally filter the export from B2B wave by customer price list id. This has to be an exact match (eq).")]
		public QuaberiaObject CustomerPriceListID { get; set; }

		public ExportCustomers() : base("customers")
		{
			Name = "Export Customers";
			CustomerCompany = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			CustomerCompanyOperator = OperatorEnum.eq;
			CustomerEmail = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			CustomerEmailOperator = OperatorEnum.eq;
			CustomerName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			CustomerNameOperator = OperatorEnum.eq;
			CustomerPriceListID = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		protected override string Resource()
		{
			return "customers.json";
		}

		/// <summary>
		/// Each filter adds one key only when its value is set. With Company set to Acme and
		/// operator cont, the dictionary maps company_name_cont to a list holding Acme.
		/// </summary>
		protected override Dictionary<string, List<string>> Parameters()
		{
			Dictionary<string, List<string>> parameters = base.Parameters();

			if (CustomerCompany.HasValue)
			{
				parameters.Add($"company_name_{CustomerCompanyOperator.ToString()}", new List<string>() { (string)CustomerCompany });
			}

			if (CustomerEmail.HasValue)
			{
				parameters.Add($"email_{CustomerEmailOperator.ToString()}", new List<string>() { (string)CustomerEmail });
			}

			if (CustomerName.HasValue)
			{
				parameters.Add($"name_{CustomerNameOperator.ToString()}", new List<string>() { (string)CustomerName });
			}

			if (CustomerPriceListID.HasValue)
			{
				// The price list filter always uses eq and has no operator property.
				parameters.Add("pricelist_id_eq", new List<string>() { (string)CustomerPriceListID });
			}

			return parameters;
		}

		protected override void Process(B2BWaveCustomer record)
		{
			string customerID = record.customer.id;

			// Starts from the base's empty dictionary rather than this class's Parameters, so the
			// customer filters are not sent with the address book request.
			Dictionary<string, List<string>> parameters = base.Parameters();

			parameters.Add("customer_id_eq", new List<string>() { customerID });

			try
			{
				Objects.Address[] addressBookRecords = Client.Get<Objects.Address[]>("addressbooks.json", parameters);

				// The address book is set only when at least one entry comes back; otherwise the
				// customer's existing value is kept.
				if (addressBookRecords != null && addressBookRecords.Count() > 0)
				{
					record.customer.address_book = addressBookRecords;
				}
			}
			catch (Exception ex)
			{
				// The error is caught so that one failing customer does not stop the export.
				_log.Warning($"There was an error retrieving the address book for customer {customerID}: {ex.Message}");
			}
		}
	}
}
