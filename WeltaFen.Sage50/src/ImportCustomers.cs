/*
 * Imports each customer of the input company into Sage 50, sorting it into a success or failure
 * company while keeping counts and reporting progress. After the auto-generation settings pass
 * validation, the currency list is loaded once. It is then passed to both the account reference
 * lookup and AddCustomer for every customer.
 */
using System;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using System.Data.Odbc;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;

namespace WeltaFen.Sage50
{
    [Serializable]
    [TaskAttribute("Import Customers", Quaberia.Core.TaskCategory.Workflow)]
    [HelpLinkAttribute("sage-50-uk/import-customers.html")]
    public class ImportCustomers : AccountBase<Customer>
    {
        public ImportCustomers()
            : base("customers")
        {
            this.Name = "Import Customers";
        }        

        protected override void RunSageImportInternal(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, Quaberia.Core.Objects.QuaberiaObject input)
        {
            string validationResult;
            // An invalid auto-generation setting stops the run before any customer is touched.
            if (!AutoGenerateAccountReferences.Validate(out validationResult))
            {
                throw new Exception(validationResult);
            }

            CurrencyCollection currencies = CurrencyHelper.GetCurrencies(Company.Workspace, Company.MajorVersion);

            int inCount = _company.Customers.Count;
            InCount = inCount;
            // Holding total as a float keeps i / total from being integer division: after 3 of 4
            // customers it gives 0.75, reported as 75.
            float total = Convert.ToSingle(inCount);
            int i = 0;
            foreach (Customer customer in _company.Customers)
            {
                // Cancelling returns at once, and customers not yet reached are added to neither
                // collection.
                if (progress.Cancelled)
                {
                    return;
                }

                // A failure for one customer is logged and counted as an error, and the loop moves
                // on to the next.
                try
                {
                    customer.AccountReference = CustomerHelper.GetAccountReference(Company.Workspace, customer, Parent.Id, MatchFields, false, currencies, AutoGenerateAccountReferences, log);

                    // A false result from AddCustomer counts as a failure without throwing.
                    if (AddCustomer(log, customer, currencies))
                    {
                        _successCompany.Customers.Add(customer);
                        OutCount++;
                    }
                    else
                    {
                        _failCompany.Customers.Add(customer);
                        ErrorCount++;
                    }
                }
                catch (Exception ex)
                {
                    this.LogError(customer, ex);
                    _failCompany.Customers.Add(customer);
                    ErrorCount++;
                }

                i++;
                progress.Update(Convert.ToInt32((i / total) * 100));
            }
        }
    }
}
