/*
 * Finds a company vendor for a program-side vendor, or makes a new one. The Factory and List
 * getters read the company's vendor factory on every access. LoadOrCreate never fails for lack of
 * a match and may write a mapped Key back onto the input vendor.
 */
using Sage.Peachtree.API;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Factories;
using static Quaberia.Core.RunTime;

namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal class VendorLookup : EntityLookup<Vendor, VendorLookupResult, Sage.Peachtree.API.Vendor>
    {
        public VendorLookup(Company company) : base(company)
        {
        }

        internal override EntityFactoryBase<Vendor> Factory
        {
            get
            {
                return Company.Factories.VendorFactory;
            }
        }

        internal override EntityList<Vendor> List
        {
            get
            {
                return Company.Factories.VendorFactory.List();
            }
        }

        /// <summary>
        /// Tries the stored Key, then the vendor ID, then the ExternalId mapped to a Key by Truth.
        /// Only when all three miss does it create a new vendor from the factory.
        /// </summary>
        public Vendor LoadOrCreate(Objects.Vendor vendor)
        {
            Sage.Peachtree.API.Vendor sageVendor = null;
            var result = FromKey(vendor.Key);
            if (result.HasValue)
            {
                sageVendor = result.Value;
            }
            else
            {
                // Vendor IDs are cut to their first 20 characters before searching. A 25-character
                // id such as "ABCDEFGHIJKLMNOPQRSTUVWXY" is searched as "ABCDEFGHIJKLMNOPQRST",
                // and a null id is passed through as null.
                result = FromField("ID", vendor.Id?.Length > 20 ? vendor.Id.Substring(0, 20) : vendor.Id);
                if (result.HasValue)
                {
                    sageVendor = result.Value;
                }
                else
                {
                    // Overwrites the input's Key with the mapped id before testing it, so the Key
                    // changes even when the vendor is then created anew.
                    vendor.Key = Truth.GetInternalId(vendor, vendor.ExternalId, ActiveWorkflow.Id);
                    result = FromKey(vendor.Key);
                    if (result.HasValue)
                    {
                        sageVendor = result.Value;
                    }
                    else
                    {
                        sageVendor = ((VendorFactory)this.Factory).Create();
                        // The new vendor gets the same 20-character ID as the search above, so a
                        // later call finds it by ID. If the id is empty, the new vendor's ID is
                        // left unset.
                        if (!string.IsNullOrEmpty(vendor.Id))
                        {
                            sageVendor.ID = vendor.Id.Length > 20 ? vendor.Id.Substring(0, 20) : vendor.Id;
                        }
                    }
                }
            }

            return sageVendor;
        }
    }

}
