/*
 * Imports sales orders from a serialized Company file into ACT! as opportunities, and sorts them
 * into success and fail output files. RunInternal opens the three files, connects and deserializes
 * the input, then passes each SalesOrder to ProcessSalesOrder, which fills the shared
 * _successSalesOrders and _failSalesOrders collections. Each order is matched to an ACT! contact
 * by CustomerId and can be rejected as a duplicate through RunTime.Truth. It is then built into an
 * opportunity with a stage, products, status, custom fields and record manager. After saving, the
 * opportunity ID is stored on the order and recorded in RunTime.Truth against the order's Id.
 */
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using WeltaFen.Act2016.Extensions;
using WeltaFen.Act2016.Helpers;
using WeltaFen.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace WeltaFen.Act2016
{
    [Serializable]
    [Task("Import Opportunities", "Workflow")]
    [HelpLink("act/import-opportunities.html")]
    public class ImportOpportunities : BaseSageActTask
    {
        #region Private Global Variables

        /// <summary>
        /// Orders whose opportunity was saved; written to the success file.
        /// </summary>
        [XmlIgnore]
        private SalesOrderCollection _successSalesOrders;
        /// <summary>
        /// Orders that threw, each with an Import Error added; written to the fail file.
        /// </summary>
        [XmlIgnore]
        private SalesOrderCollection _failSalesOrders;
        
        /// <summary>
        /// Used by ProcessSalesOrder for warnings and errors; set at the start of each run.
        /// </summary>
        [XmlIgnore]
        private ILog _log;

        #endregion Private Global Variables

        #region Settings

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prices Include Tax")]
        [Description("Set to true if you want to import tax inclusive prices, Quaberia will calculate the net prices based on your tax settings.")]
        [Browsable(false)]
        public bool PricesIncludeTax { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Duplicates")]
        [Description("Prevent a Opportunity with a previously imported Id from being entered into ACT!.")]
        public bool PreventDuplicates { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Products")]
        [Description("Automatically create any products which don't already exist in ACT!.")]
        public bool AutoCreateProducts { get; set; }

        #endregion Settings

        #region Constructors

        public ImportOpportunities()
        {
            Name = "Import Opportunities";

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_import_opportunities_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "act_import_opportunities_fail.xml");
            PricesIncludeTax = false;
            // Duplicate checking is on by default, and products are not created automatically.
            PreventDuplicates = true;
            AutoCreateProducts = false;
        }

        #endregion Constructors

        #region Implementation

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            _log = log;
            var rtnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            var company = new Company();
            _successSalesOrders = new SalesOrderCollection();
            _failSalesOrders = new SalesOrderCollection();

            try
            {
                // All three files are opened before connecting, so a failure on any of them skips
                // the import and leaves rtnObject as an empty file value.
                using (var stream = InputFile.OpenRead("Input File"))
                using (var successStream = SuccessFile.OpenWrite("Success File"))
                using (var failStream = FailFile.OpenWrite("Fail File"))
                {
                    if (Connect())
                    {
                        try
                        {
                            company = stream.Deserialize<Company>();

                            int iTotalRecords = InCount = company.SalesOrders.Count;
                            int iRecordCount = 0;
                            foreach (SalesOrder salesOrder in company.SalesOrders)
                            {
                                // Errors is reset for each order, so any errors carried in the
                                // input file are dropped before processing.
                                salesOrder.Errors = new ErrorCollection();

                                ProcessSalesOrder(salesOrder);

                                // Bump up the record count and update our progress
                                iRecordCount++;
                                // Percent done, rounded: 1 of 3 orders gives 33.33, reported as
                                // 33. An empty input never enters the loop.
                                progress.Update(System.Convert.ToInt32((iRecordCount / (float)iTotalRecords) * 100));
                            }

                            // Able to get this far means the import was a general success.
                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);
                            LastResult = ResultCode.Fail;
                        }
                    }
                    else
                    {
                        log.Error("No connection to Sage ACT!");
                        LastResult = ResultCode.Fail;
                    }

                    // Also reached after a connection or deserialization failure, so both output
                    // files are written even when they are empty.
                    company = new Company();
                    company.SalesOrders = _successSalesOrders;
                    successStream.Serialize(company);
                    rtnObject = SuccessFile.ToTaskReturnFile();
                    OutCount = _successSalesOrders.Count;

                    company = new Company();
                    company.SalesOrders = _failSalesOrders;
                    failStream.Serialize(company);
                    ErrorCount = _failSalesOrders.Count;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return rtnObject;
        }

        private void ProcessSalesOrder(SalesOrder salesOrder)
        {
            Opportunity opp = null;
            try
            {
                // With PreventDuplicates on, an order whose non-empty Id is already recorded for
                // the active workflow is flagged and thrown, so it goes to the fail list without
                // touching ACT!. An empty Id skips the check.
                if (PreventDuplicates &&
                    !string.IsNullOrEmpty(salesOrder.Id) &&
                    RunTime.Truth.RecordExistsWithExternalId(salesOrder, salesOrder.Id,
                        RunTime.ActiveWorkflow.Id))
                {
                    salesOrder.Errors.Add(new Error("Sales Order Number", "Duplicate sales order number."));
                    throw new Exception($"Opportunity failed validation [{salesOrder.Id}]");
                }

                // Only the customer Id is set, and the helper is called with both flags false to
                // find the ACT! contact for the order.
                var contact = new WeltaFen.Objects.Contact
                {
                    Id = salesOrder.CustomerId
                };
                bool isCreated;
                Act.Framework.Contacts.Contact actContact = null;
                ContactHelper.ProcessQuaberiaContact(contact, ActCompany.Framework, ref actContact, out isCreated, false, false);

                // No matching contact fails the order; the message names the order's Company.
                if (actContact == null)
                {
                    throw new Exception($"No Contact record was found [{salesOrder.Company}]");
                }

                // Create the Opportunity
                Stage stage;
                // A specific stage is used only when both Process and Stage are given; otherwise
                // the helper's overload without those arguments supplies one.
                if (!string.IsNullOrEmpty(salesOrder.Process) && !string.IsNullOrEmpty(salesOrder.Stage))
                {
                    stage = OpportunityHelper.GetStage(salesOrder.Process, salesOrder.Stage, ActCompany.Framework);
                }
                else
                {
                    stage = OpportunityHelper.GetStage(ActCompany.Framework);
                }

                // Created as Open at the chosen stage and dated from SalesOrderDate; the
                // probability is then copied from that stage.
                opp = ActCompany.Framework.Opportunities.CreateOpportunity(salesOrder.Name, OpportunityStatus.Open, stage, salesOrder.SalesOrderDate.Value, false);
                opp.Probability = stage.Probability;

				// The opportunity is linked to exactly the one contact found above.
				Guid[] contactIDs = {actContact.ID};
				opp.UpdateContacts(contactIDs, null);

                OpportunityHelper.SetProducts(opp, salesOrder, ActCompany.Framework, PricesIncludeTax, AutoCreateProducts);

                try
                {
                    // A status that cannot be resolved is only a warning, and the order carries
                    // on.
                    if (!string.IsNullOrEmpty(salesOrder.Status))
                    {
                        opp.Status = OpportunityHelper.GetStatus(salesOrder.Status, ActCompany.Framework);
                    }
                }
                catch (Exception ex)
                {
                    var msg = $"Could not set status on Opportunity {(salesOrder.Id ?? string.Empty)} - {ex.Message}";
                    _log.Warning(msg);
                    salesOrder.Errors.Add(new Error("Import Warning", msg));
                }

                // Custom Fields
                if (salesOrder.CustomFields != null)
                {
                    // Each custom field is set on its own, so one bad field adds a warning and the
                    // rest are still tried.
                    foreach (CustomField customField in salesOrder.CustomFields)
                    {
                        try
                        {
                            opp.SetField(ActCompany.Framework, customField.Name, customField.Value);
                        }
                        catch (Exception ex)
                        {
                            var msg = $"Unable to set opportunity custom field: {customField.Name}";
                            _log.Error(new Exception(msg, ex));
                            salesOrder.Errors.Add(new Error("Import Warning", $"{msg} - {ex.Message}"));
                        }
                    }
                }

                // Record Manager
                try
                {
                    if (!string.IsNullOrEmpty(salesOrder.TakenBy))
                    {
                        // TakenBy names the user who becomes record manager; a failure here is
                        // also only a warning.
                        OpportunityHelper.SetRecordManager(ref opp, UserHelper.GetUser(salesOrder.TakenBy, ActCompany.Framework), ActCompany.Framework);
                    }
                }
                catch (Exception ex)
                {
                    var msg = $"Unable to set opportunity Record Manager to {salesOrder.TakenBy}";
                    _log.Error(new Exception(msg, ex));
                    salesOrder.Errors.Add(new Error("Import Warning", $"{msg} - {ex.Message}"));
                }

                // Saves the opportunity; its ID is read right after this.
                opp.Update();

                // Save the unique id!

                salesOrder.SalesOrderNumber = opp.ID.ToString();

                // The opportunity ID has become SalesOrderNumber. A mapping from it to the order's
                // Id is inserted into RunTime.Truth only when none exists yet for that number
                // under Parent.Id.
                if (string.IsNullOrEmpty(RunTime.Truth.GetInternalId(salesOrder, salesOrder.SalesOrderNumber, Parent.Id)))
                {
                    RunTime.Truth.InsertRecord(salesOrder, salesOrder.SalesOrderNumber, salesOrder.Id, Parent.Id);
                }


                _successSalesOrders.Add(salesOrder);
            }
            catch (Exception ex)
            {
                // Guards against a null Errors collection before the failure message is added.
                if (salesOrder.Errors == null) salesOrder.Errors = new ErrorCollection();
                salesOrder.Errors.Add(new Error("Import Error", ex.Message));
                _log.Error(ex);
                _failSalesOrders.Add(salesOrder);

                // Cancel is called on any opportunity created before the failure, after the order
                // has been added to the fail list.
                if (opp != null) opp.Cancel();
            }
        }

        #endregion Implementation
    }
}
