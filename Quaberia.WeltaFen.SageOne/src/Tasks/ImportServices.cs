/*
 * Imports services from the company's services collection into the Sage services resource,
 * building on the shared goods import. Initialise sets a service lookup as the goods lookup and
 * adds a lookup for service rate types, and Deinitialise drops that rate type lookup.
 * ProcessRecord runs the base goods processing first. Only when that succeeds does it resolve the
 * rate type of each sales rate to a Sage id, failing the record at the first rate type it cannot
 * match.
 */
using System;
using System.Collections.Generic;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Product;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Import Services", "Workflow")]
    [HelpLink("sage-business-cloud/import-services.html")]
    public class ImportServices : ImportGoods<Service>
    {
        #region Constructors and Destructors

        public ImportServices() : base("services")
        {
            Name = "Import Services";
        }

        #endregion

        #region Other Fields and Properties

        private ServiceRateTypeLookup _serviceRateTypeLookup;

        #endregion

        #region Initialisation & Deinitialisation Functions

        protected override void Initialise()
        {
            base.Initialise();

            // This is assigned after base.Initialise, so the service lookup is what GoodsLookup
            // holds once initialisation ends.
            GoodsLookup = new ServiceLookup(Client);
            
            // Only the sales rate matching below uses this lookup; Deinitialise clears it again.
            _serviceRateTypeLookup = new ServiceRateTypeLookup(Client);
        }

        protected override void Deinitialise()
        {
            base.Deinitialise();

            _serviceRateTypeLookup = null;
        }

        #endregion

        #region Protected Functions

        protected override List<Service> GetCollection(SageOneCompany company)
        {
            return company.services;
        }

        protected override string GetResource()
        {
            return "services";
        }

        protected override bool ProcessRecord(Service record)
        {
            // When the base goods processing fails, the method returns false at the end without
            // looking at sales rates.
            if (base.ProcessRecord(record))
            {
                #region Match Sales Rates

                if (record.sales_rates != null)
                {
                    // Loop through each of the sales rates.
                    foreach (var salesRate in record.sales_rates)
                    {
                        // Check that we have the service rate type.
                        if (string.IsNullOrEmpty(salesRate.service_rate_type_id) && salesRate.service_rate_type != null)
                        {
                            // Only rates that lack a type id but carry a type object are looked
                            // up; a rate with an id keeps it unchanged.
                            salesRate.service_rate_type_id = _serviceRateTypeLookup.GetServiceRateTypeId(salesRate.service_rate_type);
                            if (string.IsNullOrEmpty(salesRate.service_rate_type_id))
                            {
                                LogError(record, $"No matching service rate type was found in Sage Business Cloud Accounting with name '{salesRate.service_rate_type.name}'.");

                                // Rates after the first unmatched one are left unprocessed.
                                return false;
                            }
                        }
                    }
                }
                
                #endregion

                return true;
            }

            return false;
        }

        #endregion
    }
}
