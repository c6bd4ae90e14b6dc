/*
 * Imports customers into Peoplevox through the shared import base, with customer addresses sent as
 * a child template. Valid checks each record before import: Name is required, and a missing
 * Reference is either looked up in Peoplevox or generated from the fields chosen in
 * MatchCustomersOn. Once the reference is settled, any address without its own customer reference
 * inherits it, which links the child rows to their parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;
namespace Quaberia.SAAS.Peoplevox.Tasks
{
  [Serializable]
  [HelpLink("peoplevox/import-customers.html")]
  [Task("Import Customers", "Workflow")]
  public class ImportCustomers
    : PeoplevoxBaseImport<Customer, Customers>
  {
    public ImportCustomers()
      : base("customers")
    {
      Name = "Import Customers";
      // Starts empty, so by default a customer without a Reference fails validation rather than
      // being matched.
      MatchCustomersOn = new List<MatchCustomersSuppliersOnEnum>();
    }
    [Category("Customer Settings")]
    [DisplayName("Match Customers On")]
    [Description("Optionally match customers on a number of fields")]
    [TypeConverter(typeof (MatchCustomersSuppliersOnConverter))]
    public List<MatchCustomersSuppliersOnEnum> MatchCustomersOn { get; set; }
    protected override string GetInternalId(Customer record)
    {
      return record.Reference;
    }
    protected override string HelpLink()
    {
      return "peoplevox/import-customers.html";
    }
    /// <summary>
    /// Sends the task's SaveRequest under the given identifier; the records argument is not read in
    /// this method.
    /// </summary>
    protected override IntegrationResponse Import(List<Customer> records,
      string identifier)
    {
      return this.PeoplevoxConnection.Client.SaveData(
        this.PeoplevoxConnection.Credentials, this.SaveRequest, identifier);
    }
    /// <summary>
    /// Hands off to the base's generic ImportSubClasses, naming each customer's CustomerAddresses
    /// list and the "Customer addresses" template, and passing the same page number and result
    /// collections.
    /// </summary>
    protected override void ImportSubClasses(List<Customer> records, int pageNumber,
      Customers successful, Customers failed, Customers retry,
      string workingRetryFolder)
    {
      this.ImportSubClasses<CustomerAddress>(records, pageNumber,
        r => r.CustomerAddresses,
        "Customer addresses", successful, failed, retry, workingRetryFolder);
    }
    protected override string Template()
    {
      return "Customers";
    }
    /// <summary>
    /// Every check runs before the method returns, so one record can collect several error
    /// messages.
    /// </summary>
    protected override bool Valid(Customer record, out List<string> errors)
    {
      bool valid = true;
      errors = new List<string>();
      if (string.IsNullOrEmpty(record.Name)) {
        errors.Add(
          string.Format(
            "'{0}' is a required field on {1}, please provide this in your data and try again.",
            "Name", this.Template()));
        valid = false;
      }
      if (string.IsNullOrEmpty(record.Reference)) {
        if (this.MatchCustomersOn != null && this.MatchCustomersOn.Count > 0) {
          List<SearchClause> list = PeoplevoxCustomerSupplierHelper
            .ConvertMatchCustomersSuppliersOnListToSearchClauses(record,
              this.MatchCustomersOn);
          // The lookup is tried only when every selected match field produced a clause. Matching
          // on two fields with one of them blank yields one clause against a count of two, so the
          // record is rejected.
          if (list.Count.Equals(this.MatchCustomersOn.Count)) {
            string reference = string.Empty;
            // CustomerExists returns a found customer's reference through the out value. When no
            // customer is found, that value either starts with "There was an error " and is
            // reported as the error, or it does not, and only then is a new reference built.
            if (PeoplevoxCustomerSupplierHelper.CustomerExists(
                  this.PeoplevoxConnection, record, list, out reference))
              record.Reference = reference;
            else if (!reference.StartsWith("There was an error "))
              record.Reference = PeoplevoxCustomerSupplierHelper
                .BuildCustomerReference(record, this.MatchCustomersOn);
            else {
              errors.Add(reference);
              valid = false;
            }
          } else {
            errors.Add(
              "Reference is a required field on Customers, please provide this in your data or provide values for all 'Match Customers On' fields and try again.");
            valid = false;
          }
        } else {
          errors.Add(
            "Reference is a required field on Customers, please provide this in your data and try again or change your 'Match Customers On' settings.");
          valid = false;
        }
      }
      // This step runs after the reference step, so addresses pick up a looked-up or generated
      // reference; it also runs when the record is invalid.
      if (record.CustomerAddresses != null &&
          record.CustomerAddresses.Count > 0)
      {
        foreach (CustomerAddress customerAddress in record.CustomerAddresses) {
          if (string.IsNullOrEmpty(customerAddress.CustomerReference))
            customerAddress.CustomerReference = record.Reference;
        }
      }
      return valid;
    }
    /// <summary>
    /// Checks the "Customer addresses" template and uses this task's help link in the message.
    /// </summary>
    protected override bool ValidateSubClassTemplate(out string msg)
    {
      return PeoplevoxApiHelper.ValidateTemplate<CustomerAddress>(
        this.PeoplevoxConnection, "Customer addresses", this.HelpLink(), out msg);
    }
  }
}
