/*
 * Imports Location records from the input company into Sage warehouses, matching them to existing
 * warehouses by exact name. RunSageImportInternal stops early unless Sage's multiple-locations
 * stock setting is on. It then reads the segmented-address setting into a field that
 * ProcessLocation relies on, so that field must be set before any location is processed. Each
 * location is pre-validated, then written by ProcessLocation inside a persistent-object
 * transaction. Successes go to SuccessCompany, exceptions go to FailCompany, and the final counts
 * are taken from those two lists. After saving, the warehouse key becomes the location's UniqueId
 * and is recorded against the input Id when one is given.
 */
using System;
using Sage.Accounting;
using Sage.Accounting.Stock;
using Sage.Accounting.SystemManager;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    [Serializable]
    [Task("Import Locations", "Workflow")]
    [HelpLink("sage-200/import-locations.html")]
    public class ImportLocations : BaseImportTask<Location>
    {
        /// <summary>
        /// This field is set once per run, before the loop, and read by ProcessLocation to decide
        /// whether City, County and Country are written.
        /// </summary>
        private bool _segmentedAddressesEnabled;

        public ImportLocations() : base("locations")
        {
            Name = "Import Locations";
        }

        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                // InCount counts every input location, including those that later fail
                // pre-validation.
                InCount = InputCompany.Locations.Count;

                var stockSettings = new StockSettings();

                // Only the first settings row is checked. The return leaves the method at once, so
                // LastResult and the OutCount and ErrorCount assignments at the end are skipped.
                if (!stockSettings[0].UseMultipleLocations)
                {
                    log.Error("The 'Use Multiple Locations' setting is not enabled in Sage. Unable to create or update locations.");
                    return;
                }

                _segmentedAddressesEnabled = SystemSettingFactory.Factory.Fetch().UseSegmentedAddress;

                foreach (var location in InputCompany.Locations)
                {
                    try
                    {
                        // A location rejected here is logged but added to neither list, so it is
                        // counted in neither OutCount nor ErrorCount.
                        if (PreValidateLocation(location))
                        {
                            ProcessLocation(location);
                            SuccessCompany.Locations.Add(location);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCount++;
                        FailCompany.Locations.Add(location);
                        LogError(location, ex);
                    }
                }

                // Success is set even when some locations failed, because per-location exceptions
                // are caught inside the loop.
                LastResult = Quaberia.Core.Objects.ResultCode.Success;
            }
            catch (Exception e)
            {
                // When an exception reaches this point, LastResult is not set to Success, but the
                // counts below are still taken from the lists.
                log.Error(e);
            }

            OutCount = SuccessCompany.Locations.Count;
            // This recount replaces any ErrorCount value set inside the loop.
            ErrorCount = FailCompany.Locations.Count;
        }

        private bool PreValidateLocation(Location location)
        {
            // Name is required because ProcessLocation uses it as the lookup key for the
            // warehouse.
            if (String.IsNullOrEmpty(location.Name))
            {
                LogError(location, "A name must be provided for the location", "Pre-validation");
                return false;
            }

            return true;
        }

        private void ProcessLocation(Location location)
        {
            // Warehouses are matched on exact Name. If several match, the first is updated; if
            // none match, a new one is added to the collection.
            Warehouse warehouse;
            Warehouses warehouses = new Warehouses();
            warehouses.Query.Filters.Clear();
            warehouses.Query.Filters.Add(new Filter("Name", location.Name));
            warehouses.Query.Find();

            if (warehouses.Count > 0)
            {
                warehouse = warehouses.First;
            }
            else
            {
                warehouse = (Warehouse)warehouses.AddNew();
            }

            warehouse.Name = location.Name;

            GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.Description, value => warehouse.Description = value, location.Description);

            // When the input gives no value, the warehouse's current setting is copied back onto
            // the location, so the location recorded as a success reports the value actually held.
            if (location.AllowSalesTrading.HasValue)
            {
                warehouse.UseForSalesTrading = location.AllowSalesTrading.Value;
            }
            else
            {
                location.AllowSalesTrading = warehouse.UseForSalesTrading;
            }

            // A null Address skips this whole block, including the VAT country code, even though
            // that code is read from the location itself.
            if (location.Address != null)
            {
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.PostalName, value => warehouse.PostalName = value, location.Address.GetCompany());
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.AddressLine1, value => warehouse.AddressLine1 = value, location.Address.Address1);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.AddressLine2, value => warehouse.AddressLine2 = value, location.Address.Address2);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.AddressLine3, value => warehouse.AddressLine3 = value, location.Address.Address3);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.AddressLine4, value => warehouse.AddressLine4 = value, location.Address.Address4);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.PostCode, value => warehouse.PostCode = value, location.Address.Postcode);

                if (_segmentedAddressesEnabled)
                {
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.City, value => warehouse.City = value, location.Address.Town);
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.County, value => warehouse.County = value, location.Address.County);
                    GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.Country, value => warehouse.Country = value, location.Address.Country);
                }

                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.Contact, value => warehouse.Contact = value, location.Address.ContactName);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.TelephoneNo, value => warehouse.TelephoneNo = value, location.Address.Telephone);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.FaxNo, value => warehouse.FaxNo = value, location.Address.Fax);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.EmailAddress, value => warehouse.EmailAddress = value, location.Address.Email);
                GeneralHelper.SetStringValueIfNotNullAndDifferent(() => warehouse.WebAddress, value => warehouse.WebAddress = value, location.Address.Website);

                var countryCode = GeneralHelper.GetCountryCode(location.VatCountryCode);

                // An unrecognised or missing country code leaves the warehouse's existing
                // CountryCode unchanged.
                if (countryCode != null)
                {
                    warehouse.CountryCode = countryCode;
                }
            }

            // If Update or Commit throws, the exception reaches the per-location catch, and the
            // location is listed as failed without a UniqueId mapping.
            using (var transaction = new PersistentObjectTransaction())
            {
                warehouse.Update();
                transaction.Commit();
                // The UniqueId is read only after the save, so a newly created warehouse reports
                // its key here.
                location.UniqueId = warehouse.Warehouse.ToString();
                // The mapping between the Sage key and the incoming Id is stored only when the
                // input carries an Id.
                if (!String.IsNullOrEmpty(location.Id))
                {
                    Quaberia.Core.RunTime.Truth.InsertRecord(location, location.UniqueId, location.Id, Parent.Id);
                }
            }
        }

        protected override string GetFriendlyRecordIdentifier(Location record)
        {
            // Name takes priority over Description, and the base identifier is used when both are
            // empty.
            if (!String.IsNullOrEmpty(record.Name))
            {
                return "location with Name '" + record.Name;
            }

            if (!String.IsNullOrEmpty(record.Description))
            {
                return "location with Description '" + record.Description;
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
